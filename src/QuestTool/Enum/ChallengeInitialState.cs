/*
 * Initial challenge states: ENABLE is 0, DISABLE 1 and COOKING 2.
 */
namespace QuestTool.Enum
{
    public enum ChallengeInitialState
    {
        ENABLE = 0,
        DISABLE,
        COOKING
    }
}
