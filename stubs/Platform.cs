// Stand-in for UnityEngine's Social API (ISocialPlatform, ILocalUser) and the Android bridge
// (AndroidJavaClass, AndroidJavaObject, AndroidJNI). There is no device: the UnityPlayer class's
// currentActivity prints each call made on it.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		// Before a platform is activated, nobody can sign in.
		public static ISocialPlatform Active { get { return active ?? (active = new None()); } set { active = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		class None : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
			public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		public void Call(string methodName, params object[] args)
		{
			List<string> shown = new List<string>();
			foreach (object a in args) shown.Add(Host.Short(a));
			Host.Say("java", methodName + "(" + string.Join(", ", shown) + ")");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		// The only static field the scripts read is UnityPlayer.currentActivity.
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}
}
