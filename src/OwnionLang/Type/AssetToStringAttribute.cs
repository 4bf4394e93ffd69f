using System;

namespace OwnionLang.Type
{
	[AttributeUsage(AttributeTargets.Field)]
	public class AssetToStringAttribute : Attribute
	{
		public AssetToStringAttribute(System.Type assetType)
		{
		}
	}
}
