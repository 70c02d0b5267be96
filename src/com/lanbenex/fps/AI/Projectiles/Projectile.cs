using UnityEngine;

namespace com.lanbenex.fps.AI.Projectiles
{
	/// <summary>
	/// One shot in flight. It carries the settings of the weapon that fired it; the hit zone it
	/// strikes hands it to the zone's owner, which reads the damage from here and marks the hit as
	/// processed or ignored.
	/// </summary>
	public class Projectile : MonoBehaviour
	{
		/// <summary>
		/// Set by an owner when the projectile struck its own shooter.
		/// </summary>
		public bool hitIgnored;

		/// <summary>
		/// Set by an owner once the hit has dealt its damage.
		/// </summary>
		public bool hitProcessed;

		private Transform m_Transform;

		/// <summary>
		/// The weapon settings this shot was fired with; null until <see cref="Init"/>.
		/// </summary>
		public ProjectileInitSettings Settings { get; private set; }

		/// <summary>
		/// The pooled projectile type this instance belongs to; "Melee" marks a blow that hit zones
		/// do not scale.
		/// </summary>
		public string ProjectileBulletName { get; set; }

		public Transform Transform
		{
			get
			{
				if (m_Transform == null)
				{
					m_Transform = transform;
				}
				return m_Transform;
			}
		}

		public Agent Agent
		{
			get { return Settings != null ? Settings.Agent : null; }
		}

		public float Damage
		{
			get { return Settings != null ? Settings.Damage : 0f; }
		}

		public float Impuls
		{
			get { return Settings != null ? Settings.Impulse : 0f; }
		}

		public string WeaponID
		{
			get { return Settings != null ? Settings.WeaponID : null; }
		}

		public E_DamageType WeaponType
		{
			get { return Settings != null ? Settings.WeaponType : E_DamageType.Bullet; }
		}

		/// <summary>
		/// Arms the projectile for a new shot: takes the weapon's settings and clears the hit flags
		/// left from its previous use. The bullet name stays as the cache set it, or comes from the
		/// settings when the cache set none.
		/// </summary>
		public void Init(ProjectileInitSettings settings)
		{
			Settings = settings;
			hitIgnored = false;
			hitProcessed = false;
			if (string.IsNullOrEmpty(ProjectileBulletName) && settings != null)
			{
				ProjectileBulletName = settings.BulletName;
			}
		}
	}
}
