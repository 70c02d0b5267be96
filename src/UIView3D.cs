/*
 * Preview panel that reads the pending GameManager.View3DMsg, draws the gun, ally or starbox it
 * names, and then clears the message so a second Draw returns false.
 */
using UnityEngine;

public class UIView3D : AbstractUISaleGunAndAlly {
	public UIRect btnCancel;

	public override bool Draw() {
		GameManager.View3DMessage m = GameManager.View3DMsg;
		if(m != null) {
			if(saleTitle)
				saleTitle.text = string.Empty;
			if(btnCancel)
				btnCancel._TweenAlpha(m.HasCancel, 0.25f);
			if(!string.IsNullOrEmpty(m.GunID))
				DrawGun(m.GunID);
			if(!string.IsNullOrEmpty(m.AllyID))
				DrawAlly(m.AllyID);
			if(!string.IsNullOrEmpty(m.StarboxName))
				DrawStarbox(m.StarboxName);
			// True is returned even when the inner draws were refused because a model was already
			// shown.
			GameManager.View3DMsg = null;

			return true;
		}
		return false;
	}
}
