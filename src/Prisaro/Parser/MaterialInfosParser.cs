using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type.Customization;

namespace Prisaro.Parser
{
	public class MaterialInfosParser : AbstractParser<MaterialInfos>
	{
		public static readonly string MATERIAL_INFO_ROOT = "materialInfos";
		public static readonly string MATERIAL_INFO_ID = "id";

		public override List<MaterialInfos> Parse(string materialInfosSerialized)
		{
			JSON json = new JSON();
			json.serialized = materialInfosSerialized;
			List<MaterialInfos> materialInfosList = new List<MaterialInfos>();
			foreach (JSON materialInfosJSON in json.ToArray<JSON>(MATERIAL_INFO_ROOT))
			{
				materialInfosList.Add(new MaterialInfos(materialInfosJSON.ToUInt32(MATERIAL_INFO_ID)));
			}
			return materialInfosList;
		}
	}
}
