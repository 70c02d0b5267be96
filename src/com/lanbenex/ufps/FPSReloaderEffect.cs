/*
 * Shows a progress bar for the player's reload. While enabled it is registered with the player
 * event handler. When a reload starts it records the real time, each frame it fills the bar by
 * elapsed time over the reload's AutoDuration, and when the reload stops it hides the bar.
 */
using UnityEngine;

namespace com.lanbenex.ufps
{
	public class FPSReloaderEffect : MonoBehaviour
	{
		public UIProgressBar progress;

		FPSEventHandler player
		{
			get { return FPSEventHandler.PlayerEventHandler; }
		}

		FPSShield shield
		{
			get { return FPSShield.Shield; }
		}
		private float start;

		void Awake()
		{
			progress.gameObject.SetActive(false);
			start =0;
		}

		void OnEnable()
		{
			if (player!=null){
				player.Register(this);
			}
		}

		void OnDisable()
		{
			if (player!=null){
				player.Unregister(this);
			}
		}

		void Update()
		{
			if (start >0) {
				// A start of 0 means no reload is running; real time keeps the bar moving when
				// timeScale changes. For example, 1 s into a 2 s reload the value is 0.5.
				progress.value = (Time.realtimeSinceStartup - start) / player.Reload.AutoDuration;
			}
		}

	    void OnStart_Reload()
	    {
			start = Time.realtimeSinceStartup;
			progress.gameObject.SetActive(true);
	    }

	    void OnStop_Reload()
	    {
			progress.gameObject.SetActive(false);
			start = 0;
	    }

	}
}
