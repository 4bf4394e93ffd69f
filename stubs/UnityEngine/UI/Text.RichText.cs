// Stand-in for the Unity engine (not Unity's code): whether a label reads rich text tags; kept as set.
namespace UnityEngine.UI
{
	public partial class Text
	{
		private bool _supportRichText = true;

		public bool supportRichText
		{
			get { return _supportRichText; }
			set { _supportRichText = value; }
		}
	}
}
