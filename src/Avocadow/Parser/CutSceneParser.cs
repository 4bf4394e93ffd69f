using Avocadow.Type;
using Fentanor.Type;
using Json.Parser;
using QuestTool.Parser;

namespace Avocadow.Parser
{
	public class CutSceneParser
	{
		public static CutScene DeserializeCutScene(JSON json)
		{
			CutScene cutScene = new CutScene();
			if (json.fields.ContainsKey("interpolatePosition"))
			{
				cutScene.interpolatePosition = json.ToBoolean("interpolatePosition");
			}
			foreach (JSON keyJson in json.ToArray<JSON>("keys"))
			{
				CutSceneKey key = new CutSceneKey();
				key.position = TypeDeserializer.DeserializeVector3(keyJson, "position");
				key.rotation = TypeDeserializer.DeserializeQuaternion(keyJson, "rotation");
				key.time = keyJson.ToFloat("time");
				if (keyJson.fields.ContainsKey("tangent"))
				{
					key.tangent = keyJson.ToFloat("tangent");
				}
				cutScene.cutSceneKeys.Add(key);
			}
			return cutScene;
		}
	}
}
