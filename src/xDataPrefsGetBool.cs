/*
 * PlayMaker action that reads a bool from xDataPrefs into a variable. It uses the key alone, or
 * the index and key when an index is given. The variable's current value, or false if it is unset,
 * serves as the default.
 */
using HutongGames.PlayMaker;

[ActionCategory("xDataPrefs")]
public class xDataPrefsGetBool : FsmStateAction
{
	public FsmString index;

	public FsmString key;

	[UIHint(UIHint.FsmBool)]
	public FsmBool variable;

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
				this.variable.Value = xDataPrefs.Get<bool>(this.key.Value, !this.variable.IsNone && this.variable.Value);
			}
			else
			{
				this.variable.Value = xDataPrefs.Get<bool>(this.index.Value, this.key.Value, !this.variable.IsNone && this.variable.Value);
			}
		}
		base.Finish();
	}
}
