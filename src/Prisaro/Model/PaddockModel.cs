using Ownion.Model;

namespace Prisaro.Model
{
	public class PaddockModel : IModel
	{
		public static readonly string[] paddockMapName = { "Paddock_Coast", "Paddock_1", "Paddock_2", "Paddock_3", "Paddock_4" };

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
