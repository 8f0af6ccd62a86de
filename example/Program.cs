// The start: it plays the engine's part for the game's scripts. It builds the scenes that they load
// ("loading", "mainMenu", "gamePlay") in code, as the engine's scene files would, runs frames and
// takes typed input, one command a line, then prints the screen:
//   <Script>.<method> [number]              click the shown button bound to that handler
//   wait <seconds>                          run frames for that much game time
//   collide <tag> <tag> <speed> <steps>     a collision at that relative speed
//   trigger <tag> <tag> <steps>             a trigger contact
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each entry ties a button to the script instance its handler runs on and to the command text
    /// that reaches it, such as "BikeSelection.showBike 2". Build clears the list, so only the
    /// current scene's buttons answer.
    /// </summary>
    static readonly List<(Button button, MonoBehaviour target, string call)> clicks = new List<(Button, MonoBehaviour, string)>();

    public static void Main()
    {
        Open("loading");
        Console.Write(Screen());
        // ReadLine gives null at the end of input, which ends the loop. The screen is printed
        // after every command, even an unknown one.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            Run(line);
            Console.Write(Screen());
        }
    }

    /// <summary>Loads the first scene and runs its first frame, as the engine does on start.</summary>
    public static void Open(string scene)
    {
        // Load calls BuildScene, so the builder must be set first. Load also wakes objects (Awake,
        // OnEnable), while Start and the first Update only come with this frame.
        Engine.BuildScene = Build;
        Engine.Load(scene);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var invariant = CultureInfo.InvariantCulture;
        // The wait runs round(seconds / Step) frames, so "wait 0.5" runs 25 frames and "wait 0" or
        // a negative time runs none. Each frame moves game time by Step times Time.timeScale, so
        // while time is scaled to zero the frames still run but timed work does not advance.
        if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], NumberStyles.Float, invariant, out var seconds))
            for (int i = (int)Math.Round(seconds / Engine.Step); i > 0; i--) Engine.Frame();
        else if (w.Length == 5 && w[0] == "collide" && float.TryParse(w[3], NumberStyles.Float, invariant, out var speed) && int.TryParse(w[4], out var steps))
            Contact(w[1], w[2], steps, new Vector3(0, 0, speed));
        else if (w.Length == 4 && w[0] == "trigger" && int.TryParse(w[3], out steps))
            Contact(w[1], w[2], steps, null);
        else if ((w.Length == 1 || w.Length == 2 && int.TryParse(w[1], out _)) && w[0].Split('.').Length == 2)
            Click(string.Join(" ", w));
        else
            Console.WriteLine("unknown command: " + line);
    }

    static void Contact(string tagA, string tagB, int steps, Vector3? relativeVelocity)
    {
        // FindWithTag takes the first active object with the tag, so of the four police bikes
        // tagged Player only the shown one takes part.
        GameObject a = GameObject.FindWithTag(tagA), b = GameObject.FindWithTag(tagB);
        // When both tags are missing, only the first is named.
        if (a == null || b == null) Console.WriteLine($"nothing tagged {(a == null ? tagA : tagB)} in the scene");
        else Engine.Contact(a, b, steps, relativeVelocity);
    }

    /// <summary>A click reaches a handler through a shown, interactable button that no child button covers.</summary>
    static void Click(string call)
    {
        // Splitting on both space and dot turns "BikeSelection.showBike 2" into three parts, the
        // third becoming the handler's int argument.
        var name = call.Split(' ', '.');
        // Scripts are found by exact class name, case included, in the assembly that holds playUI.
        var type = typeof(playUI).Assembly.GetType(name[0]);
        // Takes the registered entry whose button is active in the hierarchy. With none, the
        // default tuple has a null button, which the null-conditional in the next line allows for.
        var shown = clicks.FirstOrDefault(c => c.call == call && c.button.gameObject.activeInHierarchy);
        // Only direct children count. In the menu the Unlock Night button sits on the Night
        // button, so "levelSelection.modeSelect 1" is refused while it is shown.
        var cover = shown.button?.transform.Cast<Transform>().FirstOrDefault(c => c.gameObject.activeInHierarchy && c.GetComponent<Button>() != null);
        // The checks run in order and only the first failing cause is printed. The handler runs
        // only when the script exists, has a public method of that name and has an instance in the
        // scene, and its button is shown, interactable and uncovered.
        if (type == null || !type.IsSubclassOf(typeof(MonoBehaviour))) Console.WriteLine("unknown script: " + name[0]);
        else if (type.GetMethod(name[1]) == null) Console.WriteLine($"{name[0]} has no handler {name[1]}");
        else if (!Engine.objects.Any(o => o.components.Any(type.IsInstanceOfType))) Console.WriteLine($"no {name[0]} in this scene");
        else if (shown.button == null) Console.WriteLine($"no button for {call} on the screen");
        else if (!shown.button.interactable) Console.WriteLine($"{shown.button.gameObject.name} is not interactable");
        else if (cover != null) Console.WriteLine($"{shown.button.gameObject.name} is covered by {cover.gameObject.name}");
        else
        {
            // The method is invoked on the target stored with the button, not on any instance of
            // the type. The frame after it lets Start, Update and coroutines react, and carries
            // out any scene load the handler asked for.
            shown.target.GetType().GetMethod(name[1]).Invoke(shown.target, name.Length == 3 ? new object[] { int.Parse(name[2]) } : null);
            Engine.Frame();
        }
    }

    /// <summary>The active objects by name, each with its text, slider value, button state and sprite.</summary>
    public static string Screen()
    {
        // A header line gives the scene name as it was asked for, the time scale, the audio state
        // and the skybox material's name.
        var s = new StringBuilder($"[{Engine.Scene}] time x{Time.timeScale} audio {(AudioListener.pause ? "paused" : "on")} skybox {RenderSettings.skybox?.name ?? "none"}\n");
        // Only root objects start the walk; Show reaches the rest through their parents.
        foreach (var o in Engine.objects.Where(o => o.transform.parent == null)) Show(o, 1, s);
        return s.ToString();
    }

    static void Show(GameObject o, int depth, StringBuilder s)
    {
        // A hidden object hides its whole subtree, since its children are reached only through it.
        if (!o.activeSelf) return;
        s.Append(' ', 2 * depth).Append(o.name);
        // Cases are tried in order, so Text, Slider, Button and Image are matched before the
        // general disabled-Behaviour case, which in practice marks scripts that are turned off. A
        // Transform prints its position only when it is away from the origin, and its rotation
        // only when w is below 1, that is when it is not the identity.
        foreach (var c in o.components)
            s.Append(c switch
            {
                Text t => $" \"{t.text}\"",
                Slider b => FormattableString.Invariant($" [{b.value:0.##}]"),
                Button b => b.interactable ? " (button)" : " (button, off)",
                Image i => $" <{i.sprite?.name}>",
                Transform t => (t.position.magnitude > 0 ? " at " + t.position : "") + (t.rotation.w < 1 ? " turned " + t.rotation : ""),
                Rigidbody r => r.isKinematic ? " kinematic" : "",
                RCC_Camera camera => " following " + camera.playerCar?.gameObject.name,
                Behaviour b when !b.enabled => $" {b.GetType().Name} off",
                _ => ""
            });
        s.AppendLine();
        // Enumerating a Transform walks a copy of its children list.
        foreach (Transform child in o.transform) Show(child.gameObject, depth + 1, s);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        // The parent is set before SetActive. SetActive calls Engine.Refresh, which does nothing
        // while a scene is being built, so no script wakes before Load finishes building.
        if (parent != null) o.transform.SetParent(parent.transform);
        o.SetActive(active);
        return o;
    }

    static Button Btn(GameObject o, MonoBehaviour target, string call)
    {
        var button = o.AddComponent<Button>();
        // The command text starts with the target's runtime class name, and the call part may
        // carry an argument, as in "showBike 0".
        clicks.Add((button, target, target.GetType().Name + "." + call));
        return button;
    }

    static Text Label(GameObject parent, string name, string text)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Slider Bar(GameObject parent, string name, float value)
    {
        var bar = Obj(name, parent).AddComponent<Slider>();
        bar.value = value;
        return bar;
    }

    /// <summary>Builds the named scene, whatever its case, as its scene file would.</summary>
    static void Build(string scene)
    {
        // Clearing first keeps the buttons of the scene being replaced from answering.
        clicks.Clear();
        // Matching ignores case, so the game's "GamePlay" and a typed "gamePlay" build the same
        // scene, while Engine.Scene keeps the spelling given.
        switch (scene.ToLowerInvariant())
        {
            case "loading":
                var screen = Obj("Loading Screen");
                var load = screen.AddComponent<loading>();
                load.LadingBar = Bar(screen, "Loading Bar", 0);
                load.percentage = Label(screen, "Percentage", "");
                Obj("Spinner", screen).AddComponent<rotate>();
                break;
            case "mainmenu":
                BuildMenu();
                break;
            case "gameplay":
                BuildPlay();
                break;
            default:
                // Main does not catch this, so an unknown scene name ends the program.
                throw new InvalidOperationException($"no scene named \"{scene}\": the game stops");
        }
    }

    static void BuildMenu()
    {
        var canvas = Obj("Canvas");
        // The four menu scripts share the Canvas object.
        var menu = canvas.AddComponent<MainMenu>();
        var sound = canvas.AddComponent<Sound>();
        var levels = canvas.AddComponent<levelSelection>();
        canvas.AddComponent<TotalCoins>();

        menu.menuPanel = Obj("Menu Panel", canvas);
        // This makes seventeen buttons, the five named handlers and Game1 to Game12, each object
        // named after its handler.
        foreach (var handler in new[] { "playGame", "Settings", "More", "Rate", "faceBook" }.Concat(Enumerable.Range(1, 12).Select(i => "Game" + i)))
            Btn(Obj(handler, menu.menuPanel), menu, handler);
        menu.addPanel = Obj("Ad Panel", canvas, false);
        Btn(Obj("Skip", menu.addPanel), menu, "Skip");
        menu.SetingPanel = Obj("Settings Panel", canvas, false);
        sound.soundButton = Btn(Obj("Sound", menu.SetingPanel), sound, "SoundOnOffSprite");
        sound.soundButton.gameObject.AddComponent<Image>();
        sound.soundOn = new Sprite { name = "sound on" };
        sound.SoundOf = new Sprite { name = "sound off" };

        menu.GaragePanel = Obj("Garage Panel", canvas, false);
        var garage = menu.GaragePanel.AddComponent<BikeSelection>();
        // Only Bike 1 starts shown.
        garage.bikeMeshObjs = Enumerable.Range(1, 4).Select(i => Obj("Bike " + i, menu.GaragePanel, i == 1)).ToArray();
        // The pick buttons are named 1 to 4 but pass indexes 0 to 3.
        for (int i = 0; i < 4; i++) Btn(Obj("Pick Bike " + (i + 1), menu.GaragePanel), garage, "showBike " + i);
        Btn(Obj("Next", menu.GaragePanel), garage, "showNextBIKE");
        Btn(Obj("Previous", menu.GaragePanel), garage, "showPreviousBIKE");
        // The lock, the offer text and the unlock button start hidden.
        garage.lockImage = Obj("Lock", menu.GaragePanel, false);
        garage.priceText = Obj("Offer", menu.GaragePanel, false);
        garage.bikePriceText = garage.priceText.AddComponent<Text>();
        garage.buyButton = Btn(Obj("Unlock Bike", menu.GaragePanel, false), garage, "unloackCars").gameObject;
        garage.buttonText = Label(garage.buyButton, "Label", "");
        garage.playButton = Btn(Obj("Play", menu.GaragePanel), garage, "NextPanelClick");
        Btn(Obj("Back", menu.GaragePanel), menu, "GarageBackClick");

        // The level panel lies on the mode panel, and the night mode's unlock button on its button.
        var mode = garage.NextPanel = levels.modePanel = Obj("Mode Panel", canvas, false);
        // The modeSelect argument is 0 for day and 1 for night.
        Btn(Obj("Day", mode), levels, "modeSelect 0");
        var night = Btn(Obj("Night", mode), levels, "modeSelect 1").gameObject;
        var unlock = Obj("Unlock Night", night).AddComponent<unlockMode>();
        Btn(unlock.gameObject, unlock, "Unlock");
        Btn(Obj("Back", mode), garage, "ModeBack");
        unlock.buyPopUp = Obj("Buy Night Mode", canvas, false);
        Btn(Obj("Yes", unlock.buyPopUp), unlock, "yesClick");
        Btn(Obj("No", unlock.buyPopUp), unlock, "No");
        unlock.InAPPMenu = Obj("In-App Menu", canvas, false);

        levels.levelPanel = Obj("Level Panel", mode, false);
        // There are eight locks, each a child of its level button and each named "Lock". Index i
        // belongs to level i + 1.
        levels.locks = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            var level = Btn(Obj("Level " + (i + 1), levels.levelPanel), levels, "selectLevel " + i).gameObject;
            levels.locks[i] = Obj("Lock", level);
        }
        Btn(Obj("Back", levels.levelPanel), levels, "levelBack");
        levels.loadingPanel = Obj("Loading Panel", canvas, false);
        // These are a second Loading Bar and Percentage, in the menu's hidden loading panel; they
        // exist only while the menu scene is loaded.
        levels.LadingBar = Bar(levels.loadingPanel, "Loading Bar", 0);
        levels.percentage = Label(levels.loadingPanel, "Percentage", "");
    }

    static void BuildPlay()
    {
        var ui = Obj("Play UI");
        var play = ui.AddComponent<playUI>();
        // The pause button sits in the Controller Buttons group, so hiding that group also makes
        // pause unclickable.
        Btn(Obj("Pause", Obj("Controller Buttons", ui)), play, "onPauseClick");
        play.pausePanel = Obj("Pause Panel", ui, false);
        var complete = Obj("Complete Panel", ui, false);
        var fail = Obj("Fail Panel", ui, false);
        Btn(Obj("Resume", play.pausePanel), play, "onResumeClick");
        Btn(Obj("Next", complete), play, "onNextClick");
        // Retry and Home go on all three panels, while Resume is only on the pause panel and Next
        // only on the complete panel.
        foreach (var panel in new[] { play.pausePanel, complete, fail })
        {
            Btn(Obj("Retry", panel), play, "onRetryClick");
            Btn(Obj("Home", panel), play, "onHomeClick");
        }
        // The health bar starts hidden, with its slider at 100.
        var healthBar = Obj("Health Bar", ui, false);
        var health = Bar(healthBar, "Health", 100);
        var healthText = Label(healthBar, "Health Value", "");
        var timer = Label(ui, "Timer", "02:00");
        var mission = Label(ui, "Mission", "");
        var typing = mission.gameObject.AddComponent<AnimatedText>();
        typing.TextArea = mission;
        typing.MissionStateMent = new[] { "Stop the thief" };

        Obj("Main Camera", tag: "camera").AddComponent<RCC_Camera>();
        // All four bikes start hidden and tagged Player. Each gets its own gamePlay script, and
        // all four share the same health slider, timer, texts and complete panel.
        play.policeCars = Enumerable.Range(1, 4).Select(i => Obj("Police Bike " + i, active: false, tag: "Player")).ToArray();
        foreach (var bike in play.policeCars)
        {
            var chase = bike.AddComponent<gamePlay>();
            (chase.carHealth, chase.Timer, chase.healthValue, chase.carHealthBar, chase.completePanel) = (health, timer, healthText, healthBar, complete);
            bike.AddComponent<lampPost>();
        }
        play.levels = Enumerable.Range(0, 8).Select(i => Obj("Level " + (i + 1), active: false)).ToArray();
        for (int i = 0; i < 8; i++)
        {
            var start = Obj("Police Position", play.levels[i]).transform;
            // Each level's start differs: Level i + 1 sits at x = 100 * i, turned 45 * i degrees
            // about y. For example, Level 3 is at (200, 0, 10), turned 90 degrees.
            start.position = new Vector3(100 * i, 0, 10);
            start.rotation = Quaternion.AngleAxis(45 * i, new Vector3(0, 1, 0));
        }

        // The tags are spelled as they stand, and commands and scripts must use them exactly.
        Obj("Theif", tag: "Theif").AddComponent<RCC_CarControllerV3>();
        Obj("Parking", tag: "complete");
        // The street light starts kinematic.
        Obj("Street Light", tag: "StreetLight").AddComponent<Rigidbody>().isKinematic = true;
        Obj("Theif Escape", tag: "Finish").AddComponent<theifRun>().failPanel = fail;

        // The passenger belongs to Level 4 (index 3), so it is shown only when that level is.
        var passenger = Obj("Passenger", play.levels[3]);
        passenger.AddComponent<Rigidbody>();
        var walk = passenger.AddComponent<passengerMoveAndSite>();
        walk.Speed = 5;
        // The two waypoints are objects of Level 4, at (5, 0, 0) and (5, 0, 5).
        walk.WayPoints = new[] { new Vector3(5, 0, 0), new Vector3(5, 0, 5) }.Select((p, i) =>
        {
            var point = Obj("Waypoint " + (i + 1), play.levels[3]).transform;
            point.position = p;
            return point;
        }).ToArray();
        walk.CompleteLeve_3 = Obj("Passenger Seated", play.levels[3], false);

        var scenery = Obj("Environment");
        var sky = scenery.AddComponent<dayNight>();
        // Every public instance field declared on dayNight gets an object named after that field:
        // a Material for a Material field and a Texture for any other, which SetValue refuses for
        // a field of some other type. The names on the screen and in tests therefore name the
        // field that was used.
        foreach (var field in typeof(dayNight).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance))
            field.SetValue(sky, field.FieldType == typeof(Material) ? new Material { name = field.Name } : new Texture { name = field.Name });
        scenery.AddComponent<refelectionProbs>();
    }
}
