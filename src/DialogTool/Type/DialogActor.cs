using System.Collections.Generic;

namespace DialogTool.Type
{
	public class DialogActor
	{
		public static readonly string ACTOR_TRANSLATION_FILE = "DialogActors";

		public int id;
		public string localizedNameId = string.Empty;
		public List<FacialExpression> facialExpressions = new List<FacialExpression>();

		public FacialExpression GetFacialExpressionByType(int type)
		{
			for (int i = 0; i < facialExpressions.Count; i++)
			{
				if (facialExpressions[i].type == type)
				{
					return facialExpressions[i];
				}
			}
			return null;
		}
	}
}
