// Stand-in for the Unity engine (not Unity's code): a scene, known by its name; loaded while the scene manager holds it.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		private string _name;

		internal Scene(string name)
		{
			_name = name;
		}

		public string name
		{
			get { return _name; }
		}

		public bool isLoaded
		{
			get { return SceneManager.IsLoaded(_name); }
		}
	}
}
