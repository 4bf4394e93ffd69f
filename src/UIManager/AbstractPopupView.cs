using System.Collections.Generic;
using Prisaro.Model;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
	public abstract class AbstractPopupView : MonoBehaviour
	{
		public GameObject root;
		public Button validationButton;
		public Button cancelButton;
		public Button shareButton;

		private readonly Dictionary<string, Text> _texts = new Dictionary<string, Text>();
		private CloseSourceEnum _lastCloseSource;

		#region Signals
		private readonly Signal<int> _validateSignal = new Signal<int>();
		private readonly Signal<int> _cancelSignal = new Signal<int>();
		private readonly Signal<int> _hideSignal = new Signal<int>();
		private readonly Signal<int> _shareSignal = new Signal<int>();

		public Signal<int> validateSignal
		{
			get { return _validateSignal; }
		}

		public Signal<int> cancelSignal
		{
			get { return _cancelSignal; }
		}

		public Signal<int> hideSignal
		{
			get { return _hideSignal; }
		}

		public Signal<int> shareSignal
		{
			get { return _shareSignal; }
		}
		#endregion

		public CloseSourceEnum lastCloseSource
		{
			get { return _lastCloseSource; }
		}

		public abstract int GetId();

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
			if (shareButton != null)
			{
				shareButton.onClick.AddListener(ShareClickHandler);
			}
		}

		public void RegisterContent()
		{
			_texts.Clear();
			foreach (Text text in GetComponentsInChildren<Text>(true))
			{
				_texts[text.gameObject.name] = text;
			}
		}

		public void UpdateText(string key, string text)
		{
			Text found;
			if (_texts.TryGetValue(key, out found))
			{
				found.text = text;
			}
		}

		public void UpdateText(string key, string text, Dictionary<string, string> parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				text = text.Replace(DialogModel.TRANSLATE_KEY_DELIMITER.Replace("%", parameter.Key), parameter.Value);
			}
			UpdateText(key, text);
		}

		public virtual void Show()
		{
			_lastCloseSource = CloseSourceEnum.None;
			root.SetActive(true);
		}

		public virtual void Hide()
		{
			root.SetActive(false);
			_hideSignal.Execute(GetId());
			_validateSignal.Dispose();
			_cancelSignal.Dispose();
			_hideSignal.Dispose();
			_shareSignal.Dispose();
		}

		private void ValidationClickHandler()
		{
			_lastCloseSource = CloseSourceEnum.Button;
			_validateSignal.Execute(GetId());
		}

		private void CancelClickHandler()
		{
			_cancelSignal.Execute(GetId());
		}

		private void ShareClickHandler()
		{
			_shareSignal.Execute(GetId());
		}
	}
}
