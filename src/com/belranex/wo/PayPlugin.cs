/*
 * Unity component that keeps one persistent instance, builds the Java pay plugin with its callback
 * proxy in Awake, and relays Java results to the handlers saved by doPay. Proxy callbacks start
 * coroutines that wait for the end of the frame before calling a handler; failure codes are turned
 * into text by ErrMsg. Handler fields are shared, so a new doPay overwrites handlers a pending
 * payment would use. Test mode reports success at once.
 */
using UnityEngine;
using System.Collections;
using System;
using com.belranex.wo.smspay.offline;
using com.belranex.wo.smspay;

namespace com.belranex.wo
{
    public class PayPlugin : MonoBehaviour
    {
        public bool isTest;
        
        private static string _tag = "WOSMSPayOffline";
        
        private static PayPlugin instance;
        void Awake()
        {
            // A duplicate removes only its own component, keeping the GameObject, and returns
            // before another Java plugin is created.
            if (!instance)
            {
                instance = this;
                DontDestroyOnLoad(this);
            }
            else
            {
                Destroy(this);
                return;
            }

			callbacks = new Callbacks {
				OnPaySuccess = (string code) => {
					StartCoroutine(callOnPaySuccessHandler(code));
				},
				OnPayFailed = (string code, int errorCode) => {
					StartCoroutine(callOnPayFailedHandler(code, errorCode));
				},
				OnPayCancel = (string code) => {
					StartCoroutine(callOnPayCancelHandler(code));
				}
			};
			plugin = new AndroidJavaObject("com.belranex.unity.wo.smspay.offline.PayPlugin", callbacks);
        }
        
		Callbacks callbacks;
		Action<string> OnPaySuccessHandler;
		Action<string, int, string> OnPayFailedHandler;
		Action<string> OnPayCancelHandler;
		AndroidJavaObject plugin;

		/// <summary>
		/// Waits for end of frame, then calls the handler doPay stored; that field must be set
		/// first.
		/// </summary>
		IEnumerator callOnPaySuccessHandler(string code)
		{
			yield return new WaitForEndOfFrame();
			OnPaySuccessHandler (code);
		}
		IEnumerator callOnPayFailedHandler(string code, int errorCode)
		{
			yield return new WaitForEndOfFrame();
			// The failure handler receives the raw code and its table text, or the default text
			// for a code the table lacks.
			OnPayFailedHandler (code, errorCode, ErrMsg.Get(errorCode));
		}
		IEnumerator callOnPayCancelHandler(string code)
		{
			yield return new WaitForEndOfFrame();
			OnPayCancelHandler (code);
		}
        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="payCode">支付代码</param>
        /// <param name="OnPaySuccess">成功回调,参数:经应用服务器校验过的支付代码</param>
        /// <param name="OnPayFailed">失败回调,参数:支付代码、错误代码、错误信息</param>
        /// <param name="OnPayCancel">取消回调,参数:支付代码</param>
		void doPay(string payCode, Action<string> OnPaySuccess, Action<string, int, string> OnPayFailed, Action<string> OnPayCancel)
        {DEBUG.Log(string.Format ("[{0}][Pay][{1}]", _tag, payCode));
			// Storing handlers before calling Java lets a later result find them.
			OnPaySuccessHandler = OnPaySuccess;
			OnPayFailedHandler = OnPayFailed;
			OnPayCancelHandler = OnPayCancel;

			// In test mode success is reported synchronously inside doPay, with no frame delay and
			// no Java call.
			if (isTest) {DEBUG.Log(string.Format ("[{0}][OnPaySuccess][TEST]", _tag));
				OnPaySuccessHandler (payCode);
			} else {
				plugin.Call ("pay", payCode);
			}
        }

        /// <summary>
        /// Only logs an error; no handler is stored and no callback follows.
        /// </summary>
        public static void Pay(string payCode, Action<string> OnPaySuccess, Action<string, int, string> OnPayFailed, Action<string> OnPayCancel)
		{
			DEBUG.LogError(string.Format ("[{0}] PayPlugin.Pay() is only valid for ChinaUnicom", _tag));
		}
    }
}
