using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in is one global world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds its scene on a fresh world, as a level load would.</summary>
public abstract class Scene
{
    protected Scene()
    {
        Engine.Reset();
    }

    /// <summary>An inactive GameObject at (x, y): add its components, set their fields, then SetActive(true).</summary>
    protected static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged", int layer = 0)
    {
        var gameObject = new GameObject(name) { tag = tag, layer = layer };
        gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(x, y);
        return gameObject;
    }

    protected static BoxCollider2D Box(GameObject gameObject, bool isTrigger, float width = 1, float height = 1)
    {
        var box = gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = isTrigger;
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>The newest live object of that name (a pool's clone, say).</summary>
    protected static GameObject Find(string name) => Engine.Objects.Last(o => o.name == name);

    /// <summary>A health bar with its lagging background, hidden until the first hit.</summary>
    protected static GameObject Bar()
    {
        var bar = Obj("Enemy_Bar");
        var hp = bar.AddComponent<Enemy_Hp>();
        hp.HP = bar.AddComponent<Image>();
        hp.HP_BK = bar.AddComponent<Image>();
        hp.Speed = 0.01f;
        return bar;
    }

    /// <summary>An enemy on ground from x-3 to x+3 (layer 8), walking at speed toward B (x+6), A at x-6.</summary>
    protected static T Patrol<T>(float x, float speed = 0) where T : Enemy, new()
    {
        var ground = Obj("Ground", x, -1, layer: 8);
        Box(ground, false, 6, 1);
        ground.SetActive(true);
        var a = Obj("A", x - 6);
        var b = Obj("B", x + 6);
        var body = Obj(typeof(T).Name, x, 0, "Enemy");
        var enemy = body.AddComponent<T>();
        enemy.anim = body.AddComponent<Animator>();
        body.AddComponent<Rigidbody2D>();
        Box(body, true, 6, 2);
        enemy.PointA = a.transform;
        enemy.PointB = b.transform;
        enemy.AB = enemy.PointB;
        enemy.ground = 1 << 8;
        enemy.Player = 1 << 9;
        enemy.offestXY = new Vector2(0.5f, 0);
        enemy.offestXY1 = new Vector2(0.5f, -1);
        enemy.CheckGround = true;
        enemy.CheckFrontX = 1;
        enemy.AttackRange = 1;
        enemy.Health = 1;
        enemy.Speed = speed;
        enemy.isCanMove = true;
        enemy.Enemy_Bar = Bar();
        body.SetActive(true);
        return enemy;
    }

    protected static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();
}
