/*
 * Watches one input zone, chosen by enum, and reports press, move and release on it through
 * actionTerminate as outputs 0, 1 and 2. Execute looks up the zone id in the InputModel, or waits
 * on its zone-id-added signal when the zone is not registered yet. Once bound, the node may lock
 * or release the zone and reports output 3 straight away. The handlers stay bound until Clean
 * unbinds them.
 */
using Assets.Source.Service;
using Avocadow;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Model;
using Prisaro.Spine.Attachment;
using Ownion.Command;
using Ownion.Model;
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;

namespace Assets.Source.Type.Scenario
{
	public class WatchInputZoneScenarioNode : ScenarioNode
	{
        #region public variables
        public InputZoneEnum inputzone;
        public InputZoneLockEnum zoneLock;
        /// <summary>
        /// When true, each of the three input kinds is reported only the first time; when false,
        /// every event is reported.
        /// </summary>
        public bool triggerOnce = false;
        #endregion

        #region private variables
        private UIManager.InputSystem.InputZone _inputzone;
        private bool _pressed = false;
        private bool _moved = false;
        private bool _released = false;
        private InputModel _inputModel;
        private int _nodeId = -1;
        #endregion

        public WatchInputZoneScenarioNode() 
			: base()
		{ 
			inputzone = InputZoneEnum.CAMERA;
			this._scenarioType = ScenarioType.WATCH_INPUT_ZONE; 
			this.triggerOnce = false;
		}

        #region static methods
		public static Avocadow.NodalEditor.Nodable Create()
		{
			var node = new WatchInputZoneScenarioNode ();
			var nodable = new Avocadow.NodalEditor.Nodable();
			nodable.decorated = node;
			node.type = 72;
			return nodable;
		}
        #endregion

        #region public
        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
            _inputModel = service.GetModel<InputModel>();
            _nodeId = nodeId;
            GetInputZone((int)inputzone);
        }

        /// <summary>
        /// The enum value cast to int is the key into inputZoneIds; a missing key means the zone is
        /// not registered yet.
        /// </summary>
        private void GetInputZone(int type)
        {
            if (_inputModel.inputZoneIds.ContainsKey(type))
            {
                _inputzone = UIManager.InputSystem.InputEngine.instance.GetInputZone(_inputModel.inputZoneIds[type]);
                BindInputZone();
            }
            else
            {
                _inputModel.inputZoneIdAdded.Bind(InputZoneIdAddedHandler);
            }
        }

        /// <summary>
        /// info.v0 carries the zone type and info.v1 its id; additions for other types are ignored,
        /// and a match unbinds this handler so the zone is bound once.
        /// </summary>
        private void InputZoneIdAddedHandler(Tuple<int, int> info)
        {
            if ((int)inputzone == info.v0)
            {
                _inputzone = UIManager.InputSystem.InputEngine.instance.GetInputZone(info.v1);
                _inputModel.inputZoneIdAdded.Unbind(InputZoneIdAddedHandler);
                BindInputZone();
            }
        }

        private void BindInputZone()
        {
            _inputzone.inputPressed.Bind(InputPressedHandler);
            _inputzone.inputMoved.Bind(InputMovedHandler);
            _inputzone.inputReleased.Bind(InputReleasedHandler);

            // Any zoneLock value other than LOCK or RELEASE leaves the zone's enabled state as it
            // is.
            if (zoneLock == InputZoneLockEnum.LOCK)
            {
                UIManager.InputSystem.InputEngine.instance.DisableInputZone(_inputzone.id);
            }
            else if (zoneLock == InputZoneLockEnum.RELEASE)
            {
                UIManager.InputSystem.InputEngine.instance.EnableInputZone(_inputzone.id);
            }
            
            // Output 3 fires as soon as binding is done, before any input has happened.
            actionTerminate.Execute(new Tuple<int, int>(3, _nodeId));
        }

        /// <summary>
        /// The flag is set even when triggerOnce is false, but it is read only when triggerOnce is
        /// true.
        /// </summary>
        private void InputPressedHandler(Vector2 a)
        {
            if (triggerOnce && _pressed)
                return;
            _pressed = true;
            actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
        }

        private void InputMovedHandler(Vector2 a)
        {
            if (triggerOnce && _moved)
                return;
            _moved = true;
            actionTerminate.Execute(new Tuple<int, int>(1, _nodeId));
        }

        private void InputReleasedHandler(bool a)
        {
            if (triggerOnce && _released)
                return;
            _released = true;
            actionTerminate.Execute(new Tuple<int, int>(2, _nodeId));
        }             

		/// <summary>
		/// Unbinds everything Execute may have bound; the pressed, moved and released flags are not
		/// reset here.
		/// </summary>
		public override void Clean (AbstractQuest quest)
		{
            if(_inputzone != null)
            {
                _inputzone.inputMoved.Unbind(InputMovedHandler);
                _inputzone.inputPressed.Unbind(InputPressedHandler);
                _inputzone.inputReleased.Unbind(InputReleasedHandler);
            }
            if (_inputModel != null)
            {
                _inputModel.inputZoneIdAdded.Unbind(InputZoneIdAddedHandler);
            }
        }
        #endregion

    }
}
