using Ownion.Service;
using UnityEngine;

namespace Prisaro.Service
{
	/// <summary>
	/// Loads the game's data assets by name (the game's data files, from Resources).
	/// </summary>
	public class LoadAssetService : AbstractService
	{
		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		/// <summary>The text asset of the game's data at that name.</summary>
		public TextAsset LoadGameInfoTextAsset(string assetName)
		{
			return Resources.Load<TextAsset>(assetName);
		}
	}
}
