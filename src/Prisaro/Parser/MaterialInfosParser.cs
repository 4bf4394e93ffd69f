using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type.Customization;
using UnityEngine;

namespace Prisaro.Parser
{
	public class MaterialInfosParser : AbstractParser<MaterialInfos>
	{
		public static readonly string MATERIAL_INFO_ROOT = "materialInfos";
		public static readonly string MATERIAL_INFO_ID = "id";
		public static readonly string MATERIAL_CHUNK_ROOT = "materialChunks";
		public static readonly string MATERIAL_CHUNK_TILING = "tiling";
		public static readonly string MATERIAL_CHUNK_OFFSET = "offset";
		public static readonly string MATERIAL_CHUNK_WIDTH = "width";

		public override List<MaterialInfos> Parse(string materialInfosSerialized)
		{
			JSON json = new JSON();
			json.serialized = materialInfosSerialized;
			List<MaterialInfos> materialInfosList = new List<MaterialInfos>();
			foreach (JSON materialInfosJSON in json.ToArray<JSON>(MATERIAL_INFO_ROOT))
			{
				MaterialInfos materialInfos = new MaterialInfos(materialInfosJSON.ToUInt32(MATERIAL_INFO_ID));
				foreach (JSON chunkJSON in materialInfosJSON.ToArray<JSON>(MATERIAL_CHUNK_ROOT))
				{
					float[] tiling = chunkJSON.ToArray<float>(MATERIAL_CHUNK_TILING);
					float[] offset = chunkJSON.ToArray<float>(MATERIAL_CHUNK_OFFSET);
					materialInfos.materialChunks.Add(new MaterialChunk(new Vector2(tiling[0], tiling[1]), new Vector2(offset[0], offset[1]), chunkJSON.ToFloat(MATERIAL_CHUNK_WIDTH)));
				}
				materialInfosList.Add(materialInfos);
			}
			return materialInfosList;
		}
	}
}
