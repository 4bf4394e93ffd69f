/*
 * Personality stamp quest kinds: FOLLOW is 0, GATE 1 and SCARY 2.
 */
namespace QuestTool.Enum
{
    public enum PersonalityStampQuestType
    {
        FOLLOW = 0,
        GATE,
        SCARY
    }
}
