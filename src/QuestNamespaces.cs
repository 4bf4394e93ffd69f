// Namespaces of the original project that the quest mediators import while they use none of their types here.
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
