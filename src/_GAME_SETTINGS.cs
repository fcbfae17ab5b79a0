/// <summary>
/// Game-wide settings read by the scripts when they load. touchControll picks the touch paths,
/// which the TV remote drives; the show* flags are developer tools.
/// </summary>
public static class _GAME_SETTINGS {

	public static bool touchControll = true;
	public static bool isPlayerAroundAnyButton = false;
	public static float playerMaxSpeed = 1;
	public static bool playSounds = true;
	public static bool playMusic = true;
	public static bool showFPScounter = false;
	public static bool showLevelPicker = false;
	public static bool showUnlockAllLevelsButton = false;
}
