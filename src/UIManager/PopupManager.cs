using System.Collections.Generic;
using Signal;

namespace UIManager
{
	public class PopupManager
	{
		private static PopupManager _instance;

		private readonly List<AbstractPopupView> _views = new List<AbstractPopupView>();
		private readonly List<AbstractPopupView> _stack = new List<AbstractPopupView>();

		#region Signals
		private readonly Signal<int> _popupShown = new Signal<int>();
		private readonly Signal<int> _popupAppeared = new Signal<int>();
		private readonly Signal<int> _popupHidden = new Signal<int>();

		public Signal<int> popupShown
		{
			get { return _popupShown; }
		}

		public Signal<int> popupAppeared
		{
			get { return _popupAppeared; }
		}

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

		public void RegisterView(AbstractPopupView view)
		{
			_views.Add(view);
		}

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

		public AbstractPopupView GetCurrentView()
		{
			return _stack.Count > 0 ? _stack[_stack.Count - 1] : null;
		}

		public AbstractPopupView PushView(int id)
		{
			AbstractPopupView view = GetView(id);
			_stack.Add(view);
			view.Show();
			_popupShown.Execute(id);
			_popupAppeared.Execute(id);
			return view;
		}

		public AbstractPopupView PushView(uint id)
		{
			return PushView((int)id);
		}

		public AbstractPopupView PopView()
		{
			AbstractPopupView view = GetCurrentView();
			if (_stack.Count > 0)
			{
				_stack.RemoveAt(_stack.Count - 1);
			}
			if (view != null)
			{
				view.Hide();
				_popupHidden.Execute(view.GetId());
			}
			return view;
		}

		public void ClearStack()
		{
			while (_stack.Count > 0)
			{
				PopView();
			}
		}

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
