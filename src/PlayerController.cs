using UnityEngine;

/// <summary>
/// The player: health, the held weapon, and the animator speed that Player_Hit freezes for hit-stop.
/// </summary>
public class PlayerController : MonoBehaviour, IDamageable
{
    public static PlayerController instance;
    [Header("人物组件")]
    public Rigidbody2D rb;
    private Animator anim;
    [Header("人物状态")]
    public float Health;//人物血量
    public bool SwordState;//true 持剑 false 拳头
    public bool isChangAnimatorSpeed;
    void Awake()
    {
        instance = this;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        isChangAnimatorSpeed = true;
    }
    private void Update()
    {
        // Player_Hit.AnimPlay clears the flag when the hit-stop is over, so the animation plays again.
        if (!isChangAnimatorSpeed)
        {
            anim.speed = 1;
            isChangAnimatorSpeed = true;
        }
    }
    public void GetHit(float damage)
    {
        Health -= damage;
        anim.SetTrigger("hurt");
    }
}
