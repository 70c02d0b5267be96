/*
 * Drives a UISlider by caching the slider, its label and its own GameObject on first use, then
 * resizing the slider's background, setting main and sub values clamped to 0..1, setting label
 * text and toggling visibility. Every public method except SetSubSliderValue calls Init first if
 * needed, so it works even before Awake has run.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class FPSGunSlider : MonoBehaviour {
	private const int fixLenght = 32;

	private UISlider slider;
	public UISlider subSlider;
	private int defaultLenght;
	public UILabel label;

	public GameObject m_GameObject{get;private set;}
	void Awake(){
		// A null m_GameObject marks that Init has not run yet.
		if(m_GameObject == null){
			Init();
		}
	}

	void Init(){
		slider = GetComponent<UISlider>();
		if(label == null){
			label = GetComponentInChildren<UILabel>();
		}
		
		m_GameObject = this.gameObject;
		defaultLenght = slider.backgroundWidget.width;
	}
	public void SetSliderLength(float targetLengthPencentage){
		if(m_GameObject == null){
			Init();
		}
		// Only the width beyond the fixed head scales: a default width of 232 at 0.5 gives
		// round(0.5 × 200) = 100, so the new width is 132.
		int lengthWithoutHead = Mathf.RoundToInt(Mathf.Clamp01(targetLengthPencentage) * (defaultLenght - fixLenght));
		slider.backgroundWidget.width = lengthWithoutHead + fixLenght;
	}

	public void SetSubSliderValue(float subSliderValuePencentage){
		subSlider.value = Mathf.Clamp01(subSliderValuePencentage);
	}

	public void SetSliderValue(float sliderValuePencentage){
		if(m_GameObject == null){
			Init();
		}
		slider.value = Mathf.Clamp01(sliderValuePencentage);
	}

	public void SetLabelText(string localizedText){
		if(m_GameObject == null){
			Init();
		}
		label.text = localizedText;
	}

	public void SetActive(bool isActive){
		if(m_GameObject == null){
			Init();
		}
		m_GameObject.SetActive(isActive);
	}
}
