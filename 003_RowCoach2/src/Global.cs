namespace RowCoach2
{
	/// <summary>
	/// State shared between the screens. ParameterControl sets the chosen profile's path, and
	/// MainForm and CoachControl read it; it stays empty until a profile is chosen.
	/// </summary>
	public static class Global
	{
		public static string ProfileFileName = "";
	}
}
