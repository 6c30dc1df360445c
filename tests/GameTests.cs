/*
 * xUnit tests that drive the example scene through its text commands and check the status line
 * that run returns. Each check rebuilds the scene first, so only static state such as
 * GameConfig.Mode carries over between tests.
 */
using UnityEngine;
using Xunit;

public class GameTests {

    /// <summary>
    /// Only the last command's output is checked; earlier outputs are dropped.
    /// </summary>
    private static void check(string expected, params string[] commands)
    {
        Example.layout();
        string line = null;
        foreach (string command in commands) line = Example.run(command);
        Assert.Contains(expected, line);
    }

    [Fact]
    public void newGamePlacesTheHoleAndWaitsForATap()
    {
        check("started False hole (0.00, 0.00, -0.84)", "new");
    }

    [Fact]
    public void onlyATapInTheLowerHalfStartsPlay()
    {
        // The screen is 1920 high, so y 1500 lies in the upper half and y 500 in the lower; the
        // release makes the next press a fresh button-down.
        check("started False", "new", "press 500 1500", "release");
        Assert.Contains("started True", Example.run("press 500 500"));
    }

    [Fact]
    public void dragMovesTheHoleWithinThePlatform()
    {
        check("hole (0.20, 0.00, -0.84)", "new", "press 500 500", "press 600 500");
        // A far drag stops at x 1.5 and z -3.5, the platform limits for a range of .5.
        Assert.Contains("hole (1.50, 0.00, -3.50)", Example.run("press 5000 -5000"));
    }

    [Fact]
    public void gameOverStopsTheDrag()
    {
        check("started False hole (0.00,", "new", "press 500 500", "over", "press 600 500");
    }

    [Fact]
    public void touchedObjectsOnLayers9And10FallOnce()
    {
        // The cube, entered twice, still ends on 12; the rock on layer 0 keeps its layer and stays
        // kinematic.
        check("cube 12 False True ball 13 False True rock 0 True True", "new", "enter cube", "enter cube", "enter ball", "enter rock");
    }

    [Fact]
    public void leavingGivesTheLayerBackAlsoAfterGameOver()
    {
        check("cube 9 False True ball 10 True True rock 0 True True", "new", "enter cube", "over", "enter ball", "exit cube", "exit ball");
    }

    [Fact]
    public void objectsTurnUntilTouchedInBonusMode()
    {
        // Mode is static and outlives layout, so the test sets it back before the next test.
        check("cube 12 False False", "bonus", "new", "enter cube");
        GameConfig.Mode = GameMode.Normal;
        Vector3 turn = Example.objects[1].transform.eulerAngles;
        Example.run("wait 0.1");
        Assert.NotEqual(turn, Example.objects[1].transform.eulerAngles);
    }

    [Fact]
    public void nextLevelSlidesTheHoleAndGivesInputBack()
    {
        // The hole ends 0.84 before level 1's center, as it did for level 0, with x back at 0.
        check("hole (0.00, 0.00, 9.16)", "new", "press 500 500", "press 700 500", "next", "wait 2.9");
        Assert.Contains("hole (1.50, 0.00, 9.16)", Example.run("press 5000 500"));
    }
}
