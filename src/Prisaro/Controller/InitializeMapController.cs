using Avocadow.Collections;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Collection.Graph;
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
			Graph<WorldMap> mapGraph = new Graph<WorldMap>(true);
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
				foreach (JSON place in serialized.ToArray<JSON>("access"))
				{
					Access access = new Access();
					access.type = (AccessType)place.ToInt("type");
					access.map = place.ToInt("map");
					access.marker = place.ToString("marker");
					access.position = ToVector(place.ToArray<float>("position"));
					map.access.Add(access);
				}
				mapGraph.AddNode(new GraphNode<WorldMap>(map));
			}
			MapModel mapModel = GetModel<MapModel>();
			mapModel.mapGraph = mapGraph;
			mapModel.terrain = Terrain.activeTerrain;
			foreach (GraphNode<WorldMap> node in mapGraph.Nodes)
			{
				foreach (Access exit in node.Content.access)
				{
					if (exit.type == AccessType.EXIT)
					{
						GraphNode<WorldMap> next = mapModel.GetMapGraphNodeFromSceneId(exit.map);
						Access entry = next.Content.access.Find(access => access.type == AccessType.ENTER && access.map == node.Content.id);
						mapGraph.BindNodes(node, next, 1f, new MapEdgeConnection(exit, entry));
					}
				}
			}
		}

		private static Vector3 ToVector(float[] values)
		{
			return new Vector3(values[0], values[1], values[2]);
		}
	}
}
