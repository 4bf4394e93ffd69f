namespace Prisaro.Helper
{
	/// <summary>
	/// An identifier that may be missing: isValid says whether id holds one.
	/// </summary>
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
