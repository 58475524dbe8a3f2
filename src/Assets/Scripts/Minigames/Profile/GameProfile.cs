namespace Assets.Scripts.Minigames.Profile
{
	/// <summary>
	/// The profile that is playing now.
	/// </summary>
	public static class GameProfile
	{
		public static UserProfile Instance
		{
			get { return GameData.Instance.currentProfile; }
		}
	}
}
