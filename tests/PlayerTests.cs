/*
 * Checks the player's melee and the audio manager through whole frames. The constructor builds
 * each test's scene: an audio manager whose clip names equal their keys, an effect pool whose
 * GameObject fields are filled by reflection with objects named after those fields, a solid player
 * on layer 9, an inactive hitbox at x 1 and a skeleton at 1.5, then one step. Swing plays an
 * attack state and enables the hitbox for one step. The assertions then read the shared source's
 * clip, the enemy's health, the spawned clone, the animator speed and Engine.Impulses.
 */
using System;
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using Xunit;

/// <summary>The player's melee hits and the sounds and effects they bring.</summary>
public class PlayerTests : Scene
{
    readonly AudioSource sound;
    readonly PlayerController player;
    readonly Animator playerAnim;
    readonly Player_Hit hit;
    readonly Skeleton_Enemy enemy;

    public PlayerTests()
    {
        // Each clip list is indexed by the keys the tests pass, and every played clip lands on the
        // one AudioSource of this object.
        var audio = Obj("AudioManage");
        var manage = audio.AddComponent<AudioManage>();
        manage.SwordAttack = Clips("SW1", "SW2", "SW3");
        manage.Sword_InAir_Attack = Clips("SW4", "SW5", "SW6");
        manage.RiotAttack = Clips("RT1", "RT2", "RT3", "RT_Dash");
        manage.Riot_Foot_Attack = Clips("FT1", "FT2", "FT3");
        manage.Riot_Emepy = Clips("RT_Air1", "RT_Air2", "RT_Air3", "RT_Dash_Air");
        manage.Riot_Foot_Emepy = Clips("FT_Air1", "FT_Air2");
        audio.SetActive(true);
        sound = audio.GetComponent<AudioSource>();

        var pool = Obj("Prefab_Pool");
        var pools = pool.AddComponent<Prefab_Pool>();
        // Each effect is later found by its field name plus "(Clone)", so the pool's fields must
        // carry these names.
        foreach (var effect in typeof(Prefab_Pool).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            effect.SetValue(pools, Obj(effect.Name));
        pool.SetActive(true);

        var body = Obj("Player", 0, 0, "Player", 9);
        player = body.AddComponent<PlayerController>();
        playerAnim = body.AddComponent<Animator>();
        body.AddComponent<Rigidbody2D>();
        Box(body, false);
        player.Health = 1;
        body.SetActive(true);

        // The hitbox is left inactive here; enabling it is what starts each swing.
        var hitbox = Obj("Hitbox", 1, 0);
        hit = hitbox.AddComponent<Player_Hit>();
        hit.player = body;
        hit.MyInpulse = hitbox.AddComponent<CinemachineCollisionImpulseSource>();
        Box(hitbox, true);

        enemy = Patrol<Skeleton_Enemy>(1.5f);
        // One step settles the scene. xUnit builds a new instance, and so a new scene, for each
        // test.
        Engine.Step();
    }

    /// <summary>The attack animation: its state, then the hitbox on for a frame.</summary>
    void Swing(bool sword, string state)
    {
        // SwordState is set before the state plays, so the hit sees both.
        player.SwordState = sword;
        playerAnim.Play(state, 0);
        hit.gameObject.SetActive(true);
        Engine.Step();
    }

    [Fact]
    public void Weapon_sounds_put_the_mapped_clip_on_the_one_shared_source()
    {
        // Every key of both sets plays a clip of that name, and the last one stays playing.
        foreach (var key in new[] { "SW1", "SW2", "SW3", "SW4", "SW5", "SW6" })
        {
            AudioManage.SwordFX_Music(key);
            Assert.Equal(key, sound.clip.name);
        }
        foreach (var key in new[] { "RT1", "RT2", "RT3", "RT_Dash", "FT1", "FT2", "FT3", "RT_Air1", "RT_Air2", "RT_Air3", "FT_Air1", "FT_Air2", "RT_Dash_Air" })
        {
            AudioManage.RiotFX_Music(key);
            Assert.Equal(key, sound.clip.name);
        }
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void An_unknown_sword_key_only_logs()
    {
        AudioManage.SwordFX_Music("SW2");
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // SW7 is not a sword key: a message goes to the console, captured here, and the clip from
        // SW2 stays.
        AudioManage.SwordFX_Music("SW7");
        Console.SetOut(console);
        Assert.Contains("出错了", log.ToString());
        Assert.Equal("SW2", sound.clip.name);
    }

    [Fact]
    public void The_first_AudioManage_survives_a_scene_load_and_a_duplicate_destroys_itself()
    {
        var first = AudioManage.GetInstance();
        // A second AudioManage destroys itself when activated. A scene load then removes the
        // player but keeps the first instance.
        var duplicate = Obj("AudioManage");
        duplicate.AddComponent<AudioManage>();
        duplicate.SetActive(true);
        Assert.True(duplicate == null);
        Engine.LoadScene();
        Assert.True(player == null);
        Assert.True(first != null);
        Assert.Same(first, AudioManage.GetInstance());
    }

    [Fact]
    public void A_heavy_sword_hit_damages_plays_spawns_shakes_and_stops_the_animation_until_AnimPlay()
    {
        // A heavy sword hit does 0.3 damage, leaving 0.7. It plays SW3, places the effect at the
        // enemy's x of 1.5, raises one camera impulse and halts the animator.
        Swing(true, "attack-sword-3");
        Assert.Equal(0.7f, enemy.Health, 3);
        Assert.Equal("SW3", sound.clip.name);
        var effect = Find("Sword3VFX(Clone)");
        Assert.True(effect.activeSelf);
        Assert.Equal(1.5f, effect.transform.position.x);
        Assert.Equal(1, Engine.Impulses);
        Assert.Equal(0, playerAnim.speed);
        // The halt lasts past five steps in all and ends by the seventh, giving speed 1 back.
        Engine.Step(4);
        Assert.Equal(0, playerAnim.speed);
        Engine.Step(2);
        Assert.Equal(1, playerAnim.speed);
    }

    /// <summary>
    /// Each row gives the damage taken from full health, the clip, the effect, the animator speed
    /// after the step and the impulse count. The Axeing row plays SW3 even though SwordState is
    /// false.
    /// </summary>
    [Theory]
    [InlineData(true, "attack-sword-1", 0.1f, "SW1", "Sword1VFX", 1, 0)]
    [InlineData(false, "attack_Riot_3", 0.25f, "RT3", "Riot3VFX", 0, 1)]
    [InlineData(false, "attack_Foot_1", 0.1f, "FT1", "Riot2VFX", 1, 1)]
    [InlineData(false, "Axeing", 0.6f, "SW3", "AxeBlood_VFX", 0, 1)]
    public void Each_attack_state_has_its_damage_clip_effect_stop_and_shake(bool sword, string state, float damage, string clip, string effect, float speed, int impulses)
    {
        Swing(sword, state);
        Assert.Equal(1 - damage, enemy.Health, 3);
        Assert.Equal(clip, sound.clip.name);
        Assert.True(Find(effect + "(Clone)").activeSelf);
        Assert.Equal(speed, playerAnim.speed);
        Assert.Equal(impulses, Engine.Impulses);
    }

    [Fact]
    public void A_collider_not_tagged_Enemy_is_not_hit()
    {
        // A collider without the Enemy tag is ignored: there is no attack flag and no halt, and
        // the swing plays SW6, the clip for a miss in that state.
        var crate = Obj("Crate", 20, 0);
        Box(crate, false);
        crate.SetActive(true);
        hit.transform.position = new Vector3(20, 0);
        Swing(true, "attack-sword-3");
        Assert.False(hit.isAttack);
        Assert.Equal("SW6", sound.clip.name);
        Assert.Equal(1, playerAnim.speed);
    }

    [Theory]
    [InlineData(true, "attack_sword_2", "SW5")]
    [InlineData(false, "attack_Foot_2", "FT_Air2")]
    public void Enabling_the_hitbox_without_a_hit_plays_the_air_clip(bool sword, string state, string clip)
    {
        // Enabling the hitbox plays the state's air clip at once, before any step.
        player.SwordState = sword;
        playerAnim.Play(state, 0);
        hit.gameObject.SetActive(true);
        Assert.Equal(clip, sound.clip.name);

        // After a step the hitbox is re-enabled, and the RT1 played in between stays, so the air
        // clip is not played again.
        Engine.Step();
        hit.gameObject.SetActive(false);
        AudioManage.RiotFX_Music("RT1");
        hit.gameObject.SetActive(true);
        Assert.Equal("RT1", sound.clip.name);
    }

    [Fact]
    public void An_enemy_weapon_hurts_the_player_and_spills_blood_at_the_player()
    {
        // The weapon starts at y 5, clear of the player, so moving it to 0.5 gives a fresh overlap
        // on the next step.
        var weapon = Obj("Weapon", 0, 5);
        weapon.AddComponent<Enemy_hit>().AttackInt = 0.2f;
        Box(weapon, true);
        weapon.SetActive(true);
        Engine.Step();
        weapon.transform.position = new Vector3(0, 0.5f);
        Engine.Step();
        // 0.2 taken from full health leaves 0.8, sets hurt and spawns blood at the player's x.
        Assert.Equal(0.8f, player.Health, 3);
        Assert.True(playerAnim.GetBool("hurt"));
        var blood = Find("ToPlayer_Blood(Clone)");
        Assert.True(blood.activeSelf);
        Assert.Equal(0, blood.transform.position.x);
    }
}
