using UnityEngine;

public class GoldObject : MonoBehaviour {

	public GameObject goldMesh;
	public GameObject particle;

	public int gold;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Bobs between heights 1.2 and 1.5 with a period of π seconds.
		goldMesh.transform.localPosition = new Vector3(0, Mathf.Sin(Time.time * 2) * 0.15f + 1.35f,0);
	}

	void OnDestroy()
	{
		// The particle is reparented to the grandparent first, so the effect outlives this object;
		// not when the grandparent goes too (its cube flies off, the level unloads).
		if(transform.parent.parent == null) return;
		particle.transform.parent = transform.parent.parent;
		particle.gameObject.SetActive(true);
	}
}
