/*
 * Sends the back key (Escape) to the first open window, checking settings, then the present
 * dialog, then the shop panel; with none of them open it shows the quit dialog.
 */
using UnityEngine;

public class BackButtonMananger : MonoBehaviour {
	public QuitDialog quitDialog;
	public SettingDialog settingDialog;
	public ShopMananger shopManager;
	public PresentDialog presentDialog;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(settingDialog.gameObject.activeSelf)
			{
				settingDialog.OnQuit();
			}
			else  if(presentDialog.gameObject.activeSelf)
			{
				presentDialog.OnQuit();
			}
			else  if(shopManager.panel.gameObject.activeSelf)
			{
				shopManager.OnQuit();
			}
			else {
				quitDialog.Show();
			}
		}
	}
}
