/*
 * Switches the background music: Execute gets the music service from the scenario service,
 * switches to musicId and fires output 0 in the same call.
 */
using Ownion.Service;
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

using Assets.Source.Service;
using Assets.Source.Type.Enum;
using Assets.Source.Type.ConversationData;

using Ownion.Context;

using Prisaro.Service;
namespace Assets.Source.Type.Scenario
{
    public class PlayMusicScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        /// <summary>
        /// No initializer, so an unconfigured node switches to the enum's zero value.
        /// </summary>
        public MusicEnum musicId;

        public PlayMusicScenarioNode()
        {
            _scenarioType = QuestTool.Scenario.ScenarioType.PLAY_MUSIC;
        }

        public static Nodable Create()
        {
            var data = new PlayMusicScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)ConversationScenarioEnum.PLAY_MUSIC;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            var musicService = service.GetService<MusicService>();
            musicService.SwitchMusic(musicId);
            // Output 0 fires in the same call; the switch itself is handled by the music service.
            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }

        public override void Clean(QuestTool.Type.AbstractQuest quest)
        {

        }
    }

}
