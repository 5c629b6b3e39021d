/*
 * Plays each job of the game through Program.Start and Program.Run as typed commands, on the menu,
 * end and level scenes that Program builds. It checks the scripts' fields, the components they
 * change and the lines printed to the captured console. One test instead builds a grid by hand and
 * checks the mesh that HeatMapVisual fills from it. Each test reloads its scene through Play, and
 * the one test that quits resets the static flag.
 */
using System;
using System.IO;
using System.Linq;
using gridSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene and clock are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played from the example's start with typed commands, on its scenes and the stand-in's
/// frame; then the error paths that the jobs rest on.
/// </summary>
public class JobTests
{
    // Level layout (see Program.BuildLevel): the solar robot walks 3.5 into the sun and the second
    // exit, then the cable robot 1 to the left into the first exit.
    private static readonly string[] bothToExits = { "wait 0.1", "f", "right 0.7", "f", "left 0.2" };

    /// <summary>
    /// xUnit creates a new instance for each test, so each test's output starts empty and holds
    /// only its own lines.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Sounds, Debug.Log and Program's messages all go to standard output, which is captured
        // here.
        Console.SetOut(output);
    }

    /// <summary>
    /// Loads the scene afresh, dropping the earlier objects and coroutines, then runs the commands
    /// in order.
    /// </summary>
    private static void Play(string scene, params string[] commands)
    {
        Program.Start(scene);
        Run(commands);
    }

    private static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            // The command is the failure message, so an unknown command names itself.
            Assert.True(Program.Run(command), command);
        }
    }

    /// <summary>
    /// A missing object throws rather than giving null.
    /// </summary>
    private static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    private static string ActiveScene => SceneManager.GetActiveScene().name;

    private static cableRobotMovement Cable => Get<cableRobotMovement>("CableRobot");

    private static solarRobotMovement Solar => Get<solarRobotMovement>("SolarRobot");

    [Fact]
    public void MenuPanelButtonsSetTheirTriggers()
    {
        Play("Menu");
        Animator animator = Get<Animator>("ButtonsManager");
        foreach (var (button, trigger) in new[] { ("showLevels", "levels"), ("showCredits", "credits"), ("backtoMenu", "backMenu") })
        {
            Run("click " + button);
            Assert.True(animator.GetBool(trigger), trigger);
        }
    }

    [Fact]
    public void LevelButtonsLoadTheirLevelAndQuitEnds()
    {
        for (int level = 1; level <= 5; level++)
        {
            // Each pass starts from the menu again.
            Play("Menu", "click loadLevel" + level);
            Assert.Equal("Level_" + level, ActiveScene);
            Assert.NotNull(GameObject.Find("CableRobot"));
        }

        Play("Menu", "click quit");
        Assert.True(Application.quitting);
        Assert.Contains("quit", output.ToString());
        // The flag is static and would stay set for the tests that follow.
        Application.quitting = false;
    }

    [Fact]
    public void EndSceneButtonLoadsTheMenu()
    {
        Play("end", "click bnacktoMenu");
        Assert.Equal("Menu", ActiveScene);
        Assert.NotNull(GameObject.Find("ButtonsManager"));
    }

    [Fact]
    public void FFlipsTheTurnAndBothIndicators()
    {
        Play("Level_1");
        foreach (bool turn in new[] { true, false })
        {
            // The turn starts false, the cable robot's; the first f gives it to the solar robot
            // and the second takes it back.
            Run("f");
            Assert.Equal(turn, Get<TurnHandler>("TurnHandler").robotTurn);
            Assert.Equal(turn, Get<Animator>("indicator").GetBool("robotTurn"));
            Assert.Equal(turn, Get<Animator>("indicator1").GetBool("robotTurn"));
        }
    }

    [Fact]
    public void CableRobotIsPoweredOnlyWithinReachOfThePower()
    {
        // wait 0.1 runs five frames of 0.02 s, enough for Start and the first trigger messages.
        Play("Level_1", "wait 0.1");
        LineRenderer powerLine = Get<LineRenderer>("reach");
        Animator power = Get<Animator>("power");
        Assert.True(Cable.working);
        Assert.True(powerLine.enabled);
        // The power line runs from the cable robot at 0 to the power at -2.
        Assert.Equal(0, powerLine.GetPosition(0).x);
        Assert.Equal(-2, powerLine.GetPosition(1).x);
        Assert.True(power.GetBool("powered"));

        // The reach (6 wide) leaves the power at x = 1.5.
        Run("right 1");
        Assert.False(Cable.working);
        Assert.False(powerLine.enabled);
        Assert.False(power.GetBool("powered"));
    }

    [Fact]
    public void CableRobotWalksJumpsAndLightsUpWhilePowered()
    {
        Play("Level_1", "wait 0.1", "right 0.2");
        // 10 frames of axis 1 x speed 5 x 0.02 s.
        Assert.Equal(1, GameObject.Find("CableRobot").transform.position.x, 3);
        Assert.Equal(15, GameObject.Find("head").transform.localScale.x);
        Assert.True(Get<Animator>("body").GetBool("run"));
        // Five frames back at speed 5 move it 0.5 left, and the sprites turn to -15.
        Run("left 0.1");
        Assert.Equal(0.5, GameObject.Find("CableRobot").transform.position.x, 3);
        Assert.Equal(-15, GameObject.Find("body").transform.localScale.x);

        // The platform moved under the ground: one jump over both layers.
        GameObject.Find("platform").transform.localPosition = new Vector3(0.5f, -2);
        Run("space");
        Assert.Equal(10, Get<Rigidbody2D>("CableRobot").velocity.y);
        Assert.Contains("AudioManager plays jump once", output.ToString());
        Assert.Equal("unlit", Get<SpriteRenderer>("head").material.name);
        Assert.True(Get<SpriteRenderer>("powerval").enabled);
        Assert.True(Cable.lightLoop.isPlaying);

        // Fifty frames to the right take the cable robot past x = 1.5, out of its power.
        Run("right 1");
        Assert.False(Cable.isOn);
        Assert.Equal("lit", Get<SpriteRenderer>("body").material.name);
        Assert.False(Get<SpriteRenderer>("aura").enabled);
        Assert.False(Cable.lightLoop.isPlaying);
        Assert.Contains("CableRobot plays lightFade", output.ToString());
    }

    [Fact]
    public void SolarRobotIsPoweredOnlyInTheSun()
    {
        // f hands the turn to the solar robot, and 10 frames move it from 1 to 2, inside the sun's
        // range of 1.5 to 10.5.
        Play("Level_1", "wait 0.1", "f", "right 0.2");
        Assert.True(Solar.working);
        Assert.False(Get<Animator>("head1").GetBool("deadBySun"));

        // Fifteen frames back leave it at 0.5, out of the sun.
        Run("left 0.3");
        Assert.False(Solar.working);
        Assert.True(Get<Animator>("head1").GetBool("deadBySun"));
    }

    [Fact]
    public void SolarRobotWalksJumpsAndFadesOnItsTurn()
    {
        // 35 frames at 0.1 a frame give 1 + 3.5 = 4.5, inside the sun and touching exit 2.
        Play("Level_1", "wait 0.1", "f", "right 0.7");
        Assert.Equal(4.5, GameObject.Find("SolarRobot").transform.position.x, 3);
        Assert.Equal(1, GameObject.Find("head1").transform.localScale.x);
        Assert.True(Get<Animator>("body1").GetBool("run"));
        Assert.Equal("fadeIn", Solar.lightFade.clip.name);
        Assert.Contains("SolarRobot plays lightLoop after 0.5 s", output.ToString());

        // Over the platform, on the second ground layer, with the ground moved under it: one jump.
        GameObject.Find("ground").transform.localPosition = new Vector3(4.5f, -2);
        Run("space");
        Assert.Equal(10, Get<Rigidbody2D>("SolarRobot").velocity.y);
        Assert.Equal("unlit", Get<SpriteRenderer>("body1").material.name);

        // Out of the sun, still moving on the cable robot's shared energy.
        Run("left 0.7");
        Assert.Equal(-1, GameObject.Find("head1").transform.localScale.x);
        Assert.Equal("fadeOut", Solar.lightFade.clip.name);
        Assert.False(Solar.lightLoop.isPlaying);
    }

    [Fact]
    public void TouchingRobotsShareTheirOwnPower()
    {
        // At the start the robots are 1 apart, inside the share trigger, and only the cable robot
        // has power, so the solar robot gets robot energy and the cable robot's line is shown.
        Play("Level_1", "wait 0.1");
        Assert.True(Solar.robotEnergy);
        Assert.False(Cable.robotEnergy);
        Assert.True(Solar.isOn);
        Assert.True(Get<LineRenderer>("CableRobot").enabled);
        Assert.False(Get<LineRenderer>("SolarRobot").enabled);

        // With the solar robot at 2 in the sun, the flow turns around.
        Run("f", "right 0.2");
        Assert.True(Cable.robotEnergy);
        Assert.False(Get<LineRenderer>("CableRobot").enabled);
        Assert.True(Get<LineRenderer>("SolarRobot").enabled);

        // Back on the cable robot's turn, 30 frames left put it at -3, which is 5 from the solar
        // robot and beyond the share trigger's 2.5.
        Run("f", "left 0.6");
        Assert.False(Cable.robotEnergy);
        Assert.False(Solar.robotEnergy);
    }

    [Fact]
    public void BothRobotsInTheExitsLoadTheNextLevelAfterAPause()
    {
        // bothToExits ends with the solar robot at 4.5 and the cable robot at -1, each in an exit.
        Play("Level_1", bothToExits);
        Assert.Contains("endgame", output.ToString());
        Assert.Contains("EndLevelManager plays win", output.ToString());
        // 70 more frames are not enough, and five more bring the next level, so the load comes
        // between 1.4 and 1.5 s after the exits.
        Run("wait 1.4");
        Assert.Equal("Level_1", ActiveScene);
        Run("wait 0.1");
        Assert.Equal("Level_2", ActiveScene);
    }

    [Fact]
    public void StallShowsTheRestartPromptAndRReloads()
    {
        // The cable robot walks out of its power, and the solar robot stays at 1, outside the sun.
        Play("Level_1", "wait 0.1", "right 1");
        Assert.False(Cable.isOn || Solar.isOn);
        SpriteRenderer prompt = Get<SpriteRenderer>("restartUI");
        Assert.False(prompt.enabled);
        // 150 frames cover the 3 s countdown set in BuildLevel.
        Run("wait 3");
        Assert.True(prompt.enabled);

        GameObject before = GameObject.Find("CableRobot");
        Run("r");
        Assert.Equal("Level_1", ActiveScene);
        // A reload builds new objects, so the robot found now is a different instance.
        Assert.NotSame(before, GameObject.Find("CableRobot"));
        Assert.False(Get<SpriteRenderer>("restartUI").enabled);
    }

    [Fact]
    public void HeatMapHasOneQuadACellWithItsValueAsU()
    {
        // 3 by 2 cells of size 10 from (5, -5). Value i goes to cell (i / 2, i % 2), the same
        // order Program.HeatMap uses.
        myGrid grid = new myGrid(3, 2, 10, new Vector3(5, -5));
        int[] values = { 0, 20, 40, 60, 80, 100 };
        for (int i = 0; i < values.Length; i++)
        {
            grid.SetValue(i / 2, i % 2, values[i]);
        }
        Mesh mesh = new Mesh();
        new HeatMapVisual().UpdateHeatMapVisual(mesh, grid);

        // Quad 3 is cell (1, 1): its corner is at (15, 5), so it spans 15..25 and 5..15.
        float[,] corners = { { 15, 5 }, { 15, 15 }, { 25, 15 }, { 25, 5 } };
        for (int c = 0; c < 4; c++)
        {
            Assert.Equal(corners[c, 0], mesh.vertices[12 + c].x, 3);
            Assert.Equal(corners[c, 1], mesh.vertices[12 + c].y, 3);
        }
        for (int quad = 0; quad < values.Length; quad++)
        {
            // Values 0 to 100 become u from 0 to 1 on all four corners of their quad.
            Assert.All(mesh.uv.Skip(4 * quad).Take(4), uv => Assert.Equal(values[quad] / 100f, uv.x, 5));
            // The six indices of each quad use exactly its own four vertices.
            Assert.Equal(Enumerable.Range(4 * quad, 4), mesh.triangles.Skip(6 * quad).Take(6).Distinct().OrderBy(v => v));
        }
    }

    [Fact]
    public void RobotsDoNotMoveOrJumpUnpoweredOrOffTheirTurn()
    {
        // It is the solar robot's turn, so the cable robot stays at 0.
        Play("Level_1", "wait 0.1", "f", "left 0.2");
        Assert.Equal(0, GameObject.Find("CableRobot").transform.position.x);

        Run("f", "right 1");
        float stalledAt = GameObject.Find("CableRobot").transform.position.x;
        // Past its power, more walking and a jump change neither the robot's position nor its
        // velocity.
        Run("right 0.5", "space");
        Assert.Equal(stalledAt, GameObject.Find("CableRobot").transform.position.x);
        Assert.Equal(0, Get<Rigidbody2D>("CableRobot").velocity.y);
    }

    [Fact]
    public void NoJumpOffTheGround()
    {
        // Past the platform's end at 8, still in the sun.
        Play("Level_1", "wait 0.1", "f", "right 1.7", "space");
        // 85 frames take the solar robot to 9.5, where there is no ground under it but its sensor
        // is still within the sun, which ends at 10.5.
        Assert.True(Solar.isOn);
        Assert.Equal(0, Get<Rigidbody2D>("SolarRobot").velocity.y);
        Assert.DoesNotContain("plays jump", output.ToString());
    }

    [Fact]
    public void OneRobotAloneInTheExitsEndsNothing()
    {
        // The solar robot stays in exit 2 for 2 s while the cable robot is away from exit 1.
        Play("Level_1", "wait 0.1", "f", "right 0.7", "wait 2");
        Assert.True(Get<endLevel>("EndLevelManager").end2);
        Assert.Equal("Level_1", ActiveScene);
        Assert.DoesNotContain("endgame", output.ToString());

        // Fifteen frames back put it at 3.0, which is 2 from exit 2's centre and out of reach.
        Run("left 0.3");
        Assert.False(Get<endLevel>("EndLevelManager").end2);
    }

    [Fact]
    public void RobotBackOnBeforeTheCountdownEndsShowsNoPrompt()
    {
        // On the first frame both robots are still off and the countdown starts; the power's
        // trigger turns the cable robot on right after.
        Play("Level_1", "wait 0.02");
        // triggered shows that the countdown started on that first frame.
        Assert.True(Get<restartLevel>("RestartManager").triggered);
        Run("wait 4");
        Assert.False(Get<SpriteRenderer>("restartUI").enabled);
    }

    [Fact]
    public void Level5LeadsToTheEndScene()
    {
        Play("Level_5", bothToExits);
        // The same pause after level 5 leads to the end scene instead of another level.
        Run("wait 1.5");
        Assert.Equal("end", ActiveScene);
        Assert.NotNull(GameObject.Find("EndMenu"));
    }
}
