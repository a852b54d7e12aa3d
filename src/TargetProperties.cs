/*
 * Holds one target's distance, angles, sight flags and positions; positions start at zero, and the
 * target starts alive.
 */
using UnityEngine;

public class TargetProperties
{
    public float sqrDistance;
    public float angle;
    public float angleYNormalized;
    public bool freeSight;
    public bool wasInViewField;

    public Vector3 lastVisiblePosition = Vector3.zero;
    public Vector3 currentPosition = Vector3.zero;

    public bool isAlive = true;
}
