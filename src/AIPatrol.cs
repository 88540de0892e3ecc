/*
 * Moves the object toward one waypoint after another, pausing at each before going on to the next.
 * LateUpdate steps toward the current waypoint unless a wait is pending. On arrival a coroutine
 * sets that wait, sleeps for delayTime, moves the index on cyclically and flips the sprite for
 * objects tagged "Enemy". For an Enemy, Update moves every waypoint to the object's own height, so
 * it patrols only horizontally.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class AIPatrol : MonoBehaviour {
    public float speed = 2.0f;
    public float arriveDistance = 0.1f;
    public List<Transform> patrolPos;
    public float delayTime;

    public int savePointIndex { get; set; }
    public bool saveLookingRight { get; set; }

    float sqrArriveDistance;
    int wayPointIndex;
    public int WayPointIndex
    {
        get { return wayPointIndex; }
        // A new waypoint drops any wait still pending, so the patrol heads for it at once.
        set { wayPointIndex = value; StopAllCoroutines(); isDelay = false; }
    }
    bool isDelay;

    int totalPointNum;

    bool lookingRight = true;

    public bool LookingRight
    {
        get { return lookingRight; }
        set { lookingRight = value; }
    }

    SpriteRenderer spRender;

    void Start () {
        // Squared so Patrol can compare against sqrMagnitude without a square root; the default
        // 0.1 becomes 0.01.
        sqrArriveDistance = arriveDistance*arriveDistance;
        totalPointNum = patrolPos.Count;
        savePointIndex = 0;
        spRender = GetComponent<SpriteRenderer>();
        // The starting facing comes from the sprite's flipX, and saveLookingRight keeps a copy of
        // it.
        if (spRender != null)
            LookingRight = spRender.flipX;
        saveLookingRight = LookingRight;
	}
	
	// Update is called once per frame
	void Update () {
        if (gameObject.tag == "Enemy")
        {
            if (transform.localPosition.y != patrolPos[0].position.y)
            {
                for (int i = 0; i < totalPointNum; i++)
                {
                    patrolPos[i].position = new Vector3(patrolPos[i].position.x, transform.position.y, patrolPos[i].position.z);
                }
            }
        }
	}

    void LateUpdate()
    {
        if (!isDelay)
            Patrol();
    }

    void Patrol()
    {
        if (patrolPos == null)
            return;

        transform.position = Vector3.MoveTowards(transform.position, patrolPos[wayPointIndex].position, speed * Time.deltaTime);
        if ((transform.position - patrolPos[wayPointIndex].position).sqrMagnitude < sqrArriveDistance)
        {
            // DelayMove sets isDelay before its first yield, so from the next frame LateUpdate
            // skips Patrol and no second wait starts while this one runs.
            StartCoroutine(DelayMove(delayTime));
        }
    }

    void Flip()
    {
        lookingRight = !lookingRight;
        // flipX follows lookingRight directly, the same mapping Start reads it with.
        spRender.flipX = lookingRight;
    }

    IEnumerator DelayMove(float waitTime)
    {
        isDelay = true;
        yield return new WaitForSeconds(waitTime);
        // Wraps cyclically: with three points, index 2 goes back to 0.
        wayPointIndex = (wayPointIndex + 1) % totalPointNum;
        if (gameObject.tag == "Enemy")
            Flip();
        isDelay = false;
    }
}
