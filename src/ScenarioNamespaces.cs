// Namespaces of the original project that the scenario nodes import while they use none of their types here.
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

namespace Ownion.IO
{
}

namespace Ownion.Core
{
}

namespace Avocadow.Context
{
}

namespace Ownion.Type.Enum
{
}

namespace Ownion.Logic.Type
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

namespace Assets.Source.Type.Scenario.ActionScenario
{
}

namespace Prisaro.InteractiveUI
{
}
