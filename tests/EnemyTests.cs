/*
 * Checks the enemies over stepped frames: patrolling and chasing skeletons, hits and death for two
 * enemy kinds, the health bar's two fills, the attack animation state, the stone turret with its
 * laser, and the crow. The speeds in the assertions fit a step of 0.02 seconds, as speed 2 moving
 * 0.04 per step. The player is put on layer 9, and the turret and crow masks are 1 << 9, so their
 * checks find it. Turret calls Beam and fills the shared turret, laser and player fields, and the
 * turret reads the laser's line, so Beam has to run before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The enemies: patrol, chase, damage, the health bar, the stone turret, its laser and the crow.</summary>
public class EnemyTests : Scene
{
    [Fact]
    public void An_enemy_walks_toward_B_pauses_at_the_ledge_turns_and_heads_for_A()
    {
        // At speed 2, one step moves 0.04 toward B.
        var enemy = Patrol<Skeleton_Enemy>(0, speed: 2);
        Engine.Step();
        Assert.Equal(0.04f, enemy.transform.position.x, 4);
        // Steps until the enemy stops at the ledge. The cap of 100 makes a missing stop fail the
        // range check rather than hang the test.
        for (int i = 0; i < 100 && enemy.isCanMove; i++) Engine.Step();
        Assert.InRange(enemy.transform.position.x, 2.5f, 2.6f);
        Assert.False(enemy.anim.GetBool("iswalk"));
        Assert.Equal(1, enemy.FaceInt);
        // The pause lasts under 50 steps. Afterwards the enemy walks again with A as its target,
        // moving 0.04 the other way each step.
        Engine.Step(50);
        Assert.True(enemy.anim.GetBool("iswalk"));
        Assert.Same(enemy.PointA, enemy.AB);
        float x = enemy.transform.position.x;
        Engine.Step();
        Assert.Equal(x - 0.04f, enemy.transform.position.x, 4);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void A_player_in_its_trigger_is_chased_faced_and_attacked_unless_it_is_hurt(bool hurt)
    {
        var enemy = Patrol<Skeleton_Enemy>(0, speed: 2);
        // The player at -0.8 on layer 9 is close enough to become the target within two steps.
        var player = Obj("Player", -0.8f, 0, "Player", 9);
        Box(player, false);
        player.SetActive(true);
        // Playing hurt on animator layer 1 must keep the attack flag off, while the chase and the
        // facing still happen.
        if (hurt) enemy.anim.Play("hurt", 1);
        Engine.Step(2);
        Assert.Same(player.transform, enemy.AB);
        Assert.Equal(1, enemy.FaceInt);
        Assert.Equal(!hurt, enemy.anim.GetBool("attack"));
        // Moving the player far away hands the target back to PointA after one step.
        player.transform.position = new Vector3(-10, 0);
        Engine.Step();
        Assert.Same(enemy.PointA, enemy.AB);
    }

    [Fact]
    public void A_player_beyond_the_ledge_holds_the_chasing_enemy_at_the_ledge()
    {
        var enemy = Patrol<Skeleton_Enemy>(0, speed: 2);
        // At 3.4 the player lies past the ledge, so after 150 steps the chaser still waits between
        // 2.5 and 2.7 and is not walking.
        var player = Obj("Player", 3.4f, 0, "Player", 9);
        Box(player, false);
        player.SetActive(true);
        Engine.Step(150);
        Assert.InRange(enemy.transform.position.x, 2.5f, 2.7f);
        Assert.False(enemy.anim.GetBool("iswalk"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Hits_take_health_show_the_bar_and_kill_below_a_tenth(bool redSword)
    {
        // Runs for both enemy kinds through the IDamageable interface.
        Enemy enemy = redSword ? Patrol<Red_Sword_Enemy>(0) : Patrol<Skeleton_Enemy>(0);
        var target = (IDamageable)enemy;
        enemy.Health = 0.9f;
        // A zero-damage hit still shows the bar.
        target.GetHit(0);
        Assert.True(enemy.Enemy_Bar.activeSelf);
        Assert.Equal(1, Enemy_Hp.instance.HP.fillAmount);
        // 0.9 minus 0.2 leaves 0.7; the shared bar's fill shows the same value, and hurt is set.
        target.GetHit(0.2f);
        Assert.Equal(0.7f, enemy.Health, 4);
        Assert.Equal(0.7f, Enemy_Hp.instance.HP.fillAmount, 4);
        Assert.True(enemy.anim.GetBool("hurt"));
        // 0.7 minus 0.65 leaves 0.05, which is under a tenth, so the enemy dies: health is set to
        // 0, death is set, movement stops and the bar is hidden and emptied.
        target.GetHit(0.65f);
        Assert.Equal(0, enemy.Health);
        Assert.True(enemy.anim.GetBool("death"));
        Assert.False(enemy.isCanMove);
        Assert.False(enemy.Enemy_Bar.activeSelf);
        Assert.Equal(0, Enemy_Hp.instance.HP.fillAmount);
    }

    [Fact]
    public void The_background_fill_drains_down_to_the_health_and_snaps_up()
    {
        var hp = Bar().GetComponent<Enemy_Hp>();
        hp.Speed = 0.1f;
        hp.gameObject.SetActive(true);
        // The front fill takes 0.5 at once, while the background falls by Speed 0.1 per step: 0.9
        // after one step and 0.5 after four more. The remaining steps check that it stops there.
        hp.UpdateHealth(0.5f);
        Engine.Step();
        Assert.Equal(0.5f, hp.HP.fillAmount);
        Assert.Equal(0.9f, hp.HP_BK.fillAmount, 4);
        Engine.Step(6);
        Assert.Equal(0.5f, hp.HP_BK.fillAmount);
        // A rise is not eased: the background meets 0.8 in a single step.
        hp.UpdateHealth(0.8f);
        Engine.Step();
        Assert.Equal(0.8f, hp.HP_BK.fillAmount);
    }

    [Fact]
    public void The_attack_state_locks_only_its_own_enemy()
    {
        // Two enemies share one state object. Entering with the first one's animator must lock
        // only that enemy, and exiting frees it.
        var first = Patrol<Skeleton_Enemy>(0);
        var second = Patrol<Skeleton_Enemy>(20);
        var state = new Animation_Enemy_AttackExit();
        state.OnStateEnter(first.anim, default, 0);
        Assert.False(first.isCanMove);
        Assert.True(second.isCanMove);
        state.OnStateExit(first.anim, default, 0);
        Assert.True(first.isCanMove);
    }

    /// <summary>
    /// Set by Turret and Beam and shared by the turret tests.
    /// </summary>
    Stone_enemy turret;
    Laser laser;
    PlayerController player;

    /// <summary>A stone turret with its laser, and the player 2 to its left inside its trigger.</summary>
    void Turret(bool boss = false)
    {
        // The player stands at -2, inside the turret's 6 by 2 trigger centred at 0, on the layer 9
        // that the turret's mask selects.
        var body = Obj("Player", -2, 0, "Player", 9);
        player = body.AddComponent<PlayerController>();
        body.AddComponent<Animator>();
        Box(body, false);
        player.Health = 1;
        body.SetActive(true);

        Beam(body);

        var stone = Obj("Stone", 0, 0, "Enemy");
        turret = stone.AddComponent<Stone_enemy>();
        stone.AddComponent<SpriteRenderer>();
        stone.AddComponent<Animator>();
        stone.AddComponent<Explodable>();
        turret.coll = Box(stone, true, 6, 2);
        turret.health = 1;
        turret.color1 = 1;
        turret.isBOOS = boss;
        // The turret drives the laser's own line, so Beam must have run first.
        turret.line = laser.line;
        turret.layer = 1 << 9;
        turret.check = 3;
        turret.player = body;
        turret.Parlight = Obj("Parlight");
        turret.enemy_bar = Bar();
        stone.SetActive(true);
    }

    void Beam(GameObject target)
    {
        // Builds a laser aimed at target, firing from the laser's own position, with one particle
        // system.
        var beam = Obj("Laser");
        laser = beam.AddComponent<Laser>();
        laser.line = beam.AddComponent<LineRenderer>();
        laser.firePoint = beam.transform;
        laser.player = target;
        laser.particles.Add(beam.AddComponent<ParticleSystem>());
        beam.SetActive(true);
    }

    [Fact]
    public void The_turret_drains_turns_to_and_lasers_a_player_in_range_and_stops_when_it_leaves()
    {
        Turret();
        var anim = turret.GetComponent<Animator>();
        // Four steps let the turret find the player, light up, turn and start the laser, which
        // ends at the player's x of -2.
        Engine.Step(4);
        Assert.True(turret.Parlight.activeSelf);
        Assert.NotEqual(0, turret.transform.rotation.y);
        Assert.True(anim.GetBool("laser"));
        Assert.True(laser.line.enabled);
        Assert.Equal(-2, laser.line.GetPosition(1).x);
        float health = player.Health;
        // While the laser is on, each step drains 0.001 from the player's health.
        Engine.Step();
        Assert.Equal(health - 0.001f, player.Health, 5);

        // The animation events arrive as messages: stop, then open, leaves the animator at speed 0
        // with the laser particles playing.
        turret.gameObject.SendMessage("AnimPlayStop");
        turret.gameObject.SendMessage("AnimPlayOpen");
        Engine.Step();
        Assert.Equal(0, anim.speed);
        Assert.True(laser.particles[0].isPlaying);

        // Out of range at -10, two steps shut off the light, the line and the particles, and
        // restore animator speed 1.
        player.transform.position = new Vector3(-10, 0);
        Engine.Step(2);
        Assert.False(turret.Parlight.activeSelf);
        Assert.False(laser.line.enabled);
        Assert.False(laser.particles[0].isPlaying);
        Assert.Equal(1, anim.speed);
    }

    [Fact]
    public void The_turret_shows_its_hits_and_explodes_below_a_tenth_then_goes_4_seconds_later()
    {
        Turret();
        Engine.Step();
        // 0.5 damage leaves 0.5, shown on the bar with hurt set. 0.45 more leaves 0.05, below a
        // tenth, which explodes the turret.
        turret.GetHit(0.5f);
        Assert.True(turret.enemy_bar.activeSelf);
        Assert.True(turret.GetComponent<Animator>().GetBool("hurt"));
        Assert.Equal(0.5f, Enemy_Hp.instance.HP.fillAmount);
        turret.GetHit(0.45f);
        Assert.Equal(0, turret.health);
        Assert.False(turret.enemy_bar.activeSelf);
        Assert.False(turret.line.enabled);
        Assert.True(turret.coll.isTrigger);
        Assert.NotEmpty(turret.GetComponent<Explodable>().fragments);
        Assert.False(turret.GetComponent<SpriteRenderer>().enabled);
        // After death the laser stays off, and the player loses nothing on the next step.
        float health = player.Health;
        Engine.Step();
        Assert.False(laser.line.enabled);
        Assert.Equal(health, player.Health);
        // Removal comes about 4 seconds after the hit. After 195 steps (3.9 seconds) the turret
        // still exists. After 205 steps (4.1 seconds) it compares equal to null, like a destroyed
        // Unity object.
        Engine.Step(194);
        Assert.True(turret != null);
        Engine.Step(10);
        Assert.True(turret == null);
    }

    [Fact]
    public void A_boss_turret_fades_out_holds_and_fades_back_in()
    {
        // A boss turret's alpha is mid-fade after 100 steps, gone after 250 and half back after
        // 450.
        Turret(boss: true);
        var sprite = turret.GetComponent<SpriteRenderer>();
        Engine.Step(100);
        Assert.InRange(sprite.color.a, 0.4f, 0.6f);
        Engine.Step(150);
        Assert.True(sprite.color.a < 0.01f);
        Engine.Step(200);
        Assert.InRange(sprite.color.a, 0.4f, 0.6f);
    }

    [Fact]
    public void The_laser_runs_from_the_fire_point_to_the_player_and_switches_with_its_particles()
    {
        // The target here has no tag or collider. The laser draws only while isShoot is set.
        var target = Obj("Player", 4, 2);
        Beam(target);
        laser.firePoint = Obj("FirePoint", 1, 1).transform;
        Engine.Step();
        Assert.False(laser.line.enabled);
        laser.isShoot = true;
        Engine.Step();
        Assert.True(laser.line.enabled);
        Assert.Equal(new Vector3(1, 1), laser.line.GetPosition(0));
        Assert.Equal(new Vector3(4, 2), laser.line.GetPosition(1));
        // DisaLaser and EnableLaser switch the line and the particles at once, without a step.
        laser.DisaLaser();
        Assert.False(laser.line.enabled);
        Assert.False(laser.particles[0].isPlaying);
        laser.EnableLaser();
        Assert.True(laser.line.enabled);
        Assert.True(laser.particles[0].isPlaying);
    }

    [Fact]
    public void A_crow_flies_to_its_perch_when_something_comes_near_and_picks_another_on_landing()
    {
        // Seven perches tagged crow, at x 4 to 10, each with a 0.5 box.
        var perches = Enumerable.Range(0, 7).Select(i =>
        {
            var perch = Obj("Perch" + i, 4 + i, 0, "crow");
            Box(perch, true, 0.5f, 0.5f);
            perch.SetActive(true);
            return perch.transform;
        }).ToList();
        // The player at -2 is within check 3 of the crow at the origin and on the masked layer 9,
        // so it sets the crow off.
        var player = Obj("Player", -2, 0, "Player", 9);
        Box(player, false);
        player.SetActive(true);
        var bird = Obj("Crow");
        var crow = bird.AddComponent<Crow>();
        var anim = bird.AddComponent<Animator>();
        Box(bird, true, 0.5f, 0.5f);
        crow.A_fall = perches;
        crow.StartA = perches[0];
        crow.Speed = 5;
        crow.layer = 1 << 9;
        crow.check = 3;
        bird.SetActive(true);
        // Two steps at Speed 5 carry the crow 0.2 toward perch 0 at x 4, with scale x 1.
        Engine.Step(2);
        Assert.True(anim.GetBool("flying"));
        Assert.Equal(1, bird.transform.localScale.x);
        Assert.Equal(0.2f, bird.transform.position.x, 4);
        // The crow lands against perch 0, stops flying and picks a different perch from the list
        // as its next StartA.
        Engine.Step(40);
        Assert.False(crow.isFlying);
        Assert.False(anim.GetBool("flying"));
        Assert.InRange(bird.transform.position.x, 3.5f, 4);
        Assert.NotSame(perches[0], crow.StartA);
        Assert.Contains(crow.StartA, perches);
    }
}
