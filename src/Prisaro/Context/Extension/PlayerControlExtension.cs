using Ownion.Context;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// The player's control of the horse: the model of the player and of the horse ridden.
	/// </summary>
	public class PlayerControlExtension : AbstractContextExtension
	{
		public override void BindExtensionModels()
		{
			BindModel<PlayerModel>();
		}
	}
}
