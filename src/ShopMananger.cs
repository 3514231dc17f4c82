/*
 * Runs the character shop as a horizontal strip: Update picks the item nearest the middle point,
 * and LateUpdate slides the strip to center it when it is not being dragged. Selecting an owned
 * item saves it and rebuilds the player preview; selecting an unowned one opens the present
 * dialog. Show must run before Update, since Update dereferences the saved selection when the pick
 * changes.
 */
using UnityEngine;

public class ShopMananger : MonoBehaviour {

	public GameObject panel;

	public ShopItem[] items;

	public Transform middlePoint;

	private ShopItem selectItem;

	public Transform meshParent;

	public Camera camera;

	public PresentDialog presentDialog;

	public UIMananger uiMananger;

	public UILabel[] labels; // 0: selectChracter name; 1:all buy count; 2: selectChracter name

	public SettingDialog settingDialog;

	int allBuyCount = 0;
	public GameObject playBtn;

	public UIDragPanelContents dragPanelContents;

	public GameObject RemoveAdBtn;
	// Use this for initialization
	void Start () {
	
	}

	public void OnSetting()
	{
		settingDialog.Show();
	}

	private Vector3 oldPos;
	public void Show() {
		selectItem = items[PlayerInfo.GetLastSelectedKey()];
		// Places the strip at -150 × key, so key 3 starts at x -450.
		transform.localPosition = new Vector3(-150 * selectItem.key, transform.localPosition.y, transform.localPosition.z);

		oldPos = transform.position;

		CheckItem();
	}

	public void CheckItem() {
		foreach(ShopItem item in items)
		{
			item.Init();
		}
	}

	// Update is called once per frame
	void Update () {
		

		if(PlayerInfo.GetPurchaseRemoveAd()) {
			RemoveAdBtn.gameObject.SetActive(false);
		}


		bool isOK = false;

		allBuyCount = 0;
		foreach(ShopItem item in items)
		{
			// Adds up owned items for the count label, e.g. "12/86".
			allBuyCount += item.buyState;

			float dis = Mathf.Abs(item.transform.position.x - middlePoint.position.x);

			// Only the first item within 75 units of the middle point in array order is selected
			// each frame.
			if(!isOK && dis < 75)
			{
				isOK = true;
				item.isSelected = true;

				if(selectItem != item) {

					SoundManager.PlaySound(7,0.75f);


					selectItem.isSelected = false;
					selectItem = item;
				}
					
				
			}
			else
			{
				item.transform.localScale += 4 * Time.deltaTime * (new Vector3(1f,1f,1f) - item.transform.localScale);
			}
		}

		if(selectItem != null)
		{
			// The selected item grows toward scale 2 at rate 8, while the others shrink back
			// toward 1.
			selectItem.transform.localScale += 8 * Time.deltaTime * (new Vector3(2f,2f,2f) - selectItem.transform.localScale);

			if(Application.systemLanguage == SystemLanguage.Korean) {
				labels[0].gameObject.SetActive(true);
				labels[2].gameObject.SetActive(false);
				labels[0].text = selectItem.GetName();

			}
			else {
				labels[2].text = selectItem.GetName();
			}

			// Play is shown only for owned characters.
			if(selectItem.buyState != 0) {
				playBtn.gameObject.SetActive(true);
			} else {
				playBtn.gameObject.SetActive(false);
			}
		}

		labels[1].text = allBuyCount  + "/" + items.Length;

	}

	void LateUpdate()
	{
		if(selectItem == null) return;

		if(dragPanelContents.isPressed) return;

		// Moves the strip by the selected item's offset from world x 0, times 5 per second, easing
		// it to center.
		float dis = -selectItem.transform.position.x;
		float speedFix = 5f;
		float moveValue = dis * Time.deltaTime * speedFix;

		transform.Translate(new Vector3(moveValue,0,0) , Space.Self);
	}


	public void OnSelectItem() {
		SetItem(selectItem.key);
	}
	ShopItem generateObj;
	public void SetItem(int _key) {

		// An unowned key opens the present box and leaves both the selection and the shop
		// unchanged.
		if(PlayerInfo.IsHaveItem(_key) == false) {
			OnShowPresentBox();

			return;
		}

		PlayerInfo.SetLastSelectedKey(_key);

		if(!PlayerMovement.isGameOver)
		{
			if(generateObj != null)
			{
				// Destroyed immediately so the old preview is gone before the new one is added
				// under the same parent.
				DestroyImmediate(generateObj.gameObject);
			}

			ShopItem obj = Instantiate(items[_key]) as ShopItem;
			obj.transform.parent = meshParent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localEulerAngles = new Vector3(0,0,0);
			obj.renderer.transform.localEulerAngles = new Vector3(270,180,0);

			obj.enabled = false;
			obj.Init();
			// The whole preview hierarchy goes to layer "Default", not just the root.
			ChangeLayersRecursively(obj.transform,"Default");

			generateObj = obj;
		}

		
		OnQuit();
	}

	public void OnShowPresentBox() {
		presentDialog.Show ();
	}

	public void OnQuit()
	{
		uiMananger.QuitShop();
	}

	public static void ChangeLayersRecursively(Transform trans, string name)
	{
		trans.gameObject.layer = LayerMask.NameToLayer (name);
		foreach (Transform child in trans)
		{
			ChangeLayersRecursively(child, name);
		}
	}
}
