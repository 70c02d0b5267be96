// Stand-in for DOTween (DG.Tweening): the callback, getter and setter delegates and the enums.
namespace DG.Tweening
{
	/// <summary>A tween callback (OnComplete, OnKill).</summary>
	public delegate void TweenCallback();

	/// <summary>The curve a tween's progress follows. A new tween uses OutQuad.</summary>
	public enum Ease
	{
		Linear,
		OutSine,
		OutQuad,
		InOutQuad,
		OutBack
	}

	/// <summary>How a tween loops: from the start again, or back and forth.</summary>
	public enum LoopType
	{
		Restart,
		Yoyo
	}

	/// <summary>How DORotate turns: through the full Euler difference (the one mode the game uses).</summary>
	public enum RotateMode
	{
		FastBeyond360
	}
}

namespace DG.Tweening.Core
{
	/// <summary>Reads the tweened value.</summary>
	public delegate T DOGetter<out T>();

	/// <summary>Writes the tweened value.</summary>
	public delegate void DOSetter<in T>(T pNewValue);
}
