using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// The scratch tickets: IAP_IDENTIFIER is the store's product of the paid ticket.
	/// </summary>
	public class ScratchTicketModel : IModel
	{
		public static readonly string IAP_IDENTIFIER = "scratch_ticket";

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
