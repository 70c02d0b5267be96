/*
 * Runs a boss's staged weak-point phases. Setting CurrentStateSequenceIndex ends the part chosen
 * for the previous stage and starts a part picked at random for the new stage. Starting a part
 * does five things: it pulses rim lighting on chosen materials, raises the damage modifier on its
 * hit zones, arms them for takedown, marks them on the HUD and slows time. Ending a part fades the
 * lighting back, restores the zones, resumes any takedown and hides the markers. TakeDown, reached
 * through an armed BossHitZone, freezes the monster's move and attack machines and plays the
 * takedown animation. The prior state is cached so that ResumeFromTakeDown can restore it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

[ExecuteInEditMode]
public class BossPartsStates : MonoBehaviour
{
    [Serializable]
    public class PartState
    {
        /// <summary>
        /// Values are matched against PartColliderMaterial.part, and one of them is picked at
        /// random when the stage begins.
        /// </summary>
        public int[] randomPart;
        public float nextStateConditionHP;
        public float nextStateConditionDuration;
        public float takeDownDuration = 3;
        [System.NonSerialized]
        public int currentPartIndex = 0;
    }

    [Serializable]
    public class PartColliderMaterial
    {
        /// <summary>
        /// Parts are looked up with Array.Find on this value, so the first entry with a matching
        /// number wins.
        /// </summary>
        public int part = -1; // disable
        public BossHitZone[] damageAbleParts;
        public float damageAblePartDamageModifier = 2;
        public int[] highLightMaterialsIndex;
        public float highLightMaterialRimPower = 0.5f;
        public Color highLightMaterialRimColor = new Color(1, 0, 0, 0.5f);
        /// <summary>
        /// Both values are passed straight to TimeManager.SlowTime when the part starts.
        /// </summary>
        public float slowPercent = 1;
        public float slowModeDuration = 2;
        /// <summary>
        /// Holds the running pulse or fade sequence; OnKill sets it back to null.
        /// </summary>
        public Sequence tweenSequence;
        [System.NonSerialized]
        public Color currentMaterialRimColor;
    }

    const float TWEEN_DURATION = 0.5f;

    [SerializeField]
    PartState[] partStateSequence;
    [SerializeField]
    PartColliderMaterial[] partColliderMaterials;
    [SerializeField]
    MonsterInfo monsterInfo;
    [SerializeField]
    Transform highLightUIprefab;

    protected Animator _animator;

    public Animator Animator
    {
        get
        {
            if (_animator == null)
            {
                _animator = GetComponent<Animator>();
            }
            return _animator;
        }
    }
    /// <summary>
    /// -1 means no stage has begun. The setter clamps to 0..Length, and Length means past the last
    /// stage: no part starts and both condition getters return 0.
    /// </summary>
    private int currentStateSequenceIndex = -1;
    [SerializeField]
    private Renderer renderer;

    [SerializeField]
    private float defaultDamageAblePartDamageModifier = 0.5f;
    [SerializeField]
    private float defaultMaterialRimPower = 5;
    [SerializeField]
    private Color defaultMaterialRimColor = new Color(1, 1, 1, 0.5f);

    void Update()
    {

    }

    public int CurrentStateSequenceIndex
    {
        get { return currentStateSequenceIndex; }
        set
        {
            // Setting the current value again does nothing, so a stage is never restarted by
            // repeated assignment.
            if (currentStateSequenceIndex == value)
            {
                return;
            }

            int previousStep = currentStateSequenceIndex;
            // With 3 stages, setting 7 stores 3 and setting -2 stores 0.
            currentStateSequenceIndex = Mathf.Clamp(value, 0, partStateSequence.Length);

            // The previous stage is ended only if it was a real stage with parts, so the first
            // assignment from -1 skips this step.
            if (previousStep >= 0 && previousStep < partStateSequence.Length && partStateSequence[previousStep].randomPart.Length > 0)
            {
                DoEndPartState(partStateSequence[previousStep].randomPart[partStateSequence[previousStep].currentPartIndex]);
            }

            if (currentStateSequenceIndex < partStateSequence.Length && partStateSequence[currentStateSequenceIndex].randomPart.Length > 0)
            {
                // Random.Range with int arguments excludes the upper bound, so any index from 0 to
                // Length - 1 can be picked.
                partStateSequence[currentStateSequenceIndex].currentPartIndex = UnityEngine.Random.Range(0, partStateSequence[currentStateSequenceIndex].randomPart.Length);
                DoStartPartState(partStateSequence[currentStateSequenceIndex].randomPart[partStateSequence[currentStateSequenceIndex].currentPartIndex]);
            }
        }
    }

    public float NextStateConditionHP
    {
        get
        {
            if (CurrentStateSequenceIndex < partStateSequence.Length)
            {
                return partStateSequence[CurrentStateSequenceIndex].nextStateConditionHP;
            }
            return 0;
        }
    }

    public float NextStateConditionDuration
    {
        get
        {
            if (CurrentStateSequenceIndex < partStateSequence.Length)
            {
                return partStateSequence[CurrentStateSequenceIndex].nextStateConditionDuration;
            }
            return 0;
        }
    }

    private void DoStartPartState(int part)
    {
        // When no entry matches the part, nothing is started.
        PartColliderMaterial pcm = Array.Find(partColliderMaterials, (p) => p.part == part);
        if (pcm != null)
        {
            if (renderer != null && pcm.highLightMaterialsIndex.Length > 0)
            {
                // A part chosen again right after it ended still runs its end tween; it is killed
                // so its OnKill cannot clear the new pulse.
                if (pcm.tweenSequence != null)
                {
                    pcm.tweenSequence.Kill();
                }
                // Renderer.materials gives this renderer's own material instances, so the rim
                // changes affect only this boss.
                Material[] mats = renderer.materials;
                // The color tween always starts from the default rim color.
                pcm.currentMaterialRimColor = defaultMaterialRimColor;
                // First, rim power moves from the default to the highlight power while the color
                // moves to the highlight color, both over 0.5 s; with the defaults, power goes
                // from 5 to 0.5. After that the alpha swings between the highlight alpha and 1.
                pcm.tweenSequence = DOTween.Sequence()
                 .Append(DOTween.To(() => defaultMaterialRimPower, x =>
                 {
                     int count = pcm.highLightMaterialsIndex.Length;
                     while (count > 0)
                     {
                         count--;
                         if (mats.Length > count)
                         {
                             mats[pcm.highLightMaterialsIndex[count]].SetFloat("_RimPower", x);
                         }
                     }
                 }, pcm.highLightMaterialRimPower, TWEEN_DURATION))
                 .Join(DOTween.To(() => pcm.currentMaterialRimColor, x =>
                {
                    pcm.currentMaterialRimColor = x;
                    int count = pcm.highLightMaterialsIndex.Length;
                    while (count > 0)
                    {
                        count--;
                        if (mats.Length > count)
                        {
                            mats[pcm.highLightMaterialsIndex[count]].SetColor("_RimColor", x);
                        }
                    }
                }, pcm.highLightMaterialRimColor, TWEEN_DURATION))
                 .Append(
                 DOTween.ToAlpha(() => pcm.currentMaterialRimColor, x =>
                {
                    pcm.currentMaterialRimColor = x;
                    int count = pcm.highLightMaterialsIndex.Length;
                    while (count > 0)
                    {
                        count--;
                        if (mats.Length > count)
                        {
                            mats[pcm.highLightMaterialsIndex[count]].SetColor("_RimColor", x);
                        }
                    }
                }, 1, TWEEN_DURATION).SetLoops(1000, LoopType.Yoyo)
                 ).OnKill(() =>
                 {
                     pcm.tweenSequence = null;
                 });
            }
            // Every hit zone of the part gets the part's damage modifier, is armed for one
            // takedown and gets a HUD marker.
            int partCount = pcm.damageAbleParts.Length;
            while (partCount > 0)
            {
                partCount -= 1;
                pcm.damageAbleParts[partCount].DamageModifier = pcm.damageAblePartDamageModifier;
                pcm.damageAbleParts[partCount].TakeDownOnDamage = true;
                ShowHighLightAt(pcm.damageAbleParts[partCount].transform);
            }
            TimeManager.SlowTime(pcm.slowPercent, pcm.slowModeDuration, true);
        }
    }

    private void DoEndPartState(int part)
    {
        PartColliderMaterial pcm = Array.Find(partColliderMaterials, (p) => p.part == part);
        if (pcm != null)
        {
            if (pcm.tweenSequence != null)
            {
                // Killing the pulse runs its OnKill, which nulls the field before the fade
                // sequence is stored.
                pcm.tweenSequence.Kill();
            }

            if (renderer != null && pcm.highLightMaterialsIndex.Length > 0)
            {
                Material[] mats = renderer.materials;
                pcm.tweenSequence = DOTween.Sequence()
                 .Append(DOTween.To(() => pcm.highLightMaterialRimPower, x =>
                {
                    int count = pcm.highLightMaterialsIndex.Length;
                    while (count > 0)
                    {
                        count--;
                        if (mats.Length > count)
                        {
                            mats[pcm.highLightMaterialsIndex[count]].SetFloat("_RimPower", x);
                        }
                    }
                }, defaultMaterialRimPower, TWEEN_DURATION))
                 .Join(DOTween.To(() => pcm.currentMaterialRimColor, x =>
                {
                    pcm.currentMaterialRimColor = x;
                    int count = pcm.highLightMaterialsIndex.Length;
                    while (count > 0)
                    {
                        count--;
                        if (mats.Length > count)
                        {
                            mats[pcm.highLightMaterialsIndex[count]].SetColor("_RimColor", x);
                        }
                    }
                }, defaultMaterialRimColor, TWEEN_DURATION)).OnKill(() =>
                {
                    pcm.tweenSequence = null;
                });
            }

            int partCount = pcm.damageAbleParts.Length;
            while (partCount > 0)
            {
                partCount -= 1;
                // Zones return to the default modifier, 0.5 unless changed in the inspector, and
                // are disarmed so later hits cause no takedown.
                pcm.damageAbleParts[partCount].DamageModifier = defaultDamageAblePartDamageModifier;
                pcm.damageAbleParts[partCount].TakeDownOnDamage = false;
            }
            // A boss still taken down when its part ends is brought back at this point.
            if (isTakeDown)
            {
                ResumeFromTakeDown();
            }
        }
        // Markers are hidden even when no entry matched the part.
        HideAllHighLights();
    }

    bool isTakeDown = false;
    public float TakeDownDuration
    {
        get
        {
            // Reports the current stage's takedown time only while a takedown is in progress, and
            // 0 otherwise.
            return isTakeDown ? partStateSequence[CurrentStateSequenceIndex].takeDownDuration : 0;
        }
    }

    bool cachedMoveState;
    bool cachedAttackState;
    bool isMoving;

    public void TakeDown()
    {
        // A takedown happens only for a live monster whose current stage has a positive
        // takeDownDuration.
        if (!monsterInfo.IsDead && partStateSequence[CurrentStateSequenceIndex].takeDownDuration > 0)
        {
            cachedMoveState = monsterInfo.FSMMoveCompo.enabled;
            cachedAttackState = monsterInfo.FSMAttackCompo.enabled;
            monsterInfo.FSMMoveCompo.enabled = false;
            monsterInfo.FSMAttackCompo.enabled = false;
            // A Speed above 0.1 counts as moving, so resuming can set Speed back to 1 or 0.
            isMoving = Animator.GetFloat("Speed") > 0.1f ? true : false;
            Animator.SetTrigger("TakeDown");
            Animator.SetFloat("Speed", 0);
            isTakeDown = true;
        }
    }

    public void ResumeFromTakeDown()
    {
        // Machine states and animation are restored only for a live monster, but the takedown flag
        // is cleared either way.
        if (!monsterInfo.IsDead)
        {
            monsterInfo.FSMMoveCompo.enabled = cachedMoveState;
            monsterInfo.FSMAttackCompo.enabled = cachedAttackState;
            Animator.SetTrigger("RecoverFromTakeDown");
            Animator.SetFloat("Speed", isMoving ? 1 : 0);
        }
        isTakeDown = false;
    }

    List<Transform> highLights = new List<Transform>();
    /// <summary>
    /// Markers spawned here are kept so HideAllHighLights can return every one to the pool.
    /// </summary>
    void ShowHighLightAt(Transform transform)
    {
        if (highLightUIprefab != null)
        {
            // Each marker is spawned under HUDRoot.go with its scale reset, and UIFollowTarget
            // keeps it on the given hit zone.
            Transform highLight = PathologicalGames.PoolManager.Pools["POOL_NGUI_HUD"].Spawn(highLightUIprefab, HUDRoot.go);
            highLights.Add(highLight);
            highLight.localScale = Vector3.one;
            UIFollowTarget followTarget = highLight.GetComponent<UIFollowTarget>();
            followTarget.target = transform;
        }
    }

    void HideAllHighLights()
    {
        int count = highLights.Count;
        while (count > 0)
        {
            // The pre-decrement walks the list from the last marker to the first before the list
            // is cleared.
            PathologicalGames.PoolManager.Pools["POOL_NGUI_HUD"].Despawn(highLights[--count]);
        }
        highLights.Clear();
    }
}
