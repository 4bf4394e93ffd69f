// Stand-in for the Unity engine (not Unity's code): a Java object of the Android device, known by its class
// (the device is AndroidDevice).
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		private readonly string _className;

		internal AndroidJavaObject(string className)
		{
			_className = className;
		}

		internal string className
		{
			get { return _className; }
		}
	}
}
