// Stand-in for the Batch SDK wrapper (BatchManager): offer redemption; no offer is ever pending.
using UnityEngine;

/// <summary>
/// Redeems offers (AppGratis) delivered through Batch. No network work: there is never a pending
/// offer, so nothing is granted.
/// </summary>
public static class BatchManager
{
	public static void RedeemAppGratis()
	{
		Debug.Log("Batch: no offer pending");
	}
}
