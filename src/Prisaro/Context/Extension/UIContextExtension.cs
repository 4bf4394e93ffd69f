using Ownion.Context;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// The UI: its parts and their animations.
	/// </summary>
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
