/*
 * Plays player weapon sounds through one AudioSource on a singleton that persists across scenes.
 * Awake keeps the first instance, destroys later ones and adds the AudioSource. The static
 * SwordFX_Music and RiotFX_Music methods map a short string key to a fixed slot in one of the clip
 * arrays, load that clip into the source and play it. There is only one source, so each new call
 * replaces whatever clip was playing.
 */
using UnityEngine;


public class AudioManage : MonoBehaviour
{
    /// <summary>
    /// Only Awake sets this, and the static play methods read it directly, so calling them before
    /// any AudioManage has woken throws a null reference error.
    /// </summary>
    static AudioManage current;
    /// <summary>
    /// SwordAttack needs at least three clips (SW1 to SW3) and Sword_InAir_Attack needs three (SW4
    /// to SW6), or the matching key throws an index error.
    /// </summary>
    [Header("剑攻击音效")]
    public AudioClip[] SwordAttack;
    public AudioClip[] Sword_InAir_Attack;
    /// <summary>
    /// RiotAttack and Riot_Emepy are indexed 0 to 3, Riot_Foot_Attack 0 to 2 and Riot_Foot_Emepy 0
    /// to 1, so the inspector arrays must be at least that long.
    /// </summary>
    [Header("拳头攻击音效")]
    public AudioClip[] RiotAttack;
    public AudioClip[] Riot_Foot_Attack;
    public AudioClip[] Riot_Foot_Emepy;
    public AudioClip[] Riot_Emepy;
    /// <summary>
    /// Created in Awake rather than assigned in the inspector; every sound from both play methods
    /// goes through it.
    /// </summary>
    AudioSource Player_Weapons;

    public static AudioManage GetInstance()
    {
        return current;
    }
    private void Awake()
    {
        // The first instance becomes the singleton and survives scene loads; a different instance
        // found later destroys its own GameObject, so only one is left.
        if (current == null)
        {
            current = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (current != this)          //大场景和小场景都有 GameManager时 自杀
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        Player_Weapons = gameObject.AddComponent<AudioSource>();                   //动态添加Clip 使他成为小场景游戏管理器的组件
    }

    /// <summary>
    /// SW1 to SW3 pick SwordAttack[0..2] and SW4 to SW6 pick Sword_InAir_Attack[0..2]; for example,
    /// SW5 plays Sword_InAir_Attack[1]. Key matching is exact and case-sensitive.
    /// </summary>
    public static void SwordFX_Music(string name)
    {
        switch (name)
        {
            case "SW1":
                {
                    current.Player_Weapons.clip = current.SwordAttack[0];
                    current.Player_Weapons.Play();
                    break;
                }
            case "SW2":
                {
                    current.Player_Weapons.clip = current.SwordAttack[1];
                    current.Player_Weapons.Play();
                    break;
                }
            case "SW3":
                {
                    current.Player_Weapons.clip = current.SwordAttack[2];
                    current.Player_Weapons.Play();
                    break;
                }
            case "SW4":
                {
                    current.Player_Weapons.clip = current.Sword_InAir_Attack[0];
                    current.Player_Weapons.Play();
                    break;
                }
            case "SW5":
                {
                    current.Player_Weapons.clip = current.Sword_InAir_Attack[1];
                    current.Player_Weapons.Play();
                    break;
                }
            case "SW6":
                {
                    current.Player_Weapons.clip = current.Sword_InAir_Attack[2];
                    current.Player_Weapons.Play();
                    break;
                }


            // Any other key, null included, only logs a message and leaves the source as it was.
            default:
                Debug.Log("出错了");
                break;
        }
    }
    /// <summary>
    /// RT1 to RT3 and RT_Dash map to RiotAttack[0..3], FT1 to FT3 to Riot_Foot_Attack[0..2],
    /// RT_Air1 to RT_Air3 and RT_Dash_Air to Riot_Emepy[0..3], and FT_Air1 and FT_Air2 to
    /// Riot_Foot_Emepy[0..1]. There is no default case, so an unknown key plays nothing and logs
    /// nothing.
    /// </summary>
    public static void RiotFX_Music(string name)
    {
        switch (name)
        {
            case "RT1":
                {
                    current.Player_Weapons.clip = current.RiotAttack[0];
                    current.Player_Weapons.Play();
                    break;
                }
            case "RT2":
                {
                    current.Player_Weapons.clip = current.RiotAttack[1];
                    current.Player_Weapons.Play();
                    break;
                }
            case "RT3":
                {
                    current.Player_Weapons.clip = current.RiotAttack[2];
                    current.Player_Weapons.Play();
                    break;
                }
            case "RT_Dash":
                {
                    current.Player_Weapons.clip = current.RiotAttack[3];
                    current.Player_Weapons.Play();
                    break;
                }
            case "FT1":
                {
                    current.Player_Weapons.clip = current.Riot_Foot_Attack[0];
                    current.Player_Weapons.Play();
                    break;
                }
            case "FT2":
                {
                    current.Player_Weapons.clip = current.Riot_Foot_Attack[1];
                    current.Player_Weapons.Play();
                    break;
                }
            case "FT3":
                {
                    current.Player_Weapons.clip = current.Riot_Foot_Attack[2];
                    current.Player_Weapons.Play();
                    break;
                }


            case "RT_Air1":
                {
                    current.Player_Weapons.clip = current.Riot_Emepy[0];
                    current.Player_Weapons.Play();
                    break;
                }
            case "RT_Air2":
                {
                    current.Player_Weapons.clip = current.Riot_Emepy[1];
                    current.Player_Weapons.Play();
                    break;
                }
            case "RT_Air3":
                {
                    current.Player_Weapons.clip = current.Riot_Emepy[2];
                    current.Player_Weapons.Play();
                    break;
                }
            case "FT_Air1":
                {
                    current.Player_Weapons.clip = current.Riot_Foot_Emepy[0];
                    current.Player_Weapons.Play();
                    break;
                }
            case "FT_Air2":
                {
                    current.Player_Weapons.clip = current.Riot_Foot_Emepy[1];
                    current.Player_Weapons.Play();
                    break;
                }
            case "RT_Dash_Air":
                {
                    current.Player_Weapons.clip = current.Riot_Emepy[3];
                    current.Player_Weapons.Play();
                    break;
                }
        }
    }
}
