using System.Collections.Generic;
using UIManager.Shape;
using UnityEngine;

namespace UIManager.InputSystem
{
	public class InputEngine
	{
		private static InputEngine _instance;

		private readonly List<InputZone> _zones = new List<InputZone>();
		private readonly List<InputZone> _pressedZones = new List<InputZone>();

		private bool _isPressed;
		private Vector2 _pointerPosition = Vector2.zero;

		private bool _deviceDown;
		private Vector2 _devicePosition = Vector2.zero;

		public static InputEngine instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new InputEngine();
				}
				return _instance;
			}
		}

		public bool isPressed
		{
			get { return _isPressed; }
		}

		public Vector2 pointerPosition
		{
			get { return _pointerPosition; }
		}

		#region Zones
		public InputZone RegisterInputZone(int id, AbstractShape shape, int captureType = ZoneCaptureType.STATE, bool enabled = true, int layer = 0)
		{
			DeleteInputZone(id);
			InputZone zone = new InputZone(id, shape, captureType, enabled, layer);
			_zones.Add(zone);
			return zone;
		}

		public InputZone GetInputZone(int id)
		{
			for (int i = 0; i < _zones.Count; i++)
			{
				if (_zones[i].id == id)
				{
					return _zones[i];
				}
			}
			return null;
		}

		public void EnableInputZone(int id)
		{
			InputZone zone = GetInputZone(id);
			if (zone != null)
			{
				zone.enabled = true;
			}
		}

		public void DisableInputZone(int id)
		{
			InputZone zone = GetInputZone(id);
			if (zone != null)
			{
				zone.enabled = false;
				_pressedZones.Remove(zone);
			}
		}

		public void DeleteInputZone(int id)
		{
			InputZone zone = GetInputZone(id);
			if (zone != null)
			{
				_zones.Remove(zone);
				_pressedZones.Remove(zone);
			}
		}
		#endregion

		#region Pointer
		public void Update()
		{
			bool down;
			Vector2 position;
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				down = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
				position = touch.position;
			}
			else
			{
				down = Input.GetMouseButton(0);
				position = Input.mousePosition;
			}

			if (down && !_deviceDown)
			{
				Press(position);
			}
			else if (down && (position.x != _devicePosition.x || position.y != _devicePosition.y))
			{
				Move(position);
			}
			else if (!down && _deviceDown)
			{
				Release(position);
			}

			_deviceDown = down;
			_devicePosition = position;
		}

		public void Press(Vector2 position)
		{
			if (_isPressed)
			{
				Release(_pointerPosition);
			}
			_isPressed = true;
			_pointerPosition = position;

			_pressedZones.Clear();
			for (int i = 0; i < _zones.Count; i++)
			{
				InputZone zone = _zones[i];
				if (zone.enabled && zone.shape.Contains(position))
				{
					if (_pressedZones.Count > 0 && zone.layer > _pressedZones[0].layer)
					{
						_pressedZones.Clear();
					}
					if (_pressedZones.Count == 0 || zone.layer == _pressedZones[0].layer)
					{
						_pressedZones.Add(zone);
					}
				}
			}

			foreach (InputZone zone in _pressedZones.ToArray())
			{
				if (_pressedZones.Contains(zone))
				{
					zone.inputPressed.Execute(position);
				}
			}
		}

		public void Move(Vector2 position)
		{
			if (!_isPressed)
			{
				return;
			}
			_pointerPosition = position;

			foreach (InputZone zone in _pressedZones.ToArray())
			{
				if (_pressedZones.Contains(zone))
				{
					zone.inputMoved.Execute(position);
				}
			}
		}

		public void Release(Vector2 position)
		{
			if (!_isPressed)
			{
				return;
			}
			_isPressed = false;
			_pointerPosition = position;

			InputZone[] zones = _pressedZones.ToArray();
			_pressedZones.Clear();
			foreach (InputZone zone in zones)
			{
				if (zone.enabled && _zones.Contains(zone))
				{
					zone.inputReleased.Execute(zone.shape.Contains(position));
				}
			}
		}
		#endregion
	}
}
