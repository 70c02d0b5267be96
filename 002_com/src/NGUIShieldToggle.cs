using UnityEngine;

/// <summary>
/// The shield button. A click raises the player's shield when it is down and lowers it when it is
/// up (the shield component is enabled or disabled; a broken shield lowers itself again at once).
/// </summary>
public class NGUIShieldToggle : MonoBehaviour
{
	public static NGUIShieldToggle Instance { get; private set; }

	/// <summary>
	/// The player's event handler; when unassigned, the controls' player.
	/// </summary>
	public FPSEventHandler Player;

	void Awake()
	{
		Instance = this;
		if (Player == null)
		{
			Player = NGUIControl.Bind();
		}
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
