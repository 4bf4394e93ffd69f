// Namespaces that the game's files import while none of the types they use stands in them.
namespace Assets.Source.Type.Quest.Cookbook
{
}

namespace Avocadow.AI.Core.Msa.Type
{
}

namespace Avocadow.Core.RootMotion
{
}

namespace Avocadow.Core.Log
{
}

namespace Avocadow.Debug
{
}

namespace Avocadow.DepthPhysic
{
}

namespace Avocadow.Type.Meta
{
}

namespace AvocadowCore.Type.Condition
{
}

namespace AvocadowCore.Type.Extension
{
}

namespace AvocadowCore.Type.Regulator
{
}

namespace AvocadowCore.Util.Tools
{
}

namespace Ownion.Common
{
}

namespace Ownion.Control
{
}

namespace Ownion.Helper
{
}

namespace Ownion.Utils
{
}

namespace Ownion.ICommand
{
}

namespace Ownion.MVC
{
}

namespace Ownion.Management
{
}

namespace Ownion.Network
{
}

namespace Ownion.Output
{
}

namespace Ownion.Shared.Type
{
}

namespace Ownion.Signal
{
}

namespace Ownion.State
{
}

namespace Ownion.Type.Signal
{
}

namespace Ownion.Util.Logger
{
}

namespace Ownion.View
{
}

namespace Prisaro.Command
{
}

namespace Prisaro.Constant
{
}

namespace Prisaro.Core
{
}

namespace Prisaro.Manager
{
}

namespace Prisaro.Model.Interface
{
}

namespace Prisaro.Model.Log
{
}

namespace Prisaro.Model.RoadMap
{
}

namespace Prisaro.Service.Data
{
}

namespace Prisaro.Service.Matrix
{
}

namespace Prisaro.State
{
}

namespace Prisaro.Type.Signal
{
}

namespace Prisaro.View.Component
{
}

namespace Assets.Source.Asset.Command.Enum
{
}

namespace Ownion.Type.Deferred
{
}

namespace JsonIO.Type
{
}

namespace Ownion.Model.Command
{
}

namespace QuestTool.Signal.Event
{
}

namespace QuestTool.Signal.Type
{
}

namespace QuestTool.Type.Step
{
}

namespace UIManager.Model
{
}

namespace Avocadow.AI.Core.Msa.Updater
{
}

namespace Ownion.Event.Responder
{
}

namespace Avocadow.Resource
{
}

namespace Ownion.Log
{
}

namespace Ownion.Notifier
{
}

namespace Signal.Core
{
}

namespace Assets.Source.Controller.CompositingEvent
{
}

namespace Assets.Source.Model.Customization
{
}

namespace Assets.Source.Model.Inventory
{
}

namespace Assets.Source.Service.UI
{
}

namespace OwnionPerf.Service
{
}

namespace Prisaro.Controller.Inventory
{
}

namespace Prisaro.Utils
{
}

namespace Avocadow.Bind
{
}

namespace Ownion.Perf
{
}

namespace Ownion.Resource
{
}

namespace Avocadow.Measure
{
}

namespace Assets.Source.AI.Core
{
}

namespace Ownion.Behaviourcore.base_graph.element
{
}

namespace Popup.Event
{
}

namespace Assets.Source.View.Map.Mono
{
}

namespace Assets.Source.Configuration
{
}

namespace Ownion.Watcher
{
}

namespace Prisaro.Model.Module.Reward
{
}

namespace System.Diagnostics.Contracts
{
}

namespace Valmetec.Core
{
}

namespace Valmetec.Event
{
}

namespace Valmetec.Mediator
{
}

namespace Prisaro.Interface.CommandHandler
{
}

namespace Prisaro.Constants
{
}

namespace Prisaro.Event.Signal
{
}

namespace Avocadow.Perf
{
}

namespace Avocadow.Interp
{
}

namespace UIManager.Navigation
{
}

namespace Avocadow.Model
{
}

namespace QuestTool.Type.FSM
{
}

namespace QuestToolEditor.Type
{
}

namespace Ownion.Logic.Type
{
}

namespace Avocadow.Mathematics.Geometry
{
}

namespace Avocadow.Context
{
}

namespace Avocadow.AI.Core.Msa.Steering
{
}

namespace UnityEngine.UI.ProceduralImage
{
}

namespace UnityEngine.UI.Extensions
{
}

namespace QuestTool.State
{
}

namespace Prisaro.SquadAI.Goals
{
}

namespace Prisaro.Spine.Attachment
{
}

namespace Ownion.IO
{
}

namespace Ownion.Command
{
}

namespace NodalEditorPlugin
{
}

namespace Avocadow.Pool.Simple
{
}

namespace Avocadow.Geometry
{
}

namespace Avocadow.Controller
{
}

namespace Assets.Source.Event
{
}

namespace UIManager.DialogUI
{
}

namespace Ownion.Property
{
}

namespace Avocadow.AI.Core.Msa.Animation.Type
{
}

namespace Assets.Source.Properties
{
}

namespace Prisaro.Model.Quest.Contextual
{
}

namespace Avocadow.AI.Core.Msa.Message.Body
{
}

namespace Ownion.Node
{
}

namespace Assets.Source.View.QuestView
{
}

namespace QuestTool.QuestView
{
}

namespace Avocadow.HFSM
{
}

namespace Avocadow.Helper
{
}

namespace QuestTool.State.Node
{
}

namespace Ownion.Core
{
}

namespace Ownion.Type.Enum
{
}

namespace Assets.Source.View.Menu
{
}

namespace Assets.Source.Type.HUD
{
}

namespace Avocadow.AI.Core.Msa.Mock
{
}

namespace Avocadow.ExpressionParser
{
}

namespace Assets.Source.Type.Scenario.ValueNode
{
}

namespace Prisaro.InteractiveUI
{
}
