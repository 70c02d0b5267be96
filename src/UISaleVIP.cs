/*
 * VIP sale panel that only sets its localized title; Purge has nothing to release.
 */
using UnityEngine;

public class UISaleVIP : MonoBehaviour {
	public UILabel saleTitle;

	public bool Draw() {
		saleTitle.text = Localization.Get("title-Sale-VIP");
		return true;
	}

	public void Purge() {
	}
}
