#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	public class PaddockExtension : AbstractContextExtension
	{
		#region "Public methods"
		public PaddockExtension (int sceneId) : base()
		{
		}

		public override void BindExtensionControllers ()
		{
			this.BindController<SwitchPaddockHorseController>( PlayerEvent.SWITCH_PADDOCK_HORSE );
			this.BindController<SwitchCurrentHorseController>( PlayerEvent.SWITCH_CURRENT_HORSE );
		}
		#endregion
	}
}
