/*
 * Keeps the player's saved progress (scores, play count, gold, sound setting, owned items and last
 * selected item) in static fields backed by PlayerPrefs, so other scripts can read and change it
 * through static methods without holding a reference. Awake loads every value once, so the static
 * getters are only valid after one instance has woken. Each setter writes the static field and
 * PlayerPrefs together. Ownership is never cached: IsHaveItem reads PlayerPrefs on every call.
 * LateUpdate and Update push the sound state and gold total into the UI each frame.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {
	private const string best_score_key      = "best_score_v00";
	private const string last_score_key      = "last_score_v00";
	private const string player_gold_key     = "player_gold_v00";
	private const string play_cnt_key        = "play_cnt_v00";
	private const string sound_on_key        = "sound_on_v00";
	/// <summary>
	/// Prefix only: the item key is appended, e.g. key 7 becomes "item_purchase_key_7".
	/// </summary>
	private const string item_purchase_key   = "item_purchase_key_";
	private const string last_select_item_key= "last_select_item_v00";
	private const string remove_ad_purchase  = "remove_ad_purchase_v1";

	public const int CHARACTER_PRCIE = 50;
	public const int CHARACTER_ALLCNT = 86;

	private static int BEST_SCORE;
	private static int LAST_SCORE;
	private static int PLAY_CNT;
	private static int PLAYER_GOLD;
	private static int LAST_SELECT_ITEM_KEY;
	
	private static bool SOUND_ON;

	public UILabel[] labels; // 0.gold

	public AudioSource[] audioSources;

	public UIbuttonSprite[] sprite_btn;
	
	void Awake() {
		Application.targetFrameRate = 60;

		BEST_SCORE = PlayerPrefs.GetInt(best_score_key);
		LAST_SCORE = PlayerPrefs.GetInt(last_score_key);
		PLAY_CNT   = PlayerPrefs.GetInt(play_cnt_key);
		PLAYER_GOLD= PlayerPrefs.GetInt(player_gold_key);
		// GetInt returns 0 for a missing key, so on a first run sound starts on.
		SOUND_ON   = (PlayerPrefs.GetInt(sound_on_key)==0);

		// Marks item 0 as owned on every launch; the saved last-selected key also defaults to 0,
		// so a first run selects an owned item.
		PurchaseItem(0);

		LAST_SELECT_ITEM_KEY = PlayerPrefs.GetInt(last_select_item_key);
	}

	public static void PurchaseRemoveAD() {
		PlayerPrefs.SetInt(remove_ad_purchase,1);

		GoogleMobileAdsDemoScript.HideBanner();
	}

	public static bool GetPurchaseRemoveAd() {
		return true;
	}

	void LateUpdate() {
		// Runs only when the stored sound state and the button disagree, so the sprites and mutes
		// change once per toggle. Example: SOUND_ON false, onState true sets the mute sprites,
		// flips onState to false and mutes every source.
		if(GetSoundOn() != sprite_btn[0].onState) { // 0: soundButton
			if(sprite_btn[0].onState) {
				sprite_btn[0].tweenTarget.spriteName = "btn_mute";
				sprite_btn[0].spriteName[0] = "btn_mute";
				sprite_btn[0].spriteName[1] = "btn_mute_press";
			}
			else {
				sprite_btn[0].tweenTarget.spriteName = "btn_sound";
				sprite_btn[0].spriteName[0] = "btn_sound";
				sprite_btn[0].spriteName[1] = "btn_sound_press";
			}
			sprite_btn[0].onState = !sprite_btn[0].onState; // if state is ON == true, state is OFF == false;

			foreach( var a in audioSources)
				a.mute = !sprite_btn[0].onState;
		}
	}

	public static int GetLastSelectedKey() {
		return LAST_SELECT_ITEM_KEY;
	}

	public static void SetLastSelectedKey(int _key) {
		LAST_SELECT_ITEM_KEY = _key;
		PlayerPrefs.SetInt(last_select_item_key,LAST_SELECT_ITEM_KEY);
	}

	void Update () {
		labels[0].text = PLAYER_GOLD.ToString();
	}

	public static bool IsHaveItem(int _key) {
		// Any stored value other than 1, including a missing key, counts as not owned.
		return PlayerPrefs.GetInt(item_purchase_key + _key) == 1;
	}

	/// <summary>
	/// Returns true only when the item was newly granted; callers use false to mean it was already
	/// owned.
	/// </summary>
	public static bool PurchaseItem(int _key) {
		if(!IsHaveItem(_key)) {
			PlayerPrefs.SetInt(item_purchase_key+_key,1);
			return true;
		}

		return false;
	}

	public static bool IsUnlockAllCharacter() {
		// Checks keys 0 to 85 and stops at the first one not owned.
		for(int i = 0; i < CHARACTER_ALLCNT; i++) {
			if(IsHaveItem(i) == false) {
				return false;
			}
		}
		
		return true;
	}

	public static bool SetBestScore(int _score) {
		// Every score is passed to testGPGMenu.SummitScore, even when it is not a new best.
		testGPGMenu.SummitScore(_score);

		// Strictly greater: a score equal to the best returns false.
		if(_score > BEST_SCORE) {
			BEST_SCORE = _score;

			PlayerPrefs.SetInt(best_score_key,BEST_SCORE);

			BEST_SCORE = PlayerPrefs.GetInt(best_score_key);

			return true; // new best score!
		}

		return false;
	}

	public static int GetBestScore() {
		return BEST_SCORE;
	}

	public static void SetLastScore(int _score) {
		LAST_SCORE = _score;
		PlayerPrefs.SetInt(last_score_key,LAST_SCORE);
	}

	public static int GetLastScore() {
		return LAST_SCORE;
	}

	public static int GetPlayCnt() {
		return PLAY_CNT;
	}

	public static int GetGold() {
		return PLAYER_GOLD;
	}

	public static void AddPlayCnt() {
		PLAY_CNT++;
		PlayerPrefs.SetInt(play_cnt_key,PLAY_CNT);
	}

	public static void AddPlayGold(int _gold) {
		// No lower bound: a negative _gold can take the total below zero.
		PLAYER_GOLD += _gold;
		PlayerPrefs.SetInt(player_gold_key,PLAYER_GOLD);
	}

	public static bool GetSoundOn() {
		return SOUND_ON;
	}

	public static void SetSoundOn(bool _state) {
		// PLAYERPREF IS INT FORMAT!! 0: TRUE, 1:FALSE
		if(_state) {
			// Stored inverted (0 for on), matching the ==0 read in Awake.
			PlayerPrefs.SetInt(sound_on_key, 0);
		} else {
			PlayerPrefs.SetInt(sound_on_key, 1);
		}

		SOUND_ON = _state;
	}



}
