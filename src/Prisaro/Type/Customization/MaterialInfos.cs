using System.Collections.Generic;

namespace Prisaro.Type.Customization
{
	public class MaterialInfos
	{
		private uint _uId;
		private List<MaterialChunk> _materialChunks = new List<MaterialChunk>();

		public MaterialInfos(uint uId)
		{
			_uId = uId;
		}

		public uint uId
		{
			get { return _uId; }
		}

		public List<MaterialChunk> materialChunks
		{
			get { return _materialChunks; }
		}
	}
}
