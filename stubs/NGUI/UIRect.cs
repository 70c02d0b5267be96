// Stand-in for NGUI: UIRect, the base of widgets and panels.
using UnityEngine;

/// <summary>A UI rectangle with an alpha of its own.</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}
