namespace Prisaro.Type
{
	/// <summary>
	/// A horse of the player.
	/// </summary>
	public class Horse
	{
		private int _speed;
		private int _stamina;
		private int _jump;

		/// <summary>The speed stat.</summary>
		public int speed
		{
			get { return _speed; }
			set { _speed = value; }
		}

		/// <summary>The stamina stat.</summary>
		public int stamina
		{
			get { return _stamina; }
			set { _stamina = value; }
		}

		/// <summary>The jump stat: the highest obstacle level the horse clears.</summary>
		public int jump
		{
			get { return _jump; }
			set { _jump = value; }
		}
	}
}
