namespace Avocadow.Type
{
	public class Body
	{
		private float _boundingSphereRadius;

		public float boundingSphereRadius
		{
			get { return _boundingSphereRadius; }
			set { _boundingSphereRadius = value; }
		}
	}
}
