/// <summary>
/// Base for sale panels that use only Draw; the gun, ally and starbox draws all return false and do
/// nothing.
/// </summary>
public abstract class AbstractUISaleNoGunAndNoAlly : AbstractUISale {
	public override bool DrawGun(string id) {
		return false;
	}

	public override bool DrawAlly(string id) {
		return false;
	}

	public override bool DrawStarbox(string name) {
		return false;
	}
}
