/*
 * Runs a 2D enemy that patrols between two points and chases and attacks players. Each frame
 * CheckLine sets the facing from the rotation and casts a line for a player in front and a line
 * for ground ahead. Each physics step Movement walks along x toward AB, pausing and turning at a
 * ledge, and Attack fires the attack trigger when a tracked player is in range. The trigger
 * callbacks keep Attacklist filled with player transforms and point AB at its first entry.
 * StopWalk points AB back at a patrol point after a one-second pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CMF;
public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so with several enemies it holds the last one awoken.
    /// </summary>
    public static Enemy instance;
    [Header("怪物组件加载")]
    private Rigidbody2D rb;
    public Animator anim;
    [Header("怪物巡逻位置")]
    public float FaceInt;

    public LayerMask ground;
    public LayerMask Player;
    /// <summary>
    /// offestXY and offestXY1 are the ends of the ground probe, relative to the position. Their x
    /// is mirrored when FaceInt is 1.
    /// </summary>
    public Vector2 offestXY;
    public Vector2 offestXY1;

    /// <summary>
    /// false means the ground probe hit nothing, which Movement treats as a ledge.
    /// </summary>
    public bool CheckGround;

    public Transform PointA, PointB;
    /// <summary>
    /// AB is the current move target: PointA, PointB or a tracked player transform.
    /// </summary>
    public Transform AB;
    [Header("怪物各类属性")]
    public float  Health;//怪物血量
    public float Speed;

    /// <summary>
    /// Only Player-tagged colliders are added, each once.
    /// </summary>
    public List<Transform> Attacklist = new List<Transform>();
    public bool isCanMove;

    public float AttackRange;
    public bool isattacking;
    public bool checkfrontPL;
    public float CheckFrontX;
    [Header("血条组件")]
    public GameObject Enemy_Bar;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }
    private void Update()
    {
        CheckLine();
    }
    public void FixedUpdate()
    {
        Movement();
        Attack();
        // A player is tracked and closer than 1.3 units but not seen by the front line, so it must
        // be behind. The enemy flips: facing 0 turns to 180 degrees, facing 1 turns to 0.
        if (Attacklist.Count != 0 && Vector2.Distance(transform.position, AB.position) < 1.3f && !checkfrontPL)
        {
            if (FaceInt == 0)
            {
                transform.SetPositionAndRotation(transform.position, Quaternion.Euler(0, 180, 0));
            }
            else
                transform.SetPositionAndRotation(transform.position, Quaternion.Euler(0, 0, 0));
        }
    }
    public void Movement()
    {
        // At a ledge, the target's name decides the turn. From "A" it faces 0 degrees and heads
        // for PointB; from "B" it faces 180 and heads for PointA. StopWalk then picks the same
        // point from the new facing.
        if (!CheckGround)
        {
            if (AB.gameObject.name == "A" && Attacklist.Count == 0)
            {
                StartCoroutine(StopWalk());
                transform.SetPositionAndRotation(transform.position, Quaternion.identity);
                AB = PointB;
            }
            else
            if (AB.gameObject.name == "B" && Attacklist.Count == 0)
            {
                StartCoroutine(StopWalk());
                transform.SetPositionAndRotation(transform.position, Quaternion.Euler(0, 180, 0));
                AB = PointA;
            }
            else
            if (AB.gameObject.name == "Player" && isCanMove)
            {
                StartCoroutine(StopWalk());
                transform.SetPositionAndRotation(transform.position, Quaternion.Euler(0, 180, 0));
            }
        }
        if (isCanMove)
        {
            // Only x changes, so y is left to the rigidbody. For example, x=2, target x=5, Speed 2
            // and deltaTime 0.02 give x=2.04.
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(AB.position.x, transform.position.y), Speed * Time.deltaTime);
        }

    }
    public void Attack()
    {
        if (Attacklist.Count != 0)
        {
            // isattacking is set and cleared in the same call, so it never blocks a later step.
            // The trigger can be set on every step while in range, unless layer 1 is playing
            // "hurt".
            if (Vector2.Distance(transform.position, AB.position) < AttackRange && !isattacking)
            {
                if (!anim.GetCurrentAnimatorStateInfo(1).IsName("hurt"))
                {
                    isattacking = true;
                    anim.SetTrigger("attack");
                    isattacking = false;
                }
            }
        }

    }
    /// <summary>
    /// 攻击范围
    /// </summary>
    /// <param name="collision"></param>

    public void OnTriggerExit2D(Collider2D collision)
    {
        // Colliders that were never added make Remove return false and change nothing.
        Attacklist.Remove(collision.transform);
        // With the last target gone, patrol resumes toward the point matching the facing, as
        // after StopWalk.
        if (Attacklist.Count == 0 && AB == collision.transform)
        {
            AB = FaceInt == 1 ? PointA : PointB;
        }
    }
    
    /// <summary>
    /// Contains keeps duplicates out. AB always follows the first player that entered, not the
    /// newest one.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D co)
    {
        if (!Attacklist.Contains(co.transform) && co.CompareTag("Player"))
        {
            Attacklist.Add(co.transform);

            AB = Attacklist[0];
        }
    }
    /// <summary>
    /// While a player stays inside, this re-pins AB to the first target each step. That overrides
    /// the patrol point StopWalk sets.
    /// </summary>
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (Attacklist.Count != 0)
        {
            AB = Attacklist[0];
        }

    }
    /// <summary>
    /// Draws the same two lines that CheckLine casts, mirrored by FaceInt, for the editor view.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if (FaceInt == 0)
        {
            Gizmos.DrawLine(transform.position, new Vector3(transform.position.x + CheckFrontX, transform.position.y, 0));
            Gizmos.DrawLine(new Vector3(transform.position.x + offestXY.x, transform.position.y + offestXY.y, 0),
            new Vector3(transform.position.x + offestXY1.x, transform.position.y + offestXY1.y, 0));
        }
        else
        {
            Gizmos.DrawLine(transform.position, new Vector3(transform.position.x - CheckFrontX, transform.position.y, 0));
            Gizmos.DrawLine(new Vector3(transform.position.x - offestXY.x, transform.position.y + offestXY.y, 0),
            new Vector3(transform.position.x - offestXY1.x, transform.position.y + offestXY1.y, 0));
        }
    }
    public void CheckLine()
    {
        // This reads the quaternion y component, not an Euler angle. It is 0 for Euler(0,0,0) and
        // 1 for Euler(0,180,0).
        if (transform.localRotation.y != 0)
        {
            FaceInt = 1;
        }
        else
        {
            FaceInt = 0;
        }
        if (FaceInt == 0)
        {
            checkfrontPL = Physics2D.Linecast(transform.position, new Vector2(transform.position.x + CheckFrontX, transform.position.y), Player);
            CheckGround = Physics2D.Linecast(new Vector2(transform.position.x + offestXY.x, transform.position.y + offestXY.y), new Vector2(transform.position.x + offestXY1.x, transform.position.y + offestXY1.y), ground);
        }
        else
        {
            checkfrontPL = Physics2D.Linecast(transform.position, new Vector2(transform.position.x - CheckFrontX, transform.position.y), Player);
            CheckGround = Physics2D.Linecast(new Vector2(transform.position.x - offestXY.x, transform.position.y + offestXY.y), new Vector2(transform.position.x - offestXY1.x, transform.position.y + offestXY1.y), ground);
        }

    }
    /// <summary>
    /// Stops the walk animation and movement for one second, then resumes toward PointA when facing
    /// 1 and PointB when facing 0.
    /// </summary>
    IEnumerator StopWalk()
    {
        anim.SetBool("iswalk", false);
        isCanMove = false;
        yield return new WaitForSeconds(1);
        anim.SetBool("iswalk", true);
        if (FaceInt == 1)
        {
            AB = PointA;
        }
        else
        {
            AB = PointB;
        }
        isCanMove = true;
        StopCoroutine(StopWalk());

    }
}
