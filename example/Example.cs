/*
 * Builds a test scene in the stub engine and drives it with text commands, one per line. layout
 * creates a camera, the game controller, two levels, a player with its hole and three objects,
 * then plays one frame. It must run first, since run reads the static arrays and the
 * GameController.instance that Awake sets. run maps each command to a game call, 0.02-second input
 * frames or a trigger message. It returns the started flag, the hole's world position, and each
 * object's layer, kinematic flag and whether it still has Rotate.
 */
using System;
using System.Linq;
using UnityEngine;

public static class Example {

    public static Level[] levels;
    public static GameObject[] objects;

    public static void Main()
    {
        layout();
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(run(line));
    }

    public static void layout()
    {
        Engine.LoadEmptyScene();
        make("camera", null, 0, 7.49f).AddComponent<Camera>();
        // Adding GameController runs its Awake at once, which sets GameController.instance.
        make("game").AddComponent<GameController>().gameObject.AddComponent<Moves>();
        // Levels sit at z 0 and 10; index 0 serves "new" and index 1 serves "next".
        levels = new[] { 0, 10 }.Select(z => make("level", null, 0, 0, z).AddComponent<Level>()).ToArray();
        foreach (Level level in levels)
        {
            level.platform = level.gameObject.AddComponent<Platform>();
            level.platform.center = level.transform;
            // A scale of 4 by 8 gives the platform a lossyScale of 4 on x and 8 on z, which is
            // what calculateLimits reads.
            level.transform.localScale = new Vector3(4, 1, 8);
        }
        PlayerController player = make("player").AddComponent<PlayerController>();
        GameObject hole = make("hole", player.transform);
        hole.AddComponent<Rigidbody>();
        player.gravityDetector = hole.AddComponent<ObjectDetector>();
        player.hole = hole.transform;
        player.right = make("right", hole.transform, .5f).transform;
        objects = new[] { "cube", "ball", "rock" }.Select(name => make(name)).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // Layers follow name order: cube 9, ball 10, rock 0.
            objects[i].layer = new[] { 9, 10, 0 }[i];
            objects[i].AddComponent<Collider>();
            objects[i].AddComponent<Rigidbody>().isKinematic = true;
            objects[i].AddComponent<Rotate>();
        }
        // A zero-time frame runs every Start once before any command, without turning the objects.
        Engine.PlayFrame(0);
    }

    public static string run(string command)
    {
        string[] words = command.Split(' ');
        GameController game = GameController.instance;
        switch (words[0])
        {
            case "new": game.newGame(levels[0]); break;
            case "next": game.nextLevel(levels[1]); break;
            case "over": game.gameOver(); break;
            case "bonus": GameConfig.Mode = GameMode.Bonus; break;
            // A press after a release counts as a button-down, because heldBefore is still false
            // until PlayFrame copies held into it.
            case "press": Input.held = true; Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0); Engine.PlayFrame(.02f); break;
            case "release": Input.held = false; Engine.PlayFrame(.02f); break;
            // Seconds become whole frames: 2.9 / .02 gives 145 frames.
            case "wait": for (int i = 0; i < Math.Round(float.Parse(words[1]) / .02f); i++) Engine.PlayFrame(.02f); break;
            case "enter":
            case "exit":
                // First throws on an unknown name; the object's Collider becomes the trigger
                // argument, standing in for a physics contact.
                Collider other = objects.First(o => o.name == words[1]).GetComponent<Collider>();
                PlayerController.Instance.hole.gameObject.SendMessage("OnTrigger" + (words[0] == "enter" ? "Enter" : "Exit"), other);
                break;
        }
        return $"started {game.gameStarted} hole {PlayerController.Instance.hole.position}"
            + string.Concat(objects.Select(o => $" {o.name} {o.layer} {o.GetComponent<Rigidbody>().isKinematic} {o.GetComponent<Rotate>() != null}"));
    }

    private static GameObject make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }
}
