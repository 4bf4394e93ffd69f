using System.Collections.Generic;

namespace DialogTool.Type
{
	public class Dialog
	{
		public uint uid;
		public string translatedFile = string.Empty;
		public List<DialogLine> lines = new List<DialogLine>();
		public DialogBackgroundLayout backgroundLayout = new DialogBackgroundLayout();

		private int _currentLineIndex;

		public DialogLine currentLine
		{
			get { return _currentLineIndex < lines.Count ? lines[_currentLineIndex] : null; }
		}

		public void Rewind()
		{
			_currentLineIndex = 0;
		}

		public DialogLine NextLine()
		{
			if (_currentLineIndex < lines.Count)
			{
				++_currentLineIndex;
			}
			return currentLine;
		}
	}
}
