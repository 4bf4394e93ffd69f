using Ownion.Context;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	public class MapExtension : AbstractContextExtension
	{
		public override void BindExtensionModels()
		{
			BindModel<MapModel>();
		}
	}
}
