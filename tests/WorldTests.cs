/*
 * Each test builds a small scene on a fresh world, steps it frame by frame, and checks positions,
 * light values, labels or gizmo lines against worked numbers. The covered behaviours are a
 * shuttling platform, two kinds of light, the intro runner, the frame-rate label, and the gizmos
 * of an enemy and a laser.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Xunit;

/// <summary>The platform, lights, intro runner, frame-rate label and editor gizmos.</summary>
public class WorldTests : Scene
{
    [Fact]
    public void A_platform_shuttles_after_AAA_carries_the_player_standing_on_it_and_a_boss_one_fades()
    {
        var from = Obj("Pos0", -3);
        var to = Obj("Pos1", 3);
        // The foot is a trigger child of the player, 0.5 below it, tagged Player_foot, so it
        // overlaps the deck at the origin; one Step is enough for the deck to adopt the player as
        // a child.
        var body = Obj("Player", 0, 0.8f);
        body.SetActive(true);
        var foot = Obj("Foot", 0, 0.3f, "Player_foot");
        Box(foot, true, 0.5f, 0.5f);
        foot.transform.parent = body.transform;
        foot.SetActive(true);
        var deck = Obj("Platform");
        var platform = deck.AddComponent<Evlote>();
        var sprite = deck.AddComponent<SpriteRenderer>();
        Box(deck, false, 2, 0.5f);
        platform.movePos = new[] { from.transform, to.transform };
        platform.Player = body;
        platform.isBoosAlpha = true;
        platform.color1 = 1;
        deck.SetActive(true);
        Engine.Step();
        Assert.Equal(0, deck.transform.position.x);
        Assert.Same(deck.transform, body.transform.parent);

        // Before AAA the deck stays at x = 0; after it, each frame moves it 0.06 toward Pos0 at
        // -3, and the parented player moves with it.
        platform.AAA();
        Engine.Step();
        Assert.Equal(-0.06f, deck.transform.position.x, 4);
        Assert.Equal(-0.06f, body.transform.position.x, 4);
        // After 49 moving frames i is 1, and the next frame moves the deck +0.06 back toward Pos1.
        Engine.Step(48);
        Assert.Equal(1, platform.i);
        float x = deck.transform.position.x;
        Engine.Step();
        Assert.Equal(x + 0.06f, deck.transform.position.x, 4);

        // Lifting the player to y = 5 takes the foot off the deck, and the next frame clears the
        // player's parent.
        body.transform.position = new Vector3(0, 5);
        Engine.Step();
        Assert.True(body.transform.parent == null);
        // With isBoosAlpha and color1 = 1, the sprite's alpha falls below 0.01 within 200 frames,
        // then is back between 0.4 and 0.6 after 200 more.
        Engine.Step(200);
        Assert.True(sprite.color.a < 0.01f);
        Engine.Step(200);
        Assert.InRange(sprite.color.a, 0.4f, 0.6f);
    }

    [Fact]
    public void A_light_pulses_between_BackLight_and_Target_by_Speed_a_frame()
    {
        var lamp = Obj("Light");
        var light = lamp.AddComponent<Light2D>();
        light.intensity = 0.5f;
        var pulse = lamp.AddComponent<AllLighting_Gradient>();
        pulse.Target = 1.5f;
        pulse.BackLight = 0.5f;
        pulse.Speed = 0.25f;
        lamp.SetActive(true);
        // Intensity climbs 0.25 a frame from 0.5 to Target 1.5 in four frames, falls back to
        // BackLight 0.5 in four more, then turns upward again.
        var seen = new List<float>();
        for (int i = 0; i < 9; i++)
        {
            Engine.Step();
            seen.Add(light.intensity);
        }
        Assert.Equal(new[] { 0.75f, 1, 1.25f, 1.5f, 1.25f, 1, 0.75f, 0.5f, 0.75f }, seen);
    }

    [Fact]
    public void A_light_swings_its_z_angle_from_Cur_down_to_Target_and_up_to_BackLight()
    {
        var lamp = Obj("Light");
        var swing = lamp.AddComponent<MoveingLight>();
        swing.Cur = 1;
        swing.Target = -1;
        swing.BackLight = 1;
        lamp.SetActive(true);
        // Cur falls 0.1 a frame, so 1 reaches -1 after 20 frames and returns to 1 after 20 more;
        // the z rotation follows Cur in degrees.
        Engine.Step();
        Assert.Equal(0.9f, swing.Cur, 4);
        Assert.Equal(Quaternion.Euler(0, 0, 0.9f).z, lamp.transform.rotation.z, 6);
        Engine.Step(19);
        Assert.Equal(-1, swing.Cur);
        Engine.Step(20);
        Assert.Equal(1, swing.Cur);
        Engine.Step();
        Assert.Equal(0.9f, swing.Cur, 4);
    }

    [Fact]
    public void The_intro_runner_moves_to_A_speeds_up_on_the_button_and_quits_on_exit()
    {
        var a = Obj("A", 10);
        var button = Obj("Button");
        button.SetActive(true);
        var runner = Obj("Runner");
        var run = runner.AddComponent<LoadRunPlayer>();
        run.A = a.transform;
        run.Speed = 1;
        run.Button = button;
        runner.SetActive(true);
        Engine.Step();
        Assert.Equal(0.02f, runner.transform.position.x, 4);
        // ChangeSpeed hides the button and raises the move per frame from 0.02 to 0.24, so x goes
        // from 0.02 to 0.26.
        run.ChangeSpeed();
        Assert.False(button.activeSelf);
        Engine.Step();
        Assert.Equal(0.26f, runner.transform.position.x, 4);
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed right after OnExit, so no other test sees it on the shared
        // quitting event.
        Application.quitting += onQuit;
        run.OnExit();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void The_frame_rate_label_caps_at_90_and_shows_the_rate_in_its_size_and_colour()
    {
        var fps = Obj("FPS");
        var rate = fps.AddComponent<Frame_Rate>();
        rate.guiFontSize = 30;
        rate.textColor = Color.red;
        fps.SetActive(true);
        Assert.Equal(90, Application.targetFrameRate);
        Engine.Step();
        // With N2 formatting the label reads the rate of 50 with two decimals, in the given font
        // size and colour.
        var label = Assert.Single(Engine.Labels);
        Assert.Equal((50).ToString("N2"), label.text);
        Assert.Equal(30, label.fontSize);
        Assert.Equal(Color.red, label.color);
    }

    [Fact]
    public void Gizmos_show_the_enemys_probes_mirrored_by_facing_and_the_laser_ray_to_the_mouse()
    {
        var enemy = Patrol<Skeleton_Enemy>(0);
        Engine.DrawGizmos();
        Assert.Equal(new Vector3(1, 0), Engine.GizmoLines[0].to);
        Assert.Equal(new Vector3(0.5f, 0), Engine.GizmoLines[1].from);
        enemy.FaceInt = 1;
        Engine.DrawGizmos();
        Assert.Equal(new Vector3(-1, 0), Engine.GizmoLines[0].to);
        Assert.Equal(new Vector3(-0.5f, -1), Engine.GizmoLines[1].to);

        // Reset clears the enemy's scene, so the laser's ray is the only gizmo line left.
        Engine.Reset();
        var cam = Obj("Camera", 0, 0, "MainCamera");
        var beam = Obj("Laser");
        beam.AddComponent<Laser>().cam = cam.AddComponent<Camera>();
        cam.SetActive(true);
        beam.SetActive(true);
        // A mouse 108 pixels right of (960, 540) gives a ray that ends one world unit right of the
        // origin.
        Input.mousePosition = new Vector3(960 + 108, 540);
        Engine.DrawGizmos();
        var ray = Assert.Single(Engine.GizmoLines);
        Assert.Equal(1, ray.to.x, 4);
        Assert.Equal(0, ray.to.y, 4);
    }
}
