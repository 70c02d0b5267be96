/*
 * Runs start-up work when this component wakes: it sets DEBUG.Disabled, initializes DOTween and,
 * on the first launch only, switches to English and the international mode, sets the audio mute
 * state and saves the first-start day. From one whole day after that day, it logs a "Payment"
 * analytics event whenever the saved pay-range index has risen, then stores that index as the
 * previous one. After each level load it scales the UI drag and click thresholds to the screen.
 * Escape opens a quit prompt, and app pause, resume and quit stop or restart the analytics
 * session.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using DG.Tweening;

public class Initialize : MonoBehaviour 
{
    /// <summary>
    /// Both ratios are divided by 100 in OnLevelWasLoaded, so 0.5 means 0.5% of each screen side.
    /// </summary>
    public float PixelRatioForDragThreshold = 0.5f;    // 디바이스 화면 픽셀 대비 드래그를 인식할 비율
    public float PixelRatioForClickThreshold = 2.5f;   // 디바이스 화면 픽셀 대비 클릭을 인식할 비율
    
    void Awake() 
    {
        DEBUG.Disabled = true;
        DEBUG.Log("***** STARTUP *****");
        
        // DOTween 초기화 
        DOTween.Init();

        if(xDataPrefs.Get("FirstStartup", true))
        {
            Localization.language = "English";
            HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmBool("GOS/IsIntl").Value = true;
            UnityEngine.Debug.Log("intl mode");

            // Sound 설정값이 PlayerPrefs에 없을 경우, AudioController.Mute를 Set 한다.
            if(PlayerPrefs.HasKey("Sound") == false)
            {
                // With no saved "Sound" key, the setter runs with both values, and Mute ends as
                // false.
                AudioController.Mute = true;
                AudioController.Mute = false;
            }
            else
            {
                // Assigning the current value runs the setter again with the stored state.
                AudioController.Mute = AudioController.Mute;
            }

            xDataPrefs.Set("FirstStartup", false);
            // This is written only on the first launch, so later launches read the same day.
            xDataPrefs.Set(TDAnalyticsPlugin.TDProfile, "FirstStartupDay", DateTime.UtcNow);
        }
        
       
        // The day of the first start, stored above; the pay-tier check runs from one whole day
        // after it.
        DateTime prevDay = xDataPrefs.Get(TDAnalyticsPlugin.TDProfile, "FirstStartupDay", DateTime.UtcNow);                       

        // TimeSpan.Days counts only whole days: 23 hours after the first start gives 0 and skips
        // the check, while 25 hours gives 1.
        if((DateTime.UtcNow - prevDay).Days > 0)
        {
            // 구매 단계가 변했는지 체크한다.
            int prev_payRangeIndex = xDataPrefs.Get(TDAnalyticsPlugin.TDProfile, "TotalPayRangeIndexPrevious", -1);
            int cur_payRangeIndex = xDataPrefs.Get(TDAnalyticsPlugin.TDProfile, "TotalPayRangeIndex", -1);
            string prev_chapterLv = xDataPrefs.Get(TDAnalyticsPlugin.TDProfile, "ChapterLevel", string.Empty);

            //전에 저장된 인덱스 정보가 없는 상태 
            if(prev_payRangeIndex < 0)
            {
                // With no previous index saved, the event is logged once a valid current index and
                // a chapter level both exist.
                if(cur_payRangeIndex >= 0 && !string.IsNullOrEmpty(prev_chapterLv))
                {
                    AnalyticsManager.logEventWithSingleParam("Payment", string.Empty, TDAnalyticsPlugin.PaymentRange[cur_payRangeIndex], prev_chapterLv);
                    xDataPrefs.Set(TDAnalyticsPlugin.TDProfile, "TotalPayRangeIndexPrevious", cur_payRangeIndex);
                }
            }
            else
            {
                // The event is logged only when the index rose, for example from 1 to 3. Saving
                // the new value as the previous one stops the same step from being logged again.
                if(prev_payRangeIndex < cur_payRangeIndex && !string.IsNullOrEmpty(prev_chapterLv))
                {
                    AnalyticsManager.logEventWithSingleParam("Payment", string.Empty, TDAnalyticsPlugin.PaymentRange[cur_payRangeIndex], prev_chapterLv);
                    xDataPrefs.Set(TDAnalyticsPlugin.TDProfile, "TotalPayRangeIndexPrevious", cur_payRangeIndex);
                }
            }             
         }

        GameManager.GetSignature();    // GetSignature()는 최소한 한번은 실행해줘야 한다.
        DEBUG.LogWithTag("GameManager", "signature is " + GameManager.GetSignature());       


        GCMusic();


       
    }

    void GCMusic()
    {
    }

    void OnLevelWasLoaded(int level)
    {
        // Each threshold is the ratio times the screen diagonal. On 1920x1080 the drag ratio is
        // 0.005, so the threshold is sqrt(9.6² + 5.4²), about 11.0 px. The click threshold is
        // about 55.1 px.
        float dragRatio = PixelRatioForDragThreshold / 100f;
        float clickRatio = PixelRatioForClickThreshold / 100f;
        // Screen Resolution에 따른 드래그 && 클릭 threshold를 정해준다.
        float dragThreshold = Mathf.Sqrt(Mathf.Pow(Screen.width * dragRatio, 2) + Mathf.Pow(Screen.height * dragRatio, 2));
        float clickThreshold = Mathf.Sqrt(Mathf.Pow(Screen.width * clickRatio, 2) + Mathf.Pow(Screen.height * clickRatio, 2));
        

        // Mouse and touch input use the same thresholds.
        UICamera.eventHandler.mouseDragThreshold = dragThreshold;
        UICamera.eventHandler.mouseClickThreshold = clickThreshold;
        UICamera.eventHandler.touchDragThreshold = dragThreshold;
        UICamera.eventHandler.touchClickThreshold = clickThreshold;

        DEBUG.Log(string.Format(">>>>> W:{0} H:{1} DT:{2} CT:{3} <<<<<", Screen.width, Screen.height, dragThreshold, clickThreshold));
    }

    void Update() 
    {
        
        if(Input.GetKeyUp(KeyCode.Escape)) 
        {
            // Escape does nothing while guiding is active or a level is loading.
            if(GameManager.IsGuiding || Application.isLoadingLevel) return;
            bool pause = false;
            // The pause flag lets Cancel undo only a pause that this handler made.
            if(GameManager.IsInGaming) { pause = true; TimeManager.PauseGame(); }
            UIPopup.KillAll();
            System.Action task = delegate()
            {
                
                if(!GameManager.RemoveAds)
                {
                    // The interstitial is shown only when ads aren't removed and one is ready for
                    // the Quit location. The alert is shown either way.
                    if(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Quit))
                        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Quit);
                }

                UIPopup.ShowAlert("msg-quit-game", delegate(UIPopupResult result)
                {
                    if(result == UIPopupResult.OK)
                    {
                        DEBUG.Log("Application Quit.");
                        Application.Quit();
                    } 
                    else 
                    {
                        // Any result other than OK counts as cancel.
                        if(pause) TimeManager.UnpauseGame();
                    }
                }
                , "lb-quit-game");
            };
            task();
        }
    }
    
    void Start() 
    {
        AnalyticsManager.onStartSession();
    }

    /// <summary>
    /// The analytics session stops when the app goes to the background and restarts when it
    /// resumes.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if(isPause)
            TDAnalyticsPlugin.StopSession();
        else
             TDAnalyticsPlugin.StartSession();
    }

    void OnApplicationQuit()
    {
        TDAnalyticsPlugin.StopSession();
        ChartboostSDK.CBExternal.destroy();
    }


}
