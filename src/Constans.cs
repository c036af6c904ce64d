/// <summary>
/// Choices carried from the menus into the levels, and the saved keys the level screen's scroller reads.
/// </summary>
public static class Constans
{
	public static int GP_NO = 1;
	public static int CHAR_NO = 1;
	public static string rewardedVideoReward = "";

	// The same keys HS_Tools saves a level under, so the scroller sees every finished level.
	public const string GP_02_UNLOCK = MyConstants.LEVEL_2_UNLOCK;
	public const string GP_03_UNLOCK = MyConstants.LEVEL_3_UNLOCK;
	public const string GP_04_UNLOCK = MyConstants.LEVEL_4_UNLOCK;
	public const string GP_05_UNLOCK = MyConstants.LEVEL_5_UNLOCK;
}
