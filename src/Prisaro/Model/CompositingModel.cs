using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// The textures composited for the horses and riders of the scene.
	/// </summary>
	public class CompositingModel : IModel
	{
		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
