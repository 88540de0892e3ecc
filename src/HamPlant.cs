/*
 * Spawns a moving hammer as a child every period seconds for as long as the spawner runs. Each
 * hammer is placed at dir and launched toward it at speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//需要自动移动的锤子生成器
public class HamPlant : MonoBehaviour
{
    public Transform dir;
    private Vector2 spDir;
    //生成时间
    public float period=4;
    //移动速率
    public float speed=2;
    //需要生成的锤子
    public GameObject movingHam;

    

    void Start()
    {
        // The direction is computed once, so moving dir afterwards changes the spawn point but not
        // the launch direction.
        spDir = (dir.position -transform.position).normalized;
        StartCoroutine(ProduceHam());
    }

    IEnumerator ProduceHam()
    {
        while (true)
        {
            GameObject hammer = Instantiate(movingHam, transform);
            InitHammerPro(hammer);
            yield return new WaitForSeconds(period);
        }
    }

    //给锤子速度
    void InitHammerPro(GameObject ham)
    {
        ham.transform.position = dir.position;  
        ham.GetComponent<Rigidbody2D>().velocity = spDir * speed;
    }
}
