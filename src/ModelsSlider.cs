using UnityEngine;

/// <summary>
/// The strip of 3D item models on the store panel, held by UIModelState.
/// </summary>
public class ModelsSlider : MonoBehaviour
{
}
