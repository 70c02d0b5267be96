/*
 * Pools projectile objects of one kind through ResourceCache, stamping each Projectile handed out
 * with this cache's type string and deactivating it again when it is handed back.
 */
using UnityEngine;

using com.lanbenex.fps.AI.Projectiles;
using com.lanbenex.fps.AI.Weapons;

internal class ProjectileCache : ResourceCache 
{
	private readonly string m_ProjectileType;
	
	public ProjectileCache(string Type, string Prefab, int InitialSize, Transform parentTransform = null) : base(Prefab, InitialSize, InitialSize, parentTransform)
	{
		m_ProjectileType = Type;
	}

	public ProjectileCache(string Type, GameObject Prefab, int InitialSize, Transform parentTransform = null) : base(Prefab, InitialSize, InitialSize, parentTransform) 
	{
		m_ProjectileType = Type;
	}

	public Projectile Get()
	{
		Projectile returnProjectile = null;
		GameObject returnObj = base.Get();

		// When the base pool yields nothing, Get returns null instead of a Projectile.
		if(returnObj != null)
		{
			// Moved to z = 10000 before activation, so it does not reappear wherever it last was.
			returnObj.transform.position = new Vector3(0f, 0f, 10000f);
			returnObj.SetActive(true);
			returnProjectile = returnObj.GetComponent<Projectile>();
			returnProjectile.ProjectileBulletName = m_ProjectileType;
		}
		
		return returnProjectile;
	}
	
	public void Return(Projectile Proj)
	{
		GameObject returnObj = Proj.gameObject;
		returnObj.SetActive(false);
		// Calls the GameObject overload of Return, so the object goes back into the base pool.
		Return(returnObj);
	}
}
