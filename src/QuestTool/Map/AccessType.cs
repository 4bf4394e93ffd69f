/*
 * Map access directions: ENTER is 0 and EXIT is 1.
 */
namespace QuestTool.Map
{
    public enum AccessType
    {
        ENTER = 0,
        EXIT
    }
}
