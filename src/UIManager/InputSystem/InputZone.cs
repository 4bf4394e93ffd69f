using Signal;
using UIManager.Shape;
using UnityEngine;

namespace UIManager.InputSystem
{
	public class InputZone
	{
		private readonly int _id;
		private readonly AbstractShape _shape;
		private readonly int _layer;
		private bool _enabled;

		private readonly Signal<Vector2> _inputPressed = new Signal<Vector2>();
		private readonly Signal<Vector2> _inputMoved = new Signal<Vector2>();
		private readonly Signal<bool> _inputReleased = new Signal<bool>();

		public InputZone(int id, AbstractShape shape, int captureType, bool enabled, int layer)
		{
			_id = id;
			_shape = shape;
			_enabled = enabled;
			_layer = layer;
		}

		public int id
		{
			get { return _id; }
		}

		public AbstractShape shape
		{
			get { return _shape; }
		}

		public int layer
		{
			get { return _layer; }
		}

		public bool enabled
		{
			get { return _enabled; }
			internal set { _enabled = value; }
		}

		#region Signals
		public Signal<Vector2> inputPressed
		{
			get { return _inputPressed; }
		}

		public Signal<Vector2> inputMoved
		{
			get { return _inputMoved; }
		}

		public Signal<bool> inputReleased
		{
			get { return _inputReleased; }
		}
		#endregion
	}
}
