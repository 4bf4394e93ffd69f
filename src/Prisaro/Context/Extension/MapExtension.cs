using Ownion.Context;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// The map side of a scene: the model of the maps and of the map the scene shows.
	/// </summary>
	public class MapExtension : AbstractContextExtension
	{
		public override void BindExtensionModels()
		{
			BindModel<MapModel>();
		}
	}
}
