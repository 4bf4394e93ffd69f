// Stand-in for the Unity engine (not Unity's code): an error the engine throws.
namespace UnityEngine
{
	public class UnityException : System.Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
