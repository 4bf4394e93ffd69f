#region "Imports"
using Prisaro.Service;
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// The tracking of the gameplay: TrackingPlayerService, which counts what the player does in the game (quests,
	/// gifts, grooming, competitions ...) into the player's metrics and syncs them. The horses' tracking
	/// (TrackingHorseService) is not bound: it needs the player's locomotion, which is not written yet.
	/// </summary>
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
		}
		#endregion
	}
}
