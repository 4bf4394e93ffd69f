using System.Collections.Generic;
using DialogTool.Type;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using UnityEngine;

namespace Prisaro.Controller
{
	public class InitDialogController : AbstractController
	{
		public static readonly string ACTORS_ASSET_NAME = "JSON/Dialogs/Actors";
		private static readonly string ACTORS = "actors";

		private DialogModel _dialogModel;
		private LoadAssetService _loadAssetService;

		public override void CreationComplete()
		{
			_dialogModel = GetModel<DialogModel>();
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Execute()
		{
			TextAsset asset = _loadAssetService.LoadGameInfoTextAsset(ACTORS_ASSET_NAME);
			JSON json = new JSON() { serialized = asset.text };
			_loadAssetService.DoneWith(ACTORS_ASSET_NAME);
			JSON[] actorJsons = json.ToArray<JSON>(ACTORS);
			List<DialogActor> actors = new List<DialogActor>();
			for (int i = 0; i < actorJsons.Length; i++)
			{
				actors.Add(DialogParser.ParseActor(actorJsons[i]));
			}
			_dialogModel.SetActors(actors);
		}
	}
}
