namespace DialogTool.Type
{
	public class FacialExpression
	{
		public int type;
		public string thumbnail = string.Empty;
	}
}
