using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The state of the game's shaders: whether the customization shaders are set up and whether the shaders
	/// sample the light probes.
	/// </summary>
	public class ShaderModel : IModel
	{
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
