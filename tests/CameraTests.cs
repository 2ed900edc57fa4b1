/*
 * Exercises the camera behaviours through whole frames: each test builds objects, advances
 * Engine.Step and then checks offsets, positions and active flags. Vcam gives a virtual camera
 * with a framing transposer, and Player gives a Player-tagged box that is either solid or a
 * trigger. The timings in the assertions fit a step of 0.02 seconds: Speed 5 moves the camera 0.1
 * in one step, and eased offsets change by 0.02 per step. Enemy-tagged colliders and Player-tagged
 * triggers are placed in the zones to show that only a solid Player collider drives camera boxes
 * and rooms.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The virtual camera and what moves it: boxes, rooms, the slide, the boss intro, parallax.</summary>
public class CameraTests : Scene
{
    /// <summary>
    /// Builds the camera control on a virtual camera whose transposer starts at the given screen X.
    /// The ViewSize of 3.32 is the size the boss intro test expects to return to.
    /// </summary>
    static CmameraVcam Vcam(float screenX = 0.5f)
    {
        var cam = Obj("Vcam");
        var virtualCamera = cam.AddComponent<CinemachineVirtualCamera>();
        virtualCamera.AddCinemachineComponent<CinemachineFramingTransposer>().m_ScreenX = screenX;
        var control = cam.AddComponent<CmameraVcam>();
        control.ViewSize = 3.32f;
        cam.SetActive(true);
        return control;
    }

    /// <summary>
    /// Player-tagged box at x; isTrigger gives the kind of player collider that the room test
    /// expects to be ignored.
    /// </summary>
    static GameObject Player(float x, bool isTrigger = false)
    {
        var player = Obj("Player", x, 0, "Player");
        Box(player, isTrigger);
        player.SetActive(true);
        return player;
    }

    [Fact]
    public void The_virtual_camera_starts_from_the_transposer_and_writes_offest_and_ViewSize_each_step()
    {
        // After the first step, offest reads back the transposer's screen position: X is the 0.3
        // passed in, and Y is the transposer's own 0.5.
        var control = Vcam(0.3f);
        Engine.Step();
        Assert.Equal(0.3f, control.offest.x);
        Assert.Equal(0.5f, control.offest.y);
        // Setting the fields and stepping again pushes them the other way, onto the transposer's
        // screen X and Y and onto the lens size.
        control.offest = new Vector2(0.2f, 0.7f);
        control.ViewSize = 4;
        Engine.Step();
        var transposer = control.Change_XY.GetCinemachineComponent<CinemachineFramingTransposer>();
        Assert.Equal(0.2f, transposer.m_ScreenX);
        Assert.Equal(0.7f, transposer.m_ScreenY);
        Assert.Equal(4, control.Change_XY.m_Lens.OrthographicSize);
    }

    [Fact]
    public void A_camera_box_eases_to_Y_while_the_player_is_inside_and_back_once_the_player_leaves()
    {
        var control = Vcam();
        var box = Obj("CameraBox");
        box.AddComponent<Camera_BoxMove>().Y = 0.7f;
        Box(box, true, 4, 4);
        box.SetActive(true);
        var other = Obj("CameraBox2", 20);
        other.AddComponent<Camera_BoxMove>().Y = 0.3f;
        Box(other, true, 4, 4);
        other.SetActive(true);
        var enemy = Obj("Enemy", 0, 0, "Enemy");
        Box(enemy, false);
        enemy.SetActive(true);
        // The player starts at 10, outside both 4 by 4 boxes at 0 and 20, so the first step leaves
        // the offset at its 0.5 start.
        var player = Player(10);
        Engine.Step();
        player.transform.position = new Vector3(0, 0);
        Engine.Step();
        // Entering the Y 0.7 box moves Y by 0.02 per step: 0.5 becomes 0.52 after one step and
        // reaches 0.7 after ten. The 15 steps check that it stops there.
        Assert.Equal(0.52f, control.offest.y, 4);
        Engine.Step(15);
        Assert.Equal(0.7f, control.offest.y);
        // The enemy leaving the box changes nothing, because only the Player-tagged collider
        // counts.
        enemy.transform.position = new Vector3(10, 0);
        Engine.Step(3);
        Assert.Equal(0.7f, control.offest.y);
        player.transform.position = new Vector3(10, 0);
        Engine.Step(5);
        // Leaving eases back toward 0.5 at the same rate: 0.7 minus 5 times 0.02 is 0.6.
        Assert.Equal(0.6f, control.offest.y, 4);
        player.transform.position = new Vector3(20, 0);
        // From 0.6, the 0.3 box needs exactly 15 steps of 0.02. Going back, 10 steps reach 0.5,
        // and the eleventh checks that it does not overshoot.
        Engine.Step(15);
        Assert.Equal(0.3f, control.offest.y, 4);
        player.transform.position = new Vector3(10, 0);
        Engine.Step(11);
        Assert.Equal(0.5f, control.offest.y, 4);
    }

    [Fact]
    public void A_room_camera_follows_the_players_solid_collider_only()
    {
        var vcam = Obj("RoomCam");
        var room = Obj("Room");
        room.AddComponent<RoomMove>().VirtualCam = vcam;
        Box(room, true, 4, 4);
        room.SetActive(true);
        // This Player-tagged trigger sits inside the room from the start, yet the room camera
        // stays off until the solid player enters.
        var hitbox = Player(0, isTrigger: true);
        var enemy = Obj("Enemy", 0, 0, "Enemy");
        Box(enemy, false);
        enemy.SetActive(true);
        var player = Player(10);
        Engine.Step();
        Assert.False(vcam.activeSelf);
        player.transform.position = new Vector3(0, 0);
        Engine.Step();
        Assert.True(vcam.activeSelf);
        // Moving the trigger hitbox and the enemy out keeps the camera on; only the solid player
        // leaving turns it off.
        hitbox.transform.position = enemy.transform.position = new Vector3(10, 0);
        Engine.Step();
        Assert.True(vcam.activeSelf);
        player.transform.position = new Vector3(10, 0);
        Engine.Step();
        Assert.False(vcam.activeSelf);
    }

    [Fact]
    public void The_camera_slides_to_A_at_Speed_and_stops_there()
    {
        var a = Obj("A", 1, 0);
        var cam = Obj("Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        var move = cam.AddComponent<CameraMove>();
        move.A = a.transform;
        move.Speed = 5;
        cam.SetActive(true);
        Engine.Step();
        // Speed 5 gives 0.1 in one step. The 20 further steps would carry it past x 1, so the
        // exact 1 shows that it stops on A, while z keeps -10.
        Assert.Equal(0.1f, cam.transform.position.x, 4);
        Engine.Step(20);
        Assert.Equal(1, cam.transform.position.x);
        Assert.Equal(-10, cam.transform.position.z);
    }

    [Fact]
    public void The_boss_intro_freezes_the_player_pans_zooms_holds_and_gives_control_back_once()
    {
        var control = Vcam();
        var joy = Obj("Joy");
        joy.SetActive(true);
        var canvas = Obj("BlackCanvs");
        var intro = Obj("BossIntro");
        var black = intro.AddComponent<BoosCameraMoveBlack>();
        black.TopImage = intro.AddComponent<Image>();
        black.ButtoImage = intro.AddComponent<Image>();
        black.TopImage.fillAmount = black.ButtoImage.fillAmount = 0;
        black.Target = new Vector2(1.5f, 0);
        black.Joy = joy;
        black.BlackCanvs = canvas;
        Box(intro, true, 4, 4);
        intro.SetActive(true);
        var player = Obj("Player", 10, 0, "Player");
        player.AddComponent<PlayerController>();
        player.AddComponent<Animator>();
        var rb = player.AddComponent<Rigidbody2D>();
        Box(player, false);
        player.SetActive(true);
        // One step with the player at 10, outside the 4 by 4 intro box, before the entry that
        // starts the intro.
        Engine.Step();

        player.transform.position = new Vector3(0, 0);
        Engine.Step();
        // On entry the joystick hides, the black canvas shows and the rigidbody keeps only
        // FreezePositionX.
        Assert.False(joy.activeSelf);
        Assert.True(canvas.activeSelf);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX, rb.constraints);
        // After 50 steps the bars are filling, the offset has panned to the Target x of 1.5 and
        // the lens has zoomed to 5.3.
        Engine.Step(50);
        Assert.True(black.TopImage.fillAmount > 0.148f);
        Assert.Equal(1.5f, control.offest.x);
        Assert.Equal(5.3f, control.ViewSize);
        // The player walks out, but the intro keeps running: 90 steps later it still holds the
        // pan.
        player.transform.position = new Vector3(0, 10);
        Engine.Step(90);
        Assert.Equal(1.5f, control.offest.x);
        // Within 70 more steps everything is back: the centre offset, the 3.32 size, empty bars,
        // FreezeRotation, the joystick shown and the canvas hidden.
        Engine.Step(70);
        Assert.Equal(0.5f, control.offest.x);
        Assert.Equal(3.32f, control.ViewSize);
        Assert.Equal(0, black.TopImage.fillAmount);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, rb.constraints);
        Assert.True(joy.activeSelf);
        Assert.False(canvas.activeSelf);

        // Entering a second time must not start the intro again, so the joystick stays shown.
        player.transform.position = new Vector3(0, 0);
        Engine.Step();
        Assert.True(joy.activeSelf);
    }

    [Fact]
    public void Parallax_layers_named_by_index_follow_the_main_cameras_x_move_times_their_factor()
    {
        var cam = Obj("Main Camera", 0, 0, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<ParallaxCamera>();
        cam.SetActive(true);
        var background = Obj("Background");
        background.AddComponent<ParallaxBackground>();
        var far = Obj("Far");
        far.AddComponent<ParallaxLayer>().parallaxFactor = 0.5f;
        var near = Obj("Near");
        near.AddComponent<ParallaxLayer>().parallaxFactor = 0.2f;
        far.transform.parent = background.transform;
        near.transform.parent = background.transform;
        far.SetActive(true);
        near.SetActive(true);
        background.SetActive(true);
        // The first step sees the camera at x 0. The move to 2 then shifts each layer by 2 times
        // its factor: 0.5 gives 1 and 0.2 gives 0.4. The layers are renamed Layer-0 and Layer-1 in
        // child order.
        Engine.Step();
        cam.transform.position = new Vector3(2, 0);
        Engine.Step();
        Assert.Equal("Layer-0", far.name);
        Assert.Equal("Layer-1", near.name);
        Assert.Equal(1, far.transform.localPosition.x, 4);
        Assert.Equal(0.4f, near.transform.localPosition.x, 4);
    }
}
