using Ownion.Mediator;
using Prisaro.Model;
using Prisaro.Type.Enum;
using UnityEngine;

namespace UIManager
{
	[AddComponentMenu("Scripts/UIManager/AnimatedUIElement")]
	public class AnimatedUIElement : AbstractMediator
	{
		[SerializeField]
		private AnimatedUIEnum _id;

		public override void ModelsReady()
		{
			GetModel<UIModel>().animatedUICollection[_id] = GetComponent<Animator>();
		}
	}
}
