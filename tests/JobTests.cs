/*
 * Each test builds the example scene afresh and drives it with text commands through Example.Run,
 * such as holding or pressing keys, moving the mouse, dragging an inventory widget or running a
 * number of frames, then checks positions, component state and console text. xUnit makes a new
 * instance for every test, so the constructor clears the static state that outlives a scene before
 * it builds. Sounds are checked as lines written to the console, which the constructor redirects
 * into a StringWriter. With Time.deltaTime fixed at 1/60 s, 60 frames are one second of game time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, then the rules that they rest on, each from a fresh copy of the example's scene.
/// </summary>
public class JobTests {
    /// <summary>
    /// Holds everything written to the console during one test; some tests clear its buffer so that
    /// they count only what a later stretch of frames writes.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Order matters: the statics are cleared and the console is redirected before Build, so the
    /// new scene starts from nothing and its output is captured, and each test then starts one
    /// frame in. CursorManager's private static users set is emptied by reflection, since a user
    /// left in it by another test would keep the cursor shown.
    /// </summary>
    public JobTests() {
        Engine.Reset();
        ((HashSet<object>)typeof(CursorManager).GetField("users", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        UIWindow.current = null;
        Liftable.carriedPickup = null;
        Console.SetOut(output);
        Example.Build();
        Run("frames 1");
    }

    static Vector3 Position => Example.player.transform.position;
    static CharacterController Controller => Example.player.GetComponent<CharacterController>();
    static Transform Eye => Player.instance.camera.transform;
    static List<UIInventoryItem> Widgets => UIInventory.instance.itemTemplate.items;

    static void Run(params string[] lines) {
        foreach (string line in lines)
            Example.Run(line);
    }

    /// <summary>
    /// Makes a RectInt from a cell position and a size in cells, for the inventory grid checks.
    /// </summary>
    static RectInt Cells(int x, int y, int width, int height) => new RectInt(new Vector2Int(x, y), new Vector2Int(width, height));

    /// <summary>
    /// Compares each axis within 0.01, since positions reached by stepping frames carry float
    /// rounding.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) {
        Assert.Equal(expected.x, actual.x, 0.01);
        Assert.Equal(expected.y, actual.y, 0.01);
        Assert.Equal(expected.z, actual.z, 0.01);
    }

    /// <summary>
    /// The keys are held 30 frames before measuring starts, and the 60 measured frames are one
    /// second, so the result reads as units per second along z.
    /// </summary>
    static float Distance(string keys) {
        Run("hold " + keys, "frames 30");
        float start = Position.z;
        Run("frames 60", "release " + keys);
        return Position.z - start;
    }

    [Fact]
    public void WalkSprintJumpAndFall() {
        Assert.Equal(6, Distance("W"), 0.01);
        Assert.Equal(10, Distance("W LeftShift"), 0.01);
        // Space is pressed while moving and W is released at once, so the 0.5 to 3 of forward
        // travel afterwards is carried by the jump; 90 frames are enough to land back at the
        // standing height y = 1.
        Run("hold W", "frames 30", "press Space", "release W");
        Assert.Contains("sound jump", output.ToString());
        Assert.False(Controller.isGrounded);
        Assert.True(Position.y > 1.1f);
        float start = Position.z;
        Run("frames 90");
        Assert.True(Controller.isGrounded);
        Assert.Equal(1, Position.y, 0.01);
        Assert.InRange(Position.z - start, 0.5, 3);
    }

    [Fact]
    public void CrouchShrinksTheCapsuleAndLowersTheCamera() {
        Run("hold LeftControl", "frames 15");
        Assert.True(PlayerController.instance.isCrouching);
        Assert.Equal(1.2f, Controller.height, 0.001);
        // The capsule's bottom, position.y + center.y - height / 2, stays at 0 when the height
        // shrinks from 2 to 1.2, and the eye drops by the same 0.8, from 0.6 to -0.2.
        Assert.Equal(0, Position.y + Controller.center.y - Controller.height / 2, 0.01);
        Assert.Equal(-0.2f, Eye.localPosition.y, 0.001);
        // Crouched walking covers 3 a second, half the 6 of normal walking.
        Assert.Equal(3, Distance("W"), 0.01);
        Run("release LeftControl", "frames 15");
        Assert.Equal(2, Controller.height);
        Assert.Equal(0.6f, Eye.localPosition.y, 0.001);
    }

    [Fact]
    public void CrouchIsFlooredAtTwiceTheRadiusAndChangesOnlyOnTheGround() {
        PlayerController.instance.crouchHeightMult = 0.25f;
        Run("hold LeftControl", "frames 1");
        // 0.25 of the standing height 2 would be 0.5, but the height stops at 1, the floor the
        // test name puts at twice the radius.
        Assert.Equal(1, Controller.height);
        // Crouch is held from the jump on: it is not taken during the first 10 airborne frames,
        // only after landing within the next 60.
        Run("release LeftControl", "press Space", "hold LeftControl", "frames 10");
        Assert.False(PlayerController.instance.isCrouching);
        Run("frames 60");
        Assert.True(PlayerController.instance.isCrouching);
    }

    [Fact]
    public void LookTurnsSmoothlyAndClampsPitch() {
        // Mouse 10 right ends at 20 degrees yaw and 5 down at 10 degrees pitch, two degrees a unit
        // with y inverted; after one frame the yaw is only partway.
        Run("mouse 10 -5");
        Assert.InRange(Example.player.transform.rotation.eulerAngles.y, 1, 19);
        Run("frames 60");
        Assert.Equal(20, Example.player.transform.rotation.eulerAngles.y, 0.01);
        Assert.Equal(10, Eye.localRotation.eulerAngles.x, 0.01);
        Run("mouse 0 -100", "frames 60");
        // Pitch 10 plus 200 more is clamped to 90; then 90 - 400 = -310 is clamped to -90, which
        // eulerAngles reports as 270.
        Assert.Equal(90, Eye.localRotation.eulerAngles.x, 0.01);
        Run("mouse 0 200", "frames 60");
        Assert.Equal(270, Eye.localRotation.eulerAngles.x, 0.01);
    }

    [Fact]
    public void NoclipFliesWhereTheCameraLooks() {
        // Mouse 0 20 pitches the camera 40 degrees up, so a climb angle atan2(y, z) of 40 shows
        // noclip flies along the camera's forward, not the body's.
        Run("press V", "mouse 0 20", "frames 60");
        Assert.False(Controller.enabled);
        Vector3 start = Position;
        Run("hold W", "frames 30");
        Vector3 flown = Position - start;
        Assert.Equal(40, MathF.Atan2(flown.y, flown.z) / Mathf.Deg2Rad, 0.01);
        Run("release W", "press V");
        Assert.True(Controller.enabled);
    }

    [Fact]
    public void PauseShowsTheCursorAndStopsInput() {
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Run("press Escape");
        Assert.True(PlayerController.instance.isPaused);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Vector3 start = Position;
        Run("hold W", "mouse 10 0", "frames 10");
        Assert.Equal(start, Position);
        Assert.Equal(0, Example.player.transform.rotation.eulerAngles.y);
        Run("press Escape");
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // W is still held from before the pause, so the player walks on once it ends.
        Assert.True(Position.z > start.z);
    }

    [Fact]
    public void FlashlightTogglesWithItsSound() {
        Run("press F");
        Assert.True(Example.flashlight.enabled);
        Assert.Contains("sound flashlight on", output.ToString());
        Run("press F");
        Assert.False(Example.flashlight.enabled);
        Assert.Contains("sound flashlight off", output.ToString());
    }

    [Fact]
    public void FootstepsFollowTheGroundAndLanding() {
        Run("hold W", "frames 30");
        output.GetStringBuilder().Clear();
        Run("frames 120", "release W");
        // Splitting on the phrase and subtracting one counts its occurrences: 5 or 6 grass steps
        // in 120 frames, two seconds of walking, after the first 30 frames were cleared away.
        Assert.InRange(output.ToString().Split("sound grass step").Length - 1, 5, 6);
        Assert.DoesNotContain("sound step", output.ToString());
        // On the ground at x = 10 the plain step sound plays, not the grass one.
        Example.player.transform.position = new Vector3(10, 1, 0);
        Run("frames 60");
        Assert.Contains("sound step", output.ToString());
        output.GetStringBuilder().Clear();
        // No key is held here, so a step sound comes from the jump's landing.
        Run("press Space", "frames 90");
        Assert.Contains("sound step", output.ToString());
    }

    [Fact]
    public void WeaponSwaysAgainstTheMouseAndEasesBack() {
        Vector3 rest = Example.weapon.localPosition;
        Run("mouse 50 0");
        // One frame of mouse 50 moves the weapon against the turn, by 0.05 * 5 / 60, about 0.0042,
        // on x.
        Assert.Equal(rest.x - 0.05f * 5 / 60, Example.weapon.localPosition.x, 0.0001);
        Run("frames 120");
        Near(rest, Example.weapon.localPosition);
        rest = Example.weapon.localPosition;
        // While paused, the same mouse input leaves the weapon where it rests.
        Run("press Escape", "mouse 50 0");
        Assert.Equal(rest, Example.weapon.localPosition);
    }

    [Fact]
    public void LookedAtInteractableIsHighlightedWithinReach() {
        // At the start the player already faces the crate within reach, so its collider is
        // highlighted without any input.
        Assert.Same(Example.crate.GetComponent<BoxCollider>(), PlayerInteract.highlight);
        Assert.Equal("Crate", Example.highlight.label.text);
        var box = (RectTransform)Example.highlight.sprite.transform;
        // 640 is the horizontal centre of the stub's 1280-pixel-wide screen.
        Near(new Vector3(640, 328.82f, 0), box.position);
        Near(new Vector3(311.77f, 311.77f, 0), box.sizeDelta);
        // From z = -1.5 the crate is out of reach, so the highlight clears and its group's alpha
        // is 0.
        Example.player.transform.position = new Vector3(0, 1, -1.5f);
        Run("frames 1");
        Assert.Null(PlayerInteract.highlight);
        Assert.Equal(0, Example.highlight.group.alpha);
    }

    [Fact]
    public void LiftableIsCarriedAndThrown() {
        var crate = Example.crate.GetComponent<Liftable>();
        Run("press E");
        Assert.Same(crate, Liftable.carriedPickup);
        // Mouse 45 turns the player 90 degrees to face +x, and the carried crate follows to (1,
        // 1.5, 0), one unit ahead.
        Run("mouse 45 0", "frames 60");
        Near(new Vector3(1, 1.5f, 0), crate.transform.position);
        Run("press E");
        Assert.Null(Liftable.carriedPickup);
        // The second E throws the crate along the new facing, at 10 on x.
        Near(new Vector3(10, 0, 0), crate.GetComponent<Rigidbody>().velocity);
        Run("press E");
        Assert.Same(crate, Liftable.carriedPickup);
        // Mouse0 also lets go of a carried crate.
        Run("press Mouse0");
        Assert.Null(Liftable.carriedPickup);
    }

    [Fact]
    public void InventoryWindowBuildsAndPoolsWidgets() {
        Run("press Tab");
        Assert.True(UIInventory.instance.open);
        Assert.True(Cursor.visible);
        Assert.Equal(2, Widgets.Count);
        // Widget 1 is the battery: (150, -50) and 50 by 100 pixels match cell (3, 1) and a 1 by 2
        // shape on 50-pixel cells, with y growing downwards.
        Assert.Equal(new Vector2(150, -50), Widgets[1].rectTransform.anchoredPosition);
        Assert.Equal(new Vector2(50, 100), Widgets[1].rectTransform.sizeDelta);
        Assert.Equal("Battery icon", Widgets[1].icon.sprite.name);
        Run("press Tab");
        Assert.False(UIInventory.instance.open);
        Assert.False(Cursor.visible);
        // Closing returns both widgets to the pool, and reopening takes them back from it instead
        // of building new ones.
        Assert.Empty(Widgets);
        Assert.Equal(2, UIInventory.instance.itemTemplate.pool.Count);
        Run("press Tab");
        Assert.Equal(2, Widgets.Count);
        Assert.Empty(UIInventory.instance.itemTemplate.pool);
    }

    [Fact]
    public void DraggedItemMovesGoesBackOrIsThrownOut() {
        Item wrench = Example.items[0], battery = Example.items[1];
        Run("press Tab", "drag 0 648 492");
        // A drop at screen point (648, 492) puts the wrench at cell (4, 2), shown at 4 * 50 and -2
        // * 50 pixels.
        Assert.Equal(new Vector2Int(4, 2), wrench.shape.position);
        Assert.Equal(new Vector2(200, -100), Widgets[0].rectTransform.anchoredPosition);
        // A refused drop leaves the wrench and its widget where they were.
        Run("drag 0 596 556");
        Assert.Equal(new Vector2Int(4, 2), wrench.shape.position);
        Assert.Equal(new Vector2(200, -100), Widgets[0].rectTransform.anchoredPosition);
        UIInventoryItem thrown = Widgets[1];
        // A drop at (820, 600) throws the battery out: it leaves the inventory and reappears
        // active one unit in front of the eye at (0, 1.6, 1), moving at 2 forward.
        Run("drag 1 820 600");
        Assert.DoesNotContain(battery, Player.instance.inventory.items);
        Assert.True(battery.gameObject.activeSelf);
        Near(new Vector3(0, 1.6f, 1), battery.transform.position);
        Near(new Vector3(0, 0, 2), battery.GetComponent<Rigidbody>().velocity);
        // The thrown-out widget is destroyed, so it converts to false as Unity objects do.
        Assert.False(thrown);
        Run("press Tab", "press Tab");
        // Reopening builds a single widget, the wrench's.
        Assert.True(Assert.Single(Widgets));
    }

    [Fact]
    public void InventoryBoundsAndOverlap() {
        PlayerInventory inventory = Player.instance.inventory;
        Item wrench = Example.items[0], battery = Example.items[1];
        // These cases put the grid's edge where xMax may reach 8 but not 9 and yMax may reach 5
        // but not 6; a negative cell is outside.
        Assert.False(inventory.IsOutsideBounds(Cells(6, 3, 2, 2)));
        Assert.True(inventory.IsOutsideBounds(Cells(7, 0, 2, 1)));
        Assert.True(inventory.IsOutsideBounds(Cells(0, -1, 1, 1)));
        Assert.True(inventory.IsOutsideBounds(Cells(0, 4, 1, 2)));
        // Cell (1, 0) is occupied when the battery is the item left out and free when the wrench
        // is, so the wrench covers it, and (2, 0) is empty.
        Assert.True(inventory.IsSpaceOccupied(Cells(1, 0, 1, 1), battery));
        Assert.False(inventory.IsSpaceOccupied(Cells(2, 0, 1, 1), battery));
        Assert.False(inventory.IsSpaceOccupied(Cells(1, 0, 2, 1), wrench));
    }

    [Fact]
    public void OneWindowOpensAtATimeAndTheCursorWaitsForAllUsers() {
        // The second window is placed beside the inventory and given a frame before use.
        var other = new GameObject("Other").AddComponent<OtherWindow>();
        other.transform.SetParent(UIInventory.instance.transform.parent);
        Run("frames 1", "press Tab");
        // Opening it closes the inventory, which clears its widgets.
        other.Open();
        Assert.False(UIInventory.instance.open);
        Assert.Empty(Widgets);
        Run("press Escape");
        // The cursor stays shown after this window closes and hides only after the second Escape,
        // since it hides only once no user is left.
        other.Close();
        Assert.True(Cursor.visible);
        Run("press Escape");
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void SecurityCameraSwingsAroundItsStart() {
        // With the constructor's frame this makes 60 frames, one second, so yaw is 45 + 30 sin(1);
        // 180 more give four seconds, and pitch is 20.
        Run("frames 59");
        Assert.Equal(45 + 30 * Math.Sin(1), Example.securityCamera.transform.rotation.eulerAngles.y, 0.01);
        Run("frames 180");
        Assert.Equal(45 + 30 * Math.Sin(4), Example.securityCamera.transform.rotation.eulerAngles.y, 0.01);
        Assert.Equal(20, Example.securityCamera.transform.rotation.eulerAngles.x, 0.01);
    }

    [Fact]
    public void SkyCameraFollowsAtAHundredthWithScaledFog() {
        // The sky camera copies the eye's rotation and a hundredth of its position, and the
        // probe's fog is scaled into RenderSettings, distances by 100 and density by 0.01: 0.1 to
        // 10, 3 to 300, 1 to 0.01.
        Run("mouse 20 10", "hold W", "frames 30");
        Near(Eye.position * 0.01f, Example.skycam.transform.position);
        Near(Eye.rotation.eulerAngles, Example.skycam.transform.rotation.eulerAngles);
        Assert.Equal(0.1f, Example.fogProbe.fogStart, 0.0001);
        Assert.Equal(3, Example.fogProbe.fogEnd, 0.0001);
        Assert.Equal(1, Example.fogProbe.fogDensity, 0.0001);
        Assert.Equal(10, RenderSettings.fogStartDistance);
        Assert.Equal(300, RenderSettings.fogEndDistance);
        Assert.Equal(0.01f, RenderSettings.fogDensity);
    }

    /// <summary>
    /// A window with empty open and close hooks, used only to take the single open-window slot from
    /// the inventory.
    /// </summary>
    class OtherWindow : UIWindow {
        protected override void OnOpen() { }
        protected override void OnClose() { }
    }
}
