/// <summary>
/// Counts the player's actions (clicks) in the current level.
/// </summary>
public static class ClickCounter
{
	static int clicks = 0;

	public static void AddClicks()
	{
		clicks++;
	}

	public static int ClicksCountIntReturn()
	{
		return clicks;
	}

	public static void ClickCountReset()
	{
		clicks = 0;
	}
}
