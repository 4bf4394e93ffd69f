// Namespaces of the original project that the inventory's files import while they use none of their types here.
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
