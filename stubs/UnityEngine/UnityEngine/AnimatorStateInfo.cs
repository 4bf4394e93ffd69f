// Stand-in for the Unity engine (not Unity's code): a state of an animator's state machine, known by its name.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		private readonly string _fullPath;

		internal AnimatorStateInfo(string fullPath)
		{
			_fullPath = fullPath;
		}

		public bool IsName(string name)
		{
			if (_fullPath == null)
			{
				return false;
			}
			return name == _fullPath || name == _fullPath.Substring(_fullPath.IndexOf('.') + 1);
		}
	}
}
