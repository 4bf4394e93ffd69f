using System.Collections.Generic;

namespace DialogTool.Type
{
	/// <summary>
	/// A dialog: its id, the translation file of its texts, its lines, where its text box stands, and the line
	/// being said (currentLine; null once the last one is passed).
	/// </summary>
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

		/// <summary>Back to the first line.</summary>
		public void Rewind()
		{
			_currentLineIndex = 0;
		}

		/// <summary>On to the next line; the new current line (null once past the last).</summary>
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
