// Stand-in for the Unity engine (not Unity's code): a text file among the game's assets.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly string _text;

		public TextAsset(string text)
		{
			_text = text;
		}

		public string text
		{
			get { return _text; }
		}

		public override string ToString()
		{
			return _text;
		}
	}
}
