// Stand-in for the Unity engine (not Unity's code): a text file of the game's resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		private string _text;

		public TextAsset(string text)
		{
			_text = text;
		}

		public string text
		{
			get { return _text; }
		}
	}
}
