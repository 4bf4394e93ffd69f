using System.Collections.Generic;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
	/// <summary>
	/// A popup of the interface: it adds itself to the PopupManager, which shows and hides it by its id. Its
	/// texts are found by their game object's name (UpdateText); its validation and cancel buttons raise
	/// validateSignal and cancelSignal with its id; Hide raises hideSignal, then forgets the listeners of the
	/// three so that the next user of the popup binds its own.
	/// </summary>
	public abstract class AbstractPopupView : MonoBehaviour
	{
		/// <summary>What shows and hides: the popup is visible when root is active.</summary>
		public GameObject root;
		public Button validationButton;
		public Button cancelButton;

		private readonly Dictionary<string, Text> _texts = new Dictionary<string, Text>();

		#region Signals
		private readonly Signal<int> _validateSignal = new Signal<int>();
		private readonly Signal<int> _cancelSignal = new Signal<int>();
		private readonly Signal<int> _hideSignal = new Signal<int>();

		/// <summary>The validation button was clicked, with the popup's id.</summary>
		public Signal<int> validateSignal
		{
			get { return _validateSignal; }
		}

		/// <summary>The cancel button was clicked, with the popup's id.</summary>
		public Signal<int> cancelSignal
		{
			get { return _cancelSignal; }
		}

		/// <summary>The popup was hidden, with its id.</summary>
		public Signal<int> hideSignal
		{
			get { return _hideSignal; }
		}
		#endregion

		/// <summary>The popup's id, by which PopupManager shows it.</summary>
		public abstract int GetId();

		/// <summary>The id of the background that goes with the popup.</summary>
		public abstract int GetAssociateBackground();

		private void Awake()
		{
			PopupManager.instance.RegisterView(this);
		}

		public virtual void Start()
		{
			if (validationButton != null)
			{
				validationButton.onClick.AddListener(ValidationClickHandler);
			}
			if (cancelButton != null)
			{
				cancelButton.onClick.AddListener(CancelClickHandler);
			}
		}

		/// <summary>Finds the popup's texts, by their game object's name.</summary>
		public void RegisterContent()
		{
			_texts.Clear();
			foreach (Text text in GetComponentsInChildren<Text>(true))
			{
				_texts[text.gameObject.name] = text;
			}
		}

		/// <summary>Writes the text named key, when the popup has one.</summary>
		public void UpdateText(string key, string text)
		{
			Text found;
			if (_texts.TryGetValue(key, out found))
			{
				found.text = text;
			}
		}

		public virtual void Show()
		{
			root.SetActive(true);
		}

		public virtual void Hide()
		{
			root.SetActive(false);
			_hideSignal.Execute(GetId());
			_validateSignal.Dispose();
			_cancelSignal.Dispose();
			_hideSignal.Dispose();
		}

		private void ValidationClickHandler()
		{
			_validateSignal.Execute(GetId());
		}

		private void CancelClickHandler()
		{
			_cancelSignal.Execute(GetId());
		}
	}
}
