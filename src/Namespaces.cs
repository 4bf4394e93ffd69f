// Namespaces of the original project that first-commit files import while they use none of their types here.
namespace Avocadow.Core.RootMotion
{
}

namespace Ownion.Control
{
}

namespace Ownion.Helper
{
}

namespace Ownion.Output
{
}

namespace Ownion.Util.Logger
{
}

namespace Prisaro.Model.Interface
{
}

namespace Prisaro.Service.Data
{
}

namespace Prisaro.View
{
}

namespace Prisaro.State
{
}

namespace OwnionPerf
{
}

namespace Ownion.State
{
}

namespace Ownion.Util
{
}

namespace Avocadow.AI.Core.Msa.Updater
{
}
