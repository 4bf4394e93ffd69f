#region "Imports"
using Prisaro.Service;
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	public class TrackingExtension : AbstractContextExtension
	{
		#region "Public methods"
		public TrackingExtension () : base()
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
			this.RegisterService( new TrackingService() );
		}
		#endregion
	}
}
