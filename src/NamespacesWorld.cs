// Namespaces of the original project that the scenario nodes of the world, the watchers and the AI import while they use none of their types here.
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

