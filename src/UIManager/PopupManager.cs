using System.Collections.Generic;
using Signal;

namespace UIManager
{
	/// <summary>
	/// Shows the popups by id, one over the other: PushView shows a popup over those already shown and makes it
	/// the current one, PopView hides the current one and the one under it is current again. The popups add
	/// themselves (AbstractPopupView), found by their id when asked for.
	/// </summary>
	public class PopupManager
	{
		private static PopupManager _instance;

		private readonly List<AbstractPopupView> _views = new List<AbstractPopupView>();
		private readonly List<AbstractPopupView> _stack = new List<AbstractPopupView>();

		#region Signals
		private readonly Signal<int> _popupShown = new Signal<int>();
		private readonly Signal<int> _popupAppeared = new Signal<int>();
		private readonly Signal<int> _popupHidden = new Signal<int>();

		/// <summary>A popup was pushed and shown, with its id.</summary>
		public Signal<int> popupShown
		{
			get { return _popupShown; }
		}

		/// <summary>A popup came on screen, with its id (raised after popupShown); each is followed by popupHidden.</summary>
		public Signal<int> popupAppeared
		{
			get { return _popupAppeared; }
		}

		/// <summary>A popup was popped and hidden, with its id.</summary>
		public Signal<int> popupHidden
		{
			get { return _popupHidden; }
		}
		#endregion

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

		/// <summary>Adds a popup, shown by its id from then on.</summary>
		public void RegisterView(AbstractPopupView view)
		{
			_views.Add(view);
		}

		/// <summary>The popup of the id (null when none has it).</summary>
		public AbstractPopupView GetView(int id)
		{
			foreach (AbstractPopupView view in _views)
			{
				if (view.GetId() == id)
				{
					return view;
				}
			}
			return null;
		}

		/// <summary>The popup shown last and not popped yet (null when none is shown).</summary>
		public AbstractPopupView GetCurrentView()
		{
			return _stack.Count > 0 ? _stack[_stack.Count - 1] : null;
		}

		/// <summary>Shows the popup of the id over the others and gives it; it is the current one.</summary>
		public AbstractPopupView PushView(int id)
		{
			AbstractPopupView view = GetView(id);
			_stack.Add(view);
			view.Show();
			_popupShown.Execute(id);
			_popupAppeared.Execute(id);
			return view;
		}

		/// <summary>Hides the current popup and gives it (null when none is shown); the one under it is current.</summary>
		public AbstractPopupView PopView()
		{
			AbstractPopupView view = GetCurrentView();
			if (view != null)
			{
				_stack.RemoveAt(_stack.Count - 1);
				view.Hide();
				_popupHidden.Execute(view.GetId());
			}
			return view;
		}

		/// <summary>Hides every shown popup, the current one first.</summary>
		public void ClearStack()
		{
			while (_stack.Count > 0)
			{
				PopView();
			}
		}

		/// <summary>Forgets the popups and the shown ones and unbinds the listeners (the scene goes).</summary>
		public void Dispose()
		{
			_views.Clear();
			_stack.Clear();
			_popupShown.Dispose();
			_popupAppeared.Dispose();
			_popupHidden.Dispose();
		}
	}
}
