using Ownion.Service;
using Prisaro.Model;
using UIManager.InputSystem;

namespace Prisaro.Service
{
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
