using Ownion.Model;

namespace Prisaro.Model
{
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
