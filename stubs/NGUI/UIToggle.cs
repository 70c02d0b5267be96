// Stand-in for NGUI: UIToggle.
using UnityEngine;

/// <summary>A check box or option button holding its on/off state.</summary>
public class UIToggle : MonoBehaviour
{
	public bool value { get; set; }
}
