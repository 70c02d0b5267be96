// Stand-in for NGUI: UILocalize.
using UnityEngine;

/// <summary>
/// Shows the localized text of <see cref="key"/> on its label when enabled and whenever it gets
/// OnLocalize (language change). With no key, the label's own text is the key.
/// </summary>
public class UILocalize : MonoBehaviour
{
	public string key;

	private void OnEnable()
	{
		OnLocalize();
	}

	private void OnLocalize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null)
		{
			return;
		}
		if (string.IsNullOrEmpty(key))
		{
			key = label.text;
		}
		if (!string.IsNullOrEmpty(key))
		{
			label.text = Localization.Get(key);
		}
	}
}
