namespace Prisaro.Helper
{
	public class IdentifierWrapper
	{
		private uint _id;
		private bool _isValid;

		public IdentifierWrapper()
		{
		}

		public IdentifierWrapper(uint id)
		{
			_id = id;
			_isValid = true;
		}

		public uint id
		{
			get { return _id; }
			set { _id = value; }
		}

		public bool isValid
		{
			get { return _isValid; }
			set { _isValid = value; }
		}
	}
}
