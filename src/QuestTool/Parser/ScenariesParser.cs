/*
 * Turns parsed JSON into scenario data: hidden collectibles, puzzle pieces and treasure,
 * obstacles, stamp gates, panorama points, cut scenes and quest dependencies. Each list method
 * walks the array under a fixed key and builds one object per element. Vector3 and Quaternion
 * values are rebuilt from flat float arrays. Optional keys are checked with fields.ContainsKey
 * before reading, so missing ones keep the object's defaults. The class holds no state, so its
 * methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using Json.Parser;
using QuestTool.CutScenes;
using QuestTool.Scenaries;
using UnityEngine;
using QuestTool.Enum;
using Fentanor.Parser;

namespace QuestTool.Parser{
	
	public class ScenariesParser{
		/// <summary>
		/// The class has no fields, and every parsing method is static, so nothing is needed from
		/// an instance.
		/// </summary>
		public ScenariesParser(){}

		/// <summary>
		/// Reads the "collectibles" array into one HiddenCollectible per element, each holding
		/// several spawn points.
		/// </summary>
		public static List<HiddenCollectible> ParseHiddenCollectibles(JSON json){
			List<HiddenCollectible> collectibles = new List<HiddenCollectible>();
			foreach(JSON scene in json.ToArray<JSON>("collectibles")){
				float[] positions = scene.ToArray<float>("position");
				int[] uid = scene.ToArray<int>("uid");
				HiddenCollectible collectible = new HiddenCollectible();
				collectible.groupId = scene.ToInt("groupId");
				collectible.marker = scene.ToString("marker");
				collectible.prefab = scene.ToString("prefab");
				collectible.respawnTime = scene.ToInt("respawnTime");
				collectible.lootTableId = scene.ToInt("lootTableId");
				// The positions, uid and lastCollect lists stay aligned by index: point k takes
				// positions[3k..3k+2] and uid[k], and starts with lastCollect 0. For example,
				// position [1,2,3,4,5,6] runs i=0 and i=3, giving (1,2,3) with uid[0] and (4,5,6)
				// with uid[1].
				for(int i = 0; i < positions.Length; i += 3){
					collectible.positions.Add(new Vector3(positions[i], positions[i+1], positions[i+2]));
					collectible.uid.Add(uid[i / 3]);
					collectible.lastCollect.Add(0);
				}
				collectibles.Add(collectible);
			}
			return collectibles;
		}

		/// <summary>
		/// Reads a single loot table id from the top level of the given object, not from each
		/// collectible.
		/// </summary>
		public static int ParseHiddenCollectibleCollectAllLootTableId(JSON json){
			return json.ToInt("collectAllLootTableId");
		}

		public static List<PuzzlePiece> ParsePuzzlePiece(JSON json){
			List<PuzzlePiece> puzzles = new List<PuzzlePiece>();
			foreach(JSON scene in json.ToArray<JSON>("puzzles")){
				// Only the first three floats of "position" are used, as x, y, z.
				float[] position = scene.ToArray<float>("position");
				PuzzlePiece puzzle = new PuzzlePiece();
				puzzle.position = new Vector3(position[0],position[1],position[2]);
				puzzle.prefab = scene.ToString("prefab");
				puzzle.uid = (uint)scene.ToInt("uid");
				puzzle.name = scene.ToString("name");
				puzzle.mapId = scene.ToInt("mapId");
				puzzles.Add(puzzle);
			}
			return puzzles;
		}

		/// <summary>
		/// If there is no "treasure" key, a default PuzzleTreasure is returned rather than null.
		/// The lootTableId is set only when the treasure object has one.
		/// </summary>
		public static PuzzleTreasure ParsePuzzleTreasure(JSON json){
			PuzzleTreasure puzzle = new PuzzleTreasure();
			if(json.fields.ContainsKey("treasure")){
				JSON treasure = json.ToJSON("treasure");
				float[] position = treasure.ToArray<float>("position");
				puzzle.position = new Vector3(position[0],position[1],position[2]);
				puzzle.prefab = treasure.ToString("prefab");
				puzzle.uid = (uint)treasure.ToInt("uid");
				puzzle.name = treasure.ToString("name");
				if(treasure.fields.ContainsKey("lootTableId")){
					puzzle.lootTableId = treasure.ToInt("lootTableId");
				}
			}
			return puzzle;
		}

		public static List<Obstacle> ParseObstacle(JSON json){
			List<Obstacle> obstacles = new List<Obstacle>();
			foreach(JSON scene in json.ToArray<JSON>("obstacles")){
				float[] position = scene.ToArray<float>("position");
				float[] rotation = scene.ToArray<float>("rotation");
				Obstacle obstacle = new Obstacle();
				obstacle.position = new Vector3(position[0],position[1],position[2]);
				// The four rotation floats are taken in x, y, z, w order, the order the Quaternion
				// constructor expects.
				obstacle.rotation = new Quaternion(rotation[0],rotation[1],rotation[2],rotation[3]);
				obstacle.prefab = scene.ToString("prefab");
				obstacle.yOffset = scene.ToFloat("yOffset");
				obstacle.level = scene.ToInt("level");
				obstacle.psMask = scene.ToInt("psMask");
				obstacles.Add(obstacle);
			}
			return obstacles;
		}

		public static List<StampGate> ParseStampGates(JSON json){
			List<StampGate> stampGates = new List<StampGate>();
			foreach(JSON scene in json.ToArray<JSON>("stampGates")){
				StampGate stampGate = new StampGate();
				// When "box" is absent it counts as true. A box gate reads position, orientation
				// and size. Otherwise, "points" is read as flat x,y,z triples into a point list,
				// as the collectibles are.
				if(scene.fields.ContainsKey("box")){
					stampGate.box = scene.ToBoolean("box");
				}else{
					stampGate.box = true;
				}
				if(stampGate.box){
					float[] position = scene.ToArray<float>("position");
					float[] orientation = scene.ToArray<float>("orientation");
					float[] size = scene.ToArray<float>("size");
					stampGate.position = new Vector3(position[0],position[1],position[2]);
					stampGate.orientation = new Quaternion(orientation[0],orientation[1],orientation[2],orientation[3]);
					stampGate.size = new Vector3(size[0],size[1],size[2]);
				}else{
					float[] points = scene.ToArray<float>("points");
					for(int i = 0; i < points.Length; i += 3){
						stampGate.points.Add(new Vector3(points[i],points[i+1],points[i+2]));
					}
				}
				// The stored int is cast straight to the enum, so it acts as a bit mask of
				// PersonalityStampEnum values.
				stampGate.stampMask = (PersonalityStampEnum)scene.ToInt("stampMask");
				stampGates.Add(stampGate);
			}
			return stampGates;
		}

		public static List<PanoramaPoint> ParsePanoramaPoints(JSON json){
			List<PanoramaPoint> panoramaPoints = new List<PanoramaPoint>();
			foreach(JSON scene in json.ToArray<JSON>("panoramas")){
				float[] position = scene.ToArray<float>("position"); 
				PanoramaPoint panoramaPoint = new PanoramaPoint();
				panoramaPoint.position = new Vector3(position[0],position[1],position[2]);
				panoramaPoint.name = scene.ToString("name");
				panoramaPoint.uid = scene.ToUInt32("uid");
				panoramaPoint.questDependencyId = scene.ToInt("quest");
				panoramaPoint.marker = scene.ToString("marker");
				// The enabled, cutscene and rotation keys are optional. When they are missing,
				// those fields keep their defaults.
				if(scene.fields.ContainsKey("enabled")){
					panoramaPoint.enabled = scene.ToBoolean("enabled");
				}
				if(scene.fields.ContainsKey("cutscene")){
					panoramaPoint.cutSceneId = scene.ToInt("cutscene");
				}
				if(scene.fields.ContainsKey("rotation")){
					panoramaPoint.rotation = TypeDeserializer.DeserializeQuaternion(scene,"rotation");
				}
				panoramaPoints.Add(panoramaPoint);
			}
			return panoramaPoints;
		}

		/// <summary>
		/// The cut-scene format is chosen by which key appears first in this order: "positions",
		/// "rawMetaData", "metaData". If none is present, the nested "cutscene" object is parsed
		/// instead. Name and uid are read in every case.
		/// </summary>
		public static List<CutSceneData> ParseCutScenes(JSON json){
			List<CutSceneData> cutScenes = new List<CutSceneData>();
			foreach(JSON scene in json.ToArray<JSON>("cutScenes")){
				CutSceneData cutSceneData = new CutSceneData();
				if(scene.fields.ContainsKey("positions")){
					float[] positions = scene.ToArray<float>("positions");
					float[] rotations = scene.ToArray<float>("rotations");
					float[] times = scene.ToArray<float>("times");
					float[] tangents = scene.ToArray<float>("tangents");
					// The count of times sets the number of keys. Key i takes positions[3i..3i+2],
					// rotations[4i..4i+3], times[i] and tangents[i]. For example, at i=2 it reads
					// positions 6-8 and rotations 8-11.
					for(int i = 0; i < times.Length; i++){
						Fentanor.Type.CutSceneKey keyframe = new Fentanor.Type.CutSceneKey();
						keyframe.position = new Vector3(positions[i*3],positions[i*3+1],positions[i*3+2]);
						keyframe.rotation = new Quaternion(rotations[i*4],rotations[i*4+1],rotations[i*4+2],rotations[i*4+3]);
						keyframe.time = times[i];
						keyframe.tangent = tangents[i];
						cutSceneData.cutScene.cutSceneKeys.Add(keyframe);
					}
				}else if(scene.fields.ContainsKey("rawMetaData")){
					float[] rawData = scene.ToArray<float>("rawData");
					int[] metaData = scene.ToArray<int>("rawMetaData");
					int metaIndex = 0;
					int rawIndex = 0;
					// Each record in rawData holds 3 position floats, 4 rotation floats, 7 skipped
					// floats, the tangent, the time and 1 skipped float. Then come animLength
					// groups of four floats, each used as a Keyframe's time, value, inTangent and
					// outTangent. Each record uses two ints of metaData: one skipped, then
					// animLength. With animLength 2, one record takes 3+4+7+2+1+8 = 25 floats. The
					// loop stops as soon as either array is used up.
					while(rawIndex < rawData.Length && metaIndex < metaData.Length){
						Fentanor.Type.CutSceneKey key = new Fentanor.Type.CutSceneKey();
						key.position = new Vector3(rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++]);
						key.rotation = new Quaternion(rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++]);
						// Seven floats between the rotation and the tangent are stepped over and
						// not stored on the key.
						rawIndex+=3;
						rawIndex+=4;
						key.tangent = rawData[rawIndex++];
						key.time = rawData[rawIndex++];
						rawIndex++;
						metaIndex++;
						int animLength = metaData[metaIndex++];
						List<Keyframe> animCurve = new List<Keyframe>();
						while(animLength-->0)
							animCurve.Add(new Keyframe(rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++]));
						cutSceneData.cutScene.cutSceneKeys.Add(key);
					}
				}else if(scene.fields.ContainsKey("metaData")){
					float[] rawData = scene.ToArray<float>("rawData");
					int[] metaData = scene.ToArray<int>("metaData");
					int metaIndex = 0;
					int rawIndex = 0;
					// This format uses the same record layout as above, but with two curves after
					// the fixed floats. metaData holds one skipped int, then the position curve
					// length, then the rotation curve length. With lengths 1 and 2, one record
					// takes 3+4+7+2+1+4+8 = 29 floats and 3 ints.
					while(rawIndex < rawData.Length && metaIndex < metaData.Length){
						Fentanor.Type.CutSceneKey key = new Fentanor.Type.CutSceneKey();
						key.position = new Vector3(rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++]);
						key.rotation = new Quaternion(rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++]);
						rawIndex+=3;
						rawIndex+=4;
						key.tangent = rawData[rawIndex++];
						key.time = rawData[rawIndex++];
						rawIndex++;
						metaIndex++;
						int positionAnimLength = metaData[metaIndex++];
						List<Keyframe> positionAnimCurve = new List<Keyframe>();
						while(positionAnimLength-->0)
							positionAnimCurve.Add(new Keyframe(rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++]));
						int rotationAnimLength = metaData[metaIndex++];
						List<Keyframe> rotationAnimCurve = new List<Keyframe>();
						while(rotationAnimLength-->0)
							rotationAnimCurve.Add(new Keyframe(rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++],rawData[rawIndex++]));
						cutSceneData.cutScene.cutSceneKeys.Add(key);
					}
				}else{
					// This branch is the fallback when no flat-array keys are present. The whole
					// cut scene then comes from the nested object's own parser.
					cutSceneData.cutScene = CutSceneParser.DeserializeCutScene(scene.ToJSON("cutscene"));
				}
				cutSceneData.name = scene.ToString("name");
				cutSceneData.uid = scene.ToUInt32("uid");
				cutScenes.Add(cutSceneData);
			}
			return cutScenes;
		}

		/// <summary>
		/// Each element of the "activable" array becomes one QuestDependency. Its mode decides
		/// which further keys are read. questState is set only when present.
		/// </summary>
		public static List<Assets.Source.Type.Quest.QuestDependency> ParseDependencies(JSON json){
			List<Assets.Source.Type.Quest.QuestDependency> dependencies = new List<Assets.Source.Type.Quest.QuestDependency>();
			foreach(JSON scene in json.ToArray<JSON>("activable")){
				Assets.Source.Type.Quest.QuestDependency dependency = new Assets.Source.Type.Quest.QuestDependency();
				dependency.mode = (Assets.Source.Type.Quest.QuestDependencyType)scene.ToInt("mode");
				dependency.questId = scene.ToInt("questId");
				dependency.name = scene.ToString("name");
				if(scene.fields.ContainsKey("questState")){
					dependency.questState = (QuestState)scene.ToInt("questState");
				}
				if(dependency.mode == Assets.Source.Type.Quest.QuestDependencyType.UI){
					// In UI mode, postUI is read from the "uiId" key, not a "postUI" key. The
					// update mode comes from "uiMode".
					dependency.preUI = (Assets.Source.Type.Enum.InteractiveUIEnum)scene.ToInt("preUI");
					dependency.postUI = (Assets.Source.Type.Enum.InteractiveUIEnum)scene.ToInt("uiId");
					dependency.uiActivateMode = (Assets.Source.Type.Quest.UIDependencyUpdateMode)scene.ToInt("uiMode");
				}else{
					// Any mode other than UI is treated as a world placement. It reads the map,
					// position, rotation and the two prefab names used before and after the quest,
					// plus the applyTerrain flag.
					dependency.mapId = scene.ToInt("mapId");
					dependency.position = TypeDeserializer.DeserializeVector3(scene,"position");
					dependency.postQuestPrefab = scene.ToString("postQuest");
					dependency.preQuestPrefab = scene.ToString("preQuest");
					dependency.rotation = TypeDeserializer.DeserializeQuaternion(scene,"rotation");
					dependency.applyTerrain = scene.ToBoolean("applyTerrain");
				}
				dependencies.Add(dependency);
			}
			return dependencies;
		}
	}
}
