/*
 * Plays a one-shot sound effect: Execute gets the music service from the scenario service, plays
 * fxId and fires output 0 at once.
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
using Prisaro.Model;
namespace Assets.Source.Type.Scenario
{
    public class PlayFxSoundScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        /// <summary>
        /// Sound played when the node is not configured otherwise.
        /// </summary>
        public SfxSoundEnum fxId = SfxSoundEnum.VALID;

        public PlayFxSoundScenarioNode()
        {
            _scenarioType = QuestTool.Scenario.ScenarioType.PLAY_SOUNDFX;
        }

        public static Nodable Create()
        {
            var data = new PlayFxSoundScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)ConversationScenarioEnum.SOUNDFX;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            var musicService = service.GetService<MusicService>();
            musicService.PlaySfx(fxId);
            // The node does not wait for the sound to finish; output 0 fires in the same call that
            // starts it.
            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }

        public override void Clean(QuestTool.Type.AbstractQuest quest)
        {

        }
    }
}
