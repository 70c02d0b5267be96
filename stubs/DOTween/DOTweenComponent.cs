// Stand-in for DOTween (DG.Tweening): the component that advances the tweens each frame.
using UnityEngine;

namespace DG.Tweening.Core
{
	/// <summary>Advances every running tween in its Update, on scaled and unscaled time.</summary>
	public sealed class DOTweenComponent : MonoBehaviour
	{
		private void Update()
		{
			DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
		}
	}
}
