namespace Assets.Scripts.Database.Objects
{
	public class Game
	{
		/// <summary>
		/// Mini game ids, counted from 1 as the levels are.
		/// </summary>
		public enum GameNumber
		{
			MiniGame1 = 1,
			MiniGame2 = 2,
			MiniGame3 = 3,
			MiniGame4 = 4,
			MiniGame5 = 5,
			MiniGame6 = 6,
			MiniGame7 = 7,
			MiniGame8 = 8
		}
	}
}
