/*
 * PlayMaker action that writes an int to xDataPrefs under the key, or under the index and key when
 * an index is given. Leaving the value unset removes that entry instead of writing it.
 */
using HutongGames.PlayMaker;

[ActionCategory("xDataPrefs")]
public class xDataPrefsSetInt : FsmStateAction
{
	public FsmString index;

	public FsmString key;

	public FsmInt value;

	public override void Reset()
	{
		this.index = null;
		this.key = null;
		this.value = null;
	}

	public override void OnEnter()
	{
		// Nothing is written or removed without a non-empty key; the action finishes either way.
		if (!this.key.IsNone && !string.IsNullOrEmpty(this.key.Value))
		{
			// An empty index counts as unset, so the single-key overloads are used.
			if (this.index.IsNone || string.IsNullOrEmpty(this.index.Value))
			{
				if (this.value.IsNone)
				{
					xDataPrefs.Remove(this.key.Value);
				}
				else
				{
					xDataPrefs.Set(this.key.Value, this.value.Value);
				}
			}
			else if (this.value.IsNone)
			{
				xDataPrefs.Remove(this.index.Value, this.key.Value);
			}
			else
			{
				xDataPrefs.Set(this.index.Value, this.key.Value, this.value.Value);
			}
		}
		base.Finish();
	}
}
