/*
 * Hides its combo sprite at start by switching off the TweenAlpha and setting the sprite alpha to
 * zero.
 */
using UnityEngine;



public class ComboController : MonoBehaviour
{
    TweenAlpha tween;
    UISprite sprite;
   
    void Awake()
    {
        tween = GetComponent<TweenAlpha>();
        sprite = GetComponent<UISprite>();
    }

    void Start()
    {
        tween.enabled = false;
        sprite.alpha = 0f;
    }
}
