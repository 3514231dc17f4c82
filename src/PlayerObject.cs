/*
 * Enables the player's intro tweens when a run starts and turns its trigger hits into game events:
 * gold pickups, rotation reversal or game over.
 */
using UnityEngine;

public class PlayerObject : MonoBehaviour {

	public PlayerMovement playerMovement;

	public TweenScale tweenScale;
	public TweenRotation tweenRoation;
	public TweenPosition tweenPosition;
	
	public CapsuleCollider capsuleCollider;
	public BoxCollider boxCollider;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init() {
		

		tweenScale.enabled = true;

		tweenRoation.enabled = true;

		tweenPosition.enabled= true;
	}

	void OnTriggerEnter (Collider coll) {
		// Hits are ignored once the run has ended, so the second collider enabled below cannot
		// trigger anything.
		if(PlayerMovement.isGameOver) return;
		
		if(coll == null) return;
		
		if(coll.gameObject.CompareTag("Gold")) // gold
		{
			// The pickup is handled through its parent, which is hidden at once and then
			// destroyed.
			coll.transform.parent.gameObject.SetActive(false);
			SoundManager.PlaySound(0,1);
			
			PlayerInfo.AddPlayGold(1);
			
			Destroy(coll.transform.parent.gameObject);
		}
		else if(coll.gameObject.CompareTag("Poison")) // reverses rotation
		{
			SoundManager.PlaySound(1,1 );
			// Flips the sign used by PlayerMovement.OnClickBtn, so later taps turn the other way.
			PlayerMovement.RotationAngle *= -1;
			
			Destroy(coll.transform.parent.gameObject);
		}
		else if(coll.gameObject.CompareTag("Collider"))
		{

			// Swaps in the box collider before GameOver releases the rigidbody.
			capsuleCollider.enabled = false;
			boxCollider.enabled = true;

			playerMovement.GameOver(new Vector3(20f,100f,100f));
		}
	}


}
