using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Type;
using UnityEngine;

namespace Prisaro.Controller
{
	public class HorsesInitializationController : AbstractController
	{
		public static readonly string SKILLPOINT_TABLE = "JSON/Horse/SkillpointTable";
		private static readonly string HORSES = "horses";
		private static readonly string TRAININGS = "trainings";
		private static readonly string ID = "id";
		private static readonly string HORSE_ID = "horse_id";

		private HorsesModel _horsesModel;
		private UserModel _userModel;

		public override void CreationComplete()
		{
			_horsesModel = GetModel<HorsesModel>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			Horse.skillPointLevels = SkillPointThresholdParser.Parse(Resources.Load<TextAsset>(SKILLPOINT_TABLE).text);

			JSON json = GetEvent<MVCEvent<JSON>>().content;
			List<Horse> horses = HorseParser.Parse(json.ToArray<JSON>(HORSES));
			JSON[] trainings = json.ToArray<JSON>(TRAININGS);
			for (int i = 0; i < trainings.Length; i++)
			{
				uint horseId = trainings[i].ToUInt32(HORSE_ID);
				for (int j = 0; j < horses.Count; j++)
				{
					if (horses[j].id == horseId)
					{
						horses[j].trainingId = trainings[i].ToUInt32(ID);
					}
				}
			}
			_horsesModel.Initialize(horses, (uint)_userModel.activeHorseId);
			if (ModelExists<PlayerModel>())
			{
				GetModel<PlayerModel>().currentHorse = _horsesModel.GetCurrentHorse();
				Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.UPDATE_STATS, true));
			}
		}
	}
}
