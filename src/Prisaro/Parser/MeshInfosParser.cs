using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type.Customization;

namespace Prisaro.Parser
{
	public class MeshInfosParser : AbstractParser<MeshInfos>
	{
		public static readonly string MESH_INFO_ROOT = "meshInfos";
		public static readonly string MESH_INFO_ID = "id";
		public static readonly string MESH_CHUNK_ROOT = "meshChunks";
		public static readonly string MESH_CHUNK_FULLNAME = "fullName";
		public static readonly string MESH_CHUNK_ASSETBUNDLE_NAME = "assetBundleName";
		public static readonly string MESH_CHUNK_ROOT_NAME = "rootName";
		public static readonly string MESH_CHUNK_IS_SKINNED = "isSkinned";
		public static readonly string MESH_CHUNK_ROOT_BONE_NAME = "rootBoneName";
		public static readonly string MESH_CHUNK_BONE_INDEXES = "boneIndexes";

		public override List<MeshInfos> Parse(string meshInfosSerialized)
		{
			JSON json = new JSON();
			json.serialized = meshInfosSerialized;
			List<MeshInfos> meshInfosList = new List<MeshInfos>();
			foreach (JSON meshInfosJSON in json.ToArray<JSON>(MESH_INFO_ROOT))
			{
				List<MeshChunk> meshChunks = new List<MeshChunk>();
				foreach (JSON meshChunkJSON in meshInfosJSON.ToArray<JSON>(MESH_CHUNK_ROOT))
				{
					meshChunks.Add(new MeshChunk(meshChunkJSON.ToString(MESH_CHUNK_FULLNAME), meshChunkJSON.ToString(MESH_CHUNK_ASSETBUNDLE_NAME), meshChunkJSON.ToString(MESH_CHUNK_ROOT_NAME),
						meshChunkJSON.ToBoolean(MESH_CHUNK_IS_SKINNED), meshChunkJSON.ToString(MESH_CHUNK_ROOT_BONE_NAME), new List<int>(meshChunkJSON.ToArray<int>(MESH_CHUNK_BONE_INDEXES))));
				}
				meshInfosList.Add(new MeshInfos(meshInfosJSON.ToUInt32(MESH_INFO_ID), meshChunks));
			}
			return meshInfosList;
		}
	}
}
