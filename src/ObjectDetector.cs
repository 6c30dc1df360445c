/*
 * Forwards trigger enter and exit messages as callbacks carrying the other collider's GameObject;
 * an unset callback ignores them.
 */
using System;
using UnityEngine;

public class ObjectDetector : MonoBehaviour {

    public Action<GameObject> onObjectTriggerEnter, onObjectTriggerExit;

    private void OnTriggerEnter(Collider other)
    {
        onObjectTriggerEnter?.Invoke(other.gameObject);
    }

    private void OnTriggerExit(Collider other)
    {
        onObjectTriggerExit?.Invoke(other.gameObject);
    }
}
