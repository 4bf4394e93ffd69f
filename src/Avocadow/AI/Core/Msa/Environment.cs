namespace Avocadow.AI.Core.Msa
{
	/// <summary>
	/// The simulation the agents live in; timeScale slows or speeds its time (1: normal).
	/// </summary>
	public class Environment
	{
		private float _timeScale = 1f;

		public float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = value; }
		}
	}
}
