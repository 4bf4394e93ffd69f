using Ownion.Model;

namespace Prisaro.Model
{
	public class NpcModel : IModel
	{
		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
