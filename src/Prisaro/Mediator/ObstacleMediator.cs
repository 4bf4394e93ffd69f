using Avocadow.AI.Core;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Type;
using Ownion.Event;
using Ownion.Mediator;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Mediator
{
	public class ObstacleMediator : AbstractMediator
	{
		public static readonly string TEAM = "Obstacle";

		public int level;
		public ObstacleShape shape = ObstacleShape.LINE;
		public ObstacleHeight height = ObstacleHeight.SMALL;
		public ObstacleType type = ObstacleType.BREAKABLE;
		public float size = 4f;
		public float distanceMin = 2f;
		public float distanceMax = 10f;
		public bool isJumpable = true;

		private PlayerModel _playerModel;
		private ObstacleModel _obstacleModel;

		public bool isInRecover
		{
			get { return _obstacleModel.IsDisabled(this); }
		}

		public override void Initialize()
		{
			_playerModel = GetModel<PlayerModel>();
			_obstacleModel = GetModel<ObstacleModel>();
			if (_playerModel.environment != null)
			{
				AddAgent(null);
			}
			else
			{
				Dispatcher.BindCallback(PlayerEvent.SET_AGENT, AddAgent);
			}
		}

		private void AddAgent(IEvent evt)
		{
			Body body = new Body();
			body.boundingSphereRadius = size / 2f;
			Agent agent = new Agent();
			agent.actor = new Actor(gameObject, new Engine());
			agent.AddModule(new BodyModule(transform.position, transform.rotation, body));
			_playerModel.environment.GetTeamByName(TEAM).Add(agent);
			_playerModel.environment.AddAgent(agent);
		}
	}
}
