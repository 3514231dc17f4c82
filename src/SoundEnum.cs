/// <summary>
/// Indices into SoundManager.audioClip, passed where PlaySound takes an int.
/// </summary>
public class SoundEnum
{
	public const int SND_MENU_BUTTON = 3;
}
