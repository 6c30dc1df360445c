/*
 * Derives how far from the center something may go: half the world-space x and z scale, less a
 * range. Scale 4 by 8 with range .5 gives 1.5 and 3.5.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

    public Transform center;
    public float horizontalLimit;
    public float verticalLimit;

    public void calculateLimits(float holeRange)
    {
        horizontalLimit = transform.lossyScale.x * .5f - holeRange;
        verticalLimit = transform.lossyScale.z * .5f - holeRange;
    }
}
