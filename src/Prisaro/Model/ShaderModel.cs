using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	public class ShaderModel : IModel
	{
		public static readonly string WIND_SPEED = "_WindSpeed";
		public static readonly string RAMP_SHADER_PARAM = "_Ramp";
		public static readonly string NAVIGATION_ARROW_DIRECTION = "_ArrowDirection";
		public static readonly string NAVIGATION_ARROW_MVP_MATRIX = "_ArrowMVP";
		public static readonly string SPRITESHEET_PROPERTIES = "_SpriteSheetProperties";
		public static readonly string SPRITESHEET_CURRENT_FRAME = "_SpriteSheetCurrentFrame";

		private bool _shadersInitialized;
		private bool _lightProbesSupport;
		private Signal<bool> _lightProbesSupportChanged = new Signal<bool>();

		public bool shadersInitialized
		{
			get { return _shadersInitialized; }
			set { _shadersInitialized = value; }
		}

		public bool lightProbesSupport
		{
			get { return _lightProbesSupport; }
			set
			{
				_lightProbesSupport = value;
				_lightProbesSupportChanged.Execute(value);
			}
		}

		public Signal<bool> lightProbesSupportChanged
		{
			get { return _lightProbesSupportChanged; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_lightProbesSupportChanged.Dispose();
		}
	}
}
