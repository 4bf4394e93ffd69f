namespace QuestTool.Type
{
	/// <summary>
	/// A quest of the scenario engine.
	/// </summary>
	public abstract class AbstractQuest
	{
	}
}
