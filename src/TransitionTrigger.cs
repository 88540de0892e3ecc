/*
 * Tracks which objects tagged "Trans" overlap this trigger and shows the sprite while any are in
 * range. When the "BigMagic" button is pressed, it either transforms the player into the nearest
 * such object or reverts. The trigger callbacks maintain transDic. Update polls input and calls
 * PlayerTransition, which takes the closest entry from DecideTransGO and passes it to TPlayerPro.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


// 角色trigger(玩家控制)用来指定角色位置和获取 转化目标
public class TransitionTrigger : MonoBehaviour {
    
    /// <summary>
    /// Entries are keyed by collider name, so two overlapping objects with the same name count as
    /// one entry, and an exit by either removes it.
    /// </summary>
    Dictionary<string, GameObject> transDic;
    /// <summary>
    /// Scratch map from distance to object, filled and cleared within each DecideTransGO call; when
    /// two distances are equal, only the first object added is kept.
    /// </summary>
    Dictionary<float, GameObject> dis;
    
    TPlayerPro tplayerPro;
    SpriteRenderer spRender;
    PlayerController playerCon;

    public AIPatrol transAI {
        get;
        set;
    }

    void Start () {
        transDic = new Dictionary<string, GameObject>();
        dis = new Dictionary<float, GameObject>();

        tplayerPro = GetComponentInParent<TPlayerPro> ();
        playerCon = GetComponentInParent<PlayerController> ();

        spRender = GetComponent<SpriteRenderer>();
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Trans") {
            if (!transDic.ContainsKey(other.name)) {
                transDic.Add(other.name, other.gameObject);
            }

            // 有可转化目标且尚不可见时显示
            if (transDic.Count > 0 && !spRender.enabled)
            {
                spRender.enabled = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Trans") {
            if (transDic.ContainsKey(other.name)) {
                transDic.Remove(other.name);
            }

            if (transDic.Count == 0 && spRender.enabled) {
                spRender.enabled = false;
            }
        }
    }

    void Update () {
        if (tplayerPro.canTrans && ETCInput.GetButtonDown("BigMagic")) {
            PlayerTransition();

        }   
	}

    // 角色变身控件必须要在转化trigger才能用到
    void PlayerTransition() {
        if(tplayerPro.TransState == TransitionState.normal) {
            GameObject transGo = DecideTransGO();
            if (transGo != null) {
                tplayerPro.PlayerTransition(transGo);
            } else if (tplayerPro.readyToMove) {
                tplayerPro.TransToMovingPf(transAI);
            } else {
                tplayerPro.PlayerTransition(transGo);
            }
        }
        else {
            // Any state other than normal reverts: coroutines on tplayerPro are stopped first,
            // then readyToMove picks which revert method runs.
            tplayerPro.StopAllCoroutines();
            if (!tplayerPro.readyToMove) {
                tplayerPro.BackToPlayer();
            } else {
                tplayerPro.MovingPfToPlayer();
            }
        }
    }

    // 计算离角色最近的转化体gameobject
    GameObject DecideTransGO() {
        if(transDic.Count <= 0) {
            return null;
        }

        foreach (GameObject go in transDic.Values) {
            dis.TryAdd(Vector3.Distance(go.transform.position, transform.position), go);
        }

        // Seeds the minimum with the first entry; the loop replaces it with any strictly smaller
        // distance, e.g. distances 3.2 and 1.5 yield the object at 1.5.
        float shortestDis = dis.Keys.First();
        GameObject shortestGO = dis.Values.First();

        foreach (float d in dis.Keys) {
            if (d < shortestDis) {
                shortestDis = d;
                shortestGO = dis[d];
            }
        }

        if (dis != null) {
            dis.Clear();
        }
        return shortestGO;
    }
}
