public static class SevenDebug
{
	// Scripts check this before writing debug logs.
	public static bool DEBUG = true;
}
