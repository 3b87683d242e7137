/*
 * Builds each scene in code, creating GameObjects and setting the fields of the game's scripts.
 * Register maps scene names to these builders, and the engine calls the matching builder when a
 * load comes due. Box is the base helper: Ground, Hidden, Barrier, MakeCamera and MakeButton all
 * go through it and add a layer, an inactive state, settings or a component. AddComponent runs a
 * script's Awake at once, so any field assigned after that call is still unset during Awake. It is
 * set by Start, which the engine calls on the next frame.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds the game's scenes in code from the project's scripts, with the names,
/// tags, layers and fields they look for. Art is not drawn, so sprites stay blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scripts test for ground with the mask 1 &lt;&lt; GroundLayer, which is 256. OverlapCircle
    /// matches that mask against 1 &lt;&lt; layer for each collider, so a collider on layer 0 gives
    /// 1 and never matches.
    /// </summary>
    public const int GroundLayer = 8;

    public static void Register()
    {
        // These keys are the only names SceneManager.LoadScene accepts, so the sceneName and
        // currentScene strings below must match them exactly.
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Mission 01"] = Mission01;
        Engine.scenes["Story"] = Story;
        Engine.scenes["End"] = End;
    }

    static void Menu()
    {
        MakeCamera();
        // A width of 4 and a height of 1 at (0, 1) make the button cover x -2 to 2 and y 0.5 to
        // 1.5.
        Box("StartButton", 0, 1, 4, 1, "StartButton");
        Box("LoadButton", 0, -0.5f, 4, 1, "LoadButton");
        Box("ExitButton", 0, -2, 4, 1, "ExitButton");
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        // Hidden objects start inactive, so GameObject.Find cannot reach them until a script
        // activates them.
        menu.startPressed = Hidden("startPressed");
        menu.loadPressed = Hidden("loadPressed");
        menu.exitPressed = Hidden("exitPressed");
        menu.levelSelect = Hidden("levelSelect");
        menu.levelSelect.AddComponent<LevelSelect>();
    }

    // The level runs left to right: the gravity room, the enemy's platform, then the start, the
    // sign, the spike, the lever's barrier, a key, the key barrier, a key, the portal and a box.
    static void Mission01()
    {
        new GameObject("generalData").AddComponent<generalScript>();
        Camera camera = MakeCamera();
        camera.gameObject.AddComponent<CameraScript>();

        // The player's box spans y 0 to 1, so it rests on the Floor, whose top is at y 0.
        GameObject player = Box("Dude_Monster", 0, 0.5f, 1, 1, "Player");
        player.AddComponent<Rigidbody2D>().gravityScale = 4;
        PlayerScript script = player.AddComponent<PlayerScript>();
        script.speed = 250;
        script.checkRadius = 0.1f;
        script.whatIsGround = 1 << GroundLayer;
        // groundCheck sits at the player's feet, at y 0, and has no collider. A circle of radius
        // 0.1 there touches the Floor's top edge.
        script.groundCheck = Box("groundCheck", 0, 0, parent: player.transform).transform;
        script.anim = player.AddComponent<Animator>();
        script.sr = player.AddComponent<SpriteRenderer>();
        script.transitionAnim = new GameObject("Transition").AddComponent<Animator>();
        script.mainCam = camera;
        script.sceneName = "Story";
        player.AddComponent<PlayerInteract>();

        // From left to right the floors span x -50 to -26, -24 to -16 and -10 to 50.
        Ground("Floor", 20, -0.5f, 60, 1);
        Ground("Room floor", -38, -0.5f, 24, 1);
        Ground("Room ceiling", -38, 6.5f, 24, 1);
        Ground("Room left wall", -50.5f, 3, 1, 8);
        Ground("Room right wall", -26.5f, 3, 1, 8);
        Ground("Enemy floor", -20, -0.5f, 8, 1);
        // Each pad lies flush on a room surface. For example, Pad up covers y 0 to 0.2 on the room
        // floor, and Pad down covers y 5.8 to 6 under the ceiling.
        Box("Pad up", -45, 0.1f, 1, 0.2f, "GravityPadUp");
        Box("Pad down", -40, 5.9f, 1, 0.2f, "GravityPadDown");
        Box("Pad right", -27.1f, 3, 0.2f, 1, "GravityPadRight");
        Box("Pad left", -49.9f, 3, 0.2f, 1, "GravityPadLeft");

        GameObject enemy = Box("Enemy", -20, 0.5f, 1, 1, "Enemy");
        // Layer 2 keeps all of the enemy's colliders out of OverlapPoint and Raycast.
        enemy.layer = 2;
        // This second box is a 6 by 2 trigger covering x -23 to -17. GetComponent<BoxCollider2D>
        // still returns the solid 1 by 1 box, which was added first.
        BoxCollider2D sight = enemy.AddComponent<BoxCollider2D>();
        sight.size = new Vector2(6, 2);
        sight.isTrigger = true;
        Patrol patrol = enemy.AddComponent<Patrol>();
        patrol.speed = 2;
        patrol.distance = 1;
        patrol.enemySight = sight;
        patrol.whatIsGround = 1 << GroundLayer;
        patrol.sr = enemy.AddComponent<SpriteRenderer>();
        // Child positions are given in world space, so groundDetect sits 0.6 to the right of the
        // enemy's centre.
        patrol.groundDetect = Box("groundDetect", -19.4f, 0.1f, parent: enemy.transform).transform;
        patrol.exlamation = Box("Exclamation mark", -20, 1.5f, parent: enemy.transform).AddComponent<Animator>();
        patrol.questionMark = Box("Question mark", -20, 1.5f, parent: enemy.transform).AddComponent<Animator>();
        Box("checkLeft", -20.75f, 0.5f, 0.3f, 1, parent: enemy.transform).AddComponent<checkLeft>();

        Box("Sign", 2, 1, 1, 2, "InterObject", true).AddComponent<signScript>().tutorialTextBox = Hidden("Tutorial text");
        Box("Spike", 6, 0.25f, 1, 0.5f, "Spike");
        GameObject lever = Box("Lever", 10, 0.5f, 1, 1, "InterObject", true);
        lever.AddComponent<LeverScript>().sr = lever.AddComponent<SpriteRenderer>();
        Barrier("Lever barrier", 12, lever, false, 0);
        Box("Key", 14, 0.5f, 0.5f, 0.5f, "Key", true);
        Barrier("Key barrier", 16, lever, true, 1);
        Box("Key", 18, 0.5f, 0.5f, 0.5f, "Key", true);
        new GameObject("Portal").AddComponent<PortalScript>().victoryPortal = Box("VictoryPortal", 21, 1, 1, 2, "VictoryPortal");

        GameObject box = Box("Box", 30, 0.5f, 1, 1, "Moveable", true);
        box.AddComponent<Rigidbody2D>().gravityScale = 0;
        box.AddComponent<MoveObjScript>();

        // The pause buttons are children of this inactive canvas. Button.Click does nothing while
        // its object is inactive in the hierarchy, so these buttons answer only once the canvas is
        // shown.
        GameObject canvas = Hidden("Pause canvas");
        ButtonPress buttons = canvas.AddComponent<ButtonPress>();
        buttons.pauseMenu = canvas;
        buttons.currentScene = "Mission 01";
        buttons.optionsMenu = Hidden("Options", canvas.transform);
        MakeButton("Back", buttons.optionsMenu, buttons.closeOptions);
        buttons.fullscreenText = Box("Fullscreen label", 0, 0, parent: canvas.transform).AddComponent<TextMeshProUGUI>();
        MakeButton("Resume", canvas, buttons.closePauseMenu);
        MakeButton("Restart", canvas, buttons.restartLevel);
        MakeButton("Options button", canvas, buttons.openOptions);
        MakeButton("Fullscreen", canvas, buttons.toggleFullscreen);
        new GameObject("Pause").AddComponent<PauseMenu>().canvas = canvas;
        MakeButton("Pause button", null, buttons.openPauseMenu);
    }

    static void Story()
    {
        MakeCamera();
        // Unity gives no order between objects' Start; here the trigger's comes first.
        new GameObject("DialogueTrigger").AddComponent<DialogueTrigger>().dialogue = new Dialogue
        {
            name = "Dude",
            sentences = new[] { "The portal took me home.", "Every key was worth it.", "Now, where is my lunch?" }
        };
        DialogueManager manager = new GameObject("DialogueManager").AddComponent<DialogueManager>();
        manager.nameText = new GameObject("Name").AddComponent<TextMeshProUGUI>();
        manager.dialogueText = new GameObject("Dialogue").AddComponent<TextMeshProUGUI>();
        manager.transitionAnim = new GameObject("Transition").AddComponent<Animator>();
        manager.mainAudio = manager.gameObject.AddComponent<AudioSource>();
        manager.blip = new AudioClip { name = "blip" };
        manager.buttonPress = new AudioClip { name = "buttonPress" };
        manager.sceneName = "End";
        MakeButton("Continue", null, manager.displayNextSentence);
    }

    static void End()
    {
        textDisplay display = new GameObject("End screen").AddComponent<textDisplay>();
        display.totalTimeText = new GameObject("Total time").AddComponent<TextMeshProUGUI>();
        display.totalDeathsText = new GameObject("Total deaths").AddComponent<TextMeshProUGUI>();
        display.meanieText = new GameObject("Message").AddComponent<TextMeshProUGUI>();
    }

    // An object at (x, y), with a box collider of width by height when width is above 0.
    static GameObject Box(string name, float x, float y, float width = 0, float height = 0, string tag = "Untagged", bool trigger = false, Transform parent = null)
    {
        GameObject o = new GameObject(name) { tag = tag };
        // The parent is set before the position, so x and y are world coordinates even for child
        // objects.
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y);
        // A width of 0 leaves the object without a collider, as for markers and hidden objects.
        if (width > 0)
        {
            BoxCollider2D box = o.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
        }
        return o;
    }

    static void Ground(string name, float x, float y, float width, float height) => Box(name, x, y, width, height).layer = GroundLayer;

    static GameObject Hidden(string name, Transform parent = null)
    {
        GameObject o = Box(name, 0, 0, parent: parent);
        o.SetActive(false);
        return o;
    }

    // A "Parent" holding the barrier's settings, with one child barrier that shows and hides.
    static void Barrier(string name, float x, GameObject lever, bool keyDependant, int keysNeeded)
    {
        GameObject parent = Box(name, x, 1.5f, tag: "Parent");
        InteractObjScript settings = parent.AddComponent<InteractObjScript>();
        settings.lever = lever;
        settings.keyDependant = keyDependant;
        settings.keysNeeded = keysNeeded;
        // Only the door has a collider, 0.5 by 3, spanning y 0 to 3. The parent carries the
        // settings, and the door has a second InteractObjScript left at its defaults.
        GameObject door = Box(name + " door", x, 1.5f, 0.5f, 3, parent: parent.transform);
        door.AddComponent<SpriteRenderer>();
        door.AddComponent<InteractObjScript>();
    }

    static Camera MakeCamera()
    {
        GameObject o = Box("Main Camera", 0, 0, tag: "MainCamera");
        // Box sets z to 0, so the camera is moved back to z -10 after it is created.
        o.transform.position = new Vector3(0, 0, -10);
        return o.AddComponent<Camera>();
    }

    static void MakeButton(string name, GameObject parent, Action onClick) =>
        Box(name, 0, 0, parent: parent?.transform).AddComponent<Button>().onClick += onClick;
}
