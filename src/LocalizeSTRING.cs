/// <summary>
/// Indices into Localize.LocalizeData_static for the share texts; 2 and 3 are the best-score texts.
/// </summary>
public enum LocalizeSTRING
{
	MY_SCORE_DES = 4,
	MY_SCORE_DES_1 = 5,
	MY_CHARACTER_SHARE_DES = 6,
	MY_CHARACTER_SHARE_DES_1 = 7,
}
