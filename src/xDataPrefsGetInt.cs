/*
 * PlayMaker action that reads an int from xDataPrefs into a variable. It uses the key alone, or
 * the index and key when an index is given. The variable's current value, or 0 if it is unset,
 * serves as the default.
 */
using HutongGames.PlayMaker;

[ActionCategory("xDataPrefs")]
public class xDataPrefsGetInt : FsmStateAction
{
	public FsmString index;

	public FsmString key;

	[UIHint(UIHint.FsmInt)]
	public FsmInt variable;

	public override void Reset()
	{
		this.index = null;
		this.key = null;
		this.variable = null;
	}

	public override void OnEnter()
	{
		// An unset or empty key skips the read, but the action still finishes.
		if (!this.key.IsNone && !string.IsNullOrEmpty(this.key.Value))
		{
			// An empty index counts as unset, so the single-key lookup is used.
			if (this.index.IsNone || string.IsNullOrEmpty(this.index.Value))
			{
				this.variable.Value = xDataPrefs.Get<int>(this.key.Value, (!this.variable.IsNone) ? this.variable.Value : 0);
			}
			else
			{
				this.variable.Value = xDataPrefs.Get<int>(this.index.Value, this.key.Value, (!this.variable.IsNone) ? this.variable.Value : 0);
			}
		}
		base.Finish();
	}
}
