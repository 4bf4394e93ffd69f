namespace Assets.Source.Type.Quest
{
	public enum UIDependencyUpdateMode
	{
	}
}
