/*
 * Reloads the currently active scene by its name, then asks Unity to unload unreferenced assets;
 * Initialize has an empty body.
 */
using Ownion.Mediator;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Prisaro.Mediator
{
    [AddComponentMenu("Scripts/Prisaro/Mediator/GUI/Button/Reset")]
    public class ResetMediator : AbstractMediator
    {

        public override void Initialize()
        {
        }

        public void ReloadScene()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            Resources.UnloadUnusedAssets();
        }

    }
}
