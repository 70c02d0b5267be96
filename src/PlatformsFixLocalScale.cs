/*
 * Sets this object's local scale to the configured value on matching platforms.
 */
using UnityEngine;

public class PlatformsFixLocalScale : PlatformsFixBase
{
    public Vector3 localScale;

    protected override void fix()
    {
        transform.localScale = localScale;
    }
}
