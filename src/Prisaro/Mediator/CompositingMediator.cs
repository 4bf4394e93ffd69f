using Ownion.Mediator;
using Prisaro.Event;
using Prisaro.Mediator.Customization;
using Prisaro.Model.Customization;
using Prisaro.Type.Customization;
using UnityEngine;

namespace Prisaro.Mediator
{
	public class CompositingMediator : AbstractMediator
	{
		private CustomizationModel _customizationModel;
		private CustomizationMediator _customizationMediator;

		public override void Initialize()
		{
			_customizationModel = WaitModel<CustomizationModel>();
			_customizationMediator = GetComponent<CustomizationMediator>();
		}

		public override void ModelsReady()
		{
			_customizationModel.horseCustomized.Bind(OnHorseCustomized);
			CustomizationOwner owner = new CustomizationOwner(_customizationMediator, _customizationMediator.ownerId);
			if (_customizationModel.IsCustomized(owner))
			{
				OnHorseCustomized(owner);
			}
		}

		public override void Destroy()
		{
			if (_customizationModel != null)
			{
				_customizationModel.horseCustomized.Unbind(OnHorseCustomized);
			}
		}

		private void OnHorseCustomized(CustomizationOwner owner)
		{
			if (owner.source == _customizationMediator && _customizationMediator.enableCompositing)
			{
				CompositingEvent.CompositeHorseTextureEventParams parameters = new CompositingEvent.CompositeHorseTextureEventParams();
				parameters.ownerId = owner.uniqueId;
				parameters.renderer = GetComponentInChildren<Renderer>();
				Dispatcher.Dispatch(new CompositingEvent(CompositingEvent.COMPOSITE_HORSE, parameters));
			}
		}
	}
}
