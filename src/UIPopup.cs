using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using DG.Tweening;
using SaleManager = GameManagerExtension.SaleManager;

/// <summary>
/// Show various popup dialog boxs one after another from a queue.
/// </summary>
[ActionCategory("UI/UIPopup")]
public class UIPopup : FsmStateAction
{
    /// <summary>
    /// Popup types.
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// Values start again at 11, 21, 31 and 41 for each group. A member inserted inside a group
        /// shifts the numbers of the members after it.
        /// </summary>
        Undefined,

        ActivityIndicator,

        /// <summary>
        /// Custom message dialog
        /// </summary>
        Message,

        /// <summary>
        /// Custom alert dialog
        /// </summary>
        Alert,

        /// <summary>
        /// Not enough power.
        /// </summary>
        NotEnoughPower = 11,

        /// <summary>
        /// Power is full.
        /// </summary>
        PowerIsFull,

        /// <summary>
        /// Mission is too hard.
        /// </summary>
        MissionIsHard,

        /// <summary>
        /// Player level up.
        /// </summary>
        LevelUp,

        EquipNow,

        Trial = 21,

        TrialSale,

        NormalSale,

        SpecialSale,

        SalePackage,

        SaleItems,

        SaleGoldPack,

        SaleVIP,

        /// <summary>
        /// Not enough coins but got diamonds.
        /// </summary>
        NotEnoughCoinsEnoughDiamonds = 31,

        /// <summary>
        /// Not enough coins and not enough diamonds.
        /// </summary>
        NotEnoughCoinsNotEnoughDiamonds,

        /// <summary>
        /// Not enough level but got diamonds.
        /// </summary>
        NotEnoughLevelEnoughDiamonds,

        /// <summary>
        /// Not enough level and not enough diamonds.
        /// </summary>
        NotEnoughLevelNotEnoughDiamonds,

        /// <summary>
        /// Not enough diamonds.
        /// </summary>
        NotEnoughDiamonds,

        Horizontal = 41,

        Vertical,

        FreeReward,

        DoubleReward,
    }

    /// <summary>
    /// One queued popup request. The reward fields are set only through ShowReward.
    /// </summary>
    private class Task
    {
        public Type type;

        public string title;

        public string msg;

        public Action<UIPopupResult> callback;

        public int RewardCoins;

        public int RewardDiamonds;

        public int RewardItemCount;

        public string rewardSprite;
    }

    #region Static
    /// <summary>
    /// Looked up through the global variable on every access. The result is null when the popup
    /// object is unset or destroyed, because Unity objects test false once destroyed.
    /// </summary>
    public static PlayMakerFSM FSM
    {
        get
        {
            GameObject popup = FsmVariables.GlobalVariables.GetFsmGameObject("UI_FSM/Popup").Value;
            if (popup)
                return ActionHelpers.GetGameObjectFsm(popup, "UI_Popup");
            return null;
        }
    }

    /// <summary>
    /// Same lookup pattern as FSM, but for the active popup host.
    /// </summary>
    public static PlayMakerFSM ActiveFSM
    {
        get
        {
            GameObject active = FsmVariables.GlobalVariables.GetFsmGameObject("ActiveUI/Popup").Value;
            if (active)
                return ActionHelpers.GetGameObjectFsm(active, "UI_FSM_Host");
            return null;
        }
    }

    public static GuideFinger GuideFinger { get; private set; }

    /// <summary>
    /// Static queue shared by all callers. Popups show one at a time in the order they were
    /// enqueued.
    /// </summary>
    static Queue<Task> taskQueue = new Queue<Task>();

    /// <summary>
    /// The popup currently on screen, or null when none is waiting for a result.
    /// </summary>
    static Task task;
    #endregion
    #region Components
    public UILabel title;

    public GameObject btnBuy;

    public GameObject btnFree;

    public GameObject btnReceive;

    public GameObject btnDoubleReward;

    // UIPopup page
    public UILabel msg_ActivityIndicator;

    public UILabel msg_center;

    public UILabel msg_bottom;

    public UILabel msg_MissionIsHard;

    public UILabel msg_LevelUp;

    // UIPopup_NormalSale page
    public UILabel msg_NormalSale;

    public UILabel msg_View3D;

    public UILabel msg_FreeReward;

    public UILabel msg_DoubleReward;

    public UILabel label_LevelUp_Level;

    public UILabel label_LevelUp_Unlock;

    public UILabel label_RewardAmount;

    public UILabel label_RewardCoins;

    public UILabel label_RewardDiamonds;

    public UILabel price_SpecialSale;

    public UILabel price_SalePackage;

    public UILabel price_SaleItems;

    public UILabel price_SaleGoldPack;

    public UILabel price_SaleVIP;

    public UISprite sprite_MissionIsHard;

    public UISprite sprite_LevelUp;

    public UISprite sprite_FreeReward;

    public AbstractUISale view_3d;

    public AbstractUISale normal_sale;

    public AbstractUISale special_sale;

    public AbstractUISale sale_package;

    public AbstractUISale sale_items;

    public AbstractUISale sale_goldpack;

    public UISaleVIP sale_vip;

    public UIWidget RewardTitle;
    #endregion

    #region Params
    /// <summary>
    /// [Static] Go to the 'Msg_ActivityIndicator' page.
    /// </summary>
    public FsmEvent ActivityIndicator;

    /// <summary>
    /// [Static] Go to the 'Msg_Message' page.
    /// </summary>
    public FsmEvent Message;

    /// <summary>
    /// [Static] Go to the 'Msg_Alert' page.
    /// </summary>
    public FsmEvent Alert;

    /// <summary>
    /// [Static] Go to the 'NotEnoughPower' page.
    /// </summary>
    public FsmEvent NotEnoughPower;

    /// <summary>
    /// [Static] Go to the 'PowerIsFull' page.
    /// </summary>
    public FsmEvent PowerIsFull;

    /// <summary>
    /// [Static] Go to the 'MissionIsHard' page.
    /// </summary>
    public FsmEvent MissionIsHard;

    /// <summary>
    /// [Static] Go to the 'LevelUp' page.
    /// </summary>
    public FsmEvent LevelUp;

    /// <summary>
    /// [Static] Go to the 'EquipNow' page.
    /// </summary>
    public FsmEvent EquipNow;

    /// <summary>
    /// [Static] Go to the 'Trial' page.
    /// </summary>
    public FsmEvent Trial;

    public FsmEvent TrialSale;

    /// <summary>
    /// [Static] Go to the 'NormalSale' page.
    /// </summary>
    public FsmEvent NormalSale;

    /// <summary>
    /// [Static] Go to the 'SpecialSale' page.
    /// </summary>
    public FsmEvent SpecialSale;

    /// <summary>
    /// [Static] Go to the 'SalePackage' page.
    /// </summary>
    public FsmEvent SalePackage;

    /// <summary>
    /// [Static] Go to the 'SaleItems' page.
    /// </summary>
    public FsmEvent SaleItems;

    /// <summary>
    /// [Static] Go to the 'SaleGoldPack' page.
    /// </summary>
    public FsmEvent SaleGoldPack;

    /// <summary>
    /// [Static] Go to the 'SaleVIP' page.
    /// </summary>
    public FsmEvent SaleVIP;

    /// <summary>
    /// [Static] Go to the 'FreeReward' page.
    /// </summary>
    public FsmEvent FreeReward;

    /// <summary>
    /// [Static] Go to the 'DoubleReward' page.
    /// </summary>
    public FsmEvent DOubleReward;

    /// <summary>
    /// [Static] Go to the 'Horizontal' page.
    /// </summary>
    public FsmEvent Horizontal;

    /// <summary>
    /// [Static] Go to the 'Vertical' page.
    /// </summary>
    public FsmEvent Vertical;


    /// <summary>
    /// [Static] Go to the 'NotEnoughCoinsEnoughDiamonds' page.
    /// </summary>
    public FsmEvent NotEnoughCoinsEnoughDiamonds;

    /// <summary>
    /// [Static] Go to the 'NotEnoughCoinsNotEnoughDiamonds' page.
    /// </summary>
    public FsmEvent NotEnoughCoinsNotEnoughDiamonds;

    /// <summary>
    /// [Static] Go to the 'NotEnoughLevelEnoughDiamonds' page.
    /// </summary>
    public FsmEvent NotEnoughLevelEnoughDiamonds;

    /// <summary>
    /// [Static] Go to the 'NotEnoughLevelNotEnoughDiamonds' page.
    /// </summary>
    public FsmEvent NotEnoughLevelNotEnoughDiamonds;

    /// <summary>
    /// [Static] Go to the 'NotEnoughDiamonds' page.
    /// </summary>
    public FsmEvent NotEnoughDiamonds;

    /// <summary>
    /// Store result.
    /// </summary>
    [UIHint(UIHint.Variable)]
    public FsmInt storeResult;
    #endregion

    public GuideFinger guideFinger;

    /// <summary>
    /// Resets every label, sprite, button and sale view so the next popup starts from a blank
    /// dialog. It runs after each finished task.
    /// </summary>
    void clear()
    {
        msg_ActivityIndicator.text = 
            msg_center.text = 
            msg_bottom.text = 
            msg_MissionIsHard.text = 
            msg_LevelUp.text = 
            msg_NormalSale.text = 
            msg_View3D.text = 
            label_LevelUp_Level.text =
            label_LevelUp_Unlock.text = 
            label_RewardAmount.text = 
            label_RewardCoins.text = 
            label_RewardDiamonds.text = 
            price_SpecialSale.text = 
            price_SalePackage.text = 
            price_SaleItems.text = 
            price_SaleGoldPack.text =
            price_SaleVIP.text = 
            msg_FreeReward.text =
            msg_DoubleReward.text = string.Empty;

        // These two sprite names are set to a single space, not to an empty string.
        sprite_MissionIsHard.spriteName =
            sprite_LevelUp.spriteName = " ";
        sprite_LevelUp.gameObject.SetActive(false);

        sprite_FreeReward.spriteName = string.Empty;

        btnBuy.SetActive(false);
        btnFree.SetActive(false);
        btnReceive.SetActive(false);
        btnDoubleReward.SetActive(false);

        RewardTitle.alpha = 0f;
        view_3d.Purge();
        normal_sale.Purge();
        special_sale.Purge();
        sale_package.Purge();
        sale_items.Purge();
        sale_goldpack.Purge();
        sale_vip.Purge();
    }

    /// <summary>
    /// The setup runs only in play mode. It publishes the instance's guide finger through the
    /// static property so static callers can reach it.
    /// </summary>
    public override void Awake()
    {
        if (Application.isPlaying)
        {
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
            GuideFinger = guideFinger;

        }
    }

    /// <summary>
    /// Runs when the FSM comes back to this state after a page closes. A non-null task means a
    /// popup was on screen, so its callback gets the stored result cast to UIPopupResult. The first
    /// entry, with no task yet, does nothing.
    /// </summary>
    public override void OnEnter()
    {
        if (task != null)
        {
            if (task.callback != null)
                task.callback((UIPopupResult)storeResult.Value);

            // The task is dropped before the widgets are reset, so a callback that queues a new
            // popup adds to the queue and does not overwrite the one being finished.
            task = null;
            clear();
        }
    }

    /// <summary>
    /// At most one task is taken per update. Once its FSM event fires, the state moves to that page
    /// and this update stops until the popup returns here.
    /// </summary>
    public override void OnUpdate()
    {
        // A task whose page could not be drawn is answered with Cancel before the next is taken.
        if (task != null)
        {
            storeResult.Value = (int)UIPopupResult.Cancel;
            OnEnter();
        }

        // handle popup queue
        if (taskQueue.Count > 0)
        {
            task = taskQueue.Dequeue();
            // Title and message are localization keys. A missing title falls back to the
            // "lb-title-Popup" key.
            title.text = Localization.Get(!string.IsNullOrEmpty(task.title) ? task.title : "lb-title-Popup");
            string msg = Localization.Get(!string.IsNullOrEmpty(task.msg) ? task.msg : string.Empty);

            // Buy and Free buttons are hidden for every task and shown again only for
            // NotEnoughDiamonds.
            btnBuy.SetActive(false);
            btnFree.SetActive(false);
            // The first switch fills the message label, the second fills type-specific widgets,
            // and the third sends the page event. Keep this order so a page never opens before its
            // content is set.
            switch (task.type)
            {
                case Type.NotEnoughPower:

                    // The closure builds the stamina countdown text. For example, 125 seconds left
                    // shows as 2 min 5 sec through the localized format. The meaning of the 30
                    // argument and of the true/false return belongs to UIPopupEntity.
                    UIPopupEntity.Register(() =>
                    {
                        int min = (int)(StaminaManager.Instance.SecondsLeft / 60),
                            sec = (int)(StaminaManager.Instance.SecondsLeft % 60);
                        string timeleft = string.Format(Localization.Get("msg-stamina-time-left"), min, sec);
                      
                        msg_bottom.text = timeleft + "\n" + msg;

                        // When Stamina is at MAX_STAMINA, the purchase prompt opens after a one-second
                        // tween that animates nothing and serves only as a delay.
                        if (StaminaManager.Instance.Stamina == StaminaManager.MAX_STAMINA)
                        {
                            DOTween.To(() => 0, x => { }, 1, 1).OnComplete(() =>
                            {
                                StaminaManager.Instance.ShowPurchaseStamina();
                              });

                            return true;
                        }

                        return false;
                    }, 30);
                    break;

                case Type.PowerIsFull:
                case Type.NotEnoughCoinsEnoughDiamonds:
                case Type.NotEnoughCoinsNotEnoughDiamonds:
                case Type.NotEnoughLevelEnoughDiamonds:
                case Type.NotEnoughLevelNotEnoughDiamonds:
                    msg_bottom.text = msg;
                    break;

                case Type.NotEnoughDiamonds:
                    btnBuy.SetActive(true);
                    btnFree.SetActive(true);
                    msg_bottom.text = msg;
                    break;

                case Type.MissionIsHard:
                    // For MissionIsHard, msg carries a gun ID rather than a text key. It is used
                    // to look up the gun's name and, further down, as the sprite name.
                    msg_MissionIsHard.text = ItemsDataBase.Instance.GetGunByID(task.msg).LocalizedName;
                    break;

                case Type.LevelUp:
                    // LevelUp shows msg as given, without localization.
                    msg_LevelUp.text = task.msg;
                    break;

                case Type.Trial:
                case Type.TrialSale:
                case Type.NormalSale:
                    msg_NormalSale.text = msg;
                    break;

                case Type.Horizontal:
                case Type.Vertical:
                    msg_View3D.text = msg;
                    break;

                case Type.FreeReward:
                    msg_FreeReward.text = msg;
                    break;

                case Type.ActivityIndicator:
                    msg_ActivityIndicator.text = msg;
                    break;

                case Type.Message:
                case Type.Alert:
                    msg_center.text = msg;
                    break;
                default:
                    break;
            }

            switch (task.type)
            {
                case Type.MissionIsHard:
                    sprite_MissionIsHard.spriteName = task.msg;
                    break;

                case Type.LevelUp:
                    label_LevelUp_Level.text = GameManager.PlayerLevel.ToString();
                    GunModel unlocked = ItemsDataBase.Instance.GetUnlockedGunOfPlayerLevel();
                    // The unlock line and gun sprite appear only when the level unlocks a gun the
                    // player has not bought. Otherwise both are blanked and hidden.
                    if (unlocked != null && !unlocked.IsPurchased)
                    {
                        sprite_LevelUp.gameObject.SetActive(true);

                        label_LevelUp_Unlock.text = unlocked.LocalizedName;
                        sprite_LevelUp.spriteName = unlocked.ID;
                    }
                    else
                    {
                        sprite_LevelUp.gameObject.SetActive(false);

                        label_LevelUp_Unlock.text = string.Empty;
                        sprite_LevelUp.spriteName = string.Empty;
                    }
                    break;

                // Both trial types draw the current map's recommended gun into the normal sale
                // view.
                case Type.Trial:
                case Type.TrialSale:
                    // When a sale view fails to draw, the method returns before the page event.
                    // No page opens, and the next update answers the task with Cancel.
                    if (!normal_sale.DrawGun(GameManager.CurrentPlayingGameMap.RecommendGun))
                        return;
                    break;

                case Type.NormalSale:
                    if (!normal_sale.DrawGun(GameManager.NormalSaleGun))
                        return;
                    break;

                case Type.SpecialSale:
                    // For the sale pages, msg carries the price text shown on the page, not a
                    // message key.
                    price_SpecialSale.text = task.msg;
                    if (!special_sale.DrawGun(SaleManager.GunID))
                        return;
                    break;

                case Type.SalePackage:
                    price_SalePackage.text = task.msg;
                    if (!sale_package.DrawGun(SaleManager.GunID))
                        return;
                    break;

                case Type.SaleItems:
                    price_SaleItems.text = task.msg;
                    if (!sale_items.Draw())
                        return;
                    break;

                case Type.SaleGoldPack:
                    price_SaleGoldPack.text = task.msg;
                    if (!sale_goldpack.Draw())
                        return;
                    break;

                case Type.SaleVIP:
                    price_SaleVIP.text = task.msg;
                    if (!sale_vip.Draw())
                        return;
                    break;

                // Horizontal and Vertical share one 3D view and differ only in the page event
                // sent.
                case Type.Horizontal:
                    if (!view_3d.Draw())
                        return;
                    break;

                case Type.Vertical:
                    if (!view_3d.Draw())
                        return;
                    break;

                case Type.FreeReward:
                    sprite_FreeReward.spriteName = task.rewardSprite;
                    msg_FreeReward.text = task.msg;
                    // Example: an item count of 3 shows as "x3".
                    label_RewardAmount.text = "x" + task.RewardItemCount;

                    btnReceive.SetActive(true);

                    break;
                case Type.DoubleReward:

                    msg_DoubleReward.text = task.msg;
                    label_RewardCoins.text = "x" + task.RewardCoins;
                    label_RewardDiamonds.text = "x" + task.RewardDiamonds;
                    btnDoubleReward.SetActive(true);
                    break;
                default:
                    break;
            }

            switch (task.type)
            {
                case Type.ActivityIndicator:
                    Fsm.Event(ActivityIndicator);
                    break;

                case Type.Message:
                    Fsm.Event(Message);
                    break;

                case Type.Alert:
                    Fsm.Event(Alert);
                    break;

                case Type.NotEnoughPower:
                    Fsm.Event(NotEnoughPower);
                    break;

                case Type.PowerIsFull:
                    Fsm.Event(PowerIsFull);
                    break;

                case Type.MissionIsHard:
                    Fsm.Event(MissionIsHard);
                    break;

                case Type.LevelUp:
                    Fsm.Event(LevelUp);
                    break;

                case Type.EquipNow:
                    Fsm.Event(EquipNow);
                    break;

                case Type.Trial:
                    Fsm.Event(Trial);
                    break;

                case Type.TrialSale:
                    Fsm.Event(TrialSale);
                    break;

                case Type.NormalSale:
                    Fsm.Event(NormalSale);
                    break;

                case Type.SpecialSale:
                    Fsm.Event(SpecialSale);
                    break;

                case Type.SalePackage:
                    Fsm.Event(SalePackage);
                    break;

                case Type.SaleItems:
                    Fsm.Event(SaleItems);
                    break;

                case Type.SaleGoldPack:
                    Fsm.Event(SaleGoldPack);
                    break;

                case Type.SaleVIP:
                    Fsm.Event(SaleVIP);
                    break;

                case Type.NotEnoughCoinsEnoughDiamonds:
                    Fsm.Event(NotEnoughCoinsEnoughDiamonds);
                    break;

                case Type.NotEnoughCoinsNotEnoughDiamonds:
                    Fsm.Event(NotEnoughCoinsNotEnoughDiamonds);
                    break;

                case Type.NotEnoughLevelEnoughDiamonds:
                    Fsm.Event(NotEnoughLevelEnoughDiamonds);
                    break;

                case Type.NotEnoughLevelNotEnoughDiamonds:
                    Fsm.Event(NotEnoughLevelNotEnoughDiamonds);
                    break;

                case Type.NotEnoughDiamonds:
                    Fsm.Event(NotEnoughDiamonds);
                    break;

                case Type.Horizontal:
                    Fsm.Event(Horizontal);
                    break;

                case Type.Vertical:
                    Fsm.Event(Vertical);
                    break;

                case Type.FreeReward:
                    Fsm.Event(FreeReward);
                    break;
                case Type.DoubleReward:
                    Fsm.Event(DOubleReward);
                    break;
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Starts the activity indicator.
    /// </summary>
    /// <param name="msg">Message.</param>
    public static void StartActivityIndicator(string msg = null)
    {
        taskQueue.Enqueue(new Task
        {
            type = Type.ActivityIndicator,
            msg = msg
        });
    }


    /// <summary>
    /// Stops the activity indicator.
    /// </summary>
    /// <param name="action">Invoked once the popup is idle again.</param>
    public static void StopActivityIndicator(Action action = null)
    {
        // The Done event is sent straight away. The optional action runs only after the 0.1 second
        // timer finds the popup FSM in its "Idle" state.
        FSM.SendEvent("UI_Popup_Result/Done");

        if (action != null)
        {
            PersistentCoroutine.Timer2(0.1f, () =>
                {
                    if (FSM.ActiveStateName == "Idle")
                    {
                        action();
                        return true;
                    }

                    return false;
                }, PCTType.Once, true).Start();
        }
    }

    /// <summary>
    /// [Static] Don't call this function before this UI_Popup is invoked.
    /// </summary>
    /// <param name="msg">Message.</param>
    /// <param name="callback">Callback.</param>
    /// <param name="title">Title.</param>
    public static void ShowMessage(string msg, Action<UIPopupResult> callback = null, string title = null)
    {
        // A missing popup FSM answers the callback at once with OK, and nothing is queued.
        if (!FSM)
        {
            if (callback != null)
                callback(UIPopupResult.OK);
            return;
        } 

        taskQueue.Enqueue(new Task 
            {
                type = Type.Message ,
                title = title,
                msg = msg,
                callback = callback
            });
    }

    /// <summary>
    /// [Static] Don't call this function before this UI_Popup is invoked.
    /// </summary>
    /// <param name="msg">Message.</param>
    /// <param name="callback">Callback.</param>
    /// <param name="title">Title.</param>
    public static void ShowAlert(string msg, Action<UIPopupResult> callback, string title = null)
    {
        if (!FSM)
        {
            if (callback != null)
                callback(UIPopupResult.OK);
            return;
        }

        taskQueue.Enqueue(new Task
            {
                type = Type.Alert,
                title = title,
                msg = msg,
                callback = callback
            });
    }

    /// <summary>
    /// [Static] Don't call this function before this UI_Popup is invoked.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="msg">Message.</param>
    /// <param name="callback">Callback.</param>
    /// <param name="title">Title.</param>
    public static void ShowCustomized(Type type, string msg, Action<UIPopupResult> callback, string title = null)
    {
        if (!FSM)
        {
            if (callback != null)
                callback(UIPopupResult.OK);
            return;
        }

        // Alert, Message and ActivityIndicator are rejected here with only a logged error. They
        // are not queued, so their callback is called only through the missing-FSM branch.
        switch(type)
        {
            case Type.Alert:
                DEBUG.LogError("Should use ShowAlert(...).");
                break;
            case Type.Message:
                DEBUG.LogError("Should use ShowMessage(...).");
                break;
            case Type.ActivityIndicator:
                DEBUG.LogError("Should use StartActivityIndicator(...) and StopActivityIndicator().");
                break;
            default:
                taskQueue.Enqueue(new Task
                    {
                        type = type,
                        title = title,
                        msg = msg,
                        callback = callback
                    });
                break;
        }
    }

    /// <summary>
    /// The reward counts and sprite are read only for FreeReward and DoubleReward. Other types
    /// ignore them.
    /// </summary>
    public static void ShowReward(Type type, string msg, int coins, int diamonds, int items, string sprite,Action<UIPopupResult> callback, string title = null)
    {
        if (!FSM)
        {
            if (callback != null)
                callback(UIPopupResult.OK);
            return;
        }

        taskQueue.Enqueue(new Task
        {
            type = type,
            title = title,
            msg = msg,
            RewardCoins = coins,
            RewardDiamonds = diamonds,
            RewardItemCount = items,
            rewardSprite = sprite,
            callback = callback
        });
    }

    /// <summary>
    /// Invokes "Cancel" selection.
    /// </summary>
    public static void Cancel()
    {
        // Sends the Cancel result event. The current callback then receives whatever result the
        // FSM stores.
        FSM.SendEvent("UI_Popup_Result/Cancel");
    }

    /// <summary>
    /// Clear the queue and hide any exist popup. Implies that they've lose reward.
    /// </summary>
    public static void KillAll()
    {
        // The queue is cleared first so that closing the current popup cannot pull up a queued
        // one.
        taskQueue.Clear();

        if (task != null)
        {
            // The activity indicator closes through the Done event. Undefined has no page to
            // close. Every other popup closes through the Cancel result, so its callback still
            // runs when the state re-enters.
            switch(task.type)
            {
                case Type.ActivityIndicator:
                    StopActivityIndicator();
                    break;
                case Type.Undefined:
                    break;
                default:
                    Cancel();
                    break;
            }
        }
    }
}
