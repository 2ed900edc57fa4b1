/*
 * Moves a bird between perch points. Each physics step casts a ray left and right against layer
 * over distance check. A hit sets isFlying and faces the sprite toward StartA, and the bird then
 * moves to StartA at Speed per second. It lands on entering a collider tagged crow, and then picks
 * a different perch from A_fall.
 */
using System.Collections.Generic;
using UnityEngine;

public class Crow : MonoBehaviour
{
    public List<Transform> A_fall;
    public Transform StartA;
    public int PS;
    public float Speed;
    Animator anim;
    [Header("射线检测")]
    public LayerMask layer;
    public float check;
    public bool isTouchLE;
    public bool isTouchRI;
    public bool isFlying;
    void Start()
    {
        anim = GetComponent<Animator>();
    }


    void FixedUpdate()
    {
        anim.SetBool("flying", isFlying);
        //射线检测到player 飞行
        isTouchRI = Physics2D.Raycast(transform.position, transform.right, check, layer);
        isTouchLE = Physics2D.Raycast(transform.position, -transform.right, check, layer);

        if (isTouchLE || isTouchRI)
        {
            isFlying = true;

            //检测玩家在起始点的方位
            if (transform.position.x > StartA.position.x)
            {
                // A negative X scale mirrors the sprite while StartA lies to the left.
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else if (transform.position.x < StartA.position.x)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }

        }
        if (isFlying)
        {
            //位置移动到飞行点
            transform.position = Vector3.MoveTowards(transform.position, StartA.position, Speed * Time.deltaTime);
        }

    }

    private void OnTriggerEnter2D(Collider2D co)
    {
        //落脚点
        if(co.CompareTag("crow"))
        {
            Debug.Log("FFFFF");
            isFlying = false;
            anim.SetBool("flying", isFlying);
            // Integer Random.Range excludes 7, giving indexes 0 to 6, so A_fall needs at least
            // seven entries; the loop draws again until the perch's name differs from the current
            // one.
            PS = Random.Range(0, 7);
            while (A_fall[PS].name == StartA.name)
            {
                PS = Random.Range(0, 7);
            }
            StartA = A_fall[PS];
        }

    }
}
