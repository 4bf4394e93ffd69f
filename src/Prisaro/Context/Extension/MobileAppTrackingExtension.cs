#region "Imports"
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// The mobile app tracking SDK (MAT, Plugins/HyperSDK) of the opening screen. The first commit holds only two of
	/// the SDK's enums and no call to it, so the extension binds nothing.
	/// </summary>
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
