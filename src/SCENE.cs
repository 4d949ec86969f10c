/// <summary>
/// Enumerates the app's scenes, numbered implicitly 0 through 6 in declaration order.
/// </summary>
public enum SCENE
{
	LOAD,
	INTRO,
	LOBBY_HOLDEM,
	TABLE,
	NINETEEN,
	BACCARAT,
    BRALAVIK,
}
