// The start: does the engine's part for one small level, built the way its scene would be
// (GameObjects with the game's components, the Inspector's values set in code, blank placeholders
// for art), and runs its frames on the engine stand-in, printing what happens.
using System;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>An inactive object: its components are added and set before it wakes.</summary>
    static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged", int layer = 0)
    {
        var gameObject = new GameObject(name) { tag = tag, layer = layer };
        gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(x, y);
        return gameObject;
    }

    static BoxCollider2D Box(GameObject gameObject, bool isTrigger, float width = 1, float height = 1)
    {
        var box = gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = isTrigger;
        box.size = new Vector2(width, height);
        return box;
    }

    static AudioClip[] Clips(string prefix, int count) =>
        Enumerable.Range(1, count).Select(i => new AudioClip { name = prefix + i }).ToArray();

    static void Main()
    {
        var audio = Obj("AudioManage");
        var manage = audio.AddComponent<AudioManage>();
        manage.SwordAttack = Clips("sword hit ", 3);
        manage.Sword_InAir_Attack = Clips("sword swing ", 3);
        audio.SetActive(true);

        var pool = Obj("Prefab_Pool");
        var pools = pool.AddComponent<Prefab_Pool>();
        pools.Riot1VFX = Obj("Riot1VFX");
        pools.Riot2VFX = Obj("Riot2VFX");
        pools.Riot3VFX = Obj("Riot3VFX");
        pools.Sword1VFX = Obj("Sword1VFX");
        pools.Sword2VFX = Obj("Sword2VFX");
        pools.Sword3VFX = Obj("Sword3VFX");
        pools.AxeBlood_VFX = Obj("AxeBlood_VFX");
        pools.ToPlayer_Blood = Obj("ToPlayer_Blood");
        pool.SetActive(true);

        var camera = Obj("CM vcam");
        camera.AddComponent<CinemachineVirtualCamera>().AddCinemachineComponent<CinemachineFramingTransposer>();
        camera.AddComponent<CmameraVcam>().ViewSize = 3.32f;
        camera.SetActive(true);
        var frameRate = Obj("Frame_Rate");
        frameRate.AddComponent<Frame_Rate>();
        frameRate.SetActive(true);

        var player = Obj("Player", 0, 0, "Player", 9);
        var controller = player.AddComponent<PlayerController>();
        var playerAnim = player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        Box(player, false);
        controller.Health = 1;
        controller.SwordState = true;
        player.SetActive(true);
        var hitbox = Obj("Sword hitbox", 1, 0);
        var hit = hitbox.AddComponent<Player_Hit>();
        hit.player = player;
        hit.MyInpulse = hitbox.AddComponent<CinemachineCollisionImpulseSource>();
        Box(hitbox, true);

        var ground = Obj("Ground", 3, -1, layer: 8);
        Box(ground, false, 8, 1);
        ground.SetActive(true);
        var bar = Obj("Enemy_Bar");
        var hp = bar.AddComponent<Enemy_Hp>();
        hp.HP = bar.AddComponent<Image>();
        hp.HP_BK = bar.AddComponent<Image>();
        hp.Speed = 0.01f;
        var body = Obj("Skeleton", 1.5f, 0, "Enemy");
        var skeleton = body.AddComponent<Skeleton_Enemy>();
        skeleton.anim = body.AddComponent<Animator>();
        body.AddComponent<Rigidbody2D>();
        Box(body, true, 6, 2);
        skeleton.PointA = Obj("A", -4).transform;
        skeleton.PointB = Obj("B", 8).transform;
        skeleton.AB = skeleton.PointB;
        skeleton.ground = 1 << 8;
        skeleton.Player = 1 << 9;
        skeleton.offestXY = new Vector2(0.5f, 0);
        skeleton.offestXY1 = new Vector2(0.5f, -1);
        skeleton.CheckGround = true;
        skeleton.CheckFrontX = 1;
        skeleton.AttackRange = 1;
        skeleton.Health = 0.6f;
        skeleton.Speed = 1;
        skeleton.isCanMove = true;
        skeleton.Enemy_Bar = bar;
        body.SetActive(true);
        Engine.Step();

        foreach (var state in new[] { "attack-sword-1", "attack_sword_2", "attack-sword-3" })
        {
            // The attack animation: its state, the hitbox on for a frame, then off while it recovers.
            playerAnim.Play(state, 0);
            hitbox.SetActive(true);
            Engine.Step();
            hitbox.SetActive(false);
            var effect = Engine.Objects.Last(o => o.name.EndsWith("(Clone)"));
            Console.WriteLine($"{state}: clip '{AudioManage.GetInstance().GetComponent<AudioSource>().clip.name}', " +
                $"skeleton health {skeleton.Health:0.00}, bar {hp.HP.fillAmount:0.00}, " +
                $"effect {effect.name} at x {effect.transform.position.x:0.00}, player animator speed {playerAnim.speed}");
            Engine.Step(9);
            Console.WriteLine($"  after the hit-stop: player animator speed {playerAnim.speed}");
        }
        Console.WriteLine($"skeleton dead: {skeleton.anim.GetBool("death")}, bar shown: {bar.activeSelf}, camera impulses: {Engine.Impulses}");
        Console.WriteLine($"frame-rate label: {Engine.Labels.Single().text}");
    }
}
