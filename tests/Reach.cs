using System;
using System.IO;
using System.Media;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
	/// <summary>
	/// Reaches the forms' own fields and handlers, so that a test drives a program as its
	/// timers and buttons do.
	/// </summary>
	internal static class Reach
	{
		/// <summary>
		/// The forms' timers tick every 100 ms, and a test's ticks keep that pace: Mono's
		/// SoundPlayer plays on a pool thread, and sounds started closer together than the
		/// program ever starts them can crash the player.
		/// </summary>
		private const int TickInterval = 100;

		private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, All).GetValue(owner);
		}

		public static void Set(object owner, string name, object value)
		{
			owner.GetType().GetField(name, All).SetValue(owner, value);
		}

		public static object Call(object owner, string name, params object[] args)
		{
			return owner.GetType().GetMethod(name, All).Invoke(owner, args);
		}

		/// <summary>Ends the current period at once and lets the Tick handler see it.</summary>
		public static void Expire(object owner, string tick)
		{
			TickAt(owner, tick, DateTime.Now.Ticks - 1);
		}

		/// <summary>Leaves the given seconds in the current period, then ticks once.</summary>
		public static void TickWithSecondsLeft(object owner, string tick, int seconds)
		{
			TickAt(owner, tick, DateTime.Now.Ticks + seconds * 10000000L);
		}

		private static void TickAt(object owner, string tick, long wait_time)
		{
			Set(owner, "wait_time", wait_time);
			Call(owner, tick, null, EventArgs.Empty);
			System.Threading.Thread.Sleep(TickInterval);
		}

		/// <summary>The length of the current period, in DateTime ticks.</summary>
		public static long Period(object owner)
		{
			return Get<long>(owner, "wait_time") - Get<long>(owner, "start_time");
		}

		/// <summary>The sound that the owner's player played last.</summary>
		public static string Sound(object owner)
		{
			return Get<SoundPlayer>(owner, "player").SoundLocation;
		}

		/// <summary>Pumps the UI thread's messages until the condition holds or the time runs out.</summary>
		public static bool PumpUntil(Func<bool> condition, int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!condition())
			{
				if (DateTime.Now > end)
					return false;
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			return true;
		}
	}

	/// <summary>Files that a test writes, deleted when the test is done.</summary>
	internal sealed class TestFiles : IDisposable
	{
		private readonly string[] paths;

		public TestFiles(string content, params string[] paths)
		{
			this.paths = paths;
			foreach (string path in paths)
				File.WriteAllText(path, content);
		}

		public void Dispose()
		{
			foreach (string path in this.paths)
				File.Delete(path);
		}
	}
}
