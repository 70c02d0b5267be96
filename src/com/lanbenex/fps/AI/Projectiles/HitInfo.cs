using UnityEngine;

namespace com.lanbenex.fps.AI.Projectiles
{
	/// <summary>
	/// Where a projectile struck; damage numbers are shown at <see cref="point"/>.
	/// </summary>
	public class HitInfo
	{
		/// <summary>
		/// World position of the impact.
		/// </summary>
		public Vector3 point;
	}
}
