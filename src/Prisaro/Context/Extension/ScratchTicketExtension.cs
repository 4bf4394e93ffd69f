using Ownion.Context;

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// Plugs the scratch tickets into the gameplay scene of sceneId. The scratch ticket model is bound by the
	/// context; the game has no scratch ticket controller or service to plug yet.
	/// </summary>
	public class ScratchTicketExtension : AbstractContextExtension
	{
		private int _sceneId;

		public ScratchTicketExtension(int sceneId) : base()
		{
			_sceneId = sceneId;
		}
	}
}
