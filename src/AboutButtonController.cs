using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The About button, shown only in the languages listed. ChangeAboutBtn applies the current
/// language to every About button.
/// </summary>
public class AboutButtonController : MonoBehaviour
{
	public List<string> languages = new List<string> { "Chinese" };

	/// <summary>
	/// Buttons from Awake to OnDestroy, hidden ones too, so a later language can show them again.
	/// </summary>
	private static readonly List<AboutButtonController> buttons = new List<AboutButtonController>();

	public static void ChangeAboutBtn()
	{
		foreach (AboutButtonController button in buttons.ToArray())
		{
			if (button)
				button.Apply();
		}
	}

	void Awake()
	{
		buttons.Add(this);
	}

	void Start()
	{
		Apply();
	}

	void OnDestroy()
	{
		buttons.Remove(this);
	}

	private void Apply()
	{
		gameObject.SetActive(languages.Contains(Localization.language));
	}
}
