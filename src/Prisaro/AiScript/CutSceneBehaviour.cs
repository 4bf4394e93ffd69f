using System.Collections.Generic;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Core.Msa.Module.Reactive;
using Fentanor.Type;
using UnityEngine;

namespace Prisaro.AiScript
{
	public class CutSceneBehaviour : AbstractReactiveBehaviour
	{
		private bool _interpolatePosition;

		public CutSceneBehaviour(bool interpolatePosition)
		{
			_interpolatePosition = interpolatePosition;
		}

		public override void Update(Agent owner, Environment environment, float deltaTime)
		{
			CutSceneModule cutSceneModule = owner.GetModule<CutSceneModule>();
			if (cutSceneModule == null || !cutSceneModule.playing || owner.actor == null)
			{
				return;
			}
			cutSceneModule.Advance(deltaTime);
			List<CutSceneKey> keys = cutSceneModule.cutScene.cutSceneKeys;
			if (keys.Count < 2)
			{
				return;
			}
			int next = 1;
			while (next < keys.Count - 1 && keys[next].time < cutSceneModule.time)
			{
				next++;
			}
			CutSceneKey from = keys[next - 1];
			CutSceneKey to = keys[next];
			Transform transform = owner.actor.gameObject.transform;
			if (_interpolatePosition)
			{
				float length = to.time - from.time;
				float ratio = length > 0f ? Mathf.Clamp((cutSceneModule.time - from.time) / length, 0f, 1f) : 1f;
				transform.position = from.position + (to.position - from.position) * ratio;
				transform.rotation = Quaternion.Lerp(from.rotation, to.rotation, ratio);
			}
			else
			{
				CutSceneKey key = cutSceneModule.time >= to.time ? to : from;
				transform.position = key.position;
				transform.rotation = key.rotation;
			}
		}
	}
}
