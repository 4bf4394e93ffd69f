/*
 * Shows the current dialog in a Unity UI panel, driven by DialogModel signals bound in
 * ModelsReady. When a dialog starts, its first line decides the path: with an actor portrait, the
 * panel animates through Show and Hide, and END_DIALOG is dispatched when the Hide state exits.
 * Without one, the panel switches straight to a stay state and is hidden directly. Each changed
 * line refreshes the portrait, actor name, text, and next button, and substitutes player, horse,
 * or NPC name variables. A null line ends the dialog. Pressing next dispatches NEXT_LINE, and the
 * model answers with another line change.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Source.Asset;
using Avocadow.Type;
using AvocadowCore.AI.Core.Msa.Module.Animation;
using DialogTool.Enum;
using DialogTool.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Ownion.Event;
using Ownion.Mediator;
using OwnionLang.Model;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    //INITIALIZING MEDIATOR: operations to prepare the manager (listener, variables, cache...).
    [AddComponentMenu("Scripts/Prisaro/Mediator/Dialog/DialogUIMediator")]
    public class DialogUIMediator : AbstractMediator
    {
        /// <summary>
        /// The placeholder token is built by putting the key name in place of "%" in the model's
        /// delimiter pattern. GetVariableText compares a line's variables against this exact token.
        /// </summary>
        private static readonly string PLAYER_NAME = DialogModel.TRANSLATE_KEY_DELIMITER.Replace("%", DialogModel.TRANSLATE_KEY_PLAYER_NAME);
        private static readonly string CURRENT_HORSE_NAME = DialogModel.TRANSLATE_KEY_DELIMITER.Replace("%", DialogModel.TRANSLATE_KEY_CURRENT_HORSE_NAME);

        /// <summary>
        /// These sizes and margins are in canvas units and feed the rect offsets set in
        /// UpdateBackgroundLayout.
        /// </summary>
        private static readonly float TEXT_BACKGROUND_HEIGHT = 165f;
        private static readonly float TEXT_BACKGROUND_VERTICAL_TOP_MARGIN = 50f;
        private static readonly float TEXT_BACKGROUND_VERTICAL_BOTTOM_MARGIN = 50f;
        private static readonly float TEXT_BACKGROUND_HORIZONTAL_LEFT_MARGIN = 50f;
        private static readonly float TEXT_BACKGROUND_HORIZONTAL_RIGHT_MARGIN = 55f;
        private static readonly float TEXT_BACKGROUND_OFFSET = 300f;
        private static readonly float TEXT_BACKGROUND_OFFSET2 = 250f;

        /// <summary>
        /// Extra top padding is used when no actor name row is shown, so the text box keeps a
        /// similar top gap.
        /// </summary>
        private static readonly int DIALOGBOX_LAYOUT_TOP_MARGIN_WITH_ACTORNAME = 15;
        private static readonly int DIALOGBOX_LAYOUT_TOP_MARGIN_WITHOUT_ACTORNAME = 30;

        [SerializeField]
        private NPCLibrary _npcLibrary;

        [SerializeField]
        private Animator _dialogAnimator;

        [SerializeField]
        private Image _characterImage;

        [SerializeField]
        private Image _dialogBoxBackground;

        [SerializeField]
        private VerticalLayoutGroup _dialogBoxVerticalLayout;

        [SerializeField]
        private GameObject _actorTextRoot;

        [SerializeField]
        private GameObject _dialogTextRoot;

        [SerializeField]
        private Button _nextButton;

        [SerializeField]
        private Canvas _dialogCanvas;

        private Text _actorText;
        private Text _dialogText;

        private DialogModel _dialogModel;
        private HorsesModel _horsesModel;
        private LangModel _langModel;
        private UserModel _userModel;
        private CameraModel _cameraModel;

        private LoadAssetService _loadAssetService;

        /// <summary>
        /// Maps an NPC translation variable name to the NPC name translated once in ModelsReady,
        /// for use by GetVariableText.
        /// </summary>
        private Dictionary<string, string> _NPC_TRANSTION_VARIABLE_NAMES = new Dictionary<string, string>();

        private StateMachineWatcher _watcher;

        /// <summary>
        /// These stay -1 until OnDialogPlayed loads the dialog file and the actor-name file.
        /// OnLineChanged uses both ids for text lookups.
        /// </summary>
        private int _fileId = -1;
        private int _actorTranslationFileId = -1;

        /// <summary>
        /// True when the first line's actor has a matching facial expression. This chooses between
        /// the animated Show/Hide path and the immediate GotoStay0/GotoStay path for the whole
        /// dialog.
        /// </summary>
        private bool _dialogContainsActor;

        // Called after the object is fully initialized
        public override void Initialize()
        {
            // Passing true also finds Text components on inactive children, because the roots may
            // be hidden at startup.
            _actorText = _actorTextRoot.GetComponentInChildren<Text>(true);
            _dialogText = _dialogTextRoot.GetComponentInChildren<Text>(true);

            _watcher = _dialogAnimator.GetBehaviour<StateMachineWatcher>();

            _dialogModel = WaitModel<DialogModel>();
            _horsesModel = WaitModel<HorsesModel>();
            _langModel = WaitModel<LangModel>();
            _userModel = WaitModel<UserModel>();
            _cameraModel = WaitModel<CameraModel>();

            _loadAssetService = GetService<LoadAssetService>();
        }

        // Called when the manager will be destroyed; free memory of some cache objects
        public override void Destroy()
        {
            // Each handler is unbound only if it is currently bound. Some, such as dialogEnded and
            // stateExit, are bound only for certain dialogs.
            if (_watcher != null && _watcher.stateExit.HasCallback(OnStateExit))
            {
                _watcher.stateExit.Unbind(OnStateExit);
            }

            if (_dialogModel != null)
            {
				if (_dialogModel.dialogPlayed.HasCallback(OnDialogPlayed))
				{
					_dialogModel.dialogPlayed.Unbind(OnDialogPlayed);
				}

				if (_dialogModel.dialogEnded.HasCallback(OnDialogEnded))
				{
					_dialogModel.dialogEnded.Unbind(OnDialogEnded);
				}

				if (_dialogModel.lineChanged.HasCallback(OnLineChanged))
				{
					_dialogModel.lineChanged.Unbind(OnLineChanged);
				}
			}

			if (_cameraModel != null && _cameraModel.uiHiddenForPicture.HasCallback(UIHiddenForPictureHandler))
			{
				_cameraModel.uiHiddenForPicture.Unbind(UIHiddenForPictureHandler);
			}
		}

        // Called when all models are injected; setup signals/slots...
        public override void ModelsReady()
        {
            // An entry is skipped when its variable name is empty. Dictionary.Add throws if two
            // NPCs share the same variable name.
            for(int i=0; i<_npcLibrary.npcs.Count; i++)
            {
                if (!string.IsNullOrEmpty(_npcLibrary.npcs[i].npcNameTranslationVariable))
                {
                    _NPC_TRANSTION_VARIABLE_NAMES.Add(_npcLibrary.npcs[i].npcNameTranslationVariable, _langModel.GetText(_langModel.LoadFileFromName(_npcLibrary.npcs[i].npcTranslationTuple.file), _npcLibrary.npcs[i].npcTranslationTuple.key));
                }
            }

            _dialogModel.dialogPlayed.Bind(OnDialogPlayed);
            _dialogModel.lineChanged.Bind(OnLineChanged);

			// A dialog may already be playing before this mediator is ready. Replaying the play
			// and line handlers brings the UI into step with it.
			Dialog dialog = _dialogModel.playingDialogTuple.v0;

			if(dialog != null)
			{
				OnDialogPlayed(dialog);
				OnLineChanged(dialog.currentLine);
			}

			_cameraModel.uiHiddenForPicture.Bind(UIHiddenForPictureHandler);
		}

        /// <summary>
        /// Only direct children of the animator's object are toggled, so the animator object itself
        /// stays active and keeps receiving triggers.
        /// </summary>
        private void SetDialogUIActive(bool active)
        {
            foreach (Transform child in _dialogAnimator.transform)
            {
                child.gameObject.SetActive(active);
            }
        }

        private void OnStateExit(AnimatorStateInfo info)
        {
            if (info.IsName("Base Layer.ShowState"))
            {
            }
            else if (info.IsName("Base Layer.HideState"))
            {
                if (_watcher.stateExit.HasCallback(OnStateExit))
                {
                    _watcher.stateExit.Unbind(OnStateExit);
                }

                SetDialogUIActive(false);

                // The Hide state has finished at this point, so the dialog end is reported only
                // after the closing animation.
                Dispatcher.Dispatch(new DialogEvent(DialogEvent.END_DIALOG, _dialogModel.playingDialogTuple.v0.uid, true));
            }
        }

        private void OnDialogPlayed(Dialog dialog)
        {
            _fileId = _langModel.LoadFileFromName(dialog.translatedFile);
            _actorTranslationFileId = _langModel.LoadFileFromName(DialogActor.ACTOR_TRANSLATION_FILE);

            // The dialog must have at least one line, because the first line alone decides the
            // portrait path.
            DialogActor actor = _dialogModel.GetActorById(dialog.lines[0].actorId);

            FacialExpression facialExpression = actor != null ? actor.GetFacialExpressionByType(dialog.lines[0].facialExpression) : null;
            _dialogContainsActor = facialExpression != null;

            if (_dialogContainsActor)
            {
				// Portrait dialogs finish through the Hide animation and OnStateExit, so the
				// model's dialogEnded must not also hide the panel. Other dialogs listen to it
				// directly.
				if (_dialogModel.dialogEnded.HasCallback(OnDialogEnded))
				{
					_dialogModel.dialogEnded.Unbind(OnDialogEnded);
				}
            }
			else
			{
				if (!_dialogModel.dialogEnded.HasCallback(OnDialogEnded))
				{
					_dialogModel.dialogEnded.Bind(OnDialogEnded);
				}
            }

            UpdateBackgroundLayout(dialog);

            SetDialogUIActive(true);

            if (_dialogContainsActor)
            {
                if (!_watcher.stateExit.HasCallback(OnStateExit))
                {
                    _watcher.stateExit.Bind(OnStateExit);
                }

                // stateExit is bound before Show is triggered, so that the later Hide exit is
                // caught.
                _dialogAnimator.SetTrigger("Show");
            }
            else
            {
                _dialogAnimator.SetTrigger("GotoStay0");
            }
        }

        private void OnDialogEnded(uint dialogId)
        {
            // Fires only for dialogs without a portrait, since OnDialogPlayed binds it only in
            // that case.
            _dialogAnimator.SetTrigger("GotoStay");

            SetDialogUIActive(false);
        }

        /// <summary>
        /// The offsets are relative to the anchors chosen below. For BOTTOM, anchored to the bottom
        /// edge, y runs from 50 to 165+50=215, giving a 165-high box 50 above the bottom. For TOP,
        /// y runs from -215 to -50 under the top edge. For MIDDLE, it runs from -82.5 to 82.5
        /// around the centre. For CENTER horizontally, the box is inset 50 on the left and 55 on
        /// the right. Any layout value not handled here leaves that axis at offset 0, and the
        /// vertical anchors stay unchanged.
        /// </summary>
        private void UpdateBackgroundLayout(Dialog dialog)
        {
            Vector2 offsetMin = Vector2.zero;
            Vector2 offsetMax = Vector2.zero;

            switch (dialog.backgroundLayout.horizontalLayout)
            {
                case DialogBackgroundHorizontalLayoutType.CENTER:
                    offsetMin.x = TEXT_BACKGROUND_HORIZONTAL_LEFT_MARGIN;
                    offsetMax.x = -TEXT_BACKGROUND_HORIZONTAL_RIGHT_MARGIN;
                    break;
                case DialogBackgroundHorizontalLayoutType.FULL:
                    offsetMin.x = TEXT_BACKGROUND_OFFSET2;
                    offsetMax.x = -TEXT_BACKGROUND_OFFSET2;
                    break;
                case DialogBackgroundHorizontalLayoutType.LEFT:
                    offsetMin.x = TEXT_BACKGROUND_HORIZONTAL_LEFT_MARGIN;
                    offsetMax.x = -TEXT_BACKGROUND_OFFSET;
                    break;
                case DialogBackgroundHorizontalLayoutType.RIGHT:
                    offsetMin.x = TEXT_BACKGROUND_OFFSET;
                    offsetMax.x = -TEXT_BACKGROUND_HORIZONTAL_RIGHT_MARGIN;
                    break;
            }

            switch (dialog.backgroundLayout.verticalLayout)
            {

                case DialogBackgroundVerticalLayoutType.BOTTOM:
                    offsetMin.y = TEXT_BACKGROUND_VERTICAL_BOTTOM_MARGIN;
                    offsetMax.y = TEXT_BACKGROUND_HEIGHT + TEXT_BACKGROUND_VERTICAL_TOP_MARGIN;

                    _dialogBoxBackground.rectTransform.anchorMin = Vector2.zero;
                    _dialogBoxBackground.rectTransform.anchorMax = Vector2.right;
                    _dialogBoxBackground.rectTransform.pivot = Vector2.right * 0.5f;

                    break;

                case DialogBackgroundVerticalLayoutType.MIDDLE:
                    offsetMin.y = -TEXT_BACKGROUND_HEIGHT * 0.5f;
                    offsetMax.y = TEXT_BACKGROUND_HEIGHT * 0.5f;

                    _dialogBoxBackground.rectTransform.anchorMin = Vector2.up * 0.5f;
                    _dialogBoxBackground.rectTransform.anchorMax = new Vector2(1, 0.5f);
                    _dialogBoxBackground.rectTransform.pivot = Vector2.one * 0.5f;

                    break;

                case DialogBackgroundVerticalLayoutType.TOP:
                    offsetMin.y = -(TEXT_BACKGROUND_HEIGHT + TEXT_BACKGROUND_VERTICAL_BOTTOM_MARGIN);
                    offsetMax.y = -TEXT_BACKGROUND_VERTICAL_TOP_MARGIN;

                    _dialogBoxBackground.rectTransform.anchorMin = Vector2.up;
                    _dialogBoxBackground.rectTransform.anchorMax = Vector2.one;
                    _dialogBoxBackground.rectTransform.pivot = new Vector2(0.5f, 1);

                    break;
            }

            _dialogBoxBackground.rectTransform.offsetMin = offsetMin;
            _dialogBoxBackground.rectTransform.offsetMax = offsetMax;
        }

        private void OnLineChanged(DialogLine line)
        {
            // A null line means the dialog has no more lines to show.
            if (line != null)
			{
				Tuple<Dialog, bool> currentDialogTuple = _dialogModel.playingDialogTuple;

                DialogActor actor = _dialogModel.GetActorById(line.actorId);
                FacialExpression facialExpression = actor != null ? actor.GetFacialExpressionByType(line.facialExpression) : null;

                if (facialExpression != null)
                {
                    // The sprite is reloaded only when the current sprite's name differs from the
                    // file-name part of the thumbnail path. Otherwise the loaded sprite is kept.
                    if (_characterImage.sprite == null || _characterImage.sprite.name.CompareTo(Path.GetFileName(facialExpression.thumbnail)) != 0)
					{
						_characterImage.sprite = !string.IsNullOrEmpty(facialExpression.thumbnail) ? _loadAssetService.LoadSpriteAsset(facialExpression.thumbnail) : null;
					}
				}
				else
				{
                    _characterImage.sprite = null;
                }

                // With no sprite, a Unity Image draws a plain rectangle, so alpha 0 hides it.
                _characterImage.color = _characterImage.sprite != null ? Color.white : new Color(1f, 1f, 1f, 0f);

                // The model's flag both shows and enables the next button for this line.
                // OnNextTouched disables it until the next change.
                _nextButton.interactable = currentDialogTuple.v1;
                _nextButton.gameObject.SetActive(currentDialogTuple.v1);

                if (actor != null)
				{
                    _actorText.text = _langModel.GetText(_actorTranslationFileId, actor.localizedNameId);
                    _dialogBoxVerticalLayout.padding.top = DIALOGBOX_LAYOUT_TOP_MARGIN_WITH_ACTORNAME;
                    _actorTextRoot.SetActive(true);
                }
				else
				{
					_actorText.text = string.Empty;
                    _dialogBoxVerticalLayout.padding.top = DIALOGBOX_LAYOUT_TOP_MARGIN_WITHOUT_ACTORNAME;
                    _actorTextRoot.SetActive(false);
                }

                _dialogText.supportRichText = line.isRichText;
                // After the translated text is set, each listed variable token is replaced with
                // its value from GetVariableText. Unknown tokens are replaced by themselves, so
                // they stay in the text.
                _dialogText.text = _langModel.GetText(_fileId, line.localizedTextId);

                if (line.stringVars != null)
				{
					for (int i = 0; i < line.stringVars.Count; i++)
					{
                        _dialogText.text = _dialogText.text.Replace(line.stringVars[i], GetVariableText(line.stringVars[i]));
                    }
                }

                // IndexOf finds the first equal line. For a 3-line dialog, reaching index 2 (3-1)
                // dispatches LAST_LINE_REACHED.
                if (currentDialogTuple.v0.lines.IndexOf(line) == currentDialogTuple.v0.lines.Count - 1)
                {
                    Dispatcher.Dispatch(new DialogEvent(DialogEvent.LAST_LINE_REACHED, _dialogModel.playingDialogTuple.v0.uid, true));
                }
            }
			else
			{
				if (_dialogContainsActor)
				{
                    // The Hide exit is caught by OnStateExit, which then hides the panel and
                    // dispatches END_DIALOG.
                    if (!_watcher.stateExit.HasCallback(OnStateExit))
                    {
                        _watcher.stateExit.Bind(OnStateExit);
                    }

                    _dialogAnimator.SetTrigger("Hide");
                }
				else
				{
                    // Without a portrait, there is no closing animation to wait for, so the panel
                    // is hidden and END_DIALOG is dispatched immediately.
                    _dialogAnimator.SetTrigger("GotoStay");

                    SetDialogUIActive(false);

                    Dispatcher.Dispatch(new DialogEvent(DialogEvent.END_DIALOG, _dialogModel.playingDialogTuple.v0.uid, true));
                }
            }
        }

        public void OnNextTouched()
        {
            // Disabling the button first stops repeated presses from sending several NEXT_LINE
            // events before the next line arrives.
            _nextButton.interactable = false;

            Dispatcher.Dispatch(new DialogEvent(DialogEvent.NEXT_LINE));
        }

		/// <summary>
		/// Player name is checked first, then current horse name, then NPC variables. Any other
		/// variable is returned unchanged.
		/// </summary>
		private string GetVariableText(string variable)
		{
            if (variable.CompareTo(PLAYER_NAME) == 0)
			{
                return _userModel.playerName;
            }
			else if (variable.CompareTo(CURRENT_HORSE_NAME) == 0)
			{
                return _horsesModel.GetCurrentHorse().name;
            }
			else if (_NPC_TRANSTION_VARIABLE_NAMES.ContainsKey(variable))
			{
                return _NPC_TRANSTION_VARIABLE_NAMES[variable];
            }

            return variable;
		}

        private void UIHiddenForPictureHandler(bool hidden)
        {
            // Disabling the canvas hides the dialog without changing animator or child state, so
            // the dialog reappears as it was once hidden is false.
            _dialogCanvas.enabled = !hidden;
        }
    }
}
