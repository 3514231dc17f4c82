using UnityEngine;

/// <summary>
/// Loads "Main" immediately, so this scene only acts as a boot step. "Main" must be in the build
/// settings.
/// </summary>
public class LoadScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel("Main");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
