// Namespaces of the original project that first-commit files import while they use none of their types here.
namespace Assets.Source.Type.Signal
{
}

namespace Assets.Source.Type.Quest.Cookbook
{
}

namespace Avocadow.AI.Controller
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

namespace OwnionPerf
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

namespace Assets.Source.View.Button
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

namespace Popup.Event
{
}

namespace Prisaro.Model.Module.Reward
{
}

namespace System.Diagnostics.Contracts
{
}
