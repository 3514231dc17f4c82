/*
 * Drives the menu screens. Update pulses the shop tweens while gold is above 49 and shows the
 * present dialog once after a game over that the ads script has flagged. Button handlers swap
 * panels, run tweens, and forward to purchase, leaderboard, ad and share helpers. Resuming from
 * pause during a live run spawns a timer clone and freezes time until OnTweenEndTimer. Share
 * buttons capture the screen at the end of the frame and pass it, with localized text, to
 * PluginMgr_Android.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMananger : MonoBehaviour {
	public GameObject[] panels;
	public TweenPosition[] tweenpos;
	public TweenPosition[] tweenpos_gameOver;
	public TweenAlpha[] tweenAlpha;

	public PlayerMovement playerMovement;
	public ShopMananger shopManager;
	public TweenColor[] tweenColor;

	public QuitDialog quitDialog;

	public GameObject[] screenShotObjects;

	public UILabel logLabel;
	/// <summary>
	/// Set in Awake; because it is static, it can be reached without an instance.
	/// </summary>
	public static UILabel LOG_LABEL;

	/// <summary>
	/// Cleared after the first present-dialog check; being static, it stays cleared across scene
	/// loads.
	/// </summary>
	public static bool isFirstTimePresentEnable = true;
	public GameObject rewardBtn;

	public GameObject tutorial;
	public GameObject timer;

	public RewardDialog rewardDialog;

	public TweenRotation[] shopRotation;

	void Awake()
	{
		// Publishes the inspector references through static fields so other classes can use them.
		RewardDialog.rewardDialog = rewardDialog;

		LOG_LABEL = logLabel;
	}

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Live tutorial clone, or null when none is shown.
	/// </summary>
	private GameObject tutorial_temp;

	// Update is called once per frame
	void Update () {

		// Threshold example: 50 gold enables the tweens, while 49 stops them and resets the colour
		// to white and the rotation to zero, so they rest at a neutral pose.
		if(PlayerInfo.GetGold() > 49)
		{
			foreach(TweenColor obj in tweenColor)
			{
				obj.enabled = true;
			}
			foreach(TweenRotation obj in shopRotation)
			{
				obj.enabled = true;
			}
		}
		else
		{
			foreach(TweenColor obj in tweenColor)
			{
				obj.enabled = false;
				obj.color = Color.white;
			}
			foreach(TweenRotation obj in shopRotation)
			{
				obj.enabled = false;
				obj.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			}
		}


		// Clears the ads flag first, so this branch runs once per flagged game over; the dialog
		// itself appears only while isFirstTimePresentEnable is still set.
		if (PlayerMovement.isGameOver && GoogleMobileAdsDemoScript.IsNeedShowDialog == true)
		{
			GoogleMobileAdsDemoScript.IsNeedShowDialog = false;

			if(isFirstTimePresentEnable)
			{
				presentDialog.Show();
				isFirstTimePresentEnable = false;
			}
		}
	}

	public void OnShowLeaderborad()
	{
		testGPGMenu.OnLeaderBoard();
	}

	public void OnShowShop()
	{
		// The shop cannot open during a run.
		if(PlayerMovement.game_start)
			return;

		// Shows panels[0] and hides panels[1]; QuitShop swaps them back.
		panels[0].gameObject.SetActive(true);
		shopManager.Show();
		panels[1].gameObject.SetActive(false);
	}

	public void QuitShop()
	{
		panels[1].gameObject.SetActive(true);
		panels[0].gameObject.SetActive(false);
	}

	public void OnClickBtn()
	{
		// Play(false) runs each tween in tweenpos backward.
		foreach(TweenPosition obj in tweenpos)
		{
			obj.enabled = true;
			obj.Play(false);
		}
		tweenAlpha[1].enabled = true;

		// The tutorial is added only when the movement script accepts the click and no tutorial
		// has been added since the last resume.
		if(playerMovement.OnClickBtn() == true)
		{
			if(tutorialCalled == false)
				AddTutorial();

		}


	}

	/// <summary>
	/// Static, so once set it suppresses the tutorial on later clicks until the app resumes from
	/// pause.
	/// </summary>
	static bool tutorialCalled = false;
	void AddTutorial()
	{
		// Only one tutorial clone exists at a time; OnTutorialEnd destroys it.
		if(tutorial_temp != null)
			return;

		// Clones the template under the same parent with its local scale and position, then
		// activates the clone.
		GameObject obj = (GameObject)GameObject.Instantiate(tutorial);
		obj.transform.parent = tutorial.transform.parent;
		obj.transform.localScale = tutorial.transform.localScale;
		obj.transform.localPosition = tutorial.transform.localPosition;

		obj.gameObject.SetActive(true);

		tutorial_temp = obj;
		tutorialCalled = true;

	}

	public void OnTutorialEnd()
	{
		if(tutorial_temp != null)
		{
			DestroyObject(tutorial_temp);
		}
	}

	/// <summary>
	/// Live timer clone made by AddTimer and destroyed by OnTweenEndTimer.
	/// </summary>
	public GameObject time_temp;
	void AddTimer()
	{
		// Returns early while a timer clone exists, so repeated resumes neither stack timers nor
		// touch the time scale.
		if(time_temp != null)
			return;

		GameObject obj = (GameObject)GameObject.Instantiate(timer);
		obj.transform.parent = timer.transform.parent;
		obj.transform.localScale = timer.transform.localScale;
		obj.transform.localPosition = timer.transform.localPosition;
		
		obj.gameObject.SetActive(true);
		
		time_temp = obj;

		AddTutorial();

		// Freezes game time until OnTweenEndTimer sets the scale back to 1.
		Time.timeScale = 0;
	}

	public void OnTweenEndTimer()
	{
		if(time_temp != null)
		{
			DestroyObject(time_temp);
		}

		Time.timeScale = 1;
	}


	/// <summary>
	/// Acts only on resume: it re-allows the tutorial and, during an unfinished run, adds the
	/// timer, which pauses time.
	/// </summary>
	private void OnApplicationPause(bool _pause)
	{
		if(_pause == false)
		{
			tutorialCalled = false;

			if(PlayerMovement.game_start)
			if(!PlayerMovement.isGameOver)
				AddTimer();
		}
	}

	public void OnClickShare()
	{
		StartCoroutine(TakeSnapshot(Screen.width, Screen.height));
	}


	public void GameOver()
	{
		// At 50 gold or more, the first game over shows the present dialog unless every character
		// is unlocked; the flag is cleared in either case.
		if(PlayerInfo.GetGold() > 49)
			if(isFirstTimePresentEnable)
			{
				if(!PlayerInfo.IsUnlockAllCharacter())
					presentDialog.Show();

				isFirstTimePresentEnable = false;
			}

		// The reward button needs a count above 3 (for example 4) and an available reward; showing
		// the button resets the count to 0, otherwise the count is kept.
		if(PlayerMovement.Ad_Video_Show_Cnt > 3)
		{
			if(GoogleMobileAdsDemoScript.IsRewardEnable())
			{
				rewardBtn.gameObject.SetActive(true);
				PlayerMovement.Ad_Video_Show_Cnt = 0;
			}
			else
			{
				rewardBtn.gameObject.SetActive(false);
			}
		}
		else
		{
			rewardBtn.gameObject.SetActive(false);
		}

		// Activates the game-over tweens and fades with tweenAlpha[0], while OnClickBtn uses
		// tweenAlpha[1].
		foreach(TweenPosition obj in tweenpos_gameOver)
		{
			obj.gameObject.SetActive(true);
		}
		tweenAlpha[0].enabled = true;
	}

	/// <summary>
	/// Waits _delay seconds of scaled time, so it never finishes while Time.timeScale is 0, then
	/// starts the same capture as OnClickShare.
	/// </summary>
	IEnumerator DelayEvent(float _delay)
	{
		yield return new WaitForSeconds(_delay);

		StartCoroutine(TakeSnapshot(Screen.width, Screen.height));
	}
	
	private Texture2D screenShot;
	public IEnumerator TakeSnapshot(int width, int height) 
	{
		// ReadPixels must run after the frame has rendered, hence the end-of-frame wait.
		yield return new WaitForEndOfFrame();

		// Reads the full screen from the bottom-left corner into an RGB24 texture with mipmaps.
		screenShot = new Texture2D(width, height, TextureFormat.RGB24, true);
		screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);

		// The message is the localized prefix, the score label text, the localized suffix and a
		// store link; ShareMedia does nothing if the activity was never cached.
		PluginMgr_Android.ShareMedia("The Branch", Localize.LocalizeData_static[(int)LocalizeSTRING.MY_SCORE_DES].GetLocalizeString() + playerMovement.scoreLabel.text + Localize.LocalizeData_static[(int)LocalizeSTRING.MY_SCORE_DES_1].GetLocalizeString() + 
		                                                                 "\nhttps://play.google.com/store/apps/details?id=com.telbetor.thebranch", 
			                                                             screenShot );
		// Destroying here is fine because ShareMedia has already turned the pixels into base64
		// text.
		Destroy(screenShot);
	}

	IEnumerator TakeSnapshot_char(int width, int height) 
	{
		yield return new WaitForEndOfFrame();
		
		// Same capture as TakeSnapshot, but the text names PresentDialog.Last_Character and the
		// texture stays local.
		Texture2D screenShot_char = new Texture2D(width, height, TextureFormat.RGB24, true);
		screenShot_char.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		
		PluginMgr_Android.ShareMedia("The Branch", Localize.LocalizeData_static[(int)LocalizeSTRING.MY_CHARACTER_SHARE_DES].GetLocalizeString() + PresentDialog.Last_Character + Localize.LocalizeData_static[(int)LocalizeSTRING.MY_CHARACTER_SHARE_DES_1].GetLocalizeString() + 
		                             "\nhttps://play.google.com/store/apps/details?id=com.telbetor.thebranch", 
		                             screenShot_char );
		Destroy(screenShot_char);
	}

	public void OnRemoveAds()
	{
		IAPManager.PurchaseNoAds();
	}

	public void OnRestore()
	{
		IAPManager.Restore();
	}

	public void OnClickReivew()
	{
		Application.OpenURL("market://details?id=com.telbetor.thebranch");
	}

	public void OnSelectSound()
	{
		// Flips the stored sound setting.
		PlayerInfo.SetSoundOn(!PlayerInfo.GetSoundOn());
	}

	public void OnShareChar()
	{
		StartCoroutine(TakeSnapshot_char(Screen.width, Screen.height));
	}

	public void OnClickLike()
	{
		PluginMgr_Android.ShowTelbetorFacebook();
	}

	public PresentDialog presentDialog;

	/// <summary>
	/// Hides the clicked button before requesting the reward ad, so it cannot be pressed twice.
	/// </summary>
	public void OnClickReward(GameObject obj)
	{
		obj.gameObject.SetActive(false);
		GoogleMobileAdsDemoScript.LoadRewardAd();
	}

}
