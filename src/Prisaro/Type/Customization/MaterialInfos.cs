namespace Prisaro.Type.Customization
{
	/// <summary>
	/// The materials an item sets on its owner, by id.
	/// </summary>
	public class MaterialInfos
	{
		private uint _uId;

		public MaterialInfos(uint uId)
		{
			_uId = uId;
		}

		public uint uId
		{
			get { return _uId; }
		}
	}
}
