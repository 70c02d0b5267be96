/*
 * Connects Unity C# code to a Java payment plugin. Callbacks is an AndroidJavaProxy that the Java
 * side calls on pay success, failure or cancel. Each proxy method logs the result and forwards it
 * to its delegate if one is set. PayPlugin, a single persistent component, sets those delegates to
 * start coroutines. Each coroutine waits for end of frame and then calls the handlers that doPay
 * stored before calling the Java pay method. Tools reads a static Java login flag, while its Login
 * method only writes an error to the log.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

namespace com.belranex.mi {
    /// <summary>
    /// Implements the named Java interface, and Java invokes the lowercase methods below by name,
    /// so their names and parameter types must match that interface.
    /// </summary>
    public class Callbacks : AndroidJavaProxy {
        public Action<string> OnPaySuccess;
        public Action<string, int> OnPayFailed;
        public Action<string> OnPayCancel;
        
        public Callbacks() : base("com.belranex.unity.mi.Callbacks") {}
        void onPaySuccess(string code) {
            DEBUG.Log(string.Format("[Mi][onPaySuccess][{0}]", code));
            
            // An unset delegate means the result is only logged and then dropped.
            if (OnPaySuccess != null) {
                OnPaySuccess(code);
            }
        }
        void onPayFailed(string code, int errorCode) {
            DEBUG.Log(string.Format("[Mi][onPayFailed][{0}|{1}]", code, errorCode));
            
            if (OnPayFailed != null) {
                OnPayFailed(code, errorCode);
            }
        }
        void onPayCancel(string code) {
            DEBUG.Log(string.Format("[Mi][onPayCancel][{0}]", code));
            
            if (OnPayCancel != null) {
                OnPayCancel(code);
            }
        }
    }
}

namespace com.belranex.mi {
    public class PayPlugin : MonoBehaviour {
        private static PayPlugin instance;
        

        private Callbacks callbacks;
        private Action<string> OnPaySuccessHandler;
        private Action<string, int, string> OnPayFailedHandler;
        private Action<string> OnPayCancelHandler;
        
        private AndroidJavaObject plugin;
        
        private void Awake() {
            // Unity's Object bool check treats a null or destroyed instance as false, so only the
            // first live PayPlugin is kept.
            if (!instance) {
                instance = this;
                DontDestroyOnLoad(this);
            } else {
                // Destroys only this component. The return stops a duplicate from building its own
                // Java plugin.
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
            
            plugin = new AndroidJavaObject("com.belranex.unity.mi.PayPlugin", callbacks);
        }
        
#region Callback Handler
        private IEnumerator callOnPaySuccessHandler(string code) {
            // Defers the caller's handler until the current frame has finished rendering.
            yield return new WaitForEndOfFrame();
            
            OnPaySuccessHandler(code);
        }
        private IEnumerator callOnPayFailedHandler(string code, int errorCode) {
            yield return new WaitForEndOfFrame();
            
            // The proxy gives only a code and an error number, so the third argument is always an
            // empty string.
            OnPayFailedHandler(code, errorCode, string.Empty);
        }
        private IEnumerator callOnPayCancelHandler(string code) {
            yield return new WaitForEndOfFrame();
            
            // A NullReferenceException occurs here if no handler has been stored through doPay.
            OnPayCancelHandler(code);
        }
#endregion
#region Pay
        private void doPay(string productCode, Action<string> OnPaySuccess, Action<string, int, string> OnPayFailed, Action<string> OnPayCancel) {
            DEBUG.Log(string.Format("[Mi][Pay][{0}]", productCode));
            
            // Each call replaces the previous handlers, so only the most recent payment's handlers
            // receive results.
            OnPaySuccessHandler = OnPaySuccess;
            OnPayFailedHandler = OnPayFailed;
            OnPayCancelHandler = OnPayCancel;
            
            plugin.Call("pay", productCode);
        }
        public static void Pay(string productCode, Action<string> OnPaySuccess, Action<string, int, string> OnPayFailed, Action<string> OnPayCancel) {
            DEBUG.LogError("[Mi] PayPlugin.Pay() is only valid for Mi");
        }
#endregion
    }
}

namespace com.belranex.mi {
	public static class Tools {
        static Tools() {
        }
        
        /// <summary>
        /// Created during type initialization, on first access to any Tools member.
        /// </summary>
        static AndroidJavaClass plugin = new AndroidJavaClass("com.belranex.unity.mi.Tools");
        
        public static bool IsLogin {
            get {
                // Reads the static Java field IsLogin on every access, with no caching on the C#
                // side.
                return plugin.GetStatic<bool>("IsLogin");
            }
        }
        
        private static void call(string method) {
            DEBUG.LogError(string.Format("[Mi] Tools.{0}() is only valid for Mi.", method));
        }
        
        public static void Login() {
            call("Login");
        }
    }
}
