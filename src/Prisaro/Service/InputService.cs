using Ownion.Service;
using Prisaro.Model;
using UIManager.InputSystem;

namespace Prisaro.Service
{
	/// <summary>
	/// Runs the input each frame: the input engine reads the device and tells its zones, and the input model's
	/// stick follows the pointer (active while it is pressed, at its point).
	/// </summary>
	public class InputService : AbstractService
	{
		private InputModel _inputModel;

		public override void Start()
		{
			_inputModel = GetModel<InputModel>();
		}

		public override void Update()
		{
			InputEngine engine = InputEngine.instance;
			engine.Update();

			_inputModel.stick.isActive = engine.isPressed;
			if (engine.isPressed)
			{
				_inputModel.stick.realPosition = engine.pointerPosition;
			}
		}
	}
}
