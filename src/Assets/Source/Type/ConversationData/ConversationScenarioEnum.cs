namespace Assets.Source.Type.ConversationData
{
	public enum ConversationScenarioEnum
	{
		PLAY_MUSIC = 87,
		SOUNDFX = 88,
		STOP_MUSIC = 89
	}
}
