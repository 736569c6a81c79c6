// Stand-in for the engine's bridge to Java and for the phone app around the game (the activity),
// which is not rebuilt. The activity prints each call it gets, answers getBonusCoins with 0 and
// getMNO with an empty operator, and never answers billingPointUp: it is unpaid, so no purchase,
// activation or item is ever granted through it.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string method, params object[] args)
		{
			Console.WriteLine("android: " + string.Join(" ", new[] { method }.Concat(args.Select(a => Convert.ToString(a)))));
		}

		public T Call<T>(string method, params object[] args)
		{
			Call(method, args);
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		/// <summary>The player class's `currentActivity` is the phone app's activity.</summary>
		public T GetStatic<T>(string field)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(field);
			return default(T);
		}
	}
}
