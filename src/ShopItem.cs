/*
 * One character in the shop strip: it is shaded by ownership, named by system language and spun
 * while selected.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {

	public int key;
	public MeshRenderer renderer;
	public string labelName;
	public string koreaName;

	public bool isSelected = false;
	public Quaternion originRoatation;

	public int buyState;
	// Use this for initialization
	void Start () {
		originRoatation = renderer.transform.rotation;

		// Unowned items are shaded dark grey.
		Init(PlayerInfo.IsHaveItem( key) );
	}


	public void Init(bool _buyState) {

		if(_buyState == false) {
			renderer.material.color = new Color(0.15f,0.15f,0.15f);

		}
		else {
			renderer.material.color = new Color(1f,1f,1f);
		}

		if(_buyState == true) {
			// buyState only ever goes from 0 to 1; passing false leaves an earlier 1 unchanged.
			buyState = 1;
		}
	}

	public void Init() {
		// Same as Init(bool) but reads ownership itself; used by ShopMananger.CheckItem and
		// SetItem.
		bool _buyState = PlayerInfo.IsHaveItem( key);

		if(_buyState == false) {
			renderer.material.color = new Color(0.15f,0.15f,0.15f);
			
		}
		else {
			renderer.material.color = new Color(1f,1f,1f);
		}
		
		if(_buyState == true) {
			buyState = 1;
		}
	}

	public string GetName() {
		if(Application.systemLanguage == SystemLanguage.Korean)
		{
			return koreaName;
		}
		else
		{
			return labelName;
		}
	}

	public void SetRotate() {
		TweenRotation t = renderer.gameObject.AddComponent<TweenRotation>();
		t.from = new Vector3(270,0,0);
		t.to = new Vector3(290,180,0);
	}
	// Update is called once per frame
	void Update () {

		if(isSelected)
		{
			// Spins at 20 degrees per second around y while selected; once deselected, it slerps
			// back to the rotation saved in Start.
			renderer.transform.localEulerAngles += Time.deltaTime*new Vector3(0,-20,0);
		}
		else
		{
			renderer.transform.rotation = Quaternion.Slerp(renderer.transform.rotation, originRoatation, Time.deltaTime * 3f);
		}
	}
}
