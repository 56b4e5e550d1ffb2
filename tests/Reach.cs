using System;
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
			FieldInfo field = owner.GetType().GetField(name, All);
			field.SetValue(owner, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, value) : value);
		}

		public static object Call(object owner, string name, params object[] args)
		{
			return owner.GetType().GetMethod(name, All).Invoke(owner, args);
		}

		/// <summary>Ends the current period at once and lets the Tick handler see it.</summary>
		public static void Expire(object owner, string tick)
		{
			Set(owner, "wait_time", DateTime.Now.Ticks - 1);
			Call(owner, tick, null, EventArgs.Empty);
			System.Threading.Thread.Sleep(TickInterval);
		}

		/// <summary>Leaves the given seconds in the current period, then ticks once.</summary>
		public static void TickWithSecondsLeft(object owner, string tick, int seconds)
		{
			Set(owner, "wait_time", DateTime.Now.Ticks + seconds * 10000000L);
			Call(owner, tick, null, EventArgs.Empty);
			System.Threading.Thread.Sleep(TickInterval);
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
}
