using Avocadow.Type;

namespace QuestTool.CutScenes
{
	public class CutSceneData
	{
		public uint uid;
		public string name;
		public CutScene cutScene = new CutScene();
	}
}
