using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using UnityEngine;

namespace Prisaro.AiScript
{
	public class SmartFollowBehaviour : BehaviourNode
	{
		public static readonly string NAME = "smartFollowBehaviour";

		public override void Run(Agent agent, Environment environment, float deltaTime)
		{
			Agent followed = GetData<Agent>("A1", agent);
			LocomotionModule locomotion = agent.GetModule<LocomotionModule>();
			if (followed == null || locomotion == null)
			{
				return;
			}
			Vector3 target = followed.position + GetData<Vector3>("FOLLOW_OFFSET", agent);
			Vector3 toTarget = target - agent.position;
			float sqrDistance = toTarget.x * toTarget.x + toTarget.y * toTarget.y + toTarget.z * toTarget.z;
			if (sqrDistance <= GetData<float>("SQR_INNER_DISTANCE", agent))
			{
				locomotion.Stop();
				return;
			}
			LocomotionModule followedLocomotion = followed.GetModule<LocomotionModule>();
			if (sqrDistance > GetData<float>("SQR_MAX_DISTANCE", agent) || followedLocomotion == null)
			{
				locomotion.engine.targetSpeed = locomotion.engine.maxSpeed;
			}
			else if (sqrDistance > GetData<float>("SQR_OUTTER_DISTANCE", agent))
			{
				locomotion.engine.targetSpeed = followedLocomotion.engine.speed;
			}
			locomotion.MoveTo(target);
		}
	}
}
