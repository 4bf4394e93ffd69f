using System.Collections.Generic;
using Avocadow.Type;
using DialogTool.Type;
using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	public class DialogModel : IModel
	{
		public static readonly string TRANSLATE_KEY_DELIMITER = "{:%}";
		public static readonly string TRANSLATE_KEY_PLAYER_NAME = "playerName";
		public static readonly string TRANSLATE_KEY_CURRENT_HORSE_NAME = "currentHorseName";

		private Dictionary<int, DialogActor> _actors = new Dictionary<int, DialogActor>();
		private Dictionary<string, Dictionary<uint, Dialog>> _dialogFiles = new Dictionary<string, Dictionary<uint, Dialog>>();
		private List<Tuple<Dialog, bool>> _playingDialogs = new List<Tuple<Dialog, bool>>();

		private Signal<Dialog> _dialogPlayed = new Signal<Dialog>();
		private Signal<DialogLine> _lineChanged = new Signal<DialogLine>();
		private Signal<uint> _lastLineReached = new Signal<uint>();
		private Signal<uint> _dialogEnded = new Signal<uint>();

		#region Properties
		public Tuple<Dialog, bool> playingDialogTuple
		{
			get { return _playingDialogs.Count > 0 ? _playingDialogs[_playingDialogs.Count - 1] : null; }
		}

		public Dialog currentDialog
		{
			get { return _playingDialogs.Count > 0 ? _playingDialogs[_playingDialogs.Count - 1].v0 : null; }
		}

		public Signal<Dialog> dialogPlayed
		{
			get { return _dialogPlayed; }
		}

		public Signal<DialogLine> lineChanged
		{
			get { return _lineChanged; }
		}

		public Signal<uint> lastLineReached
		{
			get { return _lastLineReached; }
		}

		public Signal<uint> dialogEnded
		{
			get { return _dialogEnded; }
		}
		#endregion

		public void SetActors(List<DialogActor> actors)
		{
			_actors.Clear();
			for (int i = 0; i < actors.Count; i++)
			{
				_actors[actors[i].id] = actors[i];
			}
		}

		public DialogActor GetActorById(int actorId)
		{
			DialogActor actor;
			return _actors.TryGetValue(actorId, out actor) ? actor : null;
		}

		public bool HasDialogFile(string file)
		{
			return _dialogFiles.ContainsKey(file);
		}

		public void AddDialogFile(string file, Dictionary<uint, Dialog> dialogs)
		{
			_dialogFiles[file] = dialogs;
		}

		public Dialog GetDialog(string file, uint dialogId)
		{
			Dictionary<uint, Dialog> dialogs;
			Dialog dialog;
			if (_dialogFiles.TryGetValue(file, out dialogs) && dialogs.TryGetValue(dialogId, out dialog))
			{
				return dialog;
			}
			return null;
		}

		public Dialog GetDialog(uint dialogId)
		{
			foreach (Dictionary<uint, Dialog> dialogs in _dialogFiles.Values)
			{
				Dialog dialog;
				if (dialogs.TryGetValue(dialogId, out dialog))
				{
					return dialog;
				}
			}
			return null;
		}

		public void PlayDialog(Dialog dialog, bool closable)
		{
			dialog.Rewind();
			_playingDialogs.Add(new Tuple<Dialog, bool>(dialog, closable));
			_dialogPlayed.Execute(dialog);
			_lineChanged.Execute(dialog.currentLine);
		}

		public void NextLine()
		{
			Dialog dialog = currentDialog;
			if (dialog != null)
			{
				_lineChanged.Execute(dialog.NextLine());
			}
		}

		public void LastLineReached(uint dialogId)
		{
			_lastLineReached.Execute(dialogId);
		}

		public void StopDialog(uint dialogId, bool notify = true)
		{
			for (int i = _playingDialogs.Count - 1; i >= 0; i--)
			{
				if (_playingDialogs[i].v0.uid == dialogId)
				{
					_playingDialogs.RemoveAt(i);
					if (notify)
					{
						_dialogEnded.Execute(dialogId);
					}
					return;
				}
			}
		}

		public void Reset()
		{
			_playingDialogs.Clear();
		}

		public void Destroy()
		{
			_dialogPlayed.Dispose();
			_lineChanged.Dispose();
			_lastLineReached.Dispose();
			_dialogEnded.Dispose();
		}
	}
}
