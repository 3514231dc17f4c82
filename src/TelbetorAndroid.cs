/*
 * Awake gets the current Unity Android activity, and Start calls its LoadTelbetor Java method with
 * an empty string. ToUnity keeps the latest string sent back.
 */
using UnityEngine;

public class TelbetorAndroid : MonoBehaviour {
	AndroidJavaObject androidJavaObject;

	string str;
	int numSend;
	// Use this for initialization
	void Awake () {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		androidJavaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
		numSend = 0;
	}
	
	// Update is called once per frame
	void Update () {


	}
	
	void Start () {
		androidJavaObject.Call("LoadTelbetor", string.Empty);
	}

	public void ToUnity(string strSend)
	{
		str = strSend;	
	}


}
