// Stand-in for the Unity engine (not Unity's code): a label; it keeps its text, draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		private string _text = string.Empty;

		public string text
		{
			get { return _text; }
			set { _text = value; }
		}

		private bool _supportRichText = true;

		public bool supportRichText
		{
			get { return _supportRichText; }
			set { _supportRichText = value; }
		}
	}
}
