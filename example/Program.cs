// The host's part, as the engine would do it: builds each scene's objects in code, feeds typed
// input frame by frame, and prints after each command what the scripts did.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using gridSystem;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    // The scripts in the loaded scene whose public methods the scene's buttons are wired to.
    private static MonoBehaviour[] buttons;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Menu");
        Console.WriteLine(Status());
        string line;
        // Stops at the end of input or once a script has called Application.Quit; the flag is
        // checked before each read, so no line is read after a quit command.
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            // Status is printed only for a command that ran.
            if (Run(line))
            {
                Console.WriteLine(Status());
            }
        }
    }

    public static void Start(string scene)
    {
        // The builder must be set before Load, because Load calls it at once to make the scene's
        // objects.
        Engine.buildScene = Build;
        Engine.Load(scene);
    }

    /// <summary>Runs one typed command; an unknown one runs nothing and returns false.</summary>
    public static bool Run(string command)
    {
        // Runs of spaces give no empty words; an empty line gives no words at all and the verb "",
        // which ends in the unknown branch.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault() ?? "";
        // Each argument after the verb is parsed in the invariant culture, so 0.5 works in any
        // locale; a word that isn't a number becomes NaN.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        // This applies only to a two-word command. It finds the first wired script whose own class
        // declares a public instance method with that name; DeclaredOnly keeps inherited methods
        // such as StartCoroutine from being clicked. With no match, both values are null.
        var (script, button) = buttons
            .Select(b => (b, words.Length == 2 ? b.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null))
            .FirstOrDefault(wired => wired.Item2 != null);
        // A non-number argument makes every verb but click unknown, because click's argument is a
        // method name; "right x" is rejected.
        if (verb != "click" && numbers.Any(float.IsNaN))
        {
            verb = "";
        }
        // The first number is seconds, turned into rounded frames of Time.deltaTime, with at least
        // one frame. With 0.02 s, 0.2 gives 10 frames and 0.01 gives 1. With no number one frame
        // runs; f, space, r, click and heatmap ignore this count.
        int frames = numbers.Length > 0 ? Math.Max(1, (int)Math.Round(numbers[0] / Time.deltaTime)) : 1;
        switch (verb)
        {
            case "right": Hold(1, frames); break;
            case "left": Hold(-1, frames); break;
            case "wait": Hold(0, frames); break;
            case "f": Press(KeyCode.F); break;
            case "space": Press(KeyCode.Space); break;
            case "r": Press(KeyCode.R); break;
            // The button runs inside one frame, after Start and Update and before coroutines and
            // triggers, so a scene it loads takes effect at that frame's end. A name that no wired
            // script declares leaves button null and falls through to unknown.
            case "click" when button != null: Engine.Frame(() => button.Invoke(script, null)); break;
            // Fewer than three numbers makes heatmap unknown as well.
            case "heatmap" when numbers.Length >= 3: HeatMap(numbers); break;
            default:
                Console.WriteLine("unknown command: " + command);
                return false;
        }
        return true;
    }

    /// <summary>
    /// heatmap WIDTH HEIGHT CELLSIZE VALUE...: a grid at the origin, its values taken in quad order
    /// (cell (0, 0), (0, 1), ...), handed to HeatMapVisual; prints each quad.
    /// </summary>
    private static void HeatMap(float[] numbers)
    {
        // Width and height are truncated to ints; the cell size stays a float.
        myGrid grid = new myGrid((int)numbers[0], (int)numbers[1], numbers[2], new Vector3(0, 0));
        int height = grid.GetHeight();
        // Value i goes to cell (i / height, i % height), filling column by column: with height 2
        // the fourth value goes to (1, 1). Extra values are dropped, and cells without a value
        // stay 0.
        for (int i = 0; i < numbers.Length - 3 && i < grid.GetWidth() * height; i++)
        {
            grid.SetValue(i / height, i % height, (int)numbers[i + 3]);
        }
        Mesh mesh = new Mesh();
        new HeatMapVisual().UpdateHeatMapVisual(mesh, grid);
        // Each quad has four vertices. The u of its first corner is printed, and its label uses
        // the same index-to-cell rule as the filling loop.
        for (int q = 0; q < mesh.vertices.Length / 4; q++)
        {
            Console.WriteLine($"quad {q} cell ({q / height}, {q % height}): corners {string.Join(" ", mesh.vertices.Skip(4 * q).Take(4))}, u {mesh.uv[4 * q].x}");
        }
    }

    private static void Hold(float axis, int frames)
    {
        // The axis stays set for all the frames and then returns to 0, so the next command starts
        // with no movement.
        Input.axes["Horizontal"] = axis;
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        Input.axes["Horizontal"] = 0;
    }

    private static void Press(KeyCode key)
    {
        // A key counts as down for exactly one frame, because GetKeyDown reads this set.
        Input.keysDown.Add(key);
        Engine.Frame();
        Input.keysDown.Clear();
    }

    public static string Status()
    {
        // A CableRobot object marks a level and a ButtonsManager marks the menu; any other scene
        // prints just its name.
        string scene = "[" + SceneManager.GetActiveScene().name + "]";
        GameObject cable = GameObject.Find("CableRobot");
        GameObject solar = GameObject.Find("SolarRobot");
        if (cable != null)
        {
            cableRobotMovement cm = cable.GetComponent<cableRobotMovement>();
            solarRobotMovement sm = solar.GetComponent<solarRobotMovement>();
            endLevel end = GameObject.Find("EndLevelManager").GetComponent<endLevel>();
            // robotTurn true is the solar robot's turn; false is the cable robot's.
            return $"{scene} turn: {(GameObject.Find("TurnHandler").GetComponent<TurnHandler>().robotTurn ? "solar" : "cable")}"
                + $" | cable {cable.transform.position} working {On(cm.working)}, robotEnergy {On(cm.robotEnergy)}, isOn {On(cm.isOn)},"
                + $" cable {On(cable.GetComponent<LineRenderer>().enabled)}, power line {On(GameObject.Find("reach").GetComponent<LineRenderer>().enabled)}"
                + $" | solar {solar.transform.position} working {On(sm.working)}, robotEnergy {On(sm.robotEnergy)}, isOn {On(sm.isOn)},"
                + $" cable {On(solar.GetComponent<LineRenderer>().enabled)}"
                + $" | end1 {On(end.end1)}, end2 {On(end.end2)} | restart prompt {On(GameObject.Find("restartUI").GetComponent<SpriteRenderer>().enabled)}";
        }
        Animator menu = GameObject.Find("ButtonsManager")?.GetComponent<Animator>();
        if (menu != null)
        {
            return $"{scene} menu trigger: {new[] { "levels", "credits", "backMenu" }.FirstOrDefault(menu.GetBool) ?? "none"}";
        }
        return scene;
    }

    private static string On(bool flag) => flag ? "on" : "off";

    private static void Build(string scene)
    {
        // Cleared first, so in a level no script is clickable and click is unknown.
        buttons = new MonoBehaviour[0];
        if (scene == "Menu")
        {
            GameObject menu = new GameObject("ButtonsManager");
            menu.AddComponent<Animator>();
            buttons = new MonoBehaviour[] { menu.AddComponent<ButtonsManager>() };
        }
        else if (scene == "end")
        {
            buttons = new MonoBehaviour[] { new GameObject("EndMenu").AddComponent<backtomenu>() };
        }
        else
        {
            BuildLevel();
        }
    }

    /// <summary>
    /// The one layout of Level_1 to Level_5. Along x: ground (layer 8) to 3, a platform (layer 9)
    /// from 3 to 8, then nothing; the power at -2, the cable robot at 0 and the solar robot at 1
    /// touching it, the first exit from -2 to -1, the sun from 2 to 10 and the second exit in it from
    /// 4.5 to 5.5.
    /// </summary>
    private static void BuildLevel()
    {
        Make("TurnHandler", 0, 3).AddComponent<TurnHandler>();
        Make("indicator", 1, 2).AddComponent<Animator>();
        Make("indicator1", 0, 2).AddComponent<Animator>();
        GameObject audio = Make("AudioManager", 0, 0);
        // The audio manager plays its sounds through an AudioSource on its own object.
        audio.AddComponent<audioManager>().sounds = audio.AddComponent<AudioSource>();

        // Centred at -3.5 with width 13, the ground spans -10 to 3, with its top at -0.5, where
        // the robots' 1-high boxes rest. Layers 8 and 9 are the ones selected by the robots' masks
        // lM and lM2.
        Box(Make("ground", -3.5f, -1), 13, 1, false).gameObject.layer = 8;
        Box(Make("platform", 5.5f, -1), 5, 1, false).gameObject.layer = 9;

        GameObject power = Make("power", -2, 0, null, "powerEnergy");
        power.AddComponent<Animator>();
        // A 1 by 1 trigger spanning -2.5 to -1.5.
        Box(power, 1, 1, true);

        GameObject cable = Robot<cableRobotMovement>("CableRobot", 0, "", 15);
        cable.tag = "Player";
        GameObject reach = Make("reach", 0, 0, cable);
        // The reach is a 6-wide child of the cable robot. It meets the power while the cable
        // robot's x is under 1.5, and because it shares the robot's root it never triggers against
        // the robot itself.
        Box(reach, 6, 1, true);
        reach.AddComponent<LineRenderer>().enabled = false;
        reach.AddComponent<powerCollider>();

        GameObject solar = Robot<solarRobotMovement>("SolarRobot", 1, "1", 1);
        solarRobotMovement sm = solar.GetComponent<solarRobotMovement>();
        sm.fadeIn = new AudioClip { name = "fadeIn", length = 0.5f };
        sm.fadeOut = new AudioClip { name = "fadeOut", length = 0.5f };
        Box(Make("sunSensor", 0, 0, solar), 1, 1, true).gameObject.AddComponent<solarCollider>();
        // The 4-wide share trigger meets the cable robot's 1-wide box while the robots are less
        // than 2.5 apart; they start 1 apart.
        Box(Make("share", 0, 0, solar), 4, 1, true).gameObject.AddComponent<robotsEnergy>();

        // The sun spans 2 to 10 across and -2 to 2 up. The 1-wide sun sensor meets it for a solar
        // x between 1.5 and 10.5, so the solar robot starts just outside.
        Box(Make("sun", 6, 0, null, "solarEnergy"), 8, 4, true);
        Box(Make("exit1", -1.5f, 0), 1, 1, true).gameObject.AddComponent<endOfLevel1>();
        // Exit 1 spans -2 to -1 and exit 2 spans 4.5 to 5.5. A robot's box meets an exit when its
        // centre is less than 1 from the exit's centre.
        Box(Make("exit2", 5, 0), 1, 1, true).gameObject.AddComponent<endOfLevel2>();

        GameObject endLevelManager = Make("EndLevelManager", 0, 3);
        endLevelManager.AddComponent<AudioSource>().clip = new AudioClip { name = "win", length = 1 };
        endLevelManager.AddComponent<endLevel>();

        restartLevel restart = Make("RestartManager", 0, 3).AddComponent<restartLevel>();
        // The countdown lasts 3 seconds, and the prompt starts hidden.
        restart.resetCountDown = 3;
        restart.restartUI = Make("restartUI", 0, 3).AddComponent<SpriteRenderer>();
        restart.restartUI.enabled = false;
    }

    /// <summary>
    /// A robot with its movement script T, its cable, its sprites body/head (with the suffix) at
    /// that scale, its PlayerCollider and the inspector values that both movement scripts share.
    /// </summary>
    private static GameObject Robot<T>(string name, float x, string suffix, float scale) where T : MonoBehaviour, new()
    {
        GameObject robot = Make(name, x, 0);
        Box(robot, 1, 1, false);
        robot.AddComponent<Rigidbody2D>();
        robot.AddComponent<LineRenderer>().enabled = false;
        // The solar robot's parts take the suffix 1, so Find, which returns the first object with
        // a given name, tells body apart from body1.
        foreach (string part in new[] { "body", "head" })
        {
            GameObject sprite = Make(part + suffix, 0, 0, robot);
            // The cable sprites are at 15 and the solar sprites at 1; the tests check that this x
            // scale flips sign when a robot turns left.
            sprite.transform.localScale = new Vector3(scale, scale, 1);
            sprite.AddComponent<Animator>();
            sprite.AddComponent<SpriteRenderer>();
        }
        Box(Make(name + "Collider", 0, 0, robot, "PlayerCollider"), 1, 1, false);

        // dynamic binds each member by name at run time, so both movement classes need every
        // member set below; a missing one throws a RuntimeBinderException here.
        dynamic movement = robot.AddComponent<T>();
        movement.speed = 5f;
        movement.jumpForce = 10f;
        // Bits 8 and 9 match the layers of the ground and the platform.
        movement.lM = (LayerMask)(1 << 8);
        movement.lM2 = (LayerMask)(1 << 9);
        movement.lit = new Material { name = "lit" };
        movement.unlit = new Material { name = "unlit" };
        movement.powersp = Make("powerval" + suffix, 0, 1, robot).AddComponent<SpriteRenderer>();
        movement.aurasp = Make("aura" + suffix, 0, 0, robot).AddComponent<SpriteRenderer>();
        movement.jump = new AudioClip { name = "jump", length = 0.5f };
        movement.lightFade = robot.AddComponent<AudioSource>();
        movement.lightFade.clip = new AudioClip { name = "lightFade", length = 1 };
        movement.lightLoop = robot.AddComponent<AudioSource>();
        movement.lightLoop.clip = new AudioClip { name = "lightLoop", length = 1 };
        return robot;
    }

    private static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        // With no parent, x and y are world coordinates; with a parent, they are offsets from it.
        // z is always 0.
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    private static BoxCollider2D Box(GameObject o, float width, float height, bool isTrigger)
    {
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }
}
