/*
 * Keeps a stamina count up to MAX_STAMINA that refills one point per 300 seconds of real time,
 * including time while the app is closed. The count and the start of the current refill period are
 * saved in the "UserDocument" store. Awake reloads them and credits the periods that have passed,
 * and Update adds a point each time a period runs out. Spending goes through UseStamina, and the
 * setter restarts the timer when the count drops from full and raises OnStaminaChangeEvent. On
 * pause or quit, a local notification is scheduled for the moment the count will be full.
 */
using System;
using UnityEngine;

public class StaminaManager : MonoBehaviour
{
    /// <param name="before">当前体力</param>
    /// <param name="after">更新后的体力</param>
    public delegate void OnStaminaChange(int before, int after);

    public static event OnStaminaChange OnStaminaChangeEvent;

    /// <summary>
    /// Ten points at most, one point per 300 seconds, and 20 diamonds for a full refill.
    /// </summary>
    public const int MAX_STAMINA = 10;
    public const int STAMINE_RECOVERY_TIME_IN_SECONDS = 5 * 60;
    public const int STAMINE_DIAMOND_PRICE = 20;
    /// <summary>
    /// Start of the current point's refill period, set from UtcNow and saved as ticks; SecondsLeft
    /// and catch-up recovery both measure from it.
    /// </summary>
    private DateTime staminaStartingRecoveryTime;
    private int stamina = MAX_STAMINA;
    private vp_Timer.Handle handler = new vp_Timer.Handle();
    public static StaminaManager Instance
    {
        get
        {
            return Singleton<StaminaManager>.Instance;
        }
    }

    public int Stamina
    {
        get
        {
            return stamina;
        }
        private set
        {
            // Assigning the current value does nothing: no save and no event.
            if (stamina != value)
            {
                var before = stamina;
                stamina = value;
                xDataPrefs.Set("UserDocument", "Stamina", stamina);
                // Only the step down from a full bar starts a timer; further spending below max
                // keeps the period already running.
                if (before == MAX_STAMINA && stamina < MAX_STAMINA)
                {
                    StartNewRecoverying();
                }
                if (OnStaminaChangeEvent != null)
                {
                    OnStaminaChangeEvent(before, stamina);
                }
            }
        }
    }

    /// <summary>
    /// Keeps pause and quit from scheduling the notification twice; it is reset on resume.
    /// </summary>
    private bool isSendNotification;
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            sendStamimaRecoverNotification();
            return;
        }
        else
        {
            isSendNotification = false;   
        }

        // Resuming reruns Awake to reload the saved count and credit the time spent away.
        Awake();
    }

    public void OnApplicationQuit()
    {
        sendStamimaRecoverNotification();
    }
    private void sendStamimaRecoverNotification()
    {
        if (!isSendNotification)
        {
            isSendNotification = true;
            if (Stamina >= MAX_STAMINA)
                return;
            // Time to full is the seconds left on the current point plus 300 for each point after
            // it; stamina 7 with 120 s left gives 120 + 2 × 300 = 720 s.
            DateTime date = DateTime.Now.AddSeconds(SecondsLeft + Mathf.Clamp((MAX_STAMINA - Stamina - 1), 0, MAX_STAMINA) * STAMINE_RECOVERY_TIME_IN_SECONDS);
            NotificationManager.Instance.NotificationMessage(Localization.Get("msg-push-engery-full"), date, false);
        }
    }

    public bool UseStamina(int cost)
    {
        // When there is not enough stamina, it returns false and changes nothing.
        if (Stamina >= cost)
        {
            Stamina -= cost;
            return true;
        }
        return false;
    }

    public DateTime StaminaStartingRecoveryTime
    {
        get
        {
            return staminaStartingRecoveryTime;
        }
        set
        {
            if (staminaStartingRecoveryTime != value)
            {
                staminaStartingRecoveryTime = value;
                xDataPrefs.Set("UserDocument", "StaminaStartRecoveryTime", staminaStartingRecoveryTime.Ticks);
            }
        }
    }

    void Awake()
    {
        // Assigned straight to the field, so loading neither saves, restarts the timer nor raises
        // the event.
        stamina = xDataPrefs.Get("UserDocument", "Stamina", MAX_STAMINA);
        if (Stamina < MAX_STAMINA)
        {

            // With no saved start time the ticks default to 0, the elapsed time spans centuries,
            // and the count is clamped to full.
            var ticks = xDataPrefs.Get("UserDocument", "StaminaStartRecoveryTime", 0L);
            StaminaStartingRecoveryTime = new DateTime(ticks);
            RecoverElapsedStamina();
        }
    }

    void RecoverElapsedStamina()
    {
        var span = DateTime.UtcNow - StaminaStartingRecoveryTime;

        var elapsedSeconds = span.TotalSeconds;

        // Each whole 300 s adds a point, capped at max; stamina 4 after 1000 s becomes 7.
        Stamina = Mathf.Clamp(Stamina + (int)(elapsedSeconds / STAMINE_RECOVERY_TIME_IN_SECONDS), 0, MAX_STAMINA);
        if (Stamina < MAX_STAMINA)
        {
            // Keeps the partial period: the 100 s left over in that example moves the start time
            // back 100 s, so 200 s remain on the next point.
            float modSeconds = (float)(elapsedSeconds % STAMINE_RECOVERY_TIME_IN_SECONDS);
            StaminaStartingRecoveryTime = DateTime.UtcNow.AddSeconds(-modSeconds);
        }
    }

    void Update()
    {
        // Checked every frame; SecondsLeft turns zero or negative once a period is due.
        if (Stamina < MAX_STAMINA && SecondsLeft <= 0)
        {
            Recovery1Stamina();
        }
    }

    void Recovery1Stamina()
    {
        Stamina = Mathf.Clamp(Stamina + 1, 0, MAX_STAMINA);
        // Restarts the period from now; when this fills the bar, the time goes unused because
        // SecondsLeft then reports a whole period.
        StaminaStartingRecoveryTime = DateTime.UtcNow;
    }

    void StartNewRecoverying()
    {
        if (Stamina < MAX_STAMINA)
        {
            StaminaStartingRecoveryTime = DateTime.UtcNow;
        }
    }
    public void Fill()
    {
        Stamina = MAX_STAMINA;
        StaminaStartingRecoveryTime = DateTime.UtcNow;
    }

    public float SecondsLeft
    {
        get
        {
            if (Stamina >= MAX_STAMINA)
            {
                // A full bar reports a whole period, which makes Progress 0.
                return STAMINE_RECOVERY_TIME_IN_SECONDS;
            }
            var span = (DateTime.UtcNow - StaminaStartingRecoveryTime);
            return (float)(STAMINE_RECOVERY_TIME_IN_SECONDS - span.TotalSeconds);
        }
    }

    public float Progress
    {
        get
        {
            // Fraction of the current point already done; 60 s left out of 300 gives 0.8.
            return 1f - Mathf.Clamp01(SecondsLeft / STAMINE_RECOVERY_TIME_IN_SECONDS);
        }
    }

    public void ShowPurchaseStamina(string prefixMsg = null)
    {
        // A full bar shows the "full" popup instead of a purchase offer.
        if (Stamina == MAX_STAMINA)
        {
            UIPopup.ShowCustomized(UIPopup.Type.PowerIsFull, "msg-PowerIsFull", null);
            return;
        }
        if (!string.IsNullOrEmpty(prefixMsg))
        {
            // A non-empty prefix goes on its own line above the price text.
            prefixMsg += "\n";
        }
        UIPopup.ShowCustomized(UIPopup.Type.NotEnoughPower, prefixMsg + Localization.Format("msg-NotEnoughPower", STAMINE_DIAMOND_PRICE), (result) =>
        {
            if (result == UIPopupResult.OK)
            {
                // On OK, the 20-diamond purchase fills stamina when the result is true, shows a
                // failure message when it is false, and does nothing when it is null.
                GameManager.SpecialPurchase(STAMINE_DIAMOND_PRICE, (ret) =>
                {
                    if (ret.HasValue)
                    {
                        if (ret.Value)
                        {
                            Fill();
                        }
                        else
                        {
                            UIPopup.ShowMessage("msg-purchase-failed");
                        }
                    }
                }, true);
            }
            else if (result == UIPopupResult.Done)
            {
                DEBUG.LogError("[AD] Free Stamina!!!");
            }
        });
    }

    void BACKUP(string prefixMsg = null)
    {
        if (GameManager.PlayerDiamond >= STAMINE_DIAMOND_PRICE)
        {
            UIPopup.ShowCustomized(UIPopup.Type.NotEnoughPower, prefixMsg + Localization.Format("msg-NotEnoughPower", STAMINE_DIAMOND_PRICE), (result) =>
            {
                if (result == UIPopupResult.OK)
                {
                    if (GameManager.PlusOrMinusPlayerDiamond(-STAMINE_DIAMOND_PRICE))
                    {
                        Fill();
                    }
                }
                else if (result == UIPopupResult.Done)
                {
                    DEBUG.LogError("[AD] Free Stamina!!!");
                }
            });
        }
        else
        {
            UIPopup.ShowCustomized(UIPopup.Type.NotEnoughPower, prefixMsg + Localization.Format("msg-NotEnoughPower-IAP", IAP.IAPInitialize.GetIAPInfo(IAPSKU.RecoverStamina).Details.Price), (result) =>
            {

                if (result == UIPopupResult.OK)
                {
                    if (IAP.IAPInitialize.Purchase(IAPSKU.RecoverStamina, (sku, success, code, msg) =>
                    {
                        UIPopup.StopActivityIndicator();
                        if (success)
                        {
                            Fill();
                        }
                        else if (code != -10000)
                        {
                            UIPopup.ShowMessage(string.Format("{0}\n{1}", Localization.Get("msg-purchase-failed"), msg));
                        }
                    }))
                    {
                        UIPopup.StartActivityIndicator();
                    }
                }
                else if (result == UIPopupResult.Done)
                {
                    DEBUG.LogError("[AD] Free Stamina!!!");
                }
            });
        }
    }
}
