using Signal;

namespace UIManager
{
	/// <summary>
	/// The popups of the game: popupShown and popupHidden tell the id of each popup shown and hidden.
	/// </summary>
	public class PopupManager
	{
		private static PopupManager _instance;

		private readonly Signal<int> _popupShown = new Signal<int>();
		private readonly Signal<int> _popupHidden = new Signal<int>();

		public static PopupManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new PopupManager();
				}
				return _instance;
			}
		}

		public Signal<int> popupShown
		{
			get { return _popupShown; }
		}

		public Signal<int> popupHidden
		{
			get { return _popupHidden; }
		}
	}
}
