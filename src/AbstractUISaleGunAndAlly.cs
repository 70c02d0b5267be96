/*
 * Shows one gun, ally or starbox as a 3D model under goModel for a sale panel. Each draw method
 * refuses to run while item or the model is still set, so Purge must be called between draws;
 * Purge despawns the pooled effects, drops the item and destroys the model. The gun and ally paths
 * look the entry up in ItemsDataBase, label it and place a pooled effect in front of the model.
 * LateUpdate then spins whatever model exists once two seconds have passed since the last draw.
 */
using UnityEngine;
using PathologicalGames;

public abstract class AbstractUISaleGunAndAlly : AbstractUISale {
	public UILabel lbName;
	public GameObject goModel;
	public Transform gunPs;

	/// <summary>
	/// Set by DrawGun or DrawAlly. The gun and ally properties cast it, so each returns null when
	/// the other kind was drawn.
	/// </summary>
	private BaseItemModel item;
	private GameObject go;
	/// <summary>
	/// Time.time at the last successful draw, which starts the two-second pause before rotation.
	/// </summary>
	private float drawTime;

	protected GunModel gun {
		get { return item as GunModel; }
	}

	protected AllyModel ally {
		get { return item as AllyModel; }
	}

	public override bool Draw() {
		return false;
	}

	public override bool DrawGun(string id) {
		if(string.IsNullOrEmpty(id)) {
			DEBUG.LogError("GunID ERROR!", null);
			return false;
		}

		if(item != null) {
			DEBUG.LogError(string.Format("Aready draw [{0}]!", item.Name), null);
			return false;
		}

		item = ItemsDataBase.Instance.GetGunByID(id);

		lbName.text = item.LocalizedName;
		
		// The model prefab is loaded by gun id. A missing prefab leaves go null, so only the label
		// is shown and no effect is spawned.
		GameObject prefab = Resources.Load<GameObject>(string.Format("Weapons/_Models/{0}", id));
		go = (!prefab) ? null : GameObjectUtils.Instantiate(prefab);
		if(go) {
			go.transform.parent = goModel.transform;
			go.transform.Rotate(0f, -90f, 0f);
			go.transform.localScale = Vector3.one * item.Scale;
			go.transform.localPosition = Vector3.zero;
			vp_Layer.Set(go, UIMapState.UIModelLayer, true);
			go.SetActive(true);

			if(gunPs) {
				Transform tf = PoolManager.Pools["Popup"].Spawn(gunPs, goModel.transform);
				tf.localScale = Vector3.one;
				// The effect sits 64 units along local z and is put on the same layer as the
				// model.
				tf.localPosition = new Vector3(0f, 0f, 64f);
				vp_Layer.Set(tf.gameObject, UIMapState.UIModelLayer, true);
			}
		}

		drawTime = Time.time;

		return true;
	}

	public override bool DrawAlly(string id) {
		if(string.IsNullOrEmpty(id)) {
			DEBUG.LogError("AllyID ERROR!", null);
			return false;
		}

		if(item != null) {
			DEBUG.LogError(string.Format("Aready draw [{0}]!", item.Name), null);
			return false;
		}

		item = ItemsDataBase.Instance.GetAlly(id);

		lbName.text = item.LocalizedName;

		// Ally ids are padded to two digits, so id "3" loads Prefabs/ui_ally03 and "12" loads
		// Prefabs/ui_ally12.
		GameObject prefab = Resources.Load<GameObject>(string.Format("Prefabs/ui_ally{0}", id.PadLeft(2, '0')));		
		go = (!prefab) ? null : GameObjectUtils.Instantiate(prefab);
		if(go) {
			go.transform.parent = goModel.transform;
			go.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			go.transform.localScale = new Vector3(72f, 72f, 72f);
			go.transform.localPosition = new Vector3(0f, -100f, 0f);
			vp_Layer.Set(go, UIMapState.UIModelLayer, true);
			go.SetActive(true);

			if(gunPs) {
				Transform tf = PoolManager.Pools["Popup"].Spawn(gunPs, goModel.transform);
				tf.localScale = Vector3.one;
				tf.localPosition = new Vector3(0f, 0f, 64f);
				vp_Layer.Set(tf.gameObject, UIMapState.UIModelLayer, true);
			}
		}

		drawTime = Time.time;

		return true;
	}

	public override bool DrawStarbox(string name) {
		if(string.IsNullOrEmpty(name)) {
			DEBUG.LogError("Prefab Name ERROR!", null);
			return false;
		}

		// Starbox sets no item, so a drawn model also refuses a second draw.
		if(item != null || go) {
			DEBUG.LogError(string.Format("Aready draw [{0}]!", go ? go.name : item.Name), null);
			return false;
		}

		GameObject prefab = Resources.Load<GameObject>(string.Format("Prefabs/{0}", name));
		go = (!prefab) ? null : GameObjectUtils.Instantiate(prefab);
		if(go) {
			go.transform.parent = goModel.transform;
			go.transform.localScale = new Vector3(100f, 100f, 100f);
			go.transform.localPosition = new Vector3(0f, -50f, 0f);
			vp_Layer.Set(go, UIMapState.UIModelLayer, true);
			go.SetActive(true);

			// The Animator is turned on 0.4 s after spawning, unless the model is gone by then.
			GameObject model = go;
			vp_Timer.In(0.4f, () => {
				if(model)
					model.GetComponent<Animator>().enabled = true;
			});
		}

		drawTime = Time.time;

		return true;
	}

	void LateUpdate() {
		if(go == null)
			return;
		if((Time.time - drawTime) < 2f)
			return;

		// Spins 45 degrees per second about the model's own y axis, scaled by frame time.
		go.transform.Rotate(new Vector3(0f, 45f, 0f) * Time.deltaTime, Space.Self);
	}

	/// <summary>
	/// Clearing item and the model allows the next draw.
	/// </summary>
	public override void Purge() {
		base.Purge();
		item = null;
		Destroy(go);
		go = null;
	}
}
