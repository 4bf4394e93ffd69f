using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SetFxParticleSystemController : AbstractController
	{
		public override void Execute()
		{
			FxEvent fxEvent = GetEvent<FxEvent>();
			GetModel<FxModel>().SetParticleSystem(fxEvent.particleSystemId, fxEvent.particleSystem);
		}
	}
}
