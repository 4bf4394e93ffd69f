using System.Collections.Generic;
using Assets.Source.Service;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;
using QuestTool.Scenaries;
using UnityEngine;

namespace Prisaro.Controller
{
	public class InitializeObstaclesController : AbstractController
	{
		public override void Execute()
		{
			CompetitionModel competitionModel = GetModel<CompetitionModel>();
			AssetPoolService assetPoolService = GetService<AssetPoolService>();
			List<ObstacleMediator> obstacles = new List<ObstacleMediator>();
			foreach (Obstacle obstacle in competitionModel.competitions[competitionModel.currentCompetitionId].obstacles)
			{
				GameObject instance = assetPoolService.LoadGameObject(obstacle.prefab);
				instance.transform.position = obstacle.position + Vector3.up * obstacle.yOffset;
				instance.transform.rotation = obstacle.rotation;
				ObstacleMediator mediator = instance.GetComponent<ObstacleMediator>();
				mediator.level = obstacle.level;
				obstacles.Add(mediator);
			}
			Dispatcher.Dispatch(new ObstacleEvent(ObstacleEvent.ADD, obstacles));
		}
	}
}
