using System.Collections.Generic;
using Assets.Source.Type.Enum;
using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// The maps and the one the player is on.
	/// </summary>
	public class MapModel : IModel
	{
		/// <summary>The scene of each map.</summary>
		public static readonly Dictionary<MapEnum, string> MAP_NAMES = new Dictionary<MapEnum, string>()
		{
			{ MapEnum.TUTORIAL, "Tutorial" },
			{ MapEnum.COAST, "Coast" }
		};

		private int _sceneId;

		/// <summary>The map of the running scene (a MapEnum value).</summary>
		public int sceneId
		{
			get { return _sceneId; }
			set { _sceneId = value; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
