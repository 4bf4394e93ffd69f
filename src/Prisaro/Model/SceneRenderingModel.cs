using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// How the scenes are rendered on this device.
	/// </summary>
	public class SceneRenderingModel : IModel
	{
		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
