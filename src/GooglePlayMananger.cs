using UnityEngine;

/// <summary>
/// Only holds the gpg reference set in the Inspector.
/// </summary>
public class GooglePlayMananger : MonoBehaviour {

	public testGPGMenu gpg;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
