/*
 * Connects Unity C# code to a Java payment plugin. Callbacks is an AndroidJavaProxy that the Java
 * code calls with each payment outcome. Each of its methods logs the outcome and passes it on to a
 * delegate when one is set. PayPlugin, kept as a single persistent component, sets those delegates
 * to start coroutines. Each coroutine waits for end of frame and then calls the handlers that
 * doPay stored just before calling Java pay with id, price and name. The public Pay only writes an
 * error to the log.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

namespace com.belranex.qh360 {
    /// <summary>
    /// Java calls these lowercase methods by name through the proxy, so their names and parameters
    /// must match the named Java interface.
    /// </summary>
    public class Callbacks : AndroidJavaProxy {
        public Action<string> OnPaySuccess;
        public Action<string, int> OnPayFailed;
        public Action<string> OnPayCancel;
        
        public Callbacks() : base("com.belranex.unity.qh360.Callbacks") {}
        void onPaySuccess(string code) {
            DEBUG.Log(string.Format("[QH360][onPaySuccess][{0}]", code));
            
            if (OnPaySuccess != null) {
                OnPaySuccess(code);
            }
        }
        void onPayFailed(string code, int errorCode) {
            DEBUG.Log(string.Format("[QH360][onPayFailed][{0}|{1}]", code, errorCode));
            
            // With no delegate set, the failure is only logged.
            if (OnPayFailed != null) {
                OnPayFailed(code, errorCode);
            }
        }
        void onPayCancel(string code) {
            DEBUG.Log(string.Format("[QH360][onPayCancel][{0}]", code));
            
            if (OnPayCancel != null) {
                OnPayCancel(code);
            }
        }
    }
}

namespace com.belranex.qh360 {
    public class PayPlugin : MonoBehaviour {
        private static PayPlugin instance;
        

        private Callbacks callbacks;
        private Action<string> OnPaySuccessHandler;
        private Action<string, int, string> OnPayFailedHandler;
        private Action<string> OnPayCancelHandler;
        
        private AndroidJavaObject plugin;
        
        private void Awake() {
            // A null or destroyed instance tests false under Unity's Object rules, so only the
            // first live component becomes the instance.
            if (!instance) {
                instance = this;
                DontDestroyOnLoad(this);
            } else {
                // Only this component is destroyed, and the return keeps a duplicate from making
                // another Java plugin.
                Destroy(this);
                return;
            }
            
            callbacks = new Callbacks {
                OnPaySuccess = (code) => {
                    StartCoroutine(callOnPaySuccessHandler(code));
                },
                OnPayFailed = (code, errorCode) => {
                    StartCoroutine(callOnPayFailedHandler(code, errorCode));
                },
                OnPayCancel = (code) => {
                    StartCoroutine(callOnPayCancelHandler(code));
                }
            };
            
            // Hands the proxy to the Java constructor, which is how Java results reach the
            // coroutines started above.
            plugin = new AndroidJavaObject("com.belranex.unity.qh360.PayPlugin", callbacks);
        }
        
#region Callback Handler
        private IEnumerator callOnPaySuccessHandler(string code) {
            // Waits until the frame has finished rendering before running the caller's handler.
            yield return new WaitForEndOfFrame();
            
            OnPaySuccessHandler(code);
        }
        private IEnumerator callOnPayFailedHandler(string code, int errorCode) {
            yield return new WaitForEndOfFrame();
            
            // Java reports no message, so the third argument is always an empty string.
            OnPayFailedHandler(code, errorCode, string.Empty);
        }
        private IEnumerator callOnPayCancelHandler(string code) {
            yield return new WaitForEndOfFrame();
            
            // Throws a NullReferenceException if doPay never stored a cancel handler.
            OnPayCancelHandler(code);
        }
#endregion
#region Pay
        private void doPay(string id, string price, string name, Action<string> OnPaySuccess, Action<string, int, string> OnPayFailed, Action<string> OnPayCancel) {
            DEBUG.Log(string.Format("[QH360][Pay][{0}][{1}][{2}]", id, price, name));
            
            // Replaces any earlier handlers, so overlapping payments report only to the latest
            // caller.
            OnPaySuccessHandler = OnPaySuccess;
            OnPayFailedHandler = OnPayFailed;
            OnPayCancelHandler = OnPayCancel;
            
            plugin.Call("pay", id, price, name);
        }
        public static void Pay(string id, string price, string name, Action<string> OnPaySuccess, Action<string, int, string> OnPayFailed, Action<string> OnPayCancel) {
            DEBUG.LogError("[QH360] PayPlugin.Pay() is only valid for QH360");
        }
#endregion
    }
}

namespace com.belranex.qh360 {
	public static class Tools {
        static Tools() {
        }
        
        /// <summary>
        /// Created during type initialization, on first access to Tools.
        /// </summary>
        static AndroidJavaObject plugin = new AndroidJavaObject("com.belranex.unity.qh360.Tools");
        
        private static void call(string method) {
            DEBUG.LogError(string.Format("[QH360] Tools.{0}() is only valid for QH360.", method));
        }
    }
}
