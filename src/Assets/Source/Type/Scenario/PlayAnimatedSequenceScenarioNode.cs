/*
 * Plays an animated sequence and switches the application state around it. Execute subscribes to
 * the sequence model's started and ended signals, then dispatches START_SEQUENCE; on start the
 * state changes to ANIMATED_SEQUENCE, and on end it returns to IN_GAME, reports outcome 0 and
 * cleans itself up. The node completes only when the sequence ends, not when it is started.
 */
using Avocadow.NodalEditor;
using Prisaro.Type.Enum;
using Assets.Source.Service;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Avocadow.Type;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
    public class PlayAnimatedSequenceScenarioNode : QuestTool.Scenario.ScenarioNode
    {
		#region ----><---- Public Fields ----------------------------------------

        /// <summary>
        /// Sequence requested through the START_SEQUENCE event; NONE by default.
        /// </summary>
        public AnimatedSequenceEnum sequence = AnimatedSequenceEnum.NONE;

		#endregion

        #region ----><---- Private Fields -----------------------------------

        private int                         _nodeId     = -1;
        /// <summary>
        /// Quest and service are stored because the ended handler runs after Execute returns and
        /// needs them to dispatch and to call Clean.
        /// </summary>
        private AbstractQuest               _quest;
        private ScenarioService             _service;
		private AnimatedSequenceModel _animatedSequenceModel;

		#endregion

        #region ----><---- Static Functions ------------------------------------

        public static Nodable Create ()
        {
            PlayAnimatedSequenceScenarioNode node = new PlayAnimatedSequenceScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = node;
            node.type = (int) QuestTool.Scenario.ScenarioType.PLAY_ANIMATED_SEQUENCE;
            return nodable;
        }

        #endregion

        #region ----><---- Constructors -----------------------------------

        public PlayAnimatedSequenceScenarioNode () 
        {
            this._scenarioType = QuestTool.Scenario.ScenarioType.PLAY_ANIMATED_SEQUENCE;
        }

        override public void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            this._quest     = quest;
            this._nodeId    = nodeId;
            this._service   = service;
            this._animatedSequenceModel = service.GetModel<AnimatedSequenceModel>();

            // Binding before the dispatch means the handlers are already in place if the model
            // raises started or ended while the event is being handled.
            this._animatedSequenceModel.started.Bind(this.AnimatedSequenceStartedHandler);
            this._animatedSequenceModel.ended.Bind(this.AnimatedSequenceEndedHandler);

            this._service.Dispatcher.Dispatch(new MVCEvent<AnimatedSequenceEnum>(AnimatedSequenceEvent.START_SEQUENCE, this.sequence));
        }

        private void AnimatedSequenceStartedHandler (bool a)
        {
            // The handler unbinds itself so only the first start changes the state; the bool
            // payload is not read.
            this._animatedSequenceModel.started.Unbind(this.AnimatedSequenceStartedHandler);
            this._service.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.ANIMATED_SEQUENCE));
        }

        private void AnimatedSequenceEndedHandler (bool a)
        {
            this._service.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
            // State goes back to IN_GAME before completion is reported, so the next node starts
            // with the game state restored.
            this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, this._nodeId));

            this.Clean(this._quest);
        }

		#endregion


        #region ----><---- Public & Protected Functions -------------------------

        override public void Clean (AbstractQuest quest)
        {
            if (this._animatedSequenceModel != null)
            {
                this._animatedSequenceModel.started.Unbind(this.AnimatedSequenceStartedHandler);
                this._animatedSequenceModel.ended.Unbind(this.AnimatedSequenceEndedHandler);
                // Clearing the model reference makes repeated Clean calls a no-op.
                this._animatedSequenceModel = null;
            }
        }
		#endregion
    }
}
