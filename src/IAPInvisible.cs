using UnityEngine;

/// <summary>
/// Marks the store panel's real-money buy button, held by UIModelState.
/// </summary>
public class IAPInvisible : MonoBehaviour
{
}
