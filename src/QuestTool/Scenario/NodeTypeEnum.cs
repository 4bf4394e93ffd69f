namespace QuestTool.Scenario
{
	public static class NodeTypeEnum
	{
		public const int ValidPath = 26;
		public const int ValidQuestObjective = 38;
		public const int WaitApplicationState = 68;
		public const int WatchAnimation = 11;
		public const int WatchCompetition = 48;
		public const int WatchGrooming = 93;
		public const int WatchJump = 71;
		public const int WatchSpeed = 58;
		public const int WatchWheedle = 99;
	}
}
