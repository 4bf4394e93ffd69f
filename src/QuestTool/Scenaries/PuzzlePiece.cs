namespace QuestTool.Scenaries
{
	/// <summary>
	/// A puzzle piece to collect on a map.
	/// </summary>
	public class PuzzlePiece
	{
		public uint uid;
	}
}
