using Avocadow.Collections;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Model;
using QuestTool.Map;
using UnityEngine;

namespace Prisaro.Controller
{
	public class InitializeMapController : AbstractController
	{
		private static readonly string WORLD_MAPS_JSON = "JSON/Map/WorldMaps";

		public override void Execute()
		{
			Graph<WorldMap> mapGraph = new Graph<WorldMap>(false);
			JSON json = new JSON() { serialized = Resources.Load<TextAsset>(WORLD_MAPS_JSON).text };
			foreach (JSON serialized in json.ToArray<JSON>("maps"))
			{
				WorldMap map = new WorldMap();
				map.id = serialized.ToInt("id");
				map.sceneName = serialized.ToString("scene");
				map.mapPrefab = serialized.ToString("map");
				map.size = ToVector(serialized.ToArray<float>("size"));
				map.enableSpawn = serialized.ToBoolean("spawn");
				map.spawnMarker = serialized.ToString("spawnMarker");
				map.spawnPosition = ToVector(serialized.ToArray<float>("spawnPosition"));
				foreach (JSON place in serialized.ToArray<JSON>("customPlaces"))
				{
					CustomPlace customPlace = new CustomPlace();
					customPlace.placeId = place.ToInt("id");
					customPlace.marker = place.ToString("marker");
					customPlace.position = ToVector(place.ToArray<float>("position"));
					map.customPlaces.Add(customPlace);
				}
				mapGraph.AddNode(new GraphNode<WorldMap>(map));
			}
			GetModel<MapModel>().mapGraph = mapGraph;
			GetModel<MapModel>().terrain = Terrain.activeTerrain;
		}

		private static Vector3 ToVector(float[] values)
		{
			return new Vector3(values[0], values[1], values[2]);
		}
	}
}
