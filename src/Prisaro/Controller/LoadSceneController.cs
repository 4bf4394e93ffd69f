using Ownion.Controller;
using Prisaro.Event;
using UnityEngine.SceneManagement;

namespace Prisaro.Controller
{
	/// <summary>
	/// Loads the scene that the event names, in place of the running one.
	/// </summary>
	public class LoadSceneController : AbstractController
	{
		public override void Execute()
		{
			SceneManager.LoadScene(GetEvent<LoadingSceneEvent>().mapName);
		}
	}
}
