using UnityEngine;

/// <summary>
/// The shield button. A click raises the player's shield when it is down and lowers it when it is
/// up (the shield component is enabled or disabled; a broken shield lowers itself again at once).
/// </summary>
public class NGUIShieldToggle : MonoBehaviour
{
	public static NGUIShieldToggle Instance { get; private set; }

	/// <summary>
	/// The controls' player, looked up when first needed (the button may wake before the player).
	/// </summary>
	public FPSEventHandler Player
	{
		get { return NGUIControl.Bind(); }
	}

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void OnClick()
	{
		FPSShield shield = FPSShield.Shield;
		if (shield == null)
		{
			return;
		}
		shield.enabled = !shield.isActived;
	}
}
