// Stand-in for the Unity engine (not Unity's code, and no Unity API): the Java side of an Android device where
// every permission the game asks for is already granted. It holds the Java classes the game calls through
// AndroidJavaClass: Unity's player (its activity, and UnitySendMessage, by which Java code calls a method of
// the game objects of a name: the message is delivered on the next frame, as Unity does) and the game's own
// Java plugin AndroidPermissionGranter (its code is not in the source): it answers every check and request
// with PERMISSION_GRANTED; its settings page does nothing here. A class or member not held is reported as Java
// does, by an exception.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class AndroidDevice
	{
		private const string UNITY_PLAYER = "com.unity3d.player.UnityPlayer";
		private const string UNITY_PLAYER_ACTIVITY = "com.unity3d.player.UnityPlayerActivity";
		private const string PERMISSION_GRANTER = "com.valdemex.hfx.unityplugins.AndroidPermissionGranter";
		private const string PERMISSION_GRANTER_OBJECT = "AndroidPermissionGranter";
		private const string PERMISSION_GRANTED = "PERMISSION_GRANTED";

		private static readonly AndroidJavaObject _currentActivity = new AndroidJavaObject(UNITY_PLAYER_ACTIVITY);
		private static readonly List<string[]> _messages = new List<string[]>();

		internal static object GetStatic(string className, string fieldName)
		{
			if (className == UNITY_PLAYER && fieldName == "currentActivity")
			{
				return _currentActivity;
			}
			throw new InvalidOperationException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}

		internal static void CallStatic(string className, string methodName, object[] args)
		{
			if (className == PERMISSION_GRANTER)
			{
				switch (methodName)
				{
					case "checkPermissions":
						UnitySendMessage(PERMISSION_GRANTER_OBJECT, "CheckPermissionsCallback", PERMISSION_GRANTED);
						return;
					case "grantPermission":
						UnitySendMessage(PERMISSION_GRANTER_OBJECT, "PermissionRequestCallbackInternal", PERMISSION_GRANTED);
						return;
					case "goToSettings":
						return;
				}
			}
			throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}

		private static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			_messages.Add(new string[] { gameObjectName, methodName, message });
		}

		internal static void DeliverMessages()
		{
			string[][] messages = _messages.ToArray();
			_messages.Clear();
			foreach (string[] message in messages)
			{
				GameObject target = GameObject.all.Find(go => go.name == message[0] && go.activeInHierarchy);
				if (target == null)
				{
					Debug.LogWarning("UnitySendMessage: no game object " + message[0] + " for " + message[1]);
					continue;
				}
				foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
				{
					EngineLoop.Send(behaviour, message[1], message[2]);
				}
			}
		}
	}
}
