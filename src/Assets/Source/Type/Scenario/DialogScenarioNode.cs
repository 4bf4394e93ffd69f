/*
 * Starts a dialog when the scenario reaches this node and maps how it ends to outputs. Output 0
 * fires when the dialog ends, and output 1 fires when the last line is reached, for dialogs that
 * cannot be skipped. Execute resets the per-run flags, binds to the dialog model's events,
 * optionally freezes the player and hides the UI, then dispatches START_DIALOG. The handlers
 * restore the freeze and UI state, unbind themselves, and use the triggered flags so each output
 * fires at most once per run. Clean marks the node cleaned, unbinds, and stops a dialog still
 * playing.
 */
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using DialogTool.Type;
using Prisaro.Event;
using Prisaro.Model;
using Ownion;
using Ownion.Event;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
  public class DialogScenarioNode : ScenarioNode
  {
    private DialogModel _dialogModel;
    private int _nodeId;
    private ScenarioService _service;
    /// <summary>
    /// Set by Clean so that dialog events arriving after cleanup fire no outputs.
    /// </summary>
    private bool _cleaned;
    private bool _stoppedTriggered;
    private bool _endTriggered;

    public DialogScenarioNode()
    {
      this.dialogId = -1;
      this.freezePlayer = true;
      this.skippable = true;
      this.hideUIDuringDialog = false;
      this.file = string.Empty;
      this._scenarioType = ScenarioType.DIALOG;
    }

    public string file { get; set; }

    public int dialogId { get; set; }

    public bool freezePlayer { get; set; }

    public bool skippable { get; set; }

    public bool hideUIDuringDialog { get; set; }

    public static Nodable Create()
    {
      DialogScenarioNode scenarioNode = new DialogScenarioNode();
      Nodable nodable = new Nodable();
      nodable.decorated = (INodableTarget) scenarioNode;
      scenarioNode.type = 3;
      return nodable;
    }

    public override void Execute(
      ScenarioService service,
      int nodeId,
      AbstractQuest quest,
      bool fromTerminate = false)
    {
      ApplicationModel model = service.GetModel<ApplicationModel>();
      this._cleaned = false;
      this._dialogModel = service.GetModel<DialogModel>();
      this._nodeId = nodeId;
      this._service = service;
      this._stoppedTriggered = false;
      this._endTriggered = false;
      // If a dialog with the same uid is already current, nothing is bound or dispatched in this
      // run.
      if (this._dialogModel.currentDialog != null && (long) this._dialogModel.currentDialog.uid == (long) this.dialogId)
        return;
      if (!this._dialogModel.dialogEnded.HasCallback(new System.Action<uint>(this.DialogEndedHandler)))
        this._dialogModel.dialogEnded.Bind(new System.Action<uint>(this.DialogEndedHandler));
      // Only non-skippable dialogs report reaching the last line, through output 1.
      if (!this.skippable)
        this._dialogModel.lastLineReached.Bind(new System.Action<uint>(this.LastDialogLineReachedHandler));
      if (this.freezePlayer)
      {
        // DialogEndedHandler dispatches FREEZE false when the dialog ends.
        service.Dispatcher.Dispatch((IEvent) new MVCEvent<bool>(PlayerEvent.START_BRAKE_FULL, true));
        service.Dispatcher.Dispatch((IEvent) new MVCEvent<bool>(PlayerEvent.FREEZE, true));
      }
      // The UI is hidden by switching to CUT_SCENE only from IN_GAME, while DialogEndedHandler
      // restores IN_GAME whenever hideUIDuringDialog is set.
      if (this.hideUIDuringDialog && model.applicationState == ApplicationState.IN_GAME)
        this._service.Dispatcher.Dispatch((IEvent) new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.CUT_SCENE));
      this._service.Dispatcher.Dispatch((IEvent) new DialogEvent(DialogEvent.START_DIALOG, this.file, (uint) this.dialogId, this.skippable));
    }

    private void LastDialogLineReachedHandler(uint uid)
    {
      if (this._dialogModel == null || this._cleaned)
        return;
      this._dialogModel.lastLineReached.Unbind(new System.Action<uint>(this.LastDialogLineReachedHandler));
      if (this._endTriggered)
        return;
      this._endTriggered = true;
      this.actionTerminate.Execute(new Tuple<int, int>(1, this._nodeId));
    }

    private void DialogEndedHandler(uint uid)
    {
      // Unfreezing and restoring the UI happen before the cleaned check, so they run even after
      // Clean.
      if (this.freezePlayer)
        this._service.Dispatcher.Dispatch((IEvent) new MVCEvent<bool>(PlayerEvent.FREEZE, false));
      if (this.hideUIDuringDialog)
        this._service.Dispatcher.Dispatch((IEvent) new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
      if (this._dialogModel == null || this._cleaned)
        return;
      this._dialogModel.dialogEnded.Unbind(new System.Action<uint>(this.DialogEndedHandler));
      // Clearing the model makes later calls stop at the null check above.
      this._dialogModel = (DialogModel) null;
      if (this._stoppedTriggered)
        return;
      this._stoppedTriggered = true;
      this.actionTerminate.Execute(new Tuple<int, int>(0, this._nodeId));
    }

    public override void Clean(AbstractQuest quest)
    {
      // Setting both triggered flags blocks any output from a handler that is still pending.
      this._cleaned = true;
      this._stoppedTriggered = true;
      this._endTriggered = true;
      if (this._dialogModel != null)
      {
        if (this._dialogModel.lastLineReached.HasCallback(new System.Action<uint>(this.LastDialogLineReachedHandler)))
          this._dialogModel.lastLineReached.Unbind(new System.Action<uint>(this.LastDialogLineReachedHandler));
        // A bound end handler means DialogEndedHandler has not run for this dialog, so the playing
        // dialog is stopped.
        if (this._dialogModel.dialogEnded.HasCallback(new System.Action<uint>(this.DialogEndedHandler)))
        {
          this._dialogModel.dialogEnded.Unbind(new System.Action<uint>(this.DialogEndedHandler));
          this._dialogModel.StopDialog(this._dialogModel.playingDialogTuple.v0.uid, false);
        }
      }
      this._dialogModel = (DialogModel) null;
      this._nodeId = -1;
      this._service = (ScenarioService) null;
    }
  }
}
