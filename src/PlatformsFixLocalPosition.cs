/*
 * Sets this object's local position to the configured value on matching platforms.
 */
using UnityEngine;

public class PlatformsFixLocalPosition : PlatformsFixBase
{
    public Vector3 localPosition;
    protected override void fix()
    {
        transform.localPosition = localPosition;
    }
}
