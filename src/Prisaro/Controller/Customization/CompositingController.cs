using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using UnityEngine;

namespace Prisaro.Controller.Customization
{
	public class CompositingController : AbstractController
	{
		private CompositingModel _compositingModel;
		private CompositingService _compositingService;
		private UserModel _userModel;

		public override void CreationComplete()
		{
			_compositingModel = GetModel<CompositingModel>();
			_compositingService = GetService<CompositingService>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			CompositingEvent compositingEvent = GetEvent<CompositingEvent>();
			if (evt.id == CompositingEvent.COMPOSITE_HORSE)
			{
				CompositingEvent.CompositeHorseTextureEventParams parameters = compositingEvent.compositeHorseTextureEventParams;
				Texture2D texture = _compositingService.CompositeHorseTexture(_compositingModel.compositingCamera, _compositingModel.compositingQuadRenderer, parameters.renderer, ShaderModel.HORSE_COMPOSITING_SHADER_PARAMS);
				_compositingModel.SetCompositedTextures(_userModel.playerId, parameters.ownerId, new List<Texture2D> { texture });
			}
			else
			{
				Texture2D texture = _compositingService.CompositeRiderTexture(compositingEvent.compositeRiderTextureEventParams.renderers);
				_compositingModel.SetCompositedTextures(_userModel.playerId, InventoryModel.RIDER_OWNER_ID, new List<Texture2D> { texture });
			}
		}
	}
}
