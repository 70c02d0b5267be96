using UnityEngine;

/// <summary>
/// Marks the store panel's before-buy button group, reached through UIModelState.CtrlButton.
/// </summary>
public class UIStoreCtrlButton : MonoBehaviour
{
}
