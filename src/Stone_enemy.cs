/*
 * Runs a stationary laser enemy. Trigger callbacks track Player-tagged colliders in attacklist,
 * toggle a light and drain the player slightly on every stay step. Each physics step, it turns
 * toward the first tracked player and sets Laser.isShoot while alive and not Cancel; otherwise it
 * turns the laser off. A forward raycast drives the "laser" animator flag. GetHit lowers health
 * and, below 0.1, explodes the sprite and destroys the object after 4 seconds. With isBOOS,
 * coroutines cycle color1, which is written into the sprite's alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stone_enemy : MonoBehaviour, IDamageable
{
    /// <summary>
    /// Each Start overwrites this, so it holds the last one started.
    /// </summary>
    public static Stone_enemy instance;
    /// <summary>
    /// Only Player-tagged transforms are added, each once. Exit removes any collider.
    /// </summary>
    public List<Transform> attacklist = new List<Transform>();
    public float health;
    public float alphaMultiplier;
    public float alphaSet;
    public float alpha;
    public float color1;
    public GameObject player;

    public GameObject enemy_bar;
    public LineRenderer line;
    public bool isTouch;
    public bool Cancel;
    public bool isBOOS;
    public LayerMask layer;
    public float check;
    private Animator anim;
    private Explodable _explodable;
    public Collider2D coll;
    private SpriteRenderer SR;
    public GameObject Parlight;
    void Start()
    {
        SR = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        instance = this;
        if (isBOOS)
        {
            StartCoroutine(ShadowTimerStart());
        }
    }

    void FixedUpdate()
    {
        
        // health is set to exactly 0 on death, so these checks stop the fade and the aiming
        // afterward.
        if (isBOOS && health != 0)
        {
            alpha *= alphaMultiplier;
            SR.color = new Color(1, 1, 1, color1);
        }
        CheckPlayer();

        if (attacklist.Count != 0 && !Cancel && health != 0)
        {
            Laser.instance.isShoot = true;
           
            // Faces 180 degrees when the target is to the left, which also flips transform.right
            // for CheckPlayer.
            if (attacklist[0].position.x < this.transform.position.x)
            {
                transform.SetPositionAndRotation(transform.position, Quaternion.Euler(0, 180, 0));
            }
            else
            {
                transform.SetPositionAndRotation(transform.position, Quaternion.Euler(0, 0, 0));
            }
        }
        else
        {
            // anim.speed goes back to 1 here, undoing AnimPlayStop once no target is shooting.
            Laser.instance.DisaLaser();
            anim.speed = 1;
            Laser.instance.isShoot = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!attacklist.Contains(collision.transform) && collision.CompareTag("Player"))
        {
            attacklist.Add(collision.transform);
        }

        if (collision.CompareTag("Player") && health != 0)
        {
            // The drain is 0.001 per physics step, which at 50 steps per second is 0.05 per
            // second.
            collision.GetComponent<IDamageable>().GetHit(0.001f);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        attacklist.Remove(collision.transform);
        if (collision.CompareTag("Player"))
        {
            Parlight.SetActive(false);
        }
    }
    /// <summary>
    /// Enter runs before Stay adds the player, so Contains is normally false here and the light
    /// comes on.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!attacklist.Contains(collision.transform) && collision.CompareTag("Player"))
        {
            Parlight.SetActive(true);
        }
    }

    private void CheckPlayer()
    {
        // The ray's length is check along transform.right, testing only the given layer.
        isTouch = Physics2D.Raycast(transform.position, transform.right, check, layer);
        if (isTouch)
        {
            anim.SetBool("laser", true);
        }
        else
        {
            anim.SetBool("laser", false);
        }
    }
    /// <summary>
    /// Freezes the animator until FixedUpdate resets the speed when no target is present.
    /// </summary>
    private void AnimPlayStop()
    {
        anim.speed = 0f;
    }

    private void AnimPlayOpen()
    {
        Laser.instance.EnableLaser();
    }

    public void GetHit(float damage)
    {
        health -= damage;
        if (!enemy_bar.activeSelf)
        {
            enemy_bar.SetActive(true);
        }
        anim.SetTrigger("hurt");
        // On death the animator speed is reset, the line is hidden, the Explodable on this object
        // is exploded, and the collider becomes a trigger. The object is then destroyed 4 seconds
        // later.
        if (health < 0.1)
        {
            health = 0;
            enemy_bar.SetActive(false);
            anim.speed = 1;
            line.enabled = false;
            _explodable = GetComponent<Explodable>();
            _explodable.explode();
            coll.isTrigger = true;
            StartCoroutine(Destroy());
        }
        // Zero damage leaves the shared bar untouched.
        if (damage != 0)
        {
            Enemy_Hp.instance.UpdateHealth(health);
        }
    }
    public void Destroy_1()
    {
        Destroy(gameObject);
    }
    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(4);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// color1 falls 0.005 per frame to 0.001, holds 3 seconds, then ShadowTimerEnd raises it past 1
    /// and restarts the cycle.
    /// </summary>
    IEnumerator ShadowTimerStart()
    {
        while (color1>0.001)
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
        while (color1<=1)
        {
            color1 += 0.005f;
            yield return 0;
        }
        StartCoroutine(ShadowTimerStart());
        StopCoroutine(ShadowTimerEnd());
    }
}
