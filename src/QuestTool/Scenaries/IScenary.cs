/*
 * Contract pairing an int count query, NumGrabLeft, with a void GrabOne call.
 */
namespace QuestTool.Scenaries
{
    public interface IScenary
    {
        int NumGrabLeft();
        void GrabOne();
    }
}
