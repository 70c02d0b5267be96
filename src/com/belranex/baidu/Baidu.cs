/*
 * Connects Unity C# code to a Java payment plugin through one persistent component and a static
 * Tools class. Awake keeps the first PayPlugin and builds a Callbacks object whose three delegates
 * each start a coroutine. It then passes that object to the Java PayPlugin constructor. doPay
 * stores the caller's handlers and then calls the Java pay method. When Java reports a result, the
 * matching coroutine waits for end of frame and invokes the stored handler. The public Pay, Pause
 * and Exit methods only write an error to the log.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

namespace com.belranex.baidu {
    public class PayPlugin : MonoBehaviour {
        /// <summary>
        /// Holds the first PayPlugin to run Awake; any later copy removes itself.
        /// </summary>
        private static PayPlugin instance;
        

        private Callbacks callbacks;
        private Action<string> OnPaySuccessHandler;
        private Action<string, int, string> OnPayFailedHandler;
        private Action<string> OnPayCancelHandler;
        
        private AndroidJavaObject plugin;
        
        private void Awake() {
            // Unity's Object bool check treats a null or destroyed instance as false, so a
            // replacement can take the slot.
            if (!instance) {
                instance = this;
                DontDestroyOnLoad(this);
            } else {
                // Removes only this component, not its GameObject. The return stops a duplicate
                // from creating a second Java plugin.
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
            
            // The Java object receives the callbacks proxy, and the delegates above are what route
            // its results back into this component.
            plugin = new AndroidJavaObject("com.belranex.unity.baidu.PayPlugin", callbacks);
        }
        
#region Callback Handler
        private IEnumerator callOnPaySuccessHandler(string code) {
            // The handler runs after the current frame finishes rendering, not inside the Java
            // callback itself.
            yield return new WaitForEndOfFrame();
            
            // Throws a NullReferenceException if doPay has not stored a handler before Java
            // reports a result.
            OnPaySuccessHandler(code);
        }
        private IEnumerator callOnPayFailedHandler(string code, int errorCode) {
            yield return new WaitForEndOfFrame();
            
            // The Java side supplies only a code and an error number, so the message argument is
            // always empty.
            OnPayFailedHandler(code, errorCode, string.Empty);
        }
        private IEnumerator callOnPayCancelHandler(string code) {
            yield return new WaitForEndOfFrame();
            
            OnPayCancelHandler(code);
        }
#endregion
#region Pay
        private void doPay(string propsId, string price, string title, Action<string> OnPaySuccess, Action<string, int, string> OnPayFailed, Action<string> OnPayCancel) {
            DEBUG.Log(string.Format("[Baidu][Pay][{0}][{1}][{2}]", propsId, price, title));
            
            // Every call replaces the stored handlers, so results go to whichever caller paid
            // last.
            OnPaySuccessHandler = OnPaySuccess;
            OnPayFailedHandler = OnPayFailed;
            OnPayCancelHandler = OnPayCancel;
            
            plugin.Call("pay", propsId, price, title);
        }
        public static void Pay(string propsId, string price, string title, Action<string> OnPaySuccess, Action<string, int, string> OnPayFailed, Action<string> OnPayCancel) {
            DEBUG.LogError("[Baidu] PayPlugin.Pay() is only valid for Baidu");
        }
#endregion
    }
    
	public static class Tools {
        static Tools() {
        }
        
        /// <summary>
        /// Created during type initialization, on first access to any Tools member.
        /// </summary>
        static AndroidJavaObject plugin = new AndroidJavaObject("com.belranex.unity.baidu.Tools");
        
        static void call(string method) {
            DEBUG.LogError(string.Format("[Baidu] Tools.{0}() is only valid for Baidu.", method));
        }
        
        public static void Pause() {
            call("Pause");
        }
        public static void Exit() {
            call("Exit");
        }
    }
}
