/*
 * Plays the transition screen animation and reports its phases as separate outcomes. Execute
 * dispatches PLAY_ANIMATED_UI, fetches the StateMachineWatcher on that animated UI, locks input to
 * the transition canvas locker and subscribes three handlers to the watcher's state enter and exit
 * signals. Entering TransitionIn reports outcome 0, leaving it reports 1, and leaving
 * TransitionOut frees the UI lock and reports 2.
 */
using System;
using Ownion;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Type.Enum;
using Assets.Source.Service;
using Ownion.Event;
using Prisaro.Event;
using Assets.Source.Type.Enum;
using Prisaro.Model;
using AvocadowCore.AI.Core.Msa.Module.Animation;
using UnityEngine;
using QuestTool.Type;

namespace QuestTool.Scenario
{
    public class TransitionScenarioNode : ScenarioNode
    {
        private StateMachineWatcher _watcher;
        private int _nodeId;
        private UIModel _uiModel;

        #region -----<--<0>-->----- Private Fields ----------------------

        /// <summary>
        /// Keys both the play event and the lookup in animatedUICollection.
        /// </summary>
        private Prisaro.Type.Enum.AnimatedUIEnum _transition              = Prisaro.Type.Enum.AnimatedUIEnum.TRANSITION_SCREEN;

        #endregion ------------------------------------------------------


        public static Nodable Create ()
        {
            TransitionScenarioNode node = new TransitionScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = node;
            node.type = (int) ScenarioType.TRANSITION;
            return nodable;
        }

        public TransitionScenarioNode () 
        {
            this._scenarioType = ScenarioType.TRANSITION;
        }

        override public void Execute(Assets.Source.Service.ScenarioService service, int nodeId, Type.AbstractQuest quest, bool fromTerminate = false) {
            this._uiModel = service.GetModel<UIModel>();

            this._nodeId = nodeId;
            service.Dispatcher.Dispatch(new UIEvent(UIEvent.PLAY_ANIMATED_UI, this._transition));

            // The watcher comes from the same animated UI entry that was just asked to play, so
            // its signals describe this transition.
            this._watcher = this._uiModel.animatedUICollection[this._transition].GetBehaviour<StateMachineWatcher>();

            this._uiModel.ActiveLockUI(Assets.Source.Type.Enum.InteractiveUIEnum.TRANSITION_SCREEN_CANVAS_LOCKER);

            this._watcher.stateEnter.Bind(this.EnterTransitionInHandler);
            this._watcher.stateExit.Bind(this.ExitTransitionInHandler);
            // Two handlers share stateExit and each filters on its own state name, so exits of
            // other states are ignored.
            this._watcher.stateExit.Bind(this.StateExitHandler);
        }

        private void EnterTransitionInHandler (AnimatorStateInfo info)
        {
            // IsName is given the full layer-qualified state path.
            if (info.IsName("Base Layer.TransitionIn"))
            {
                // The HasCallback check together with the unbind makes each phase report at most
                // once.
                if (this._watcher.stateEnter.HasCallback(this.EnterTransitionInHandler))
                {
                    this._watcher.stateEnter.Unbind(this.EnterTransitionInHandler);
                    this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, this._nodeId));
                }
            }
        }

        private void ExitTransitionInHandler (AnimatorStateInfo info)
        {
            if (info.IsName("Base Layer.TransitionIn"))
            {
                if (this._watcher.stateExit.HasCallback(this.ExitTransitionInHandler))
                {
                    this._watcher.stateExit.Unbind(this.ExitTransitionInHandler);
                    this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(1, this._nodeId));
                }
            }
        }

        private void StateExitHandler (AnimatorStateInfo info)
        {
            if (info.IsName("Base Layer.TransitionOut"))
            {
                if (this._watcher.stateExit.HasCallback(this.StateExitHandler))
                {
                    // The lock is released only when TransitionOut finishes, so input stays
                    // blocked through the whole animation.
                    this._uiModel.FreeUILock();
                    this._watcher.stateExit.Unbind(this.StateExitHandler);
                    this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(2, this._nodeId));
                }
            }
        }

        override public void Clean (AbstractQuest quest)
        {
            // Unity's object check also treats a destroyed watcher as false; both signals are
            // disposed rather than just unbinding this node's handlers.
            if (this._watcher)
            {
                this._watcher.stateEnter.Dispose();
                this._watcher.stateExit.Dispose();
            }
        }
    }
}
