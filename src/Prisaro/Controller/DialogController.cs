using DialogTool.Type;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using UnityEngine;

namespace Prisaro.Controller
{
	public class DialogController : AbstractController
	{
		public static readonly string DIALOGS_PATH = "JSON/Dialogs/";

		private DialogModel _dialogModel;
		private LoadAssetService _loadAssetService;

		public override void CreationComplete()
		{
			_dialogModel = GetModel<DialogModel>();
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Execute()
		{
			DialogEvent dialogEvent = GetEvent<DialogEvent>();
			int eventId = dialogEvent.id;
			if (eventId == DialogEvent.START_DIALOG)
			{
				Dialog dialog = FindDialog(dialogEvent.dialogFile, dialogEvent.dialogId);
				if (dialog == null)
				{
					Debug.LogWarning("DialogController: no dialog " + dialogEvent.dialogId + " in '" + dialogEvent.dialogFile + "'");
					return;
				}
				_dialogModel.PlayDialog(dialog, dialogEvent.closable);
			}
			else if (eventId == DialogEvent.NEXT_LINE)
			{
				_dialogModel.NextLine();
			}
			else if (eventId == DialogEvent.LAST_LINE_REACHED)
			{
				_dialogModel.LastLineReached(dialogEvent.dialogId);
			}
			else if (eventId == DialogEvent.END_DIALOG)
			{
				_dialogModel.StopDialog(dialogEvent.dialogId);
			}
		}

		private Dialog FindDialog(string file, uint dialogId)
		{
			if (string.IsNullOrEmpty(file))
			{
				return _dialogModel.GetDialog(dialogId);
			}
			if (!_dialogModel.HasDialogFile(file))
			{
				string assetName = DIALOGS_PATH + file;
				TextAsset asset = _loadAssetService.LoadGameInfoTextAsset(assetName);
				if (asset == null)
				{
					return null;
				}
				JSON json = new JSON() { serialized = asset.text };
				_loadAssetService.DoneWith(assetName);
				_dialogModel.AddDialogFile(file, DialogParser.ParseDialogFile(json));
			}
			return _dialogModel.GetDialog(file, dialogId);
		}
	}
}
