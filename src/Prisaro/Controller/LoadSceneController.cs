using Ownion.Controller;
using Prisaro.Event;
using UnityEngine.SceneManagement;

namespace Prisaro.Controller
{
	public class LoadSceneController : AbstractController
	{
		public override void Execute()
		{
			SceneManager.LoadScene(GetEvent<LoadingSceneEvent>().mapName);
		}
	}
}
