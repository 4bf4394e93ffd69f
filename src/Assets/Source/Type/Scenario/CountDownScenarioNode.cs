/*
 * Drives an on-screen countdown as a scenario step. Execute stores the service, models and node
 * id, builds a timer from numSeconds and calls StartCountDown, which binds the tick and stop
 * handlers, freezes the player, locks the UI and shows the countdown text. Output 0 fires as soon
 * as the countdown starts. Output 1 fires from the stop handler, after the player is unfrozen and
 * the UI lock is freed, so a graph can branch on either moment. Clean only hides the countdown
 * text.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;

using Assets.Source.Type.Enum;

using Ownion.Service;

using QuestTool.Scenario;

using Assets.Source.Service;

using Ownion.Context;
using Ownion.Event;

namespace Assets.Source.Type.Scenario
{
    public class CountDownScenarioNode : ScenarioNode
    {

        private int _nodeId;
        private Timer _countDownTimer;

        private PlayerModel _playerModel;
        private ScenarioService _scenarioService;
        private UIModel _uiModel;

        public CountDownScenarioNode()
        {
            // Default countdown length, also the first number shown by StartCountDown.
            numSeconds = 3;
            _scenarioType = ScenarioType.COUNTDOWN;
        }

        public int numSeconds { get; set; }

        public static Nodable Create()
        {
            var data = new CountDownScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)QuestToolEnum.COUNTDOWN;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            _playerModel = service.GetModel<PlayerModel>();
            _uiModel = service.GetModel<UIModel>();
            _scenarioService = service;
            _nodeId = nodeId;
            // StartCountDown reads the timer, service, UI model and node id stored here, so it
            // only works after these assignments.
            _countDownTimer = new Timer(numSeconds + 1f, 1, false, _playerModel.environment);
            StartCountDown();
        }

        private void StartCountDown()
        {
            _countDownTimer.stopped.Dispose();
            _countDownTimer.ticked.Dispose();
            _countDownTimer.stopped.Bind(CountDownTimerEndHandler);
            _countDownTimer.ticked.Bind(CountDownTimerTickedHandler);
            _countDownTimer.Start();

            _scenarioService.Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, true));

            _uiModel.ActiveLockUI(InteractiveUIEnum.NONE);

            // Output 0 fires here, right after the freeze and lock, without waiting for the timer.
            actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));

            // The text is filled before it is shown, so the first frame already reads numSeconds.
            UIManager.UniqueTextManager.instance.UpdateUniqueText((uint)UniqueTextId.COUNTDOWN, numSeconds.ToString());
            UIManager.UniqueTextManager.instance.ShowUniqueText((uint)UniqueTextId.COUNTDOWN);
        }

        void CountDownTimerTickedHandler(Timer t)
        {
            // The cast truncates toward zero: a difference of 2.7 shows "2", while 0.9 or -0.5
            // both become 0 and fall to the "Go" branch.
            var time = (int)(t.time - t.totalTime);

            if (time > 0)
            {
                UIManager.UniqueTextManager.instance.UpdateUniqueText((uint)UniqueTextId.COUNTDOWN, time.ToString());
            }
            else
            {
                UIManager.UniqueTextManager.instance.UpdateUniqueText((uint)UniqueTextId.COUNTDOWN, "Go");
            }
        }

        void CountDownTimerEndHandler(Timer t)
        {
            UIManager.UniqueTextManager.instance.UpdateUniqueText((uint)UniqueTextId.COUNTDOWN, (numSeconds - 1).ToString());
            UIManager.UniqueTextManager.instance.HideUniqueText((uint)UniqueTextId.COUNTDOWN);
            // The unfreeze and FreeUILock undo the freeze and ActiveLockUI from StartCountDown
            // before output 1 fires.
            _scenarioService.Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));
            _uiModel.FreeUILock();
            actionTerminate.Execute(new Tuple<int, int>(1, _nodeId));
        }

        public override void Clean(QuestTool.Type.AbstractQuest quest)
        {
            UIManager.UniqueTextManager.instance.HideUniqueText((uint)UniqueTextId.COUNTDOWN);
        }
    }
}
