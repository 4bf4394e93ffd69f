/*
 * Holds static event ids for initialization steps: asset bundles, customization sets, daily
 * rewards, horses, material, mesh and texture infos, the player inventory and scene rendering. It
 * is not an MVCEvent itself. GetNextId is called for each field in the order the fields are
 * declared when the class's static fields are initialized.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class InitializationEvent
	{
		public static readonly int INIT_ASSET_BUNDLES = EventIdProvider.GetNextId("InitializationEvent.INIT_ASSET_BUNDLES");
		public static readonly int INIT_CUSTOMIZATION_SETS = EventIdProvider.GetNextId("InitializationEvent.INIT_CUSTOMIZATION_SETS");
		public static readonly int INIT_DAILY_REWARDS = EventIdProvider.GetNextId("InitializationEvent.INIT_DAILY_REWARDS");
		public static readonly int INIT_HORSES = EventIdProvider.GetNextId("InitializationEvent.INIT_HORSES");
		public static readonly int INIT_MATERIALINFOS = EventIdProvider.GetNextId("InitializationEvent.INIT_MATERIALINFOS");
		public static readonly int INIT_MESHINFOS = EventIdProvider.GetNextId("InitializationEvent.INIT_MESHINFOS");
		public static readonly int INIT_PLAYER_INVENTORY = EventIdProvider.GetNextId("InitializationEvent.INIT_PLAYER_INVENTORY");
		public static readonly int INIT_SCENE_RENDERING = EventIdProvider.GetNextId("InitializationEvent.INIT_SCENE_RENDERING");
		public static readonly int INIT_TEXTUREINFOS = EventIdProvider.GetNextId("InitializationEvent.INIT_TEXTUREINFOS");
	}
}
