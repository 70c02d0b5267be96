/*
 * Runs the subclass's fix each time the component is enabled, either when the current platform is
 * in the list or, with reverse set, when it is not.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PlatformsFixBase : MonoBehaviour
{
    public bool reverse;
    public List<Platform> platforms;
    protected abstract void fix();
    void OnEnable()
    {
        bool available = reverse ? !Platforms.Is(platforms.ToArray()) : Platforms.Is(platforms.ToArray());
        if (available)
            fix();
    }
}
