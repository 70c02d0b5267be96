using UnityEngine;

/// <summary>
/// The pointing finger of the guide, held by UIPopup and the store panel; its animation lives on
/// the object.
/// </summary>
public class GuideFinger : MonoBehaviour
{
}
