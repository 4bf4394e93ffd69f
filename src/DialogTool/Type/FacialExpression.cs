namespace DialogTool.Type
{
	/// <summary>
	/// A face an actor of the dialogs can make: its type and the picture shown (thumbnail, a sprite's path).
	/// </summary>
	public class FacialExpression
	{
		public int type;
		public string thumbnail = string.Empty;
	}
}
