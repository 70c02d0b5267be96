/*
 * AndroidJavaProxy for the named Java callback interface. It logs each payment result with its tag
 * and forwards it to the assigned delegate field, doing nothing further when that field is null.
 */
using UnityEngine;
using System;

namespace com.belranex.wo.smspay.offline
{public class Callbacks : AndroidJavaProxy{
	public Callbacks()
            : base("com.belranex.unity.wo.smspay.offline.Callbacks")
    {
    }
	
	public Action<string> OnPaySuccess;
	public Action<string, int> OnPayFailed;
	public Action<string> OnPayCancel;

	/// <summary>
	/// Java finds this private method by name through the proxy, so its name and parameters must
	/// stay as the interface declares them.
	/// </summary>
	private void onPaySuccess(string code)
    {DEBUG.Log(string.Format("[WOSMSPayOffline][onPaySuccess][{0}]",code));
		if (OnPaySuccess != null) {
			OnPaySuccess (code);
		}
    }

    private void onPayFailed(string code, int errorCode)
    {DEBUG.Log(string.Format("[WOSMSPayOffline][onPayFailed][{0}|{1}]",code,errorCode));
		if (OnPayFailed != null) {
			OnPayFailed (code, errorCode);
		}
    }

    private void onPayCancel(string code)
    {DEBUG.Log(string.Format("[WOSMSPayOffline][onPayCancel][{0}]",code));
    	if (OnPayCancel != null) {
			OnPayCancel (code);
		}
    }
}
}
