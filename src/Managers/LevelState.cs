namespace Managers
{
	/// <summary>
	/// The level being played, set by whatever loads it.
	/// </summary>
	public static class LevelState {
		public static int CurrentLevel;
	}
}
