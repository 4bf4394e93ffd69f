using Ownion.Context;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	public class PlayerControlExtension : AbstractContextExtension
	{
		public override void BindExtensionModels()
		{
			BindModel<PlayerModel>();
		}
	}
}
