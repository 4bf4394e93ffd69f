using UnityEngine;

namespace Prisaro.Asset
{
	/// <summary>
	/// The texts of the informative popup: TITLE and CONTENT name its texts (their game objects), for UpdateText.
	/// </summary>
	public class InformativePopupTranslations : ScriptableObject
	{
		public static readonly string TITLE = "Title";
		public static readonly string CONTENT = "ContentText";
	}
}
