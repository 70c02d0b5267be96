/*
 * Base for sale popup panels. Subclasses fill their labels through Draw or through the gun, ally
 * and starbox variants, and each returns whether it drew anything. Quantity labels go through
 * DrawItem, which may also spawn a pooled effect, and Purge returns every such effect to the
 * "Popup" pool.
 */
using UnityEngine;
using PathologicalGames;

public abstract class AbstractUISale : MonoBehaviour {
	public UILabel saleTitle;
	public UISprite spDiscount;
	public Transform itemPs;

	public abstract bool Draw();
	public abstract bool DrawGun(string id);
	public abstract bool DrawAlly(string id);
	public abstract bool DrawStarbox(string name);

	protected void DrawItem(UILabel item, int count) {
		// N0 adds group separators, so 100000 shows as x100,000 under an English culture.
		item.text = string.Format("x{0}", count.ToString("N0"));
		
		if(itemPs) {
			Transform tf = PoolManager.Pools["Popup"].Spawn(itemPs, item.transform.parent);
			tf.transform.localScale = Vector3.one;
			tf.transform.localPosition = Vector3.zero;
			vp_Layer.Set(tf.gameObject, LayerMask.NameToLayer("Popup"), true);
		}
	}

	public virtual void Purge() {
		PoolManager.Pools["Popup"].DespawnAll();
	}
}
