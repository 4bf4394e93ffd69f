namespace QuestTool.Scenaries
{
	public class PuzzlePiece
	{
		public uint uid;
		public int mapId;
	}
}
