namespace QuestTool.Scenario
{
	public enum TerminateType
	{
		COMPLETE
	}
}
