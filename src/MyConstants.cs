/// <summary>
/// Saved keys of the level unlocks.
/// </summary>
public static class MyConstants
{
	public const string LEVEL_2_UNLOCK = "level_2_unlock";
	public const string LEVEL_3_UNLOCK = "level_3_unlock";
	public const string LEVEL_4_UNLOCK = "level_4_unlock";
	public const string LEVEL_5_UNLOCK = "level_5_unlock";
}
