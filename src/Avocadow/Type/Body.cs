namespace Avocadow.Type
{
	/// <summary>
	/// The settings of an agent's body: the radius of the sphere it fills.
	/// </summary>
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
