/*
 * Keeps the top bar's cash, diamond, stamina, experience and level display in step with
 * GameManager and StaminaManager. OnEnter copies the values into the backing fields and redraws
 * without animation or sound. OnUpdate then assigns the live values every frame through the
 * properties. The setters ignore unchanged values; on a change they broadcast a sound to
 * "PlayAudioEffect" and start a tween. Level changes are not polled. RefreshExp walks the
 * displayed level one step at a time toward GameManager.PlayerLevel.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("UI")]
public class UITopBar : FsmStateAction {
    public GameObject Cash;
    public GameObject Diamond;
    public GameObject Stamina;
    public ProgressGrid StaminaProgress;
    public GameObject Exp;
    public GameObject ExpLabel;
    public UILabel LevelLabel;

    public AudioClip cashChangeAudio;
    public AudioClip diamondChangeAudio;
    public AudioClip staminaChangeAudio;

    uint currentCash;
    uint currentDiamond;
    int currentStamina;
    uint currentExp;
    uint currentLevel;

    /// <summary>
    /// Cash and diamond share Refresh, so a change to either re-tweens both counters.
    /// </summary>
    uint CurrentCash {
        get { return currentCash; }
        set {
            if (currentCash != value) {
                currentCash = value;

                Messenger.Broadcast<AudioClip>("PlayAudioEffect", cashChangeAudio);
                Refresh(true);
            }
        }
    }

    uint CurrentDiamond {
        get { return currentDiamond; }
        set {
            if (currentDiamond != value) {
                currentDiamond = value;

                Messenger.Broadcast<AudioClip>("PlayAudioEffect", diamondChangeAudio);
                Refresh(true);
            }
        }
    }

    int CurrentStamina {
        get { return currentStamina; }
        set {
            if (currentStamina != value) {
                currentStamina = value;

                Messenger.Broadcast<AudioClip>("PlayAudioEffect", staminaChangeAudio);
                RefreshStamina(true);
            }
        }
    }

    uint CurrentExp {
        get { return currentExp; }
        set {
            if (currentExp != value) {
                currentExp = value;

                RefreshExp(true);
            }
        }
    }

    /// <summary>
    /// No change check and no sound, unlike the other properties, so every assignment rewrites the
    /// label.
    /// </summary>
    uint CurrentLevel {
        get { return currentLevel; }
        set {
            currentLevel = value;
            LevelLabel.text = Localization.Format("lb-Lv", currentLevel);
        }
    }

    private void Refresh(bool tween) {
        // Same duration for any size of change.
        long duration = tween ? 10 : 0;
        TweenLong.Begin(Cash, duration, CurrentCash);
        TweenLong.Begin(Diamond, duration, CurrentDiamond);
    }

    private void RefreshStamina(bool tween) {
        // Time scales with the gap between old and new values; going from 50 shown to 30 gives 20
        // / 10 = 2.
        var duration = tween ? Mathf.Abs(CurrentStamina - StaminaProgress.value) / 10f : 0f;
        TweenLong.Begin(Stamina, duration, CurrentStamina);
        StaminaProgress.Tween(duration, CurrentStamina);
    }

    private void RefreshExp(bool tween) {
        // bar should display exp of current level(this.CurrentLevel) only, not the player level(GameManager.PlayerLevel)
        if (Exp.activeInHierarchy) {
            // The bar fills across one level's span, from this level's start experience to the
            // next level's.
            uint levelStartExp = GameManager.LevelExp(CurrentLevel);
            uint nextExp = GameManager.LevelExp(CurrentLevel + 1);
            float value = 0;
            uint exp = 0;
            if (CurrentLevel == GameManager.PlayerLevel) {
                // With level start 100, next 300 and experience 200, the bar shows (200-100)/200 =
                // 0.5.
                value = (float)(CurrentExp - levelStartExp) / (nextExp - levelStartExp);
                exp = CurrentExp;
            } else if (CurrentLevel < GameManager.PlayerLevel) {
                value = 1;
                exp = nextExp;
            } else {
                value = 0;
                exp = levelStartExp;
            }

            var duration = tween ? 1 : 0;
            var t = TweenProgress.Begin(Exp, duration, value);
            ExpLabel.SetActive(false);

            // While behind, each call fills the bar, moves up one level, resets it to empty and
            // recurses until the level matches. With tweening, each step waits for the previous
            // fill to finish.
            if (CurrentLevel < GameManager.PlayerLevel) {
                if (tween) {
                    EventDelegate.Add(t.onFinished, () => {
                        CurrentLevel += 1;
                        t.value = 0;

                        RefreshExp(tween);
                    }, true);
                } else {
                    CurrentLevel += 1;
                    t.value = 0;

                    RefreshExp(tween);
                }
            } else if (CurrentLevel > GameManager.PlayerLevel) {
                if (tween) {
                    EventDelegate.Add(t.onFinished, () => {
                        CurrentLevel -= 1;
                        t.value = 1;

                        RefreshExp(tween);
                    }, true);
                } else {
                    CurrentLevel -= 1;
                    t.value = 1;

                    RefreshExp(tween);
                }
            } else {
                // At the target level, any pending step callback is removed so the walk stops
                // here.
                t.onFinished.Clear();
            }
        }
    }

    /// <summary>
    /// Backing fields are set directly, so entering the state plays no sounds.
    /// </summary>
    public override void OnEnter() {
        currentCash = GameManager.PlayerCash;
        currentDiamond = GameManager.PlayerDiamond;
        Refresh(false);

        currentStamina = StaminaManager.Instance.Stamina;
        RefreshStamina(false);

        currentExp = GameManager.PlayerExp;
        // Runs before CurrentLevel is assigned, so it steps synchronously from the previously
        // shown level up to the player's level.
        RefreshExp(false);
        CurrentLevel = GameManager.PlayerLevel;
    }

    /// <summary>
    /// Assigns every frame; the setters filter out unchanged values, so sounds and tweens happen
    /// only on real changes.
    /// </summary>
    public override void OnUpdate() {
        CurrentCash = GameManager.PlayerCash;
        CurrentDiamond = GameManager.PlayerDiamond;

        CurrentExp = GameManager.PlayerExp;

        CurrentStamina = StaminaManager.Instance.Stamina;
    }
}
