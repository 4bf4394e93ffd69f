using Avocadow.Type;
using Json.Parser;

namespace Fentanor.Parser
{
	public class CutSceneParser
	{
		public static CutScene DeserializeCutScene(JSON json)
		{
			return Avocadow.Parser.CutSceneParser.DeserializeCutScene(json);
		}
	}
}
