#region "Imports"
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	public class MobileAppTrackingExtension : AbstractContextExtension
	{
		#region "Public methods"
		public MobileAppTrackingExtension () : base()
		{
		}


		public override void BindExtensionModels ()
		{
		}

		public override void BindExtensionControllers ()
		{
		}

		public override void BindExtensionServices ()
		{
		}
		#endregion
	}
}
