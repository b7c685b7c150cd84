/*
 * Builds a small test scene in code and replays it from standard input, standing in for a scene
 * file and the host. Build creates the objects and keeps the ones Print reads in static fields.
 * Main hands each input line to Run, which changes the engine's Input state and steps Engine.Frame
 * as the command asks, then Print writes four lines of state. No frame runs inside Build, so each
 * script's Awake and Start happen only in the first Engine.Frame a command causes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part, which Unity does for the game: builds the scene that a scene file would hold,
/// then plays frames from commands typed on standard input and prints what each leaves.
/// </summary>
public static class Example {
    /// <summary>
    /// Static so that Run, Drag and Print, which run long after Build, can reach the objects Build
    /// made.
    /// </summary>
    public static GameObject player, crate, securityCamera, skycam;
    /// <summary>
    /// Every Item that MakeItem creates, so Print can still report an item after it leaves the
    /// inventory list and lies in the world.
    /// </summary>
    public static List<Item> items = new List<Item>();
    public static Light flashlight;
    public static Transform weapon;
    public static UIHighlight highlight;
    public static UIInventory window;
    public static FogProbe fogProbe;

    /// <summary>
    /// Reads until end of input; each line is one command, and all state carries over from line to
    /// line.
    /// </summary>
    public static void Main() {
        Build();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>
    /// Must run before the first Run. It clears items but not the engine's object list, so calling
    /// it again without Engine.Reset leaves the earlier scene in place.
    /// </summary>
    public static void Build() {
        items.Clear();
        RenderSettings.fogStartDistance = 10;
        RenderSettings.fogEndDistance = 300;
        RenderSettings.fogDensity = 0.01f;
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100), "Grass");
        // The ground's box spans y -1 to 0 and the patch's spans -0.99 to 0.01. Over x 5.3 to 15.3
        // and z -4.7 to 5.3, a downward ray meets the patch 0.01 above the ground, and that nearer
        // hit wins.
        Box("Patch", new Vector3(10.3f, -0.49f, 0.3f), new Vector3(10, 1, 10), "Gravel");

        // At y 1, the controller's default height of 2 and zero center put its bottom on the
        // ground's top at y 0.
        player = Make("Player", null, new Vector3(0, 1, 0));
        var controller = player.AddComponent<CharacterController>();
        var audio = player.AddComponent<AudioSource>();
        var walker = player.AddComponent<PlayerController>();
        walker.jumpForce = 5;
        walker.playerMass = 1;
        walker.crouchHeightMult = 0.6f;
        walker.jumpSound = Clip("jump");
        player.AddComponent<PlayerInteract>();
        var stepper = player.AddComponent<PlayerStepper>();
        stepper.characterController = controller;
        stepper.source = audio;
        stepper.stepDist = 2;
        stepper.defaultStep = new[] { Clip("step 1"), Clip("step 2") };
        stepper.grassStep = new[] { Clip("grass step 1"), Clip("grass step 2") };
        var eye = Make("Camera", player.transform, new Vector3(0, 0.6f, 0));
        // Added last on the player object, so each frame its Update runs after the other player
        // scripts', since Engine walks components in the order they were added.
        var owner = player.AddComponent<Player>();
        owner.camera = eye.AddComponent<Camera>();
        // The Wrench covers cells (0,0) and (1,0) and the Battery covers (3,1) and (3,2), so the
        // two start without overlap inside the 8 by 5 grid.
        owner.inventory.items.Add(MakeItem("Wrench", 0, 0, 2, 1));
        owner.inventory.items.Add(MakeItem("Battery", 3, 1, 1, 2));

        var torch = Make("Flashlight", eye.transform, Vector3.zero);
        flashlight = torch.AddComponent<Light>();
        flashlight.enabled = false;
        var toggle = torch.AddComponent<PlayerFlashlight>();
        toggle.light = flashlight;
        toggle.key = KeyCode.F;
        toggle.source = audio;
        toggle.onSound = Clip("flashlight on");
        toggle.offSound = Clip("flashlight off");
        weapon = Make("Weapon", eye.transform, new Vector3(0.3f, -0.3f, 0.5f)).transform;
        weapon.gameObject.AddComponent<PlayerWeaponDrag>();
        weapon.gameObject.AddComponent<PlayerWeaponHolder>();

        crate = Box("Crate", new Vector3(0, 1.5f, 2.5f), Vector3.one, "Wood");
        // Rigidbody is added by hand before Liftable, because this engine's AddComponent does not
        // add the types that RequireComponent names.
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<Liftable>();

        securityCamera = Make("Security Camera", null, new Vector3(5, 3, 5));
        securityCamera.transform.rotation = Quaternion.Euler(20, 45, 0);
        var swing = securityCamera.AddComponent<SecurityCamera>();
        swing.angle = 30;
        swing.speed = 1;

        skycam = Make("Sky Camera", null, Vector3.zero);
        skycam.AddComponent<Camera>();
        skycam.AddComponent<Skycam>();
        // Added after Skycam, so in the camera's pre-render pass, which calls scripts in the order
        // they were added, it reads the fog after any pre-render step of Skycam.
        fogProbe = skycam.AddComponent<FogProbe>();

        // Passing RectTransform makes it the object's transform in place of a plain Transform,
        // which Print relies on when it casts the highlight box.
        var box = Make("Highlight", null, Vector3.zero, typeof(RectTransform));
        highlight = box.AddComponent<UIHighlight>();
        highlight.sprite = box.AddComponent<Image>();
        highlight.group = box.AddComponent<CanvasGroup>();
        highlight.label = Make("Label", box.transform, Vector3.zero, typeof(RectTransform)).AddComponent<Text>();

        var windows = Make("Windows", null, Vector3.zero, typeof(RectTransform));
        window = Make("Inventory", windows.transform, Vector3.zero, typeof(RectTransform)).AddComponent<UIInventory>();
        window.inventoryContainer = (RectTransform)Make("Grid", window.transform, new Vector3(440, 600, 0), typeof(RectTransform)).transform;
        // Over PlayerInventory.size, 8 by 5 cells, 400 by 250 comes to 50 by 50 units per cell.
        window.inventoryContainer.sizeDelta = new Vector2(400, 250);
        var widget = Make("Item", window.inventoryContainer, Vector3.zero, typeof(RectTransform)).AddComponent<UIInventoryItem>();
        widget.icon = widget.gameObject.AddComponent<Image>();
        // Drag and Print reach the widgets through window.itemTemplate.items.
        window.itemTemplate = new UIInventory.UIInventoryItemTemplate { template = widget };
    }

    /// <summary>
    /// Sets the parent first and localPosition after, so the position given is relative to the
    /// parent. A null parent makes a root object, which Engine.Frame wakes together with its
    /// children.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 localPosition, params Type[] components) {
        var gameObject = new GameObject(name, components);
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    /// <summary>
    /// Makes a root object with an unrotated box collider of the given size centered on position,
    /// and names that collider's own physic material.
    /// </summary>
    static GameObject Box(string name, Vector3 position, Vector3 size, string material) {
        var gameObject = Make(name, null, position);
        var collider = gameObject.AddComponent<BoxCollider>();
        collider.size = size;
        collider.material.name = material;
        return gameObject;
    }

    /// <summary>
    /// Makes an inactive root object for an item at grid cell (x, y), spanning width by height
    /// cells. SetActive(false) leaves its Awake pending until the object is set active again, as
    /// DropItem does. The sprite name, such as "Wrench icon", is what Print lists for its widget.
    /// </summary>
    static Item MakeItem(string name, int x, int y, int width, int height) {
        var gameObject = Make(name, null, Vector3.zero);
        // Added before Item, because RequireComponent is not applied by this engine.
        gameObject.AddComponent<Rigidbody>();
        var item = gameObject.AddComponent<Item>();
        item.icon = new Sprite { name = name + " icon" };
        item.shape = new RectInt(new Vector2Int(x, y), new Vector2Int(width, height));
        gameObject.SetActive(false);
        items.Add(item);
        return item;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Runs one typed command, then prints what its frames left. A pressed key is held for one frame
    /// and released for the next, so that a second press is seen.
    /// </summary>
    public static void Run(string line) {
        // Empty entries are dropped, so extra spaces are ignored. A blank line does nothing and
        // prints nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try {
            switch (words[0]) {
                // hold and release change the held keys without running a frame, but Run still
                // prints afterwards.
                case "hold": Input.held.UnionWith(Keys(words)); break;
                case "release": Input.held.ExceptWith(Keys(words)); break;
                // Trace for "press F": frame one sees F held and not in previous, so GetKeyDown(F)
                // is true, and the frame ends with previous = {F}. Frame two runs with F released
                // and ends with previous empty, so a following press is a fresh key-down.
                case "press":
                    KeyCode[] pressed = Keys(words);
                    Input.held.UnionWith(pressed);
                    Engine.Frame();
                    Input.held.ExceptWith(pressed);
                    Engine.Frame();
                    break;
                case "mouse":
                    // A missing number throws IndexOutOfRangeException, which Run reports.
                    Input.axes["Mouse X"] = float.Parse(words[1]);
                    Input.axes["Mouse Y"] = float.Parse(words[2]);
                    Engine.Frame();
                    // The motion counts for one frame only; after Clear, every axis reads 0 again.
                    Input.axes.Clear();
                    break;
                case "frames":
                    // A count of zero or less runs no frame but still prints.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                        Engine.Frame();
                    break;
                // No frame runs: the widget's handlers act at once, and Print shows the result.
                case "drag": Drag(int.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3])); break;
                default:
                    // An unknown command prints a message and skips Print.
                    Console.WriteLine("unknown command: " + words[0]);
                    return;
            }
        } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException) {
            Console.WriteLine($"cannot run \"{line}\": {e.Message}");
            return;
        }
        Print();
    }

    static KeyCode[] Keys(string[] words) {
        // Enum.TryParse also accepts numbers, so IsDefined turns away a value like 99 that names
        // no key. It is case-sensitive, so "tab" fails. Either failure throws FormatException for
        // Run to report. "press" with no keys still runs its two frames.
        return words.Skip(1).Select(word => Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key) ? key : throw new FormatException("unknown key " + word)).ToArray();
    }

    /// <summary>
    /// Drags the widget from where it stands to a screen point, as Unity's event system calls it.
    /// </summary>
    static void Drag(int index, float x, float y) {
        // A bad index throws an out-of-range exception, which Run's catch reports.
        UIInventoryItem widget = window.itemTemplate.items[index];
        // The drag begins at the widget's own position. The same point goes into
        // Input.mousePosition, so handlers that read Input see it too.
        Input.mousePosition = widget.transform.position;
        widget.OnBeginDrag(new PointerEventData { position = Input.mousePosition });
        Input.mousePosition = new Vector3(x, y, 0);
        var pointer = new PointerEventData { position = Input.mousePosition };
        // OnDrag and OnEndDrag both get the target point, so the drag is a single jump with no
        // steps between.
        widget.OnDrag(pointer);
        widget.OnEndDrag(pointer);
    }

    /// <summary>
    /// Writes four lines: the player and its controller; lights, cameras and fog; what is looked at
    /// or carried, with the crate's motion; then the window, every item and every widget.
    /// </summary>
    static void Print() {
        var owner = player.GetComponent<Player>();
        Transform body = player.transform, eye = owner.camera.transform;
        var controller = player.GetComponent<CharacterController>();
        var walker = player.GetComponent<PlayerController>();
        // Pitch goes through Signed, so an angle of 350 prints as -10.0, while yaw stays within 0
        // to 360.
        Console.WriteLine($"player {body.position} yaw {body.rotation.eulerAngles.y:F1} pitch {Signed(eye.localRotation.eulerAngles.x):F1} grounded {controller.isGrounded} crouching {walker.isCrouching} height {controller.height:F2} controller {On(controller.enabled)} camera height {eye.localPosition.y:F2} paused {walker.isPaused} cursor {(Cursor.visible ? "visible" : "hidden")} {Cursor.lockState}");
        // Fog is printed twice: first as RenderSettings holds it after the frame, then as FogProbe
        // noted it during the sky camera's render.
        Console.WriteLine($"flashlight {On(flashlight.enabled)} weapon {weapon.localPosition.ToString("F3")} security camera yaw {securityCamera.transform.rotation.eulerAngles.y:F1} sky camera {skycam.transform.position.ToString("F3")} fog {RenderSettings.fogStartDistance:F2} {RenderSettings.fogEndDistance:F2} {RenderSettings.fogDensity:F3} sky render fog {fogProbe.fogStart:F2} {fogProbe.fogEnd:F2} {fogProbe.fogDensity:F3}");
        var box = (RectTransform)highlight.sprite.transform;
        // The Object-to-bool conversion makes a null or destroyed highlight print as none. The
        // cast to Vector2 drops the box's z.
        string looked = PlayerInteract.highlight ? $"{PlayerInteract.highlight.name} \"{highlight.label.text}\" box {(Vector2)box.position} size {box.sizeDelta}" : "none";
        string carried = Liftable.carriedPickup ? Liftable.carriedPickup.name : "none";
        Console.WriteLine($"highlight {looked} carried {carried} crate {crate.transform.position} velocity {crate.GetComponent<Rigidbody>().velocity}");
        // Items in the owner's inventory print their grid cell; all others print their world
        // position and velocity.
        var places = items.Select(item => owner.inventory.items.Contains(item) ? $"{item.name} {item.shape.position}" : $"{item.name} in the world {item.transform.position} velocity {item.GetComponent<Rigidbody>().velocity}");
        var widgets = window.itemTemplate.items.Select(widget => $"{widget.icon.sprite.name} {widget.rectTransform.anchoredPosition} {widget.rectTransform.sizeDelta}");
        Console.WriteLine($"window {(window.open ? "open" : "closed")} items {string.Join(", ", places)} widgets {string.Join(", ", widgets)}");
    }

    static string On(bool on) => on ? "on" : "off";
    /// <summary>
    /// Maps 0 to 360 onto about -180 to 180: 270 gives -90, while 180 stays 180.
    /// </summary>
    static float Signed(float angle) => angle > 180 ? angle - 360 : angle;
}
