namespace Avocadow.NodalEditor
{
	public class Nodable
	{
		private INodableTarget _decorated;

		public INodableTarget decorated
		{
			get { return _decorated; }
			set { _decorated = value; }
		}
	}
}
