/*
 * Settings dialog with the same open and close tween pattern; OnFinish hides it once OnQuit has
 * cleared activeState.
 */
using UnityEngine;

public class SettingDialog : MonoBehaviour {
	
	public TweenScale[] tweenScale;
	public TweenAlpha[] tweenAlpha;
	
	private bool activeState = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void Show() {
		
		gameObject.SetActive(true);
		
		activeState = true;
		
		tweenAlpha[0].enabled = true;
		tweenAlpha[0].Play(true);
		
		tweenScale[0].enabled = true;
		tweenScale[0].Play(true);
	}
	
	public void OnQuit() {
		
		activeState = false;
		
		tweenScale[0].enabled = true;
		tweenScale[0].Play(false);
		
		tweenAlpha[0].enabled = true;
		tweenAlpha[0].Play(false);
	}
	
	public void OnFinish() {
		gameObject.SetActive(activeState);
	}
	
}
