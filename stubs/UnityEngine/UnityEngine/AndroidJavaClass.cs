// Stand-in for the Unity engine (not Unity's code): a Java class of the Android device, whose static methods
// and fields the game uses; the device answering them is AndroidDevice.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public void CallStatic(string methodName, params object[] args)
		{
			AndroidDevice.CallStatic(className, methodName, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)AndroidDevice.GetStatic(className, fieldName);
		}
	}
}
