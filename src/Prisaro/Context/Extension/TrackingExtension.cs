#region "Imports"
using Prisaro.Service;
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// The analytics of the application: TrackingService, which sends the sessions and what the player does to
	/// the maker's SDK analytics.
	/// </summary>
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
