/*
 * Waits for a given interactive UI part to exist, then watches it for user input and reports each
 * kind of input through actionTerminate, passing an output index and this node's id. Execute
 * either binds at once or waits on the UI model's part-added signal. BindOnClick then picks one
 * way to listen: it prefers a Toggle, then an EventTrigger, and otherwise uses a
 * TutorialUIWatcherMediator, adding one if absent. Clean removes the listeners this node added and
 * clears _quest, and the handlers call Clean themselves when triggerOnce says they are done.
 */
using Avocadow;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Ownion.Context;
using QuestTool.Scenario;
using QuestTool.Type;
using UIManager.InputSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.ProceduralImage;
using Assets.Source.Type.Enum;
using Assets.Source.Service;
using Prisaro.Command;
using Prisaro.Model;
using Prisaro.Mediator;

namespace Assets.Source.Type.Scenario
{
	public class WatchClickScenarioNode : ScenarioNode
	{
        #region public variables
        public InteractiveUIEnum uiPart;
        /// <summary>
        /// When true, each watched input reports only once and the node cleans itself up when it is
        /// done; when false, every input is reported and the handlers never call Clean.
        /// </summary>
        public bool triggerOnce = true;
        #endregion

        #region private variables 
        private int _nodeId = -1;
        /// <summary>
        /// Set once the matching handler has reported in triggerOnce mode, so later events of that
        /// kind are ignored.
        /// </summary>
        private bool _clickTrigger;
        private bool _pointerUpTrigger;
        private bool _pointerDownTrigger;
        /// <summary>
        /// Counts the distinct EventTrigger inputs seen while triggerOnce is set; reaching 3 means
        /// click, pointer up and pointer down have each fired once.
        /// </summary>
        private int _numEvent;
        private UIModel _uiModel;
        private AbstractQuest _quest;
        private Toggle _toggle;
        private TutorialUIWatcherMediator _watcher;
        private EventTrigger _eventTrigger;
        private EventTrigger.Entry _clickEntry;
        private EventTrigger.Entry _pointerDownEntry;
        private EventTrigger.Entry _pointerUpEntry;
        #endregion

		public WatchClickScenarioNode() 
			: base()
		{ 
			triggerOnce = true;
			this._scenarioType = ScenarioType.WATCH_CLICK; 
		}

        #region static methods
		/// <summary>
		/// Wraps a new node in a Nodable whose decorated field points at it, and sets the node's
		/// type code.
		/// </summary>
		public static Avocadow.NodalEditor.Nodable Create()
		{
			var node = new WatchClickScenarioNode ();
			var nodable = new Avocadow.NodalEditor.Nodable();
			nodable.decorated = node;
			node.type = 91;
			return nodable;
		}
        #endregion

        #region public
        public override void Execute(Assets.Source.Service.ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
            _quest = quest;
            _nodeId = nodeId;
            _uiModel = service.GetModel<UIModel>();

            // Quest and node id are stored first because the handlers need them even when binding
            // happens later, from the part-added signal.
            if (_uiModel.UIPartExists(uiPart))
            {
                BindOnClick();
            }
            else
            {
                _uiModel.interactivePartAdded.Bind(UIPartAddedHandler);
            }
        }

        /// <summary>
        /// Ignores additions of other parts; on a match it unbinds itself before binding, so it
        /// runs its binding step only once.
        /// </summary>
        private void UIPartAddedHandler(InteractiveUIEnum newPart)
        {
            if(newPart == uiPart)
            {
                _uiModel.interactivePartAdded.Unbind(UIPartAddedHandler);
                BindOnClick();
            }
        }

        /// <summary>
        /// Reports output 0 on a click. With triggerOnce false the flag stays clear, so every click
        /// reports; with it true only the first click does, and it counts toward the three events
        /// that end the node.
        /// </summary>
        private void OnClickHandler(BaseEventData a)
		{
            if (!_clickTrigger)
            {
                actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
            }

            if (triggerOnce && !_clickTrigger)
            {
                _clickTrigger = true;
                // Example: pointer down, then up, then click bump the count to 1, 2 and 3, and the
                // third calls Clean; repeating one kind never counts twice because its flag is
                // already set.
                if (++_numEvent == 3)
                    this.Clean(_quest);
            }
        }

        /// <summary>
        /// Same scheme as the click handler, reporting output 1 for pointer up.
        /// </summary>
        private void OnPointerUpHandler(BaseEventData a)
        {
            if (!_pointerUpTrigger)
            {
                actionTerminate.Execute(new Tuple<int, int>(1, _nodeId));
            }

            if (triggerOnce && !_pointerUpTrigger)
            {
                _pointerUpTrigger = true;
                if (++_numEvent == 3)
                    this.Clean(_quest);
            }

        }

        /// <summary>
        /// Same scheme, reporting output 2 for pointer down; BindOnClick may also call it directly
        /// with null event data.
        /// </summary>
        private void OnPointerDownHandler(BaseEventData a)
        {
            if (!_pointerDownTrigger)
            {
                actionTerminate.Execute(new Tuple<int, int>(2, _nodeId));
            }

            if (triggerOnce && !_pointerDownTrigger)
            {
                _pointerDownTrigger = true;
                if (++_numEvent == 3)
                    this.Clean(_quest);
            }
        }

        /// <summary>
        /// A Toggle wins over an EventTrigger, and only when the part has neither does it use the
        /// watcher component.
        /// </summary>
        private void BindOnClick()
        {
            var part = _uiModel.GetUIPart(uiPart);       
			_toggle = part.GetComponent<Toggle>();
            _eventTrigger = part.GetComponent<EventTrigger>();
            _watcher = part.GetComponent<TutorialUIWatcherMediator>();

            if (_toggle != null)
            {
                _toggle.onValueChanged.AddListener(OnToggleChanged);
            }
            else if (_eventTrigger != null)
            {       
                // Clears entries from any earlier binding so the scan below finds only what this
                // EventTrigger holds now.
                _clickEntry = null;
                _pointerDownEntry = null;
                _pointerUpEntry = null;

                // If several entries share an event type, the last one in the list is the one
                // used.
                for (var i = 0; i < _eventTrigger.triggers.Count; ++i)
                {
                    if (_eventTrigger.triggers[i].eventID == EventTriggerType.PointerClick)
                    {
                        _clickEntry = _eventTrigger.triggers[i];
                    }
                    if (_eventTrigger.triggers[i].eventID == EventTriggerType.PointerDown)
                    {
                        _pointerDownEntry = _eventTrigger.triggers[i];
                    }
                    if (_eventTrigger.triggers[i].eventID == EventTriggerType.PointerUp)
                    {
                        _pointerUpEntry = _eventTrigger.triggers[i];
                    }
                }

                // Each missing entry type is created and appended, so all three inputs can be
                // heard on the existing EventTrigger.
                if (_clickEntry == null)
                {
                    _clickEntry = new EventTrigger.Entry();
                    _clickEntry.eventID = EventTriggerType.PointerClick;
                    _eventTrigger.triggers.Add(_clickEntry);
                }
                if (_pointerUpEntry == null)
                {
                    _pointerUpEntry = new EventTrigger.Entry();
                    _pointerUpEntry.eventID = EventTriggerType.PointerUp;
                    _eventTrigger.triggers.Add(_pointerUpEntry);
                }
                if (_pointerDownEntry == null)
                {
                    _pointerDownEntry = new EventTrigger.Entry();
                    _pointerDownEntry.eventID = EventTriggerType.PointerDown;
                    _eventTrigger.triggers.Add(_pointerDownEntry);
                }

                _pointerDownEntry.callback.AddListener(OnPointerDownHandler);
                _pointerUpEntry.callback.AddListener(OnPointerUpHandler);
                _clickEntry.callback.AddListener(OnClickHandler);

                // If the left mouse button is already held over the part when binding happens, the
                // press began before the listener existed, so a pointer down is reported at once.
                if (Input.GetMouseButton(0) && RectTransformUtility.RectangleContainsScreenPoint(part, Input.mousePosition))
                {
                    OnPointerDownHandler(null);
                }
            } else
            {
                if(_watcher == null)
                {
                    _watcher = part.gameObject.AddComponent<TutorialUIWatcherMediator>();
                }
                _watcher.Bind(OnWatcherInputDetectedHandler);
            }
        }

        /// <summary>
        /// Only a switch to on reports output 0; a switch to off is ignored. With triggerOnce it
        /// cleans up after the first report, with no event counting as on the EventTrigger path.
        /// </summary>
        private void OnToggleChanged(bool value)
        {
            if (value)
            {
                actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
                if (triggerOnce)
                {
                    this.Clean(_quest);
                }
            }
        }

        /// <summary>
        /// Reports output 0 whenever the watcher signals, whatever the bool value, and cleans up at
        /// once when triggerOnce is set.
        /// </summary>
        private void OnWatcherInputDetectedHandler(bool a)
        {
            actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
            if (triggerOnce)
            {
                this.Clean(_quest);
            }
        }

        /// <summary>
        /// When _quest is already null, as after an earlier Clean or before Execute, nothing is
        /// unbound. The part-added signal is unbound only if still bound, which covers a part that
        /// never appeared.
        /// </summary>
        public override void Clean (AbstractQuest quest)
		{
            if (_quest != null)
            {
                if (_uiModel != null && _uiModel.interactivePartAdded.HasCallback(UIPartAddedHandler))
                {
                    _uiModel.interactivePartAdded.Unbind(UIPartAddedHandler);
                }
                if (_eventTrigger != null)
                {
                    if(_clickEntry != null)
                    {
                        _clickEntry.callback.RemoveListener(OnClickHandler);
                    }
                    if(_pointerDownEntry != null)
                    {
                        _pointerDownEntry.callback.RemoveListener(OnPointerDownHandler);
                    }
                    if(_pointerUpEntry != null)
                    {
                        _pointerUpEntry.callback.RemoveListener(OnPointerUpHandler);
                    }           
                    // Dropping the reference stops a repeated Clean from removing listeners on
                    // this trigger again; the entries added to the component stay on it.
                    _eventTrigger = null;
                }
                if(_toggle != null)
                {
                    _toggle.onValueChanged.RemoveListener(OnToggleChanged);
                }

                if(_watcher != null)
                {
                    _watcher.Unbind(OnWatcherInputDetectedHandler);
                }
            }
            _quest = null;
        }
        #endregion
    }
}
