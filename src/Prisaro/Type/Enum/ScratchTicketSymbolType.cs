/*
 * Six scratch ticket symbols, numbered from SAPHIR_MASK at 0 to MAP at 5.
 */
namespace Prisaro.Type.Enum
{
    public enum ScratchTicketSymbolType
    {
        SAPHIR_MASK = 0,
        GOLD_MASK,
        WOOD_MASK,
        HORSE_SHOE,
        FEATHER,
        MAP,
    }
}
