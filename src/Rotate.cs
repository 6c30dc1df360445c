/*
 * Turns its object every frame by speed degrees per second, scaled by frame time; the default is
 * 90 about y.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public Vector3 speed = new Vector3(0, 90, 0);

    void Update () {
        transform.Rotate(speed * Time.deltaTime);
    }
}
