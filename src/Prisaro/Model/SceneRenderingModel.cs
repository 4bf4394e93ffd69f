using Ownion.Model;

namespace Prisaro.Model
{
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
