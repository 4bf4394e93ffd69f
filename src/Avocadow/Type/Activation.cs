namespace Avocadow.Type
{
	/// <summary>
	/// The settings of an agent's activation: the size of the zone around it in which an agent awakes it.
	/// </summary>
	public class Activation
	{
		private float _frustumSize;

		public float frustumSize
		{
			get { return _frustumSize; }
			set { _frustumSize = value; }
		}
	}
}
