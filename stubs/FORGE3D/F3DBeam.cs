// Stand-in for FORGE3D Sci-Fi Effects (F3DBeam, F3DFXType): the beam effect's type setting.
using UnityEngine;

/// <summary>
/// Which weapon effect a FORGE3D component draws.
/// </summary>
public enum F3DFXType
{
	LASER
}

/// <summary>
/// A beam effect; there is no renderer, so it only holds the effect type it draws.
/// </summary>
public class F3DBeam : MonoBehaviour
{
	public F3DFXType fxType;
}
