/*
 * Drives a run: the rig moves forward along its local z each frame and eases toward a target roll
 * that each tap after the first changes by RotationAngle. LateUpdate raycasts ahead for "Front"
 * obstacles that knock the player back, pulls the player back toward a rest offset, updates the
 * score and shifts the background hue. GameOver runs once per run and records the score, counts
 * ads and turns the player into a free rigidbody. Static flags (game_start, isGameOver,
 * RotationAngle, OffSet_Z) are shared with the other scripts and reset in Awake when the scene
 * reloads.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{

	public UIMananger uiManager;
	public MeshRenderer background;

	public GameObject player;
	public GameObject player_dir;
	public GameObject player_dir2;
	public GameObject shadow;
	private Quaternion rotation;
	private float angle;
	public static bool isGameOver;
	public static Vector3 PlayerPosition;

	public static float OffSet_Z;
	
	public static float RotationAngle = 90;
	public UILabel scoreLabel;
	public Material cubeMat;
	public GameObject[] playerPoints;

	public TweenAlpha[] tweenAlpha;

	public TweenPosition tweenPosChar;
	public TweenScale tweenScaleChar;

	public static bool game_start = false;

	public PlayerObject playerObj;

	private int score;

	public Camera camera;
	public Camera uicamera;
	void Awake()
	{
		game_start = false;

		isGameOver = false;
		RotationAngle = 90;
		score = 0;

		OffSet_Z = 0;

		rotation = transform.rotation;
		PlayerPosition = player.transform.position;
	}

	void Start()
	{
	}
	
	void Update()
	{
		if(!game_start) return;

		if(!isGameOver)
		{
			// 400 units per second along local z, scaled by frame time.
			transform.Translate(new Vector3(0,0,400f) * Time.deltaTime);
			// Eases toward the target roll set in OnClickBtn; rate 15 while playing, 2 after game
			// over, so the final turn settles slowly.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime* 15f );
		}
		else
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime* 2f );
		}
	}

	int touchCnt = 0;
	void LateUpdate()
	{
		touchCnt = 0;

		if(isGameOver)
			return;



		// World +z, not the player's facing, with range 25.
		Ray r = new Ray(player.transform.position, new Vector3(0,0,1) );


		bool isFront = false;
		RaycastHit[] hits = Physics.RaycastAll(r, 25);
		foreach(var hit in hits)
		{
			if(hit.transform.CompareTag("Front"))
			{
				isFront = true;
				break;
			}
		}

		if(isFront)
		{
			// A hit snaps the player 30 units behind last frame's z and starts a knockback of 70.
			player.transform.position = new Vector3(player.transform.position.x,player.transform.position.y,oldPosition.z - 30);
			_backTrack = 70;
			SoundManager.PlaySound(2);
		}


	

		// Static, so other scripts can read the current knockback; it is 140 right after a hit.
		OffSet_Z = _backTrack * 2;

		// Saved so the next frame's hit can measure back from it.
		oldPosition = player.transform.position;

		// Falling 350 units behind ends the run; the lines below still run this frame because
		// isGameOver is only checked at the top.
		if(player.transform.localPosition.z < -350f)
		{
			GameOver(new Vector3(100f,100f,20f));

			player.rigidbody.AddForce(player.transform.up * 30000);
			
			OffSet_Z = 200;
		}

		
		PlayerPosition = player.transform.position;

		// the case of small speed
		if(player.transform.localPosition.z < -37)
		{
			// Moves 7% per second of the gap toward (0,37,-37) while the player trails past -37.
			player.transform.localPosition += Time.deltaTime * 0.07f * (new Vector3(0,37, -37) - player.transform.localPosition);
		}


		// Knockback decays toward 0 at rate 3 per second; at 60 fps, 70 becomes 66.5 after one
		// frame.
		_backTrack += Time.deltaTime * 3f * (- 0f - _backTrack );

		// Pushes the player back in proportion to the knockback left, about 0.058 units in the
		// first frame after a hit at 60 fps.
		player.transform.localPosition -= 0.05f * Time.deltaTime * new Vector3(0,0,_backTrack);

		// The score never goes down; world z 1250 gives 12.
		score = Mathf.Max(score,(int) (player.transform.position.z / 100)); // show score
		
		scoreLabel.text = score.ToString();


		// Eases toward z × 0.05, so the hue drifts as the player moves forward.
		hueShift += Time.deltaTime * 1f * ( player.transform.position.z * 0.05f - hueShift );

		background.material.SetFloat("_HueShift", hueShift);
	}



	
	public void GameOver(Vector3 _scale) {
		// Guards against a second call in the same run, e.g. from a trigger and the fall check.
		if(isGameOver) return;

		isGameOver = true;

		Ad_Show_Cnt++;
		Ad_Video_Show_Cnt++;

		uiManager.GameOver();
		
		playerObj.gameObject.layer = 9;

		// Ad_Show_Cnt is static and not reset in Awake, so it keeps counting across retries; from
		// the fifth game over on, ShowInterstitial is called every time.
		if(Ad_Show_Cnt > 4) {
			GoogleMobileAdsDemoScript.ShowInterstitial();
		}

		bool isNew = PlayerInfo.SetBestScore(score);
		if(isNew) {
			Localize.LocalizeData_static[2].SetFont(bestLabel);
			bestLabel.text = Localize.LocalizeData_static[2].GetLocalizeString();
		}
		else {
			Localize.LocalizeData_static[2].SetFont(bestLabel);
			// Both branches take the font from entry 2; a repeat shows entry 3's text followed by
			// the stored best.
			bestLabel.text = Localize.LocalizeData_static[3].GetLocalizeString() + " " +  PlayerInfo.GetBestScore();
		}
		
		SoundManager.BGMStop();
		
		PlayerInfo.AddPlayCnt(); // ADD TRIAL

		SoundManager.PlaySound(4);

		// hueShift is static, so it carries into the next run; this keeps it below 360.
		hueShift %= 360;



		// Releases the player to physics so the force added in LateUpdate can launch it.
		player.rigidbody.isKinematic = false;
		player.rigidbody.constraints = RigidbodyConstraints.None;

		shadow.gameObject.SetActive(false);

		player.transform.localScale = _scale;

		tweenPosChar.enabled = false;
		tweenScaleChar.enabled = false;
	}

	private static float hueShift = 0;
		

	/// <summary>
	/// Returns true only for the tap that starts the game; after that, each tap turns by
	/// RotationAngle and returns false.
	/// </summary>
	public bool OnClickBtn() {
		if(!game_start) {

			playerObj.Init();
			SoundManager.BGMPlay();
			game_start = true;

			GoogleMobileAdsDemoScript.RequestBanner();
			
			return true;
		}

		if(isGameOver)
			return false;

		touchCnt++;
		

		// Casting to int truncates RotationAngle; with 90, taps give -90, -180, and so on, and a
		// negative RotationAngle turns the other way.
		angle -= (int)RotationAngle;

		rotation = Quaternion.Euler(new Vector3( 0, 0, angle));


		SoundManager.PlaySound(SoundEnum.SND_MENU_BUTTON, 0.5f);

		return false;
	}

	public static int Ad_Show_Cnt;
	public static int Ad_Video_Show_Cnt;

	public void OnRemoveAds() {
	}

	private Vector3 oldPosition;	
	private float _backTrack;

	bool isLandscape = false;

	public Color originColor;

	public UILabel bestLabel;

	public void OnClickRetry()
	{
		// Ignored until OnFinishiUI has been called; reloading the scene runs Awake again, which
		// resets the run state.
		if(isUILoadFinishied)
			Application.LoadLevel(Application.loadedLevelName);
	}

	private bool isUILoadFinishied = false;
	public void OnFinishiUI()
	{
		isUILoadFinishied = true;
	}
}
