/*
 * Quest states numbered implicitly; PRE_RUNNING is declared last, so its value is 5.
 */
namespace QuestTool.Enum
{
    public enum QuestState
    {
        WAITING = 0,
        RUNNING,
        SUCCESS,
        FAILURE,
        CANCEL,
        PRE_RUNNING
    }
}
