namespace Prisaro.Type.Customization
{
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
