using UnityEngine;

namespace Prisaro.Asset
{
	public class InformativePopupTranslations : ScriptableObject
	{
		public static readonly string TITLE = "Title";
		public static readonly string CONTENT = "ContentText";
	}
}
