using Ownion.Context;

namespace Prisaro.Context.Extension
{
	public class ScratchTicketExtension : AbstractContextExtension
	{
		private int _sceneId;

		public ScratchTicketExtension(int sceneId) : base()
		{
			_sceneId = sceneId;
		}
	}
}
