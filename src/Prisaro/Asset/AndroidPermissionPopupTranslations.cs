using OwnionLang.Type;
using UnityEngine;

namespace Prisaro.Asset
{
	/// <summary>
	/// Where the texts of the popup that tells why the game asks for an Android permission are: its title and
	/// its content for the storage and for the location.
	/// </summary>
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
