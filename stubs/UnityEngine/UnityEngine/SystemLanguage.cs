// Stand-in for the Unity engine (not Unity's code): the languages a device can be set to.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Chinese,
		Dutch,
		English,
		French,
		German,
		Italian,
		Japanese,
		Korean,
		Portuguese,
		Russian,
		Spanish,
		ChineseSimplified
	}
}
