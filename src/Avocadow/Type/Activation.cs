namespace Avocadow.Type
{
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
