#region "Imports"
using Prisaro.Service;
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	public class TrackingGameplayExtension : AbstractContextExtension
	{
		#region "Public methods"
		public TrackingGameplayExtension () : base()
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
			this.RegisterService( new TrackingPlayerService() );
			this.RegisterService( new TrackingHorseService() );
		}
		#endregion
	}
}
