namespace com.lanbenex.fps.AI.Projectiles
{
	/// <summary>
	/// The kind of weapon a hit came from.
	/// </summary>
	public enum E_DamageType
	{
		/// <summary>Bullets of guns and allies' pistols.</summary>
		Bullet,
		/// <summary>Rockets, grenades and other area damage.</summary>
		Explosion,
		/// <summary>Melee; the only damage that hurts zombies in Zombie levels.</summary>
		CloseCombat,
	}
}
