namespace com.lanbenex.fps.AI.Projectiles
{
	/// <summary>
	/// The part of an agent a hit landed on, taken from the hit zone's name.
	/// </summary>
	public enum E_BodyPart
	{
		Body,
		Head,
		Shield,
		Truck,
	}
}
