// Stand-in for the Unity engine (not Unity's code): a loaded scene, known by its name.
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
	}
}
