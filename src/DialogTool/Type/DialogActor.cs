using System.Collections.Generic;

namespace DialogTool.Type
{
	/// <summary>
	/// Someone who speaks in the dialogs: its id, the key of its name in the actors' translation file, and the
	/// faces it can make.
	/// </summary>
	public class DialogActor
	{
		/// <summary>The translation file of the actors' names.</summary>
		public static readonly string ACTOR_TRANSLATION_FILE = "DialogActors";

		public int id;
		public string localizedNameId = string.Empty;
		public List<FacialExpression> facialExpressions = new List<FacialExpression>();

		/// <summary>The actor's face of that type, or null when it has none.</summary>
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
