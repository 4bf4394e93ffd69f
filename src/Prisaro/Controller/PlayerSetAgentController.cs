using Avocadow.AI.Controller;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Collections;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.AiScript;
using Prisaro.Model;
using Prisaro.Service;

namespace Prisaro.Controller
{
	public class PlayerSetAgentController : AbstractController
	{
		public override void Execute()
		{
			Agent agent = GetEvent<MVCEvent<Agent>>().content;
			GetModel<PlayerModel>().agent = agent;

			Environment environment = agent.environment;
			environment.GetTeamByName(TouchModule.TOUCHER_TEAM).Add(agent);
			ActivationModule activation = agent.GetModule<ActivationModule>();
			GetService<UpdateService>().updated.Bind(deltaTime => activation.Update(environment));
			if (AgentController.environment != environment)
			{
				AgentController.environment = environment;
				GetService<UpdateService>().updated.Bind(environment.Update);
				Provider<BehaviourTree>.instance.Register(SmartFollowBehaviour.NAME, new BehaviourTree(new SmartFollowBehaviour()));
			}
			Dispatcher.BroadcastDown(evt);
		}
	}
}
