/*
 * Root component of a level, holding the Platform that the scene builder assigns.
 */
using UnityEngine;

public class Level : MonoBehaviour {

    public Platform platform;
}
