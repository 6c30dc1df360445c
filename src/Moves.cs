using System;
using System.Collections.Generic;
using UnityEngine;

public class Moves : MonoBehaviour {

    public static Moves instance;

    public List<Move> moves = new List<Move>();

    void Awake () {
        instance = this;
    }

    void Update () {
        foreach (Move move in moves.ToArray())
        {
            move.step(Time.deltaTime);
        }
    }

    // A move that keeps this object where it stands, so only its callback counts.
    public void executeWithDelay(Action action, float delay)
    {
        new Move(gameObject) { animTime = delay, callback = action }.run();
    }
}
