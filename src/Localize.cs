/*
 * Awake copies the inspector fonts and entries into statics. Start then sets each labelled entry's
 * text and font for the device language: French, Korean or Portuguese, with English for any other.
 * Each LocalizeData holds four translations and four indexes into the font array. Through the
 * statics, other code can fetch strings and fonts after Awake.
 */
using UnityEngine;

public class Localize : MonoBehaviour {

	public UIFont[] font;
	static UIFont[] font_s;
	public SystemLanguage systemLanguage;
	static SystemLanguage systemLanguage_s;
	public LocalizeData[] localizeData;
	public static LocalizeData[] LocalizeData_static;
	[System.Serializable]
	public class LocalizeData
	{
		public string key;
		public UILabel label;
		public string english;
		public string french;
		public string korean;
		public string Portuguese;
		public int english_font;
		public int french_font;
		public int korean_font;
		public int Portuguese_font;


		public string GetLocalizeString()
		{
			if(Localize.GetSystemLanguage() == SystemLanguage.French)
			{
				return french;
			}
			else if(Localize.GetSystemLanguage() == SystemLanguage.Korean)
			{
				return korean;
			}
			else if(Localize.GetSystemLanguage() == SystemLanguage.Portuguese)
			{
				return Portuguese;
			}
			else
			{
				return english;
			}
		}
		public void SetFont()
		{
			SetFont(label);
		}

		public void SetFont(UILabel _label)
		{
			if (Localize.GetSystemLanguage() == SystemLanguage.French) {
				// Each *_font value indexes font_s, so it must fall within the inspector font
				// array. This also needs some Localize to have run Awake first, or font_s is still
				// unset.
				_label.font = Localize.font_s[french_font];
			} else if (Localize.GetSystemLanguage() == SystemLanguage.Korean) {
				_label.font = Localize.font_s[korean_font];
			} else if (Localize.GetSystemLanguage() == SystemLanguage.Portuguese) {
				_label.font = Localize.font_s[Portuguese_font];
			} else {
				_label.font = Localize.font_s[english_font];
			}
		}

	}

	public static SystemLanguage GetSystemLanguage()
	{
		return Application.systemLanguage;
	}
	public bool isNeedUpdate;
	void Awake ()
	{
		systemLanguage_s = systemLanguage;
		LocalizeData_static = localizeData;
		font_s = font;
	}

	void Start () {
		Refresh();		
	}

	// Update is called once per frame
	void Update () {

	}

	void Refresh()
	{
		foreach(LocalizeData tmpData in localizeData)
		{
			// Entries without a label are skipped, so they serve only code that reads
			// LocalizeData_static.
			if(tmpData.label != null)
			{
				tmpData.SetFont();
				tmpData.label.text = tmpData.GetLocalizeString();
			}
			
		}
	}
}
