/*
 * Quest kinds with explicit values: NONE is -1, gameplay types go from 0 to 22, then TUTORIAL 30,
 * PS 60 and SIDE_QUEST 100, so a default zero value means RUN.
 */
namespace QuestTool.Type
{
    public enum QuestType
    {
        NONE = -1,

        RUN = 0,
        CATCH_ME = 1,
        COLLECT_SEQUENCE = 2,
        COLLECT_FREE = 3,
        FOLLOW_RABBIT = 4,
        SEARCH_AND_RESCUE = 5,
        RUN_ARCADE = 6,
        FOLLOW_BIRD = 7,
        TIME_ATTACK = 8,
        HIKING = 9,
        /// <summary>
        /// No member takes 10, and numbering resumes at 11 here.
        /// </summary>
        GO_TO = 11,
        HUNT = 12,
        RESCUE = 13,
        PURSUIT = 14,
        RACE = 15,
        DELIVERY = 16,
        FOLLOW = 17,
        GATHER_INFO = 18,
        PHOTOGRAPH = 19,
        SWITCH_BUTTON = 20,
        SWITCH_MIRROR = 21,
        SWITCH_SYMBOL = 22,

        TUTORIAL = 30,

        PS = 60,

        SIDE_QUEST = 100
    }
}
