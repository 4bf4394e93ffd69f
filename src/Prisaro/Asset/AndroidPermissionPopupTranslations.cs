using OwnionLang.Type;
using UnityEngine;

namespace Prisaro.Asset
{
	public class AndroidPermissionPopupTranslations : ScriptableObject
	{
		[Header("TITLE")]
		public TranslationTuple INFORMATION_DEVICE_TITLE_TUPLE = new TranslationTuple();

		[Header("STORAGE")]
		public TranslationTuple INFORMATION_DEVICE_STORAGE_CONTENT_TUPLE = new TranslationTuple();

		[Header("LOCATION")]
		public TranslationTuple INFORMATION_GPS_ACCESS_CONTENT_TUPLE = new TranslationTuple();
	}
}
