/*
 * Animates one transform in a straight line over time. Move snapshots its start and end positions
 * into a MoveObject and adds itself to Moves.instance.moves. Each step interpolates by elapsed
 * time over animTime, in local or world space. When time reaches animTime, step removes the move
 * from that list and then invokes callback.
 */
using System;
using UnityEngine;

public enum MoveType { LOCAL, WORLD }

public class MoveObject {

    public Transform transform;
    public Vector3 startPosition, endPosition, startLocalPosition, endLocalPosition;

    public void takeStartValues()
    {
        startPosition = transform.position;
        startLocalPosition = transform.localPosition;
    }
}

public class Move {

    public MoveObject obj;
    public MoveType moveType;
    public float animTime;
    public Action callback;
    public bool resetStartValues;
    private float _time;

    public Move(GameObject gameObject)
    {
        obj = new MoveObject { transform = gameObject.transform };
        obj.takeStartValues();
        // End defaults to start, so an unset target leaves the object in place.
        obj.endPosition = obj.startPosition;
        obj.endLocalPosition = obj.startLocalPosition;
    }

    public void run()
    {
        Moves.instance.moves.Add(this);
    }

    public void start()
    {
        // Re-reading here makes the move begin from the current position rather than from where
        // the object stood at construction.
        if (resetStartValues)
        {
            obj.takeStartValues();
        }
        run();
    }

    public void step(float deltaTime)
    {
        _time += deltaTime;
        if (moveType == MoveType.LOCAL)
        {
            // Lerp clamps t to 1, so an overshoot lands exactly on the end: with animTime 1 and
            // steps of .3, t reaches 1.2 and is clamped.
            obj.transform.localPosition = Vector3.Lerp(obj.startLocalPosition, obj.endLocalPosition, _time / animTime);
        }
        else
        {
            obj.transform.position = Vector3.Lerp(obj.startPosition, obj.endPosition, _time / animTime);
        }
        if (_time >= animTime)
        {
            // Removal comes first, so a callback may add moves to the list again.
            Moves.instance.moves.Remove(this);
            callback?.Invoke();
        }
    }
}
