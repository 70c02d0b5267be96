// Stand-in for the Chartboost SDK (ChartboostSDK): interstitial ads; none is ever cached, nothing goes to the network.
using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// A named place in the game where an ad may show.
	/// </summary>
	public class CBLocation
	{
		public static readonly CBLocation Quit = new CBLocation("Quit");

		private readonly string name;

		private CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	/// <summary>
	/// The ad facade. No ad is ever downloaded, so no interstitial is cached for any location.
	/// </summary>
	public class Chartboost : MonoBehaviour
	{
		public static bool hasInterstitial(CBLocation location)
		{
			return false;
		}

		/// <summary>
		/// With nothing cached there is nothing to show; the request is logged.
		/// </summary>
		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost: no interstitial cached at " + location);
		}
	}

	/// <summary>
	/// The native side of the SDK.
	/// </summary>
	public static class CBExternal
	{
		public static void destroy()
		{
			Debug.Log("Chartboost: destroyed");
		}
	}
}
