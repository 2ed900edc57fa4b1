/*
 * Handles a player attack hitbox touching an enemy. On each enemy contact it reads the player
 * animator's current layer-0 state, and for a known attack it plays the matching sound and calls
 * GetHit with a value set per attack. It also spawns a pooled effect and, for heavier hits, pauses
 * the animator and shakes the camera. isAttack links the paths: contact sets it, any trigger exit
 * clears it, and OnEnable plays InAirAttack's clip only while it is clear.
 */
using UnityEngine;
using Cinemachine;
public class Player_Hit : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last Player_Hit to wake is the one that other code reaches.
    /// </summary>
    public static Player_Hit instance;
    [Header("人物状态")]
    public GameObject player; //人物
    private Animator PlayerAnim;
    public float HitStop_AS;  //攻击停顿
    /// <summary>
    /// True from the first enemy contact until the next trigger exit of any collider.
    /// </summary>
    public bool isAttack = false;

    public CinemachineCollisionImpulseSource MyInpulse;//摄像机震动跟随

    private void Awake()
    {
        instance = this;
        PlayerAnim = player.GetComponent<Animator>();
        isAttack = false;
    }
    private void OnEnable()
    {
        // Each enable while isAttack is false plays the non-contact clip for the current attack
        // state.
        if(!isAttack)
        {
           InAirAttack();//空中攻击音效
        }
    }
    private void OnTriggerEnter2D(Collider2D co)
    {
       
        // Every Enemy-tagged collider that reaches a matched branch must carry an IDamageable,
        // since GetHit is called on it without a null check.
        if (co.gameObject.CompareTag("Enemy"))
        {
            isAttack = true;
            //近战攻击音效
            if (PlayerController.instance.SwordState == false)
            {
                //击中音效
                //拳击攻击音效
                if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_1"))
                {
                    // Per-state values: Riot_1 0.1 damage with a 0.1 s stop, Riot_2 0.15 with 0.1
                    // s, Riot_3 0.25 with 0.15 s and a shake, Riot_Dash1 0.1 with 0.15 s and a
                    // shake, Foot_2 0.35 with 0.1 s and a shake.
                    Prefab_Pool.instance.GetFormPool_Riot1VFX(co.transform.position);
                    // Speed 0 freezes the player animator for a hit stop, and the Invoke delay
                    // sets the stop length in scaled time. AnimPlay only clears PlayerController's
                    // isChangAnimatorSpeed; this script never sets the speed back.
                    PlayerAnim.speed = 0;
                    co.GetComponent<IDamageable>().GetHit(0.1f);
                    Invoke("AnimPlay", 0.1f);
                    AudioManage.RiotFX_Music("RT1");
                }
                else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_2"))
                {
                    AudioManage.RiotFX_Music("RT2");
                    PlayerAnim.speed = 0;
                    co.GetComponent<IDamageable>().GetHit(0.15f);
                    Invoke("AnimPlay", 0.1f);
                    Prefab_Pool.instance.GetFormPool_Riot2VFX(co.transform.position);
                }
                else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_3"))
                {
                    AudioManage.RiotFX_Music("RT3");
                    PlayerAnim.speed = 0;
                    co.GetComponent<IDamageable>().GetHit(0.25f);
                    Invoke("AnimPlay", 0.15f);
                    MyInpulse.GenerateImpulse();
                    Prefab_Pool.instance.GetFormPool_Riot3VFX(co.transform.position);
                }
                else if(PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_Dash1"))
                {
                    AudioManage.RiotFX_Music("RT_Dash");
                    PlayerAnim.speed = 0;
                    co.GetComponent<IDamageable>().GetHit(0.1f);
                    Invoke("AnimPlay", 0.15f);
                    MyInpulse.GenerateImpulse();
                    Prefab_Pool.instance.GetFormPool_Riot1VFX(co.transform.position);
                }
                else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_1"))
                {
                    // No speed change here, so a Foot_1 hit shakes the camera but has no stop.
                    AudioManage.RiotFX_Music("FT1");
                    co.GetComponent<IDamageable>().GetHit(0.1f);
                    MyInpulse.GenerateImpulse();
                    Prefab_Pool.instance.GetFormPool_Riot2VFX(co.transform.position);
                }
                else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_2"))
                {
                    AudioManage.RiotFX_Music("FT2");
                    PlayerAnim.speed = 0;
                    co.GetComponent<IDamageable>().GetHit(0.35f);
                    Invoke("AnimPlay", 0.1f);
                    MyInpulse.GenerateImpulse();
                    Prefab_Pool.instance.GetFormPool_Riot2VFX(co.transform.position);
                }
            }
            else
            {
                // Sword hits 1 and 2 deal 0.1 and 0.2 with no stop or shake; only sword 3 pauses
                // for 0.1 s and shakes.
                if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack-sword-1"))
                {
                    AudioManage.SwordFX_Music("SW1");
                    co.GetComponent<IDamageable>().GetHit(0.1f);
                    Prefab_Pool.instance.GetFormPool_Sword1VFX(co.transform.position);
                }
                else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_sword_2"))
                {
                    AudioManage.SwordFX_Music("SW2");
                    co.GetComponent<IDamageable>().GetHit(0.2f);
                    Prefab_Pool.instance.GetFormPool_Sword2VFX(co.transform.position);
                }
                else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack-sword-3"))
                {
                    AudioManage.SwordFX_Music("SW3");
                    PlayerAnim.speed = 0;
                    co.GetComponent<IDamageable>().GetHit(0.3f);
                    Invoke("AnimPlay", 0.1f);
                    MyInpulse.GenerateImpulse();
                    Prefab_Pool.instance.GetFormPool_Sword3VFX(co.transform.position);
                }
            }
            // Sits outside the SwordState branch, so an Axeing hit applies in either mode. The
            // animator holds one state at a time, so this branch never runs together with one of
            // the branches above. It reuses the SW3 clip and has the largest values: 0.6 damage
            // and a 0.16 s stop.
            if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("Axeing"))
            {
                AudioManage.SwordFX_Music("SW3");
                PlayerAnim.speed = 0;
                //停顿
                co.GetComponent<IDamageable>().GetHit(0.6f);
                Invoke("AnimPlay", 0.16f);
                MyInpulse.GenerateImpulse();
                Prefab_Pool.instance.GetFormPool_AxeBlood_VFX(co.transform.position);
            }
        }
    }
    /// <summary>
    /// Follows the hit tables but uses the second clip set: riot states map to the RT_Air and
    /// FT_Air keys, and sword states map to SW4 to SW6. Axeing and unmatched states play nothing.
    /// </summary>
    void InAirAttack()
    {
        if (PlayerController.instance.SwordState == false)
        {
            if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_1")&& isAttack== false)
            {
                AudioManage.RiotFX_Music("RT_Air1");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_2") && isAttack == false)
            {
                AudioManage.RiotFX_Music("RT_Air2");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_3") && isAttack == false)
            {
                AudioManage.RiotFX_Music("RT_Air3");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Riot_Dash1") && isAttack == false)
            {
                AudioManage.RiotFX_Music("RT_Dash_Air");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_1") && isAttack == false)
            {
                AudioManage.RiotFX_Music("FT_Air1");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_Foot_2") && isAttack == false)
            {
                AudioManage.RiotFX_Music("FT_Air2");
            }
        }
        else
        {
            if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack-sword-1") && isAttack == false)
            {
                AudioManage.SwordFX_Music("SW4");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_sword_2") && isAttack == false)
            {
                AudioManage.SwordFX_Music("SW5");
            }
            else if (PlayerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack-sword-3") && isAttack == false)
            {
                AudioManage.SwordFX_Music("SW6");
            }
        }
    }
    /// <summary>
    /// Clears isAttack when any collider leaves, not only an enemy, so the next enable can play the
    /// non-contact clip again.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        isAttack = false;
    }
   
    void AnimPlay()
    {
        PlayerController.instance.isChangAnimatorSpeed = false;
    }
}
