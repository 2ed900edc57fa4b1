/*
 * Drives a platform and an optional fading sprite. When A is on, FixedUpdate ping-pongs the object
 * between two waypoints. A player whose foot touches it is parented to it so it rides along. With
 * isBoosAlpha, two coroutines endlessly fade color1 down and back up, and FixedUpdate writes it
 * into the sprite's alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Evlote : MonoBehaviour
{
    public static Evlote instance;
    public bool A;
    public bool isBoosAlpha;
    public Transform[] movePos;
    public int i;

    public GameObject Player;
    public float alphaMultiplier;
    public float alphaSet;
    public float alpha;
    public float color1;

    private SpriteRenderer SR;
    void Start()
    {
        
        // Each Start overwrites instance, so it holds the last platform started.
        instance = this;
        SR = GetComponent<SpriteRenderer>();
        alpha = alphaSet;
        if (isBoosAlpha)
        {
            StartCoroutine(ShadowTimerStart());
        }
    }
    private void FixedUpdate()
    {
        if (A)
        {
            Move();
        }
        if (isBoosAlpha)
        {
            alpha *= alphaMultiplier;
            // The alpha written is color1, the value the shadow coroutines animate.
            SR.color = new Color(1, 1, 1, color1);
        }
    }
    private void Move()
    {
        // Moves at a fixed 3 units per second. movePos needs at least two entries, since i toggles
        // between 0 and 1.
        transform.position = Vector2.MoveTowards(transform.position, movePos[i].position, 3 * Time.deltaTime);
        if (Vector2.Distance(transform.position, movePos[i].position) < 0.1f)
        {
            if (i == 0)
            {
                i = 1;
            }
            else
            {
                i = 0;
            }
        }
    }
    /// <summary>
    /// Turns on the waypoint movement for FixedUpdate.
    /// </summary>
    public void AAA()
    {
        A = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player_foot"))
        {
            // Parenting the referenced Player carries it with the platform. Exit clears the parent
            // again.
            Player.transform.parent = this.gameObject.transform;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player_foot"))
        {
            Player.transform.parent = null;
        }
    }

    /// <summary>
    /// color1 drops 0.005 per frame, so from 1 it takes about 200 frames to pass 0.001. It then
    /// holds for 3 seconds before ShadowTimerEnd brings it back.
    /// </summary>
    IEnumerator ShadowTimerStart()
    {
        while (color1 > 0.001)
        {
            color1 -= 0.005f;
            yield return 0;
        }
        yield return new WaitForSeconds(3);
        StartCoroutine(ShadowTimerEnd());
        StopCoroutine(ShadowTimerStart());
    }
    IEnumerator ShadowTimerEnd()
    {
        // The loop rises until color1 passes 1, then restarts the fade, so the two coroutines
        // alternate without end.
        while (color1 <= 1)
        {
            color1 += 0.005f;
            yield return 0;
        }
        StartCoroutine(ShadowTimerStart());
        StopCoroutine(ShadowTimerEnd());
    }
}
