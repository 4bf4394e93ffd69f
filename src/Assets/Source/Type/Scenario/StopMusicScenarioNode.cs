/*
 * Stops the background music: Execute gets the music service from the scenario service, calls
 * StopMusic and fires output 0 in the same call.
 */
using Ownion.Service;
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

using Prisaro.Service;

using Assets.Source.Service;
using Assets.Source.Type.Enum;
using Assets.Source.Type.ConversationData;

using Ownion.Context;
namespace Assets.Source.Type.Scenario
{
    public class StopMusicScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        public MusicEnum musicId;

        public StopMusicScenarioNode()
        {
            _scenarioType = QuestTool.Scenario.ScenarioType.STOP_MUSIC;
        }

        public static Nodable Create()
        {
            var data = new StopMusicScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)ConversationScenarioEnum.STOP_MUSIC;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            var musicService = service.GetService<MusicService>();
            // StopMusic is called without an argument, so musicId does not select which music is
            // stopped.
            musicService.StopMusic();
            // Output 0 fires in the same call as the stop request.
            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }

        public override void Clean(QuestTool.Type.AbstractQuest quest)
        {

        }
    }
}
