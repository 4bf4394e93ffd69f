using Ownion.Context;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	public class UIContextExtension : AbstractContextExtension
	{
		public override void BindExtensionModels()
		{
			BindModel<UIModel>();
		}

		public override void BindExtensionControllers()
		{
			BindController<PlayAnimatedUIController>(UIEvent.PLAY_ANIMATED_UI);
		}
	}
}
