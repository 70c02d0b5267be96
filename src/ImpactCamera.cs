/*
 * Produces a short hit effect on the camera: the orthographic size is pushed up by strengthImpact,
 * capped at maxSize, and then eased back, while the local position shakes for the whole effect.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 将挂在主摄像机上
/// </summary>
public class ImpactCamera : MonoBehaviour {
    public float maxSize = 1.1f; //相机震动过程中的最终大小
    public float strengthImpact = 0.05f;
    public float durationImpact = 0.2f;
    public float durationRestore = 0.1f;
    public float strength = 30;
    public int vibrato = 100;

    public void Impact()
    {
        DoImpact();
    }

    private void DoImpact()
    {
        // The cap keeps repeated impacts from growing the size past maxSize.
        float size = Mathf.Min(camera.orthographicSize + strengthImpact, maxSize);
        DOTween.To(() => camera.orthographicSize,
                   (v) =>
            {
                camera.orthographicSize = v;
            }, size, durationImpact)
            .SetEase(Ease.OutBack)
            .SetLoops(1)
                .SetId(this)
            .SetUpdate(true)
            .OnComplete(() => {
                // Restores to a fixed size of 1.0, not to the size held before the impact.
                DOTween.To(() => camera.orthographicSize,
                           (v) =>
                    {
                        camera.orthographicSize = v;
                    }, 1.0f, durationRestore)
                    .SetEase(Ease.InOutQuad)
                    .SetLoops(1)
                    .SetId(this)
                    .SetUpdate(true)
                    .Play();
            })
            .Play();
        // Tagged with this component like the zoom tweens and updated independently of
        // Time.timeScale; it lasts as long as both zoom phases together.
        DOTween.Shake(() => transform.localPosition,
                      (v) => {
            transform.localPosition = v;
        }, durationImpact + durationRestore, strength, vibrato, 90, true)
            .SetId(this)
                .SetUpdate(true)
            .Play();
    }
}
