/*
 * Runs the present-box dialog: Show opens a closed box, OnPurchase opens it with a particle burst,
 * and OnFinishPurchase grants a random character and shows a spinning copy of it. Quitting is
 * blocked between OnPurchase and OnFinishPurchase. Closing plays the tweens in reverse, and
 * OnFinishTween hides the object once activeState is false.
 */
using UnityEngine;

public class PresentDialog : MonoBehaviour {

	public TweenScale presentDialog;
	public TweenAlpha tweenAlpha;
	public UISprite boxSprite;
	public GameObject boxParticle;
	public ShopMananger shopManager;
	public Transform meshParent;

	public GameObject[] objects; // 0: box, 1: character

	public UILabel[] labels;

	private bool activeState = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private bool quitEnable = true;
	public void OnPurchase() {
		// Blocks OnQuit until OnFinishPurchase has run.
		quitEnable = false;

		objects[0].gameObject.SetActive(false);

		SoundManager.PlaySound(5);

		boxSprite.enabled = false;
		// Spawns a copy in place of the template's slot and destroys it after 2.5 seconds, so the
		// template stays reusable.
		GameObject g = Instantiate(boxParticle) as GameObject;
		g.transform.parent = boxParticle.transform.parent;
		g.transform.localScale = boxParticle.transform.localScale;
		g.transform.localPosition = boxParticle.transform.localPosition;
		g.gameObject.SetActive(true);

		Destroy(g,2.5f);
	}

	public static string Last_Character;

	private ShopItem generateObj;
	private int lastKey;
	public void OnFinishPurchase() {
		quitEnable = true;

		objects[1].gameObject.SetActive(true);

		SoundManager.PlaySound(6);

		// Range's upper bound is exclusive, so this picks from 1 to Length-1 and never item 0;
		// with 86 items, 1 to 85.
		int randomIndex = Random.Range(0,shopManager.items.Length-1) + 1;
		lastKey = randomIndex;

		ShopItem obj = Instantiate(shopManager.items[randomIndex]) as ShopItem;
		obj.transform.parent = meshParent;
		obj.transform.localPosition = Vector3.zero;
		// Scaled ×100 to suit the dialog's mesh parent.
		obj.transform.localScale = shopManager.items[randomIndex].transform.localScale * 100;
		obj.transform.localEulerAngles = shopManager.items[randomIndex].transform.localEulerAngles;

		labels[0].text = obj.GetName();

		Last_Character = obj.GetName();

		// Grants the item; false means it was already owned, which switches which label is shown.
		bool isNew = PlayerInfo.PurchaseItem(randomIndex);

		// new character
		labels[1].enabled = isNew;

		// already have character
		labels[2].enabled = !isNew;

		UIMananger.isFirstTimePresentEnable = true;

		obj.Init(true);
		obj.enabled = false;

		obj.SetRotate();
		generateObj = obj;
	}

	public void OnPlay()
	{
		// The key is owned by now, so SetItem selects it rather than opening this dialog again.
		shopManager.SetItem(lastKey);

		OnQuit();
	}
	
	public void Show() {
		labels[0].text = string.Empty;

		labels[1].enabled = false;

		// already have character
		labels[2].enabled = false;

		boxSprite.enabled = true;
		objects[0].gameObject.SetActive(true);
		objects[1].gameObject.SetActive(false);

		gameObject.SetActive(true);
		
		presentDialog.enabled = true;
		presentDialog.Play(true);
		
		tweenAlpha.enabled = true;
		tweenAlpha.Play(true);
		
		activeState = true;
	}

	public void OnQuit()
	{
		if(!quitEnable) return;

		presentDialog.enabled = true;
		presentDialog.Play(false);
		
		tweenAlpha.enabled = true;
		tweenAlpha.Play(false);

		if(generateObj != null)
		{
			// Removes the spinning copy, and CheckItem re-shades the shop to show the new item as
			// owned.
			DestroyObject(generateObj.gameObject);
		}

		shopManager.CheckItem();

		activeState = false;
	}
	
	public void OnFinishTween() {
		// Keeps the object shown after an opening tween and hides it after a closing one.
		gameObject.SetActive(activeState);
	}
}
