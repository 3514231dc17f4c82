/*
 * Bridges Unity to the current Android activity over JNI. Awake attaches the thread and caches the
 * activity in a static field, and the static share and promotion helpers then invoke Java methods
 * on it by name. ShareMedia checks for the cached object, while the two promotion helpers expect
 * Awake to have run. OnDestroy disposes the cached object.
 */
using UnityEngine;
using System;


public class PluginMgr_Android : MonoBehaviour {
	private String strLabelReturnInt = String.Empty;
	private String strLabelReceiveMessage = String.Empty;

	/// <summary>
	/// Shared by all instances and the static helpers; null until _Init succeeds.
	/// </summary>
	static AndroidJavaObject _AndroidpluginObj = null;
	
	// Use this for initialization
	void Awake () {		
		// JNI calls made from this thread need it attached to the Java VM first.
		AndroidJNI.AttachCurrentThread();
		_Init();
	}	
	
	void OnDestroy() {
		if(null != _AndroidpluginObj) {
			_AndroidpluginObj.Dispose();
		}
	}
	
	#region | ------------------------ local | ------------------------ |
	public void CallFunctionName(string strParam) {
		strLabelReceiveMessage = strParam;
	}
	
	/// <summary>
	/// Returns 0 once currentActivity is read and non-null, and -1 otherwise; the UnityPlayer class
	/// handle is disposed right after the read.
	/// </summary>
	private int _Init() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if(null != jc) {
			_AndroidpluginObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jc.Dispose();
			if(null == _AndroidpluginObj) {
				return -1;
			}
			return 0;
		}
		
		return -1;
	}
	
	private int CallIntValue() {
		if(null != _AndroidpluginObj) {
			_AndroidpluginObj.Call("ShowTelbetorPromotion", new object[] {});			
			return 0;
		}		
		return 0;
	}
	
	/// <summary>
	/// Precondition: _Init has cached the activity, because the object is used without a check.
	/// </summary>
	public static void ShowSelnerexPromotion() {
		_AndroidpluginObj.Call("ShowTelbetorPromotion", new object[] {});	
	}
	
	public static void ShowTelbetorFacebook() {
		_AndroidpluginObj.Call("ShowTelbetorFacebook", new object[] {});	
	}
	
	private void Req_CheckPluginMessage() {
		if(null != _AndroidpluginObj) {
			_AndroidpluginObj.Call("ShowTelbetorFacebook", new object[] {});	
		}
	}

	public static void ShareMedia(string caption, string message, Texture2D texture)
	{
		if (_AndroidpluginObj != null)
		{
			// The PNG bytes travel as one base64 string, the fourth of five string arguments; the
			// third and fifth are empty.
			byte[] val = texture.EncodeToPNG();
			String newString = System.Convert.ToBase64String( val );
			_AndroidpluginObj.Call("StartShareIntentMedia", new String[]{caption, message, String.Empty , newString, String.Empty});

		}


	}

	#endregion
}
