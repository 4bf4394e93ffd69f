using System;

namespace OwnionLang.Type
{
	[AttributeUsage(AttributeTargets.Field)]
	public class AssetToStringAttribute : Attribute
	{
		private System.Type _assetType;

		public AssetToStringAttribute(System.Type assetType)
		{
			_assetType = assetType;
		}
	}
}
