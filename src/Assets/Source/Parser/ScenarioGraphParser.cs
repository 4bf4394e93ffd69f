/*
 * Rebuilds a scenario graph from parsed JSON. Parse walks the "node" array, reads each entry's
 * integer "type", looks it up in the scenarioReadFunc table and calls the matching Deserialize
 * method. That method creates the concrete scenario node, wraps it in a GraphNode and copies the
 * node's settings out of the JSON object. Parse then adds the nodes to one graph in array order
 * and binds them with edges read either from "connection" triples or from legacy "edges"
 * quadruples, whose ids index graph.Nodes. Many readers also accept older field layouts by falling
 * back to alternative keys or defaults. The only shared state is the static read table, which is
 * filled once and afterwards only read.
 */
using System;
using System.Collections.Generic;
using Json.Parser;
using UnityEngine;
using Avocadow.NodalEditor;
using QuestTool.Scenario;
using QuestTool.Enum;
using Avocadow;
using Avocadow.Collections;
using QuestTool.Parser;
using Assets.Source.Type.Enum;
using Assets.Source.Type.Scenario.DataScenario;
using Assets.Source.Type.Scenario.ActionScenario;
using Assets.Source.Type.Scenario;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.InteractiveUI;
using AvocadowEditor.Tools.NodeEditor;
using QuestTool.Type;
using Assets.Source.Type.Scenario.ControlScenario;
using Assets.Source.Type.Scenario.ValueNode;


namespace Assets.Source.Parser
{
    /// <summary>
    /// Holds no instance data. All work goes through the static Parse method and the private
    /// per-type readers it reaches through scenarioReadFunc. Each reader takes one JSON node object
    /// and returns a new GraphNode, so nodes built by separate calls share nothing except what
    /// their Create factories might share.
    /// </summary>
    public class ScenarioGraphParser
    {
        /// <summary>
        /// Maps each ScenarioType to the reader that builds its node. Parse indexes this table
        /// directly, so a type value with no entry makes the Dictionary indexer throw
        /// KeyNotFoundException and aborts the whole parse. Entries may share a reader: EMPTY and
        /// SPEED_TUTORIAL both produce an EmptyScenarioNode. A new node type needs both a reader
        /// method and an entry here. The method groups become Func delegates when the static field
        /// is initialized, which happens before Parse can first use it.
        /// </summary>
        static private Dictionary<ScenarioType,Func<JSON,GraphNode<Nodable>>> scenarioReadFunc =
            new Dictionary<ScenarioType, Func<JSON, GraphNode<Nodable>>>
            {
                {ScenarioType.ACCU, DeserializeAccuNode },
                {ScenarioType.ADD, DeserializeAddNode },
                {ScenarioType.ADD_ITEM, DeserializeAddItemNode },
                {ScenarioType.ADD_TIME, DeserializeAddTimeNode },
                {ScenarioType.AGENT_REFERENCE, DeserializeAgentReferenceNode },
                {ScenarioType.PLAYER_QUEST, DeserializePlayerQuestNode },
                {ScenarioType.AI_ENVIRONMENT, DeserializeAIEnvironmentNode },
                {ScenarioType.AND, DeserializeAndNode },
                {ScenarioType.APPLICATION_STATE, DeserializeApplicationStateNode },
                {ScenarioType.CATCH, DeserializeCatchNode },
                {ScenarioType.CHANGE_LOCOMOTION, DeserializeLocomotionNode },
                {ScenarioType.CHANGE_NPC_VISIBILITY, DeserializeNPCVisibilityNode },
                {ScenarioType.CHANGE_QUEST_STATE, DeserializeChangeQuestStateNode },
                {ScenarioType.WATCH_CLICK, DeserializeWatchClickNode },
                {ScenarioType.CLOSE_DIALOG, DeserializeCloseDialogNode },
                {ScenarioType.COLLECT_GROUP, DeserializeCollectGroupNode },
                {ScenarioType.CONTROL_MODE, DeserializeControlModeNode },
                {ScenarioType.COUNTDOWN, DeserializeCountdownNode },
                {ScenarioType.COUNTER, DeserializeCounterNode },
                {ScenarioType.CREATE_ACTOR, DeserializeCreateActorNode },
                {ScenarioType.CUTSCENE, DeserializeCutSceneNode },
                {ScenarioType.DEFINE_OBJECTIVE, DeserializeDefineObjectiveNode },
                {ScenarioType.DIALOG, DeserializeDialogNode },
                {ScenarioType.DISTANCE, DeserializeDistanceNode },
                {ScenarioType.EMPTY, DeserializeEmptyNode },
                {ScenarioType.SPEED_TUTORIAL, DeserializeEmptyNode },
                {ScenarioType.END, DeserializeEndNode },
                {ScenarioType.EXTRACT_FLOAT, DeserializeExtractFloatNode },
                {ScenarioType.EXTRACT_POSITION, DeserializeExtractPositionNode },
                {ScenarioType.FETCH_ACTIVITY, DeserializeFetchActivityNode },
                {ScenarioType.WATCH_COMPETITION, DeserializeFetchCompetitionNode },
                {ScenarioType.FETCH_GRINDSOFT, DeserializeGrindSoftNode },
                {ScenarioType.FLOAT_LIST, DeserializeFloatListNode },
                {ScenarioType.FOLLOW_AGENT, DeserializeFollowAgentNode },
                {ScenarioType.FOLLOW_PATH, DeserializeFollowPathNode },
                {ScenarioType.FREEZE, DeserializeFreezeNode },
                {ScenarioType.FREE_CUTSCENE_CAMERA, DeserializeFreeCutSceneCameraNode },
                {ScenarioType.GRID_PATH, DeserializeGridPathNode },
                {ScenarioType.GUIDE_TO_MAP, DeserializeGuideToMapNode },
                {ScenarioType.HIDE_HIGHTLIGHT, DeserializeHideHightlightNode },
                {ScenarioType.HIDE_POPUP, DeserializeHidePopupNode },
                {ScenarioType.HIDE_UI, DeserializeHideUINode },
                {ScenarioType.HIGHTLIGHT_UI, DeserializeHightlightNode },
                {ScenarioType.HORSE_STAT, DeserializeHorseStatNode },
                {ScenarioType.INTERACT, DeserializeInteractNode },
                {ScenarioType.IS_OBJECTIVE_VALID, DeserializeISObjectiveValid },
                {ScenarioType.LENGTH, DeserializeLengthNode },
                {ScenarioType.LOCK_UI, DeserializeLockUINode },
                {ScenarioType.LOOK_AT, DeserializeLookAtNode },
                {ScenarioType.MANAGE_TIMER, DeserializeManageTimerNode },
                {ScenarioType.MAP, DeserializeMapNode },
                {ScenarioType.MIRRORS, DeserializeMirrorsNode },
                {ScenarioType.MOVE_ACTOR, DeserializeMoveActorNode },
                {ScenarioType.MULT, DeserializeMultNode },
                {ScenarioType.NATIVE_VALUE, DeserializeNativeValueNode },
                {ScenarioType.OBJECTIVE, DeserializeObjectiveNode },
                {ScenarioType.OR, DeserializeOrNode },
                {ScenarioType.PARAM, DeserializeParamNode },
                {ScenarioType.PATH, DeserializePathNode },
                {ScenarioType.PLAYER, DeserializePlayerNode },
                {ScenarioType.PLAY_ANIMATION, DeserializePlayAnimationNode },
                {ScenarioType.PLAY_MUSIC, DeserializePlayMusicNode },
                {ScenarioType.PLAY_SOUNDFX, DeserializePlaySfxNode },
                {ScenarioType.QUEST_NPC, DeserializeQuestNPCNode },
                {ScenarioType.RANGE_ACTION, DeserializeRangeActionNode },
                {ScenarioType.REMOVE_ACTOR, DeserializeRemoveActorNode },
                {ScenarioType.SHOW_POPUP, DeserializeShowPopupNode },
                {ScenarioType.SHOW_UI, DeserializeShowUINode },
                {ScenarioType.START, DeserializeStartNode },
                {ScenarioType.STOP_CATCH, DeserializeStopCatchNode },
                {ScenarioType.STOP_MUSIC, DeserializeStopMusicNode },
                {ScenarioType.STOP_RANGE_ACTION, DeserializeStopRangeActionNode },
                {ScenarioType.SUB, DeserializeSubNode },
                {ScenarioType.TAKE_PICTURE, DeserializeTakePictureNode },
                {ScenarioType.TELEPORT, DeserializeTeleportNode },
                {ScenarioType.TIMER, DeserializeTimerNode },
                {ScenarioType.TRANSITION, DeserializeTransitionNode },
                {ScenarioType.TRANSLATE_STRING, DeserializeTranslateStringNode },
                {ScenarioType.TRIGGER, DeserializeTriggerNode },
                {ScenarioType.TURN_AROUND, DeserializeTurnAroundNode },
                {ScenarioType.UNFOLLOW_AGENT, DeserializeUnfollowAgentNode },
                {ScenarioType.UNFREEZE, DeserializeUnfreezeNode },
                {ScenarioType.UNLOCK_UI, DeserializeUnlockUINode },
                {ScenarioType.UPDATE_UI, DeserializeUpdateUINode },
                {ScenarioType.VALID_OBJECTIVE, DeserializeValidObjectiveNode },
                {ScenarioType.VALID_PATH, DeserializeValidPathNode },
                {ScenarioType.VALUE_COMPARAISON, DeserializeValueComparaisonNode },
                {ScenarioType.WATCH_ANIMATION, DeserializeWatchAnimationNode },
                {ScenarioType.WAIT_APPLICATION_STATE, DeserializeWaitApplicationStateNode },
                {ScenarioType.WATCH_GROOMING, DeserializeWatchGroomingNode },
                {ScenarioType.WATCH_INPUT_ZONE, DeserializeWatchInputZoneNode },
                {ScenarioType.WATCH_JUMP, DeserializeWatchJumpNode },
                {ScenarioType.WATCH_POPUP, DeserializeWatchPopupNode },
                {ScenarioType.WATCH_SPEED, DeserializeWatchSpeedNode },
                {ScenarioType.WORLD_POSITION,DeserializeWorldPosition },
                {ScenarioType.LOCK_ITEM_PANEL_PAGING, DeserializeLockItemPanelPagingNode },
                {ScenarioType.ADD_CURRENCY, DeserializeAddCurrencyNode },
                {ScenarioType.UPDATE_CURRENT_HORSE, DeserializeUpdateCurrentHorseNode },
                {ScenarioType.WATCH_WHEEDLE,DeserializeWatchWheedleNode },
                {ScenarioType.PLAY_ANIMATED_SEQUENCE, DeserializePlayAnimatedSequenceNode },
                {ScenarioType.HAS_STAMP, DeserializeHasStampNode },
                {ScenarioType.DRIVE_QUEST, DeserializeDriveQuestNode },
                {ScenarioType.MARKER, DeserializeMarkerNode },
                {ScenarioType.BRIDGE_BEHAVIOUR, DeserializeBridgeNode },
                {ScenarioType.JUMP_BEHAVIOUR, DeserializeJumpNode },
                {ScenarioType.TAG_WAYPOINT, DeserializeTagWaypointNode },
                {ScenarioType.UPDATE_INVENTORY_UI_STATE, DeserializeUpdateInventoryUIStateNode },
                {ScenarioType.HORSE_BY_REQUIREMENT, DeserializeHorseByRequirementNode }
            };

        /// <summary>
        /// Builds a world position node from a "position" vector, a terrain-fit flag, a display
        /// name and a map id that is stored as an integer.
        /// </summary>
        static GraphNode<Nodable> DeserializeWorldPosition(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WorldPositionScenarioNode.Create()); // Creating scenario or data node

            // The concrete node is fetched from the wrapper with an as cast. If Create returned
            // another type, the cast would yield null and the first field write would throw
            // NullReferenceException. The other readers that set fields repeat this create, cast
            // and fill sequence.
            WorldPositionScenarioNode wpsn = node.Content.decorated as WorldPositionScenarioNode;
            wpsn.position = TypeDeserializer.DeserializeVector3(serializeNode, "position");
            wpsn.fitTerrain = serializeNode.ToBoolean("fitTerrain");
            wpsn.name = serializeNode.ToString("name");
            // The integer is cast to MapEnum without a range check, so an id with no named member
            // is kept as a raw numeric enum value instead of failing here.
            wpsn.map = (MapEnum)serializeNode.ToInt("mapId");

            return node;
        }

        /// <summary>
        /// Accepts three layouts. When "watchMethod" is present it decides which single value is
        /// read: SPEED reads "speed", and any other method reads "paceId". Without it, a bare
        /// "speed" key implies SPEED. Otherwise the node is treated as PACE and reads "paceId". For
        /// example, {"speed": 4.5} gives watchSpeed SPEED and speed 4.5, and paceId keeps the value
        /// Create gave it.
        /// </summary>
        static GraphNode<Nodable> DeserializeWatchSpeedNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WatchSpeedScenarioNode.Create()); // Creating scenario or data node

            WatchSpeedScenarioNode wpsn = node.Content.decorated as WatchSpeedScenarioNode;
            if (serializeNode.fields.ContainsKey("watchMethod"))
            {
                wpsn.watchSpeed = (WatchSpeedMethodEnum)serializeNode.ToInt("watchMethod");
                if (wpsn.watchSpeed == WatchSpeedMethodEnum.SPEED)
                {
                    wpsn.speed = serializeNode.ToFloat("speed");
                }
                else
                {
                    wpsn.paceId = serializeNode.ToInt("paceId");
                }
            }
            else if (serializeNode.fields.ContainsKey("speed"))
            {
                wpsn.speed = serializeNode.ToFloat("speed");
                wpsn.watchSpeed = WatchSpeedMethodEnum.SPEED;
            }
            else
            {
                wpsn.watchSpeed = WatchSpeedMethodEnum.PACE;
                wpsn.paceId = serializeNode.ToInt("paceId");
            }

            // triggerOnce is read after the branch, so every one of the three layouts sets it.
            wpsn.triggerOnce = serializeNode.ToBoolean("triggerOnce");
            return node;
        }

        /// <summary>
        /// Carries only the popup to watch, stored as an integer and cast to PopUpNames.
        /// </summary>
        static GraphNode<Nodable> DeserializeWatchPopupNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WatchPopupScenarioNode.Create()); // Creating scenario or data node

            WatchPopupScenarioNode wpsn = node.Content.decorated as WatchPopupScenarioNode;
            
            wpsn.popup = (PopUpNames)serializeNode.ToInt("popup");

            return node;
        }

        /// <summary>
        /// Reads only the triggerOnce flag. The jump being watched needs no further settings in the
        /// serialized form.
        /// </summary>
        static GraphNode<Nodable> DeserializeWatchJumpNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WatchJumpScenarioNode.Create()); // Creating scenario or data node

            WatchJumpScenarioNode wpsn = node.Content.decorated as WatchJumpScenarioNode;

            wpsn.triggerOnce = serializeNode.ToBoolean("triggerOnce");

            return node;
        }

        /// <summary>
        /// Reads the watched zone from "input" and the lock mode from "lock". Both are integers
        /// cast to their enums without range checks. It also reads triggerOnce.
        /// </summary>
        static GraphNode<Nodable> DeserializeWatchInputZoneNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WatchInputZoneScenarioNode.Create()); // Creating scenario or data node

            WatchInputZoneScenarioNode wpsn = node.Content.decorated as WatchInputZoneScenarioNode;

            wpsn.inputzone = (Prisaro.Model.InputZoneEnum)serializeNode.ToInt("input");
            wpsn.zoneLock = (InputZoneLockEnum)serializeNode.ToInt("lock");
            wpsn.triggerOnce = serializeNode.ToBoolean("triggerOnce");

            return node;
        }

        /// <summary>
        /// Like the jump watcher, this node is configured by triggerOnce alone.
        /// </summary>
        static GraphNode<Nodable> DeserializeWatchGroomingNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WatchGroomingScenarioNode.Create()); // Creating scenario or data node

            WatchGroomingScenarioNode wpsn = node.Content.decorated as WatchGroomingScenarioNode;

            wpsn.triggerOnce = serializeNode.ToBoolean("triggerOnce");

            return node;
        }

        /// <summary>
        /// Reads the awaited state from "state". DeserializeApplicationStateNode reads the same key
        /// into a different node type, ChangeApplicationStateScenarioNode.
        /// </summary>
        static GraphNode<Nodable> DeserializeWaitApplicationStateNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WaitApplicationStateScenarioNode.Create()); // Creating scenario or data node

            WaitApplicationStateScenarioNode wpsn = node.Content.decorated as WaitApplicationStateScenarioNode;
            wpsn.state = (Prisaro.Model.ApplicationState)serializeNode.ToInt("state");

            return node;
        }

        static GraphNode<Nodable> DeserializeWatchAnimationNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WatchAnimationScenarioNode.Create()); // Creating scenario or data node

            WatchAnimationScenarioNode wpsn = node.Content.decorated as WatchAnimationScenarioNode;
            wpsn.animation = serializeNode.ToString("animation");
            // Newer data names the actor "actorKey" and older data names it "actor". The presence
            // of "actorKey" picks which key is read, so an object that holds both uses "actorKey".
            wpsn.actorKey = serializeNode.fields.ContainsKey("actorKey") ? serializeNode.ToString("actorKey") : serializeNode.ToString("actor");

            return node;
        }

        /// <summary>
        /// All four values are read whatever dataType says, so floatValue and intValue are both
        /// filled from the JSON on every call.
        /// </summary>
        static GraphNode<Nodable> DeserializeValueComparaisonNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ValueComparaisonScenarioNode.Create()); // Creating scenario or data node

            ValueComparaisonScenarioNode wpsn = node.Content.decorated as ValueComparaisonScenarioNode;
            wpsn.comparaisonType = (ComparaisonTypeEnum)serializeNode.ToInt("comparaisonType");
            wpsn.dataType = (DataTypeEnum)serializeNode.ToInt("dataType");
            wpsn.floatValue = serializeNode.ToFloat("floatValue");
            wpsn.intValue = serializeNode.ToInt("intValue");
          
            return node;
        }

        static GraphNode<Nodable> DeserializeValidPathNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ValidPathScenarioNode.Create()); // Creating scenario or data node

            ValidPathScenarioNode wpsn = node.Content.decorated as ValidPathScenarioNode;

            wpsn.radius = serializeNode.ToFloat("radius");
            // The "gates" strings are copied into a new list, and numAdditionnalFeedback is
            // derived from that list's length. For example, three gate names give
            // numAdditionnalFeedback 3.
            wpsn.feedbackGate = new List<string>(serializeNode.ToArray<string>("gates"));
            wpsn.marker = serializeNode.ToString("marker");
            wpsn.numAdditionnalFeedback = wpsn.feedbackGate.Count;
            // driveQuest is optional. When the key is absent, the node keeps the value it got from
            // Create.
            if (serializeNode.fields.ContainsKey("driveQuest"))
            {
                wpsn.driveQuest = serializeNode.ToBoolean("driveQuest");
            }

            return node;
        }

        /// <summary>
        /// Stores the id of the quest objective this node validates, read as a plain integer.
        /// </summary>
        static GraphNode<Nodable> DeserializeValidObjectiveNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ValidQuestObjectiveScenarioNode.Create()); // Creating scenario or data node

            ValidQuestObjectiveScenarioNode wpsn = node.Content.decorated as ValidQuestObjectiveScenarioNode;

            wpsn.objectiveId = serializeNode.ToInt("objectiveId");

            return node;
        }

        /// <summary>
        /// One shared "ui" integer is interpreted according to "element". TEXT casts it to
        /// UniqueTextId, IMAGE casts it to UniqueImageId, and any other element value casts it to
        /// UniqueButtonId. Only the TEXT case reads extra settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeUpdateUINode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(UpdateUIScenarioNode.Create()); // Creating scenario or data node

            UpdateUIScenarioNode wpsn = node.Content.decorated as UpdateUIScenarioNode;

            wpsn.element = (UIElementEnum)serializeNode.ToInt("element");
            if (wpsn.element == UIElementEnum.TEXT)
            {
                wpsn.timerBased = serializeNode.ToBoolean("timerBase"); // this is also known as timerBase... whatever!
                wpsn.text = (UniqueTextId)serializeNode.ToInt("ui");
                // Only the presence of "prefix" is checked, but both "suffix" and "prefix" are
                // then read. Data that carries a prefix therefore carries a suffix as well.
                if (serializeNode.fields.ContainsKey("prefix"))
                {
                    wpsn.suffix = serializeNode.ToString("suffix");
                    wpsn.prefix = serializeNode.ToString("prefix");
                }
            }
            else if (wpsn.element == UIElementEnum.IMAGE)
            {
                wpsn.image = (UniqueImageId)serializeNode.ToInt("ui");
            }
            else
            {
                // This else branch covers every element value other than TEXT and IMAGE, not only
                // buttons.
                wpsn.button = (UniqueButtonId)serializeNode.ToInt("ui");
            }

            return node;
        }

        /// <summary>
        /// Has no settings. The JSON object is only used by Parse to choose this reader.
        /// </summary>
        static GraphNode<Nodable> DeserializeUnlockUINode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(UnlockUIScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// Like the unlock node, this builds a bare node and reads nothing from the JSON object.
        /// </summary>
        static GraphNode<Nodable> DeserializeUnfreezeNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(UnfreezePlayerScenarioNode.Create()); // Creating scenario or data node

            return node;
        }


        /// <summary>
        /// Builds a bare node. Nothing is read beyond the type that selected this reader.
        /// </summary>
        static GraphNode<Nodable> DeserializeUnfollowAgentNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(UnfollowAgentScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// Builds a node that holds a list of points, a rotation and a distance range.
        /// </summary>
        static GraphNode<Nodable> DeserializeTurnAroundNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(TurnAroundScenarioNode.Create()); // Creating scenario or data node

            TurnAroundScenarioNode wpsn = node.Content.decorated as TurnAroundScenarioNode;
            float[] pos = serializeNode.ToArray<float>("positions");
            float[] ori = serializeNode.ToArray<float>("rotation");
            List<Vector3> lVai = new List<Vector3>();

            // "positions" is a flat list of x, y, z triples, so six floats become two points, (p0,
            // p1, p2) and (p3, p4, p5). If the length is not a multiple of three, the last triple
            // reads past the end and throws IndexOutOfRangeException.
            for (int i = 0; i < pos.Length; i += 3)
            {
                lVai.Add(new Vector3(pos[i], pos[i + 1], pos[i + 2]));
            }

            wpsn.points = lVai;
            // The four floats go in Quaternion constructor order x, y, z, w, so "rotation" must
            // hold at least four values. They are not normalized here.
            wpsn.rotation = new Quaternion(ori[0], ori[1], ori[2], ori[3]);
            // numPoint is derived from the list built above rather than read, so it always matches
            // the number of points.
            wpsn.numPoint = wpsn.points.Count;

            wpsn.minDistance = serializeNode.ToFloat("minDistance");
            wpsn.maxDistance = serializeNode.ToFloat("maxDistance");

            return node;
        }

        /// <summary>
        /// The JSON key "drive" fills driveQuest and "fov" fills fieldOfView. rotation and marker
        /// are optional and keep their created values when missing.
        /// </summary>
        static GraphNode<Nodable> DeserializeTriggerNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(TriggerScenarioNode.Create()); // Creating scenario or data node

            TriggerScenarioNode wpsn = node.Content.decorated as TriggerScenarioNode;

            wpsn.radius = serializeNode.ToFloat("radius");
            wpsn.triggerOnce = serializeNode.ToBoolean("triggerOnce");
            wpsn.driveQuest = serializeNode.ToBoolean("drive");
            wpsn.fieldOfView = serializeNode.ToFloat("fov");
            if (serializeNode.fields.ContainsKey("rotation")) {
                wpsn.rotation = TypeDeserializer.DeserializeQuaternion(serializeNode, "rotation");
            }
            if (serializeNode.fields.ContainsKey("marker"))
            {
                wpsn.marker = serializeNode.ToString("marker");
            }
            return node;
        }
        
        /// <summary>
        /// Stores a localisation key and the file it belongs to. The text itself is not resolved
        /// during parsing.
        /// </summary>
        static GraphNode<Nodable> DeserializeTranslateStringNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(TranslateStringScenarioNode.Create()); // Creating scenario or data node

            TranslateStringScenarioNode wpsn = node.Content.decorated as TranslateStringScenarioNode;

            wpsn.key = serializeNode.ToString("key");
            wpsn.file = serializeNode.ToString("file");

            return node;
        }

        /// <summary>
        /// Builds a bare transition node. The JSON object is not read beyond its type.
        /// </summary>
        static GraphNode<Nodable> DeserializeTransitionNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(TransitionScenarioNode.Create()); // Creating scenario or data node

            
            return node;
        }

        /// <summary>
        /// Only "time" is mandatory. isScore, timerType and the "incremental" flag, which is stored
        /// in increamental, are read only when present. Older data that lacks them keeps the
        /// defaults set by Create.
        /// </summary>
        static GraphNode<Nodable> DeserializeTimerNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(TimerScenarioNode.Create()); // Creating scenario or data node

            TimerScenarioNode wpsn = node.Content.decorated as TimerScenarioNode;
            wpsn.time = serializeNode.ToFloat("time");
            if (serializeNode.fields.ContainsKey("isScore"))
            {
                wpsn.isScore = serializeNode.ToBoolean("isScore");
            }
            if (serializeNode.fields.ContainsKey("timerType"))
            {
                wpsn.timerType = (TimerTypeEnum)serializeNode.ToInt("timerType");
            }
            if (serializeNode.fields.ContainsKey("incremental"))
            {
                wpsn.increamental = serializeNode.ToBoolean("incremental");
            }
            return node;
        }

        static GraphNode<Nodable> DeserializeTeleportNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(TeleportScenarioNode.Create()); // Creating scenario or data node

            TeleportScenarioNode wpsn = node.Content.decorated as TeleportScenarioNode;

            // The presence of "position" selects the mode. With it, the node teleports to a fixed
            // position and rotation. Without it, teleportOnAgent is set and "behind" and
            // "distance" are read instead, and the fixed position and rotation keep their created
            // values.
            if (serializeNode.fields.ContainsKey("position"))
            {
                wpsn.teleportOnAgent = false;
                wpsn.position = TypeDeserializer.DeserializeVector3(serializeNode, "position");
                wpsn.rotation = TypeDeserializer.DeserializeQuaternion(serializeNode, "rotation");
            }
            else
            {
                wpsn.teleportOnAgent = true;
                wpsn.behind = serializeNode.ToBoolean("behind");
                wpsn.distance = serializeNode.ToFloat("distance");
            }
            // fitTerrain is optional in both modes and is left untouched when missing.
            if (serializeNode.fields.ContainsKey("fitTerrain"))
            {
                wpsn.fitTerrain = serializeNode.ToBoolean("fitTerrain");
            }

            return node;
        }



        /// <summary>
        /// Reads the actor to photograph, whether it drives the quest, and a scale vector.
        /// </summary>
        static GraphNode<Nodable> DeserializeTakePictureNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(TakePictureScenarioNode.Create()); // Creating scenario or data node

            TakePictureScenarioNode wpsn = node.Content.decorated as TakePictureScenarioNode;

            wpsn.actorKey = serializeNode.ToString("actorKey");
            wpsn.driveQuest = serializeNode.ToBoolean("driveQuest");
            wpsn.scale = TypeDeserializer.DeserializeVector3(serializeNode, "scale");

            return node;
        }



        /// <summary>
        /// Carries no settings. Its behaviour comes entirely from the node type.
        /// </summary>
        static GraphNode<Nodable> DeserializeSubNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(SubstractScenarioNode.Create()); // Creating scenario or data node


            return node;
        }

        /// <summary>
        /// Reads nothing beyond the type that selected it.
        /// </summary>
        static GraphNode<Nodable> DeserializeStopRangeActionNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(StopRangeActionScenarioNode.Create()); // Creating scenario or data node


            return node;
        }

        /// <summary>
        /// Builds a bare node. There are no music settings to read.
        /// </summary>
        static GraphNode<Nodable> DeserializeStopMusicNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(StopMusicScenarioNode.Create()); // Creating scenario or data node


            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeStopCatchNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(StopCatchScenarioNode.Create()); // Creating scenario or data node


            return node;
        }

        /// <summary>
        /// Builds the start node. Its optional parameter declarations describe the values the
        /// scenario expects.
        /// </summary>
        static GraphNode<Nodable> DeserializeStartNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(StartScenarioNode.Create()); // Creating scenario or data node

            // Parameter declarations are optional. Without "paramKey", the node keeps the
            // parameter lists it got from Create.
            if (serializeNode.fields.ContainsKey("paramKey"))
            {
                StartScenarioNode wpsn = node.Content.decorated as StartScenarioNode;
                // Keys are copied into a new list. Each "paramType" integer is cast to
                // NativeTypeEnum and appended to the paramsType list the node already holds. The
                // two arrays are read independently, and their lengths are not compared here.
                wpsn.paramsKey = new List<string>(serializeNode.ToArray<string>("paramKey") as string[]);
                int[] lParamsType = serializeNode.ToArray<int>("paramType");
                for (int i = 0; i < lParamsType.Length; i++)
                    wpsn.paramsType.Add((NativeTypeEnum)lParamsType[i]);
            }

            return node;
        }

        /// <summary>
        /// Uses the same element-driven cast of "ui" as the update reader.
        /// </summary>
        static GraphNode<Nodable> DeserializeShowUINode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ShowUIScenarioNode.Create()); // Creating scenario or data node

            ShowUIScenarioNode wpsn = node.Content.decorated as ShowUIScenarioNode;

            wpsn.element = (UIElementEnum)serializeNode.ToInt("element");

            if (wpsn.element == UIElementEnum.TEXT)
            {
                wpsn.text = (UniqueTextId)serializeNode.ToInt("ui");
            }
            else if (wpsn.element == UIElementEnum.IMAGE)
            {
                wpsn.image = (UniqueImageId)serializeNode.ToInt("ui");
            }
            else
            {
                // Only the button case reads extra flags. triggerOnce and keepListeners stay at
                // their created values for text and image elements.
                wpsn.button = (UniqueButtonId)serializeNode.ToInt("ui");
                // new part just for button texture toggle
                wpsn.triggerOnce = serializeNode.ToBoolean("triggerOnce");
                wpsn.keepListeners = serializeNode.ToBoolean("keepListeners");
            }

            return node;
        }

        /// <summary>
        /// Reads the popup to show as an integer cast to PopUpNames, the same key the hide and
        /// watch popup readers use.
        /// </summary>
        static GraphNode<Nodable> DeserializeShowPopupNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ShowPopupScenarioNode.Create()); // Creating scenario or data node

            ShowPopupScenarioNode wpsn = node.Content.decorated as ShowPopupScenarioNode;

            wpsn.popup = (PopUpNames)serializeNode.ToInt("popup");

            return node;
        }

        /// <summary>
        /// Removes an actor by key or, through the all flag, every actor.
        /// </summary>
        static GraphNode<Nodable> DeserializeRemoveActorNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(RemoveActorScenarioNode.Create()); // Creating scenario or data node

            RemoveActorScenarioNode wpsn = node.Content.decorated as RemoveActorScenarioNode;

            wpsn.key = serializeNode.ToString("key");
            wpsn.all = serializeNode.ToBoolean("all");
            // destroy is optional and defaults to false when the key is missing. key and all are
            // always read.
            wpsn.destroy = serializeNode.fields.ContainsKey("destroy") ? serializeNode.ToBoolean("destroy") : false;

            return node;
        }

        /// <summary>
        /// Accepts two layouts, told apart by the presence of "zones".
        /// </summary>
        static GraphNode<Nodable> DeserializeRangeActionNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(RangeActionScenarioNode.Create()); // Creating scenario or data node
            RangeActionScenarioNode wpsn = node.Content.decorated as RangeActionScenarioNode;

            bool backwardCompatible = serializeNode.fields.ContainsKey("zones");
            if (backwardCompatible)
            {
                // Legacy data holds a single distance list. The same distances become both
                // entryDistance and exitDistance, and "alarmColor" becomes leaveColor.
                float[] dist = serializeNode.ToArray<float>("zones");//[in dist, out dist]
                wpsn.zoneMarker = serializeNode.ToString("zoneMarker");
                wpsn.markerSize = serializeNode.ToFloat("zoneSize");
                wpsn.leaveColor = TypeDeserializer.DeserializeColor(serializeNode, "alarmColor");
                wpsn.colors = new List<Color>();
                wpsn.entryDistance = new List<float>(dist);
                wpsn.exitDistance = new List<float>(dist);
                wpsn.numRange = wpsn.entryDistance.Count;
                wpsn.leaveTime = serializeNode.ToFloat("leaveTime");
                wpsn.driveObjective = serializeNode.ToBoolean("drive");
                wpsn.canFollow = serializeNode.fields.ContainsKey("follow") ? serializeNode.ToBoolean("follow") : false;
                // The single "normalColor" is added twice, so in this layout colors always ends
                // with two entries, whatever length "zones" has.
                wpsn.colors.Add(TypeDeserializer.DeserializeColor(serializeNode, "normalColor"));
                wpsn.colors.Add(TypeDeserializer.DeserializeColor(serializeNode, "normalColor"));
            }
            else
            {

                // The newer layout stores entry and exit distances in separate arrays. numRange
                // follows the length of the entry distances.
                wpsn.zoneMarker = serializeNode.ToString("zoneMarker");
                wpsn.markerSize = serializeNode.ToFloat("zoneSize");
                wpsn.entryDistance = new List<float>(serializeNode.ToArray<float>("entryDist"));
                wpsn.exitDistance = new List<float>(serializeNode.ToArray<float>("exitDist"));
                wpsn.driveObjective = serializeNode.ToBoolean("drive");
                wpsn.canFollow = serializeNode.fields.ContainsKey("follow") ? serializeNode.ToBoolean("follow") : false;
                wpsn.leaveTime = serializeNode.ToFloat("leaveTime");
                wpsn.leaveColor = TypeDeserializer.DeserializeColor(serializeNode, "leaveColor");
                wpsn.numRange = wpsn.entryDistance.Count;
                // Colors arrive as flat RGBA floats. Without "colors", four 1.0 values are added
                // for each entry distance, which gives one opaque white per range. For example,
                // two ranges give eight floats and then two white colors.
                List<float> lColorZone = new List<float>();
                if (serializeNode.fields.ContainsKey("colors"))
                {
                    lColorZone = new List<float>(serializeNode.ToArray<float>("colors"));
                }
                else
                {
                    for (int i = 0; i < wpsn.entryDistance.Count; i++)
                    {
                        lColorZone.Add(1.0f);
                        lColorZone.Add(1.0f);
                        lColorZone.Add(1.0f);
                        lColorZone.Add(1.0f);
                    }
                }

                // Each group of four floats becomes one Color. The colors are appended to the
                // node's existing colors list, while the legacy branch replaces that list with a
                // new one.
                for (int i = 0; i < lColorZone.Count; i += 4)
                {
                    wpsn.colors.Add(new Color(lColorZone[i], lColorZone[i + 1], lColorZone[i + 2], lColorZone[i + 3]));
                }
            }
            return node;
        }

        /// <summary>
        /// Reads the popup to hide, using the same "popup" key as the show and watch readers.
        /// </summary>
        static GraphNode<Nodable> DeserializeHidePopupNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(HidePopupScenarioNode.Create()); // Creating scenario or data node

            HidePopupScenarioNode wpsn = node.Content.decorated as HidePopupScenarioNode;

            wpsn.popup = (PopUpNames)serializeNode.ToInt("popup");

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeQuestNPCNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(QuestNPCScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// Reads the sound effect id from "fx" and casts it to SfxSoundEnum.
        /// </summary>
        static GraphNode<Nodable> DeserializePlaySfxNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(PlayFxSoundScenarioNode.Create());
            PlayFxSoundScenarioNode wpsn = node.Content.decorated as PlayFxSoundScenarioNode;

            wpsn.fxId = (SfxSoundEnum)serializeNode.ToInt("fx");

            return node;
        }

        /// <summary>
        /// Reads the music id from "music" and casts it to MusicEnum.
        /// </summary>
        static GraphNode<Nodable> DeserializePlayMusicNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(PlayMusicScenarioNode.Create());
            PlayMusicScenarioNode wpsn = node.Content.decorated as PlayMusicScenarioNode;

            wpsn.musicId = (MusicEnum)serializeNode.ToInt("music");

            return node;
        }

        /// <summary>
        /// Stores two strings: the animation "trigger" and the "actor" it applies to.
        /// </summary>
        static GraphNode<Nodable> DeserializePlayAnimationNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(PlayActorAnimationScenarioNode.Create());
            PlayActorAnimationScenarioNode wpsn = node.Content.decorated as PlayActorAnimationScenarioNode;
            wpsn.trigger = serializeNode.ToString("trigger");
            wpsn.actor = serializeNode.ToString("actor");

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializePlayerNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(PlayerScenarioNode.Create()); // Creating scenario or data node
            return node;
        }

        static GraphNode<Nodable> DeserializePathNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(PathScenarioNode.Create()); // Creating scenario or data node

            PathScenarioNode wpsn = node.Content.decorated as PathScenarioNode;
            float[] pos = serializeNode.ToArray<float>("path");
            // Flat x, y, z triples from "path" are appended in order to the path list the node
            // already holds. For example, nine floats give three waypoints.
            for (int i = 0; i < pos.Length; i += 3)
            {
                wpsn.path.Add(new Vector3(pos[i], pos[i + 1], pos[i + 2]));
            }

            // The terrain-fit flag, path name, loop flag and map id are read after the points and
            // are independent of them.
            wpsn.fitTerrain = serializeNode.ToBoolean("fitTerrain");
            wpsn.pathName = serializeNode.ToString("pathName");
            wpsn.loop = serializeNode.ToBoolean("loop");
            wpsn.map = (MapEnum)serializeNode.ToInt("mapId");

            return node;
        }

        /// <summary>
        /// Declares one named scenario parameter. "dataType" is cast to NativeTypeEnum, the same
        /// enum the start node uses for its parameter types.
        /// </summary>
        static GraphNode<Nodable> DeserializeParamNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ScenarioParamScenarioNode.Create()); // Creating scenario or data node


            // wsn is specialise case for the current node

            ScenarioParamScenarioNode wpsn = node.Content.decorated as ScenarioParamScenarioNode;

            wpsn.key = serializeNode.ToString("key");
            wpsn.nativeType = (NativeTypeEnum)serializeNode.ToInt("dataType");

            return node;
        }

        /// <summary>
        /// Reads only triggerOnce. Its inputs come from the edges that Parse binds later.
        /// </summary>
        static GraphNode<Nodable> DeserializeOrNode(JSON serializeNode)
        {
            // We create the  graph nodal element of the good type
            GraphNode<Nodable> node = new GraphNode<Nodable>(OrScenarioNode.Create()); // Creating scenario or data node


            // wsn is specialise case for the current node
            OrScenarioNode wpsn = node.Content.decorated as OrScenarioNode;

            wpsn.triggerOnce = serializeNode.ToBoolean("triggerOnce");

            return node;
        }

        /// <summary>
        /// Reads an integer "mask" and an update flag.
        /// </summary>
        static GraphNode<Nodable> DeserializeObjectiveNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ComputeObjectiveScenarioNode.Create()); // Creating scenario or data node

            ComputeObjectiveScenarioNode wpsn = node.Content.decorated as ComputeObjectiveScenarioNode;

            wpsn.mask = serializeNode.ToInt("mask");
            wpsn.update = serializeNode.ToBoolean("update");


            return node;
        }

        /// <summary>
        /// Reads one typed constant value.
        /// </summary>
        static GraphNode<Nodable> DeserializeNativeValueNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(NativeTypeScenarioNode.Create()); // Creating scenario or data node


            NativeTypeScenarioNode wpsn = node.Content.decorated as NativeTypeScenarioNode;

            // dataType decides which single value key is read. The other value fields keep their
            // values from Create.
            wpsn.nativeType = (NativeTypeEnum)serializeNode.ToInt("dataType");
            if (wpsn.nativeType == NativeTypeEnum.INT)
            {
                wpsn.intValue = serializeNode.ToInt("int");
            }
            else if (wpsn.nativeType == NativeTypeEnum.FLOAT)
            {
                wpsn.floatValue = serializeNode.ToFloat("float");
            }
            else if (wpsn.nativeType == NativeTypeEnum.STRING)
            {
                wpsn.strValue = serializeNode.ToString("str");
            }
            // Color
            else if (wpsn.nativeType == NativeTypeEnum.COLOR)
            {
                wpsn.colorValue = TypeDeserializer.DeserializeColor(serializeNode, "color");
            }
            // Then, it should be a Vector3
            else
            {
                // Any type other than INT, FLOAT, STRING and COLOR ends up here. Such an object
                // must carry "vector".
                wpsn.vectorValue = TypeDeserializer.DeserializeVector3(serializeNode, "vector");
            }

            return node;
        }

        /// <summary>
        /// Builds a bare node. Its operands come from edges, not from the JSON object.
        /// </summary>
        static GraphNode<Nodable> DeserializeMultNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(MultScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// moveType and position are always read. fitTerrain and mapId are read only when present,
        /// so older data keeps their created values.
        /// </summary>
        static GraphNode<Nodable> DeserializeMoveActorNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(MoveActorScenarioNode.Create()); // Creating scenario or data node

            MoveActorScenarioNode wpsn = node.Content.decorated as MoveActorScenarioNode;

            wpsn.moveType = (MoveType)serializeNode.ToInt("moveType");
            wpsn.position = TypeDeserializer.DeserializeVector3(serializeNode, "position");
            if (serializeNode.fields.ContainsKey("fitTerrain"))
            {
                wpsn.fitTerrain = serializeNode.ToBoolean("fitTerrain");
            }
            if (serializeNode.fields.ContainsKey("mapId"))
            {
                wpsn.map = (MapEnum)serializeNode.ToInt("mapId");
            }

            return node;
        }

        /// <summary>
        /// Rebuilds a set of mirrors, each with a position, an optional rotation, a prefab, an
        /// emitter flag and its own rays.
        /// </summary>
        static GraphNode<Nodable> DeserializeMirrorsNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(MirrorsScenarioNode.Create()); // Creating scenario or data node

            MirrorsScenarioNode wpsn = node.Content.decorated as MirrorsScenarioNode;
            // The arrays run in parallel, one entry per mirror. positions and rotations hold three
            // floats per mirror, and prefabs, emitters and cRays hold one entry each. rays holds
            // five floats per ray, with the rays of all mirrors stored back to back.
            float[] positions = serializeNode.ToArray<float>("positions");
            float[] rotations = serializeNode.ToArray<float>("rotations");
            float[] rays = serializeNode.ToArray<float>("rays");
            int[] cRays = serializeNode.ToArray<int>("cRays");
            string[] prefabs = serializeNode.ToArray<string>("prefabs");
            int[] emitters = serializeNode.ToArray<int>("emitters");

            // rayPos counts the rays consumed so far, so each mirror starts reading at offset
            // rayPos * 5.
            int rayPos = 0;
            // The loop stops as soon as positions or prefabs runs out, so the number of mirrors
            // built is the smaller of positions.Length / 3 and prefabs.Length.
            for (int posInArray = 0, prefIndex = 0; posInArray < positions.Length && prefIndex < prefabs.Length; posInArray += 3, prefIndex++)
            {
                Mirror mir = new Mirror();
                mir.position = new Vector3(positions[posInArray], positions[posInArray + 1], positions[posInArray + 2]);
                // Rotations are Euler angles in degrees. A missing or too short rotations array
                // gives Quaternion.identity for the mirrors it does not cover.
                mir.rotation = rotations != null && rotations.Length > posInArray + 2 ? Quaternion.Euler(rotations[posInArray], rotations[posInArray + 1], rotations[posInArray + 2]) : Quaternion.identity;
                mir.prefab = prefabs[prefIndex];
                // Convert.ToBoolean turns any non-zero emitter value into true and zero into
                // false.
                mir.isEmitter = Convert.ToBoolean(emitters[prefIndex]);
                // Parse all rays according to the current rayPos
                for (int pRayIndex = rayPos * 5, i = 0; i < cRays[prefIndex] && pRayIndex < rays.Length; pRayIndex += 5, i++)
                {
                    // Each ray is five floats: an orientation quaternion x, y, z, w followed by a
                    // distance. With cRays [2, 1], the first mirror reads rays at offsets 0 and 5
                    // and leaves rayPos at 2, so the second mirror starts at offset 10.
                    MirrorRay ray = new MirrorRay();
                    ray.orientation = new Quaternion(rays[pRayIndex], rays[pRayIndex + 1], rays[pRayIndex + 2], rays[pRayIndex + 3]);
                    ray.distance = rays[pRayIndex + 4];
                    mir.rays.Add(ray);
                    rayPos++;
                }

                wpsn.mirrors.Add(mir);
            }
            wpsn.actorKey = serializeNode.ToString("key");
            // numMirror is read directly from the JSON. It is not derived from the number of
            // mirrors built above.
            wpsn.numMirror = serializeNode.ToInt("numMirror");
            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeMapNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(MapScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        static GraphNode<Nodable> DeserializeManageTimerNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ManagerTimerScenarioNode.Create()); // Creating scenario or data node

            ManagerTimerScenarioNode wpsn = node.Content.decorated as ManagerTimerScenarioNode;

            // When "control" is missing, the node defaults to STOP.
            wpsn.timercontrol = serializeNode.fields.ContainsKey("control") ? (TimerControlEnum)serializeNode.ToInt("control") : TimerControlEnum.STOP;
            // triggerOnStop is read only for START. Other controls keep the value set by Create.
            if (wpsn.timercontrol == TimerControlEnum.START)
            {
                wpsn.triggerOnStop = serializeNode.ToBoolean("triggerOnStop");
            }

            return node;
        }

        /// <summary>
        /// Builds a bare node. The look target comes from outside the JSON object.
        /// </summary>
        static GraphNode<Nodable> DeserializeLookAtNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(LookAtScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// Reads which interactive UI part to lock, cast to InteractiveUIEnum.
        /// </summary>
        static GraphNode<Nodable> DeserializeLockUINode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(LockUIScenarioNode.Create()); // Creating scenario or data node

            LockUIScenarioNode wpsn = node.Content.decorated as LockUIScenarioNode;

            wpsn.uiPart = (Assets.Source.Type.Enum.InteractiveUIEnum)serializeNode.ToInt("uiPart");

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeLengthNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(LengthScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        static GraphNode<Nodable> DeserializeISObjectiveValid(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(IsObjectiveValidScenarioNode.Create()); // Creating scenario or data node

            IsObjectiveValidScenarioNode wpsn = node.Content.decorated as IsObjectiveValidScenarioNode;

            // The "objectiveId" value is stored in the node's mask field.
            wpsn.mask = serializeNode.ToInt("objectiveId");

            return node;
        }

        /// <summary>
        /// Reads the interaction setup: actor, marker, radius, scale and offset.
        /// </summary>
        static GraphNode<Nodable> DeserializeInteractNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(InteractScenarioNode.Create()); // Creating scenario or data node

            InteractScenarioNode wpsn = node.Content.decorated as InteractScenarioNode;
            // interaction is optional and is read as an unsigned 32-bit value.
            if (serializeNode.fields.ContainsKey("interaction"))
            {
                wpsn.interaction = serializeNode.ToUInt32("interaction");
            }
            wpsn.actorKey = serializeNode.ToString("actorKey");
            wpsn.interoMarker = serializeNode.ToString("interoMarker");
            // Newer data uses "interactRadius" and older data uses "talkRadius". Whichever is
            // present fills interactRadius.
            wpsn.interactRadius = serializeNode.fields.ContainsKey("interactRadius") ? serializeNode.ToFloat("interactRadius") : serializeNode.ToFloat("talkRadius");
            wpsn.driveQuest = serializeNode.ToBoolean("driveQuest");
            wpsn.scale = TypeDeserializer.DeserializeVector3(serializeNode, "scale");
            wpsn.offset = TypeDeserializer.DeserializeVector3(serializeNode, "offset");
            wpsn.marker = serializeNode.ToString("marker");
            // Marker details are read only when the marker string is non-empty.
            if (!wpsn.marker.Equals(string.Empty))
            {
                float[] pos = serializeNode.ToArray<float>("markerPosition");
                wpsn.markerRadius = serializeNode.ToFloat("markerRadius");
                // hasMarkerPosition is read only when its key exists.
                if (serializeNode.fields.ContainsKey("hasMarkerPosition"))
                {
                    wpsn.hasMarkerPosition = serializeNode.ToBoolean("hasMarkerPosition");
                }
                // The marker position is applied only when exactly three floats are present. Any
                // other length leaves markerPosition at its created value.
                if (pos.Length == 3)
                {
                    wpsn.markerPosition = new Vector3(pos[0], pos[1], pos[2]);
                }
            }



            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeHorseStatNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(HorseStatsScenarioNode.Create());


            return node;
        }

        /// <summary>
        /// Reads the three display flags, the arrow direction and the highlighted UI element.
        /// </summary>
        static GraphNode<Nodable> DeserializeHightlightNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(HighlightUIScenarioNode.Create()); // Creating scenario or data node

            HighlightUIScenarioNode wpsn = node.Content.decorated as HighlightUIScenarioNode;

            wpsn.arrow = serializeNode.ToBoolean("arrow");
            wpsn.info = serializeNode.ToBoolean("info");
            wpsn.halo = serializeNode.ToBoolean("halo");

            wpsn.arrowDirection = (Prisaro.Enum.DirectionEnum)serializeNode.ToInt("direction");

            wpsn.highlightElement = (InteractiveUIEnum)serializeNode.ToInt("uiId");

            // Titles are read only for arrow highlights whose data contains "enableSubtitle". The
            // title tuple is filled even when that flag is false, and the subtitle tuple only when
            // it is true.
            if (wpsn.arrow && serializeNode.fields.ContainsKey("enableSubtitle"))
            {
                wpsn.titleTuple.file = serializeNode.ToString("titleFile");
                wpsn.titleTuple.key = serializeNode.ToString("titleKey");

                wpsn.enableArrowSubTitle = serializeNode.ToBoolean("enableSubtitle");
                if (wpsn.enableArrowSubTitle)
                {
                    wpsn.subTitleTuple.file = serializeNode.ToString("subTitleFile");
                    wpsn.subTitleTuple.key = serializeNode.ToString("subTitleKey");
                }
            }
            return node;
        }

        /// <summary>
        /// Uses the same element-driven cast of "ui" as the show and update readers. There are no
        /// extra flags for buttons.
        /// </summary>
        static GraphNode<Nodable> DeserializeHideUINode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(HideUIScenarioNode.Create()); // Creating scenario or data node

            HideUIScenarioNode wpsn = node.Content.decorated as HideUIScenarioNode;

            wpsn.element = (UIElementEnum)serializeNode.ToInt("element");

            if (wpsn.element == UIElementEnum.TEXT)
            {
                wpsn.text = (UniqueTextId)serializeNode.ToInt("ui");
            }
            else if (wpsn.element == UIElementEnum.IMAGE)
            {
                wpsn.image = (UniqueImageId)serializeNode.ToInt("ui");
            }
            else
            {
                wpsn.button = (UniqueButtonId)serializeNode.ToInt("ui");
            }

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeHideHightlightNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(HideHighlightUIScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// Reads the target map as a plain integer, unlike other readers that cast their map id to
        /// MapEnum.
        /// </summary>
        static GraphNode<Nodable> DeserializeGuideToMapNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(GuideToMapScenarioNode.Create()); // Creating scenario or data node

            GuideToMapScenarioNode wpsn = node.Content.decorated as GuideToMapScenarioNode;

            wpsn.mapId = serializeNode.ToInt("mapId");

            return node;
        }

        /// <summary>
        /// Reads a grid-based path: its name, origin and rotation, the grid size, the first cell,
        /// and the movement limits.
        /// </summary>
        static GraphNode<Nodable> DeserializeGridPathNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(PathGridScenarioNode.Create()); // Creating scenario or data node

            PathGridScenarioNode wpsn = node.Content.decorated as PathGridScenarioNode;
            wpsn.pathName = serializeNode.ToString("pathName");
            wpsn.origin = TypeDeserializer.DeserializeVector3(serializeNode, "origin");
            wpsn.rotation = TypeDeserializer.DeserializeQuaternion(serializeNode, "rotation");

            int width = 0, height = 0, w = 0, f = 0;
            // Four integers packed under "dimension" come back in the order width, height, first
            // x, first z.
            TypeDeserializer.Deserialize4PackInt(serializeNode, "dimension", ref width, ref height, ref w, ref f);
            wpsn.gridWidth = width;
            wpsn.gridHeight = height;
            wpsn.firstX = w;
            wpsn.firstZ = f;

            wpsn.bounceDistance = serializeNode.ToFloat("bounceDist");
            wpsn.firstDirection = serializeNode.ToInt("firstDirection");
            wpsn.maxExecutionTime = serializeNode.ToFloat("maxExecTime");
            wpsn.maxSpeed = serializeNode.ToFloat("maxSpeed");
            // The optional "scales" holds five integers in the order left turn, left diagonal,
            // forward, right diagonal, right turn. When the key is present, the array needs at
            // least five entries. When it is absent, the scales keep their created values.
            if (serializeNode.fields.ContainsKey("scales"))
            {
                int[] scales = serializeNode.ToArray<int>("scales");
                wpsn.leftTurnScale = scales[0];
                wpsn.leftDiagScale = scales[1];
                wpsn.forwardScale = scales[2];
                wpsn.rightDiagScale = scales[3];
                wpsn.rightTurnScale = scales[4];
            }
            return node;
        }

        /// <summary>
        /// Reads the id of the cut scene whose camera is released, from the same "cutScene" key the
        /// cut scene reader uses.
        /// </summary>
        static GraphNode<Nodable> DeserializeFreeCutSceneCameraNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(FreeCutSceneCameraScenarioNode.Create()); // Creating scenario or data node

            FreeCutSceneCameraScenarioNode wpsn = node.Content.decorated as FreeCutSceneCameraScenarioNode;

            wpsn.cutSceneId = serializeNode.ToInt("cutScene");

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeFreezeNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(FreezePlayerScenarioNode.Create()); // Creating scenario or data node


            return node;
        }

        /// <summary>
        /// Reads no settings from the JSON object.
        /// </summary>
        static GraphNode<Nodable> DeserializeFollowPathNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(FollowPathScenarioNode.Create()); // Creating scenario or data node

            // wpsn is specialise case for the current node
            FollowPathScenarioNode wpsn = node.Content.decorated as FollowPathScenarioNode;


            //No parametter, we just want to create an empty node that results with a true

            return node;
        }

        /// <summary>
        /// optimalDist is always read. offset is read only when present.
        /// </summary>
        static GraphNode<Nodable> DeserializeFollowAgentNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(FollowAgentScenarioNode.Create()); // Creating scenario or data node

            // wpsn is specialise case for the current node
            FollowAgentScenarioNode wpsn = node.Content.decorated as FollowAgentScenarioNode;

            wpsn.optimalDistance = serializeNode.ToFloat("optimalDist");
            if (serializeNode.fields.ContainsKey("offset"))
            {
                wpsn.offset = TypeDeserializer.DeserializeVector3(serializeNode, "offset");
            }

            return node;
        }


        /// <summary>
        /// Appends each float of "list" in order to the node's existing list.
        /// </summary>
        static GraphNode<Nodable> DeserializeFloatListNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(FloatListScenarioNode.Create()); // Creating scenario or data node

            FloatListScenarioNode wpsn = node.Content.decorated as FloatListScenarioNode;

            float[] fArray = serializeNode.ToArray<float>("list");
            for (int i = 0; i < fArray.Length; i++)
                wpsn.list.Add(fArray[i]);

            return node;
        }

        /// <summary>
        /// Reads the currency amount as an integer.
        /// </summary>
        static GraphNode<Nodable> DeserializeGrindSoftNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(GrindSoftCurrencyScenarioNode.Create()); // Creating scenario or data node


            // wpsn is specialise case for the current node
            GrindSoftCurrencyScenarioNode wpsn = node.Content.decorated as GrindSoftCurrencyScenarioNode;

            wpsn.amount = serializeNode.ToInt("amount");

            return node;
        }

        /// <summary>
        /// Registered for WATCH_COMPETITION. Reads the competition id as a plain integer.
        /// </summary>
        static GraphNode<Nodable> DeserializeFetchCompetitionNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WatchCompetitionScenarioNode.Create()); // Creating scenario or data node


            // wpsn is specialise case for the current node
            WatchCompetitionScenarioNode wpsn = node.Content.decorated as WatchCompetitionScenarioNode;

            wpsn.competitionId = serializeNode.ToInt("competitionId");

            return node;
        }

        /// <summary>
        /// The JSON key "fitTerrain" fills applyTerrainHeight.
        /// </summary>
        static GraphNode<Nodable> DeserializeExtractPositionNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ExtractPositionScenarioNode.Create()); // Creating scenario or data node

            ExtractPositionScenarioNode wpsn = node.Content.decorated as ExtractPositionScenarioNode;
            wpsn.applyTerrainHeight = serializeNode.ToBoolean("fitTerrain");


            return node;
        }

        /// <summary>
        /// Reads the activity type, cast to GrindableActivityType, and the count that is required.
        /// </summary>
        static GraphNode<Nodable> DeserializeFetchActivityNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(GrindActivityScenarioNode.Create()); // Creating scenario or data node


            // wpsn is specialise case for the current node
            GrindActivityScenarioNode wpsn = node.Content.decorated as GrindActivityScenarioNode;

            wpsn.activity = (GrindableActivityType)serializeNode.ToInt("activity");
            wpsn.count = serializeNode.ToInt("count");

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeExtractFloatNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ExtractFloatScenarioNode.Create()); // Creating scenario or data node

            //No parametter, we just want to create an empty node that results with a true

            return node;
        }

        static GraphNode<Nodable> DeserializeEndNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(EndScenarioNode.Create()); // Creating scenario or data node

            EndScenarioNode wpsn = node.Content.decorated as EndScenarioNode;
            // cleanActors falls back to the older "clean" key. cleanDialogs defaults to false when
            // its key is missing.
            wpsn.cleanActors = serializeNode.fields.ContainsKey("cleanActors") ? serializeNode.ToBoolean("cleanActors") : serializeNode.ToBoolean("clean");
            wpsn.cleanDialogs = serializeNode.fields.ContainsKey("cleanDialogs") ? serializeNode.ToBoolean("cleanDialogs") : false;

            return node;
        }

        /// <summary>
        /// Shared by EMPTY and SPEED_TUTORIAL in the read table, so both types parse to the same
        /// node class.
        /// </summary>
        static GraphNode<Nodable> DeserializeEmptyNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(EmptyScenarioNode.Create()); // Creating scenario or data node

            //No parametter, we just want to create an empty node that results with a true

            return node;
        }

        /// <summary>
        /// Reads the dialog id, its file, and the player-freeze, skip and hide-UI flags.
        /// </summary>
        static GraphNode<Nodable> DeserializeDialogNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(DialogScenarioNode.Create()); // Creating scenario or data node

            DialogScenarioNode wpsn = node.Content.decorated as DialogScenarioNode;

            wpsn.freezePlayer = serializeNode.ToBoolean("freezePlayer");
            wpsn.dialogId = serializeNode.ToInt("dialog");
            wpsn.file = serializeNode.ToString("file");
            wpsn.skippable = serializeNode.ToBoolean("skippable");
            wpsn.hideUIDuringDialog = serializeNode.ToBoolean("hideUI");
            // old quests have no skippable nor file fields, stops compilation (retro-compatibility)
            if (wpsn.file == string.Empty || wpsn.file == null)
            {
                // An empty or null file marks older data. The node is then made skippable and uses
                // the "Dialogs" file, which overrides the skippable value read above.
                wpsn.skippable = true;
                wpsn.file = "Dialogs";
            }

            return node;
        }

        /// <summary>
        /// Reads the camera lock and the cut scene id.
        /// </summary>
        static GraphNode<Nodable> DeserializeCutSceneNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(CutSceneScenarioNode.Create()); // Creating scenario or data node

            CutSceneScenarioNode wpsn = node.Content.decorated as CutSceneScenarioNode;

            wpsn.lockCamera = serializeNode.ToBoolean("lockCamera");
            wpsn.cutSceneId = serializeNode.ToInt("cutScene");
            // The optional nested "cutscene" object is parsed by CutSceneParser into a full cut
            // scene, in addition to the id read above.
            if (serializeNode.fields.ContainsKey("cutscene"))
            {
                wpsn.cutScene = Avocadow.Parser.CutSceneParser.DeserializeCutScene(serializeNode.ToJSON("cutscene"));
            }
            return node;
        }

        /// <summary>
        /// Reads the spawn rotation, prefab, key and marker.
        /// </summary>
        static GraphNode<Nodable> DeserializeCreateActorNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(CreateActorScenarioNode.Create()); // Creating scenario or data node

            CreateActorScenarioNode wpsn = node.Content.decorated as CreateActorScenarioNode;

            wpsn.rotation = TypeDeserializer.DeserializeQuaternion(serializeNode, "rotation");
            wpsn.prefab = serializeNode.ToString("prefab");
            wpsn.key = serializeNode.ToString("key");
            wpsn.marker = serializeNode.ToString("marker");
            // markerSize defaults to 0 when its key is missing.
            wpsn.markerSize = serializeNode.fields.ContainsKey("markerSize") ? serializeNode.ToFloat("markerSize") : 0;
            // euler is derived from rotation rather than read, so the two fields agree after
            // parsing.
            wpsn.euler = wpsn.rotation.eulerAngles;

            return node;
        }

        /// <summary>
        /// Reads only whether the counter counts as a score.
        /// </summary>
        static GraphNode<Nodable> DeserializeCounterNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(CounterScenarioNode.Create()); // Creating scenario or data node

            CounterScenarioNode wpsn = node.Content.decorated as CounterScenarioNode;

            wpsn.isScore = serializeNode.ToBoolean("isScore");
            return node;
        }

        /// <summary>
        /// Reads the map, the objective id, the marker names, the zone size and the drive flag.
        /// </summary>
        static GraphNode<Nodable> DeserializeDefineObjectiveNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(DefineQuestObjectiveScenarioNode.Create()); // Creating scenario or data node

            // wpsn is specialise case for the current node
            DefineQuestObjectiveScenarioNode wpsn = node.Content.decorated as DefineQuestObjectiveScenarioNode;

            wpsn.mapId = serializeNode.ToInt("mapId");
            wpsn.objectiveId = serializeNode.ToInt("objectiveId");
            // Older data has a single "marker", which fills both the out-of-map and in-map
            // markers. Newer data gives the two markers separately.
            if (serializeNode.fields.ContainsKey("marker"))
            {
                wpsn.outMapMarker = serializeNode.ToString("marker");
                wpsn.inMapMarker = serializeNode.ToString("marker");
            }
            else
            {
                wpsn.outMapMarker = serializeNode.ToString("outMapMarker");
                wpsn.inMapMarker = serializeNode.ToString("inMapMarker");
            }
            wpsn.zoneSize = serializeNode.ToFloat("zoneSize");
            wpsn.driveQuest = serializeNode.ToBoolean("driveQuest");


            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeDistanceNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(DistanceScenarioNode.Create()); // Creating scenario or data node


            return node;
        }

        /// <summary>
        /// Reads the countdown length as a whole number of seconds.
        /// </summary>
        static GraphNode<Nodable> DeserializeCountdownNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(CountDownScenarioNode.Create()); // Creating scenario or data node

            CountDownScenarioNode wpsn = node.Content.decorated as CountDownScenarioNode;

            wpsn.numSeconds = serializeNode.ToInt("numSeconds");


            return node;
        }

        /// <summary>
        /// Reads the control mode and casts it to ControlDirMode.
        /// </summary>
        static GraphNode<Nodable> DeserializeControlModeNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ChangeControlScenarioNode.Create()); // Creating scenario or data node

            // wpsn is specialise case for the current node
            ChangeControlScenarioNode wpsn = node.Content.decorated as ChangeControlScenarioNode;

            wpsn.mode = (Prisaro.Model.ControlDirMode)serializeNode.ToInt("mode");

            return node;
        }

        /// <summary>
        /// Fills a collect zone from position, radius, cell size, distance bounds, item count and a
        /// packed dimension value.
        /// </summary>
        static GraphNode<Nodable> DeserializeCollectGroupNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(CollectItemsGroupScenarioNode.Create()); // Creating scenario or data node

            // wpsn is specialise case for the current node
            CollectItemsGroupScenarioNode wpsn = node.Content.decorated as CollectItemsGroupScenarioNode;
            // A new CollectZone is created here, so every zone setting below is written into a
            // fresh object that belongs to this node.
            wpsn.collectZone = new CollectZone();

            wpsn.coin = serializeNode.ToString("coin");
            wpsn.feedback = serializeNode.ToString("feedback");
            wpsn.collectZone.position = TypeDeserializer.DeserializeVector3(serializeNode, "position");
            wpsn.collectZone.catchRadius = serializeNode.ToFloat("catch");
            wpsn.collectZone.cellSize = serializeNode.ToFloat("cellSize");
            wpsn.collectZone.minDist = serializeNode.ToFloat("minDist");
            wpsn.collectZone.maxDist = serializeNode.ToFloat("maxDist");
            wpsn.collectZone.numItems = serializeNode.ToInt("numItems");

            int width = 0, height = 0, offset = 0, isManhattan = 0;
            // "dimension" packs the width, the height, a corner bitmask and a Manhattan flag. Only
            // the exact value 1 turns manhattan on.
            TypeDeserializer.Deserialize4PackInt(serializeNode, "dimension", ref width, ref height, ref offset, ref isManhattan);
            wpsn.collectZone.width = width;
            wpsn.collectZone.height = height;
            wpsn.collectZone.manhattan = isManhattan == 1 ? true : false;
            // The corner bits are 1 for top right, 2 for top left, 4 for bottom left and 8 for
            // bottom right. For example, an offset of 6 (0b0110) sets topLeft and bottomLeft and
            // clears the other two.
            wpsn.collectZone.topLeft = (offset & 0b0010) != 0 ? true : false;
            wpsn.collectZone.topRight = (offset & 0b0001) != 0 ? true : false;
            wpsn.collectZone.bottomLeft = (offset & 0b0100) != 0 ? true : false;
            wpsn.collectZone.bottomRight = (offset & 0b1000) != 0 ? true : false;

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeCloseDialogNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(CloseDialogScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        static GraphNode<Nodable> DeserializeWatchClickNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WatchClickScenarioNode.Create()); // Creating scenario or data node

            WatchClickScenarioNode wpsn = node.Content.decorated as WatchClickScenarioNode;
            // The clicked UI part is always read. triggerOnce is read only when present.
            wpsn.uiPart = (InteractiveUIEnum)serializeNode.ToInt("uiPart");

            if (serializeNode.fields.ContainsKey("triggerOnce"))
            {
                wpsn.triggerOnce = serializeNode.ToBoolean("triggerOnce");
            }

            return node;
        }

        /// <summary>
        /// Reads the new quest state and casts it to QuestState.
        /// </summary>
        static GraphNode<Nodable> DeserializeChangeQuestStateNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ChangeQuestStateScenarioNode.Create()); // Creating scenario or data node

            ChangeQuestStateScenarioNode wpsn = node.Content.decorated as ChangeQuestStateScenarioNode;

            wpsn.newState = (QuestState)serializeNode.ToInt("state");

            return node;
        }

        /// <summary>
        /// Reads a single visibility flag.
        /// </summary>
        static GraphNode<Nodable> DeserializeNPCVisibilityNode(JSON serializeNode) {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ChangeNPCVisibilityScenarioNode.Create()); // Creating scenario or data node

            ChangeNPCVisibilityScenarioNode wpsn = node.Content.decorated as ChangeNPCVisibilityScenarioNode;

            wpsn.visibility = serializeNode.ToBoolean("visibility");

            return node;
        }

        /// <summary>
        /// Reads six change flags and six new values. Every value is read whether or not its flag
        /// is set. The keys pair up with the fields they fill: changeMS and newMS go to the max
        /// speed, TS to the target speed, AS to the angular speed, DF and AF to the decelerator and
        /// accelerator factors, and SF to the stop factor.
        /// </summary>
        static GraphNode<Nodable> DeserializeLocomotionNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ChangeAgentLocomotionScenarioNode.Create()); // Creating scenario or data node

            ChangeAgentLocomotionScenarioNode wpsn = node.Content.decorated as ChangeAgentLocomotionScenarioNode;

            wpsn.changeMaxSpeed = serializeNode.ToBoolean("changeMS");
            wpsn.changeTargetSpeed = serializeNode.ToBoolean("changeTS");
            wpsn.changeAngularSpeed = serializeNode.ToBoolean("changeAS");
            wpsn.changeDecceleratorFactor = serializeNode.ToBoolean("changeDF");
            wpsn.changeAcceleratorFactor = serializeNode.ToBoolean("changeAF");
            wpsn.changeStopFactor = serializeNode.ToBoolean("changeSF");

            wpsn.newTargetSpeed = serializeNode.ToFloat("newTS");
            wpsn.newMaxSpeed = serializeNode.ToFloat("newMS");
            wpsn.angularSpeed = serializeNode.ToFloat("newAS");
            wpsn.acceleratorFactor = serializeNode.ToFloat("newAF");
            wpsn.decceleratorFactor = serializeNode.ToFloat("newDF");
            wpsn.stopFactor = serializeNode.ToFloat("newSF");

            // The affected actor comes from "key".
            wpsn.actorKey = serializeNode.ToString("key");

            return node;
        }

        /// <summary>
        /// The JSON key "drive" fills driveObjective. The other four values map to fields of the
        /// same name.
        /// </summary>
        static GraphNode<Nodable> DeserializeCatchNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(CatchScenarioNode.Create()); // Creating scenario or data node
            // wpsn is specialise case for the current node
            CatchScenarioNode wpsn = node.Content.decorated as CatchScenarioNode;

            wpsn.catchRadius = serializeNode.ToFloat("catchRadius");
            wpsn.catchTime = serializeNode.ToFloat("catchTime");
            wpsn.decreaseScale = serializeNode.ToFloat("decreaseScale");
            wpsn.catchBar = serializeNode.ToBoolean("catchBar");
            wpsn.driveObjective = serializeNode.ToBoolean("drive");

            return node;
        }

        /// <summary>
        /// Reads the target state from "state", the same key the wait reader uses.
        /// </summary>
        static GraphNode<Nodable> DeserializeApplicationStateNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(ChangeApplicationStateScenarioNode.Create()); // Creating scenario or data node

            ChangeApplicationStateScenarioNode wpsn = node.Content.decorated as ChangeApplicationStateScenarioNode;

            wpsn.newState = (Prisaro.Model.ApplicationState)serializeNode.ToInt("state");

            return node;
        }

        /// <summary>
        /// Reads a single pause flag.
        /// </summary>
        static GraphNode<Nodable> DeserializeAIEnvironmentNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(AIEnvironmentNodeScenarioNode.Create()); // Creating scenario or data node

            AIEnvironmentNodeScenarioNode wpsn = node.Content.decorated as AIEnvironmentNodeScenarioNode;

            wpsn.pause = serializeNode.ToBoolean("pause");

            return node;
        }

        /// <summary>
        /// Reads only triggerOnce, as the Or reader does. Its inputs come from edges.
        /// </summary>
        static GraphNode<Nodable> DeserializeAndNode(JSON serializeNode)
        {
            // We create the  graph nodal element of the good type
            GraphNode<Nodable> node = new GraphNode<Nodable>(AndScenarioNode.Create()); // Creating scenario or data node


            // wsn is specialise case for the current node
            AndScenarioNode wpsn = node.Content.decorated as AndScenarioNode;

            wpsn.triggerOnce = serializeNode.ToBoolean("triggerOnce");

            return node;
        }

        /// <summary>
        /// The item id and the quantity are both read as unsigned 32-bit values.
        /// </summary>
        static GraphNode<Nodable> DeserializeAddItemNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(AddItemScenarioNode.Create()); // Creating scenario or data node

            // wsn is specialise case for the current node
            AddItemScenarioNode wpsn = node.Content.decorated as AddItemScenarioNode;

            wpsn.itemId = serializeNode.ToUInt32("itemId");
            wpsn.quantity = serializeNode.ToUInt32("quantity");

            return node;
        }

        /// <summary>
        /// Reads the extra time as a float.
        /// </summary>
        static GraphNode<Nodable> DeserializeAddTimeNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(AddTimeScenarioNode.Create()); // Creating scenario or data node

            // wpsn is specialise case for the current node
            AddTimeScenarioNode wpsn = node.Content.decorated as AddTimeScenarioNode;

            wpsn.extraTime = serializeNode.ToFloat("extraTime");

            return node;
        }

        /// <summary>
        /// The JSON key "agentKey" fills the node's key field.
        /// </summary>
        static GraphNode<Nodable> DeserializeAgentReferenceNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(AgentReferenceScenarioNode.Create()); // Creating scenario or data node

            AgentReferenceScenarioNode wpsn = node.Content.decorated as AgentReferenceScenarioNode;

            wpsn.key = serializeNode.ToString("agentKey");

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializePlayerQuestNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(PlayerQuestScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// Builds a bare node. Its operands come from edges.
        /// </summary>
        static GraphNode<Nodable> DeserializeAddNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(AddScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// Reads only whether the accumulator counts as a score.
        /// </summary>
        static GraphNode<Nodable> DeserializeAccuNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(AccumulatorScenarioNode.Create()); // Creating scenario or data node

            AccumulatorScenarioNode wpsn = node.Content.decorated as AccumulatorScenarioNode;
            wpsn.isScore = serializeNode.ToBoolean("isScore");

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeLockItemPanelPagingNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(LockItemPanelPagingScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// Reads the soft and hard currency amounts as integers.
        /// </summary>
        static GraphNode<Nodable> DeserializeAddCurrencyNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(AddCurrencyScenarioNode.Create()); // Creating scenario or data node

            AddCurrencyScenarioNode wpsn = node.Content.decorated as AddCurrencyScenarioNode;

            wpsn.softCurrency = serializeNode.ToInt("softCurrency");
            wpsn.hardCurrency = serializeNode.ToInt("hardCurrency");

            return node;
        }

        static GraphNode<Nodable> DeserializeUpdateCurrentHorseNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(UpdateCurrentHorseScenarioNode.Create()); // Creating scenario or data node

            UpdateCurrentHorseScenarioNode wpsn = node.Content.decorated as UpdateCurrentHorseScenarioNode;

            // The JSON keys "speed", "jump" and "stamina" fill the matching level fields.
            wpsn.levelForSpeed = serializeNode.ToInt("speed");
            wpsn.levelForJump = serializeNode.ToInt("jump");
            wpsn.levelForStamina = serializeNode.ToInt("stamina");

            // Item ids are read as unsigned integers. The list is trimmed to at most 17 entries by
            // dropping ids from the end.
            List<uint> itemIds = new List<uint>(serializeNode.ToArray<UInt32>("itemIds"));
            while (itemIds.Count > 17)
            {
                itemIds.RemoveAt(itemIds.Count - 1);
            }
            // Every id except the last three is copied in order into wpsn.itemIds. With 17 ids,
            // indexes 0 to 13 are copied.
            for (int i = 0; i < itemIds.Count - 3; i++)
            {
                wpsn.itemIds[i] = itemIds[i];
            }
            // The trailing ids, from the last one down to index wpsn.itemIds.Count, go into
            // itemIdsFallback at position i minus that count. For example, if wpsn.itemIds holds
            // 14 slots and 17 ids were read, ids 16, 15 and 14 land in fallback slots 2, 1 and 0.
            for (int i = itemIds.Count - 1; i >= wpsn.itemIds.Count; i--)
            {
                wpsn.itemIdsFallback[i - wpsn.itemIds.Count] = itemIds[i];
            }

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeWatchWheedleNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(WatchWheedleScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeDriveQuestNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(DriveQuestScenarioNode.Create()); // Creating scenario or data node

            return node;
        }

        /// <summary>
        /// Reads a single marker name.
        /// </summary>
        static GraphNode<Nodable> DeserializeMarkerNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(MarkerScenarioNode.Create()); // Creating scenario or data node

            MarkerScenarioNode wpsn = node.Content.decorated as MarkerScenarioNode;
            wpsn.marker = serializeNode.ToString("marker");

            return node;
        }

        /// <summary>
        /// Reads the stamp mask as a plain integer.
        /// </summary>
        static GraphNode<Nodable> DeserializeHasStampNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(HasStampScenarioNode.Create()); // Creating scenario or data node

            HasStampScenarioNode wpsn = node.Content.decorated as HasStampScenarioNode;

            wpsn.mask = serializeNode.ToInt("mask");
            return node;
        }

        /// <summary>
        /// Reads the sequence id and casts it to AnimatedSequenceEnum.
        /// </summary>
        static GraphNode<Nodable> DeserializePlayAnimatedSequenceNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(PlayAnimatedSequenceScenarioNode.Create()); // Creating scenario or data node

            PlayAnimatedSequenceScenarioNode wpsn = node.Content.decorated as PlayAnimatedSequenceScenarioNode;
            wpsn.sequence = (AnimatedSequenceEnum)serializeNode.ToInt("sequence");

            return node;
        }

        /// <summary>
        /// Registered for BRIDGE_BEHAVIOUR. Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeBridgeNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(AddBridgeBehaviourScenarioNode.Create()); // Creating scenario or data node
            return node;
        }

        /// <summary>
        /// Registered for JUMP_BEHAVIOUR. Builds a bare node with no settings.
        /// </summary>
        static GraphNode<Nodable> DeserializeJumpNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(AddJumpBehaviourScenarioNode.Create()); // Creating scenario or data node
            return node;
        }

        /// <summary>
        /// Registered for TAG_WAYPOINT. Stores a waypoint id and the tag name attached to it.
        /// </summary>
        static GraphNode<Nodable> DeserializeTagWaypointNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(TagPathScenarioNode.Create()); // Creating scenario or data node

            TagPathScenarioNode wpsn = node.Content.decorated as TagPathScenarioNode;
            wpsn.waypointId = serializeNode.ToInt("waypointId");
            wpsn.tagName = serializeNode.ToString("tag");

            return node;
        }


        /// <summary>
        /// Reads three integers and casts them to the inventory UI type, main state and sub state.
        /// </summary>
        static GraphNode<Nodable> DeserializeUpdateInventoryUIStateNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(UpdateInventoryUIStateScenarioNode.Create());

            UpdateInventoryUIStateScenarioNode wpsn = node.Content.decorated as UpdateInventoryUIStateScenarioNode;

            wpsn.inventoryType = (UpdateInventoryUIStateScenarioNode.InventoryUIType)serializeNode.ToInt("inventoryType");
            wpsn.inventoryMainState = (InventoryUIMainState)serializeNode.ToInt("mainState");
            wpsn.inventorySubState = (InventoryUISubState)serializeNode.ToInt("subState");

            return node;
        }

        /// <summary>
        /// Reads the required jump, speed and stamina as integers, plus triggerOnce.
        /// </summary>
        static GraphNode<Nodable> DeserializeHorseByRequirementNode(JSON serializeNode)
        {
            GraphNode<Nodable> node = new GraphNode<Nodable>(HorseByRequirementScenarioNode.Create());

            HorseByRequirementScenarioNode wpsn = node.Content.decorated as HorseByRequirementScenarioNode;

            wpsn.jump = serializeNode.ToInt("jump");
            wpsn.speed = serializeNode.ToInt("speed");
            wpsn.stamina = serializeNode.ToInt("stamina");
            wpsn.triggerOnce = serializeNode.ToBoolean("triggerOnce");

            return node;
        }

        /// <summary>
        /// Parse Json file into a quest model.
        /// </summary>
        /// <param name="data">json data to parse</param>
        /// <returns>The graph representing the quest</returns>
        public static Graph<Nodable> Parse(JSON data)
        {
            // A new graph is built on every call, and nothing is cached between parses.
            Graph<Nodable> graph = new Graph<Nodable>(true);

            //
            // Read the nodes
            //

            JSON[] lNodes = data.ToArray<JSON>("node");

            // Nodes are added in array order. The edge ids below index graph.Nodes, so they rely
            // on each node keeping the position it had in the "node" array.
            for (int i = 0; i < lNodes.Length; i++)
            {
                // The "type" integer is cast to ScenarioType and looked up directly. A type that
                // is not registered throws KeyNotFoundException and stops the whole parse.
                Func<JSON, GraphNode<Nodable>> func = scenarioReadFunc[(ScenarioType)lNodes[i].ToInt("type")];
                // A null entry in the table would give a null node, which is still passed to
                // AddNode rather than skipped.
                GraphNode<Nodable> node = (func == null) ? null : func(lNodes[i]);
                graph.AddNode(node);
            }

            //
            // Read the edges
            //

            if (data.fields.ContainsKey("connection"))
            {
                //New Format deserialisation
                int[] lEdges = data.ToArray<int>("connection");
                // In the newer format each edge is three integers: parent id, child id and the
                // parent's output index. The child side of the NodeConnection is always 0. For
                // example, [0, 2, 1, 2, 3, 0] feeds output 1 of node 0 into node 2, then output 0
                // of node 2 into node 3.
                for (int i = 0; i < lEdges.Length; i += 3)
                {
                    int idParentNode = lEdges[i];
                    int idChildNode = lEdges[i + 1];
                    int index = lEdges[i + 2];
                    graph.BindNodes(graph.Nodes[idParentNode], graph.Nodes[idChildNode], 0, new NodeConnection(index, 0));
                }
            }
            else
            {
                //Legacy 
                int[] lEdges = data.ToArray<int>("edges");
                // In the legacy format each edge is four integers, and the child's input index is
                // given explicitly instead of being fixed at 0. A trailing incomplete group makes
                // the reads past the array end throw IndexOutOfRangeException.
                for (int i = 0; i < lEdges.Length; i += 4)
                {
                    int idParentNode = lEdges[i];
                    int idChildNode = lEdges[i + 1];
                    int idParentOValue = lEdges[i + 2];
                    int idChildIValue = lEdges[i + 3];
                    graph.BindNodes(graph.Nodes[idParentNode], graph.Nodes[idChildNode], 0, new NodeConnection(idParentOValue, idChildIValue));
                }
            }

            // The returned graph holds every node read, bound by whichever edge format the data
            // used.
            return graph;
        }

    }
}
