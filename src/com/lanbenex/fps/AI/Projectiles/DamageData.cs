using UnityEngine;

namespace com.lanbenex.fps.AI.Projectiles
{
	/// <summary>
	/// One melee blow, handed to a hit zone's owner.
	/// </summary>
	public class DamageData
	{
		public Agent Attacker;
		public float Damage;
		public Vector3 Impulse;
		public string WeaponID;
		public E_DamageType WeaponType = E_DamageType.CloseCombat;
	}
}
