/*
 * Tests HIITtimer's MainForm, whose ControlPanel holds the timer screen as child 0 and the
 * parameter screen as child 1. FaceButton switches between the two screens. Sessions are driven by
 * forcing the timer screen's tick handler through Reach, and each phase change is checked by its
 * caption, its sound and the length of its period.
 */
using System.Windows.Forms;
using HIITtimer;
using Xunit;
using static Tests.Reach;

namespace Tests
{
	public class HIITtimerTests
	{
		private const long Minute = 600000000;

		private static void SetParameters(MainForm form, decimal delay, decimal warmup, decimal cycles, decimal low, decimal high, decimal cool)
		{
			Button face = Get<Button>(form, "FaceButton");
			Panel panel = Get<Panel>(form, "ControlPanel");
			// The first click shows the parameter screen, with the button reading "Timer". The
			// second click returns to the timer; the last test shows that this return is when the
			// inputs reach MainForm's statics.
			face.PerformClick();
			Assert.Equal("Timer", face.Text);
			// Relies on the child order of ControlPanel: index 1 is the parameter screen.
			ParameterControl parameters = (ParameterControl)panel.Controls[1];
			Assert.True(parameters.Visible);
			Get<NumericUpDown>(parameters, "StartDelayNumericUpDown").Value = delay;
			Get<NumericUpDown>(parameters, "WarmupNumericUpDown").Value = warmup;
			Get<NumericUpDown>(parameters, "CyclesNumericUpDown").Value = cycles;
			Get<NumericUpDown>(parameters, "LowNumericUpDown").Value = low;
			Get<NumericUpDown>(parameters, "HighNumericUpDown").Value = high;
			Get<NumericUpDown>(parameters, "CoolDownNumericUpDown").Value = cool;
			face.PerformClick();
			Assert.Equal("Parameters", face.Text);
			Assert.True(panel.Controls[0].Visible);
		}

		private static TimerControl Timer(MainForm form)
		{
			return (TimerControl)Get<Panel>(form, "ControlPanel").Controls[0];
		}

		/// <summary>Ends the current interval and tells what the next one shows, and how long it runs.</summary>
		private static void Next(TimerControl timer, string phase, decimal minutes)
		{
			// Each phase change plays bell.wav. The period check casts after multiplying: 0.75 ×
			// 600,000,000 = 450,000,000 ticks.
			Expire(timer, "Manual_Timer_Tick");
			Assert.Equal(phase, Get<TextBox>(timer, "CycleTextBox").Text);
			Assert.Equal("bell.wav", Sound(timer));
			Assert.Equal((long)(minutes * Minute), Period(timer));
		}

		/// <summary>The display as a session's end or STOP leaves it: empty, 00:00 and START.</summary>
		private static void AssertBackAtStart(TimerControl timer, Button start)
		{
			Assert.Equal("START", start.Text);
			Assert.Equal("", Get<TextBox>(timer, "CycleTextBox").Text);
			Assert.Equal("00", Get<TextBox>(timer, "MinTextBox").Text);
			Assert.Equal("00", Get<TextBox>(timer, "SecTextBox").Text);
			Assert.False(Get<System.Windows.Forms.Timer>(timer, "ManualTimer").Enabled);
		}

		[Fact]
		public void SessionRunsThroughEachPhaseInOrderToItsEnd()
		{
			using (MainForm form = new MainForm())
			{
				form.Show();
				// A quarter-minute delay (150,000,000 ticks), then Warmup, two Low/High pairs and
				// Cool down, in that order.
				SetParameters(form, 0.25m, 0.5m, 2, 1, 0.75m, 1.5m);
				TimerControl timer = Timer(form);
				Button start = Get<Button>(timer, "SSButton");

				start.PerformClick();
				Assert.Equal("STOP", start.Text);
				Assert.Equal(Minute / 4, Period(timer));
				Next(timer, "Warmup", 0.5m);
				Next(timer, "Low 1", 1);
				// 10 s before the end of a Low interval the clap sound plays.
				TickWithSecondsLeft(timer, "Manual_Timer_Tick", 10);
				Assert.Equal("clap.wav", Sound(timer));
				Next(timer, "High 1", 0.75m);
				Next(timer, "Low 2", 1);
				Next(timer, "High 2", 0.75m);
				Next(timer, "Cool down", 1.5m);
				// The player still holds bell.wav 10 s before the end of cool down, so no clap is
				// played there.
				TickWithSecondsLeft(timer, "Manual_Timer_Tick", 10);
				Assert.Equal("bell.wav", Sound(timer));

				Expire(timer, "Manual_Timer_Tick");
				Assert.Equal("bell.wav", Sound(timer));
				AssertBackAtStart(timer, start);
			}
		}

		[Fact]
		public void StartRightAfterLaunchRunsTheParameterScreenDefaults()
		{
			using (MainForm form = new MainForm())
			{
				form.Show();
				TimerControl timer = Timer(form);
				Get<Button>(timer, "SSButton").PerformClick();
				// The parameter screen's defaults apply without ever opening it: a quarter-minute
				// delay, then a 5-minute warmup.
				Assert.Equal(Minute / 4, Period(timer));
				Next(timer, "Warmup", 5);
			}
		}

		[Fact]
		public void StopEndsTheSessionMidway()
		{
			using (MainForm form = new MainForm())
			{
				form.Show();
				SetParameters(form, 0.25m, 0.5m, 2, 1, 0.75m, 1.5m);
				TimerControl timer = Timer(form);
				Button start = Get<Button>(timer, "SSButton");
				start.PerformClick();
				Next(timer, "Warmup", 0.5m);
				Next(timer, "Low 1", 1);

				// A second click during Low 1 ends the session before its cycles finish.
				start.PerformClick();
				AssertBackAtStart(timer, start);
			}
		}

		[Fact]
		public void ParameterScreenValuesReachTheStaticsWhenTheTimerComesBack()
		{
			using (MainForm form = new MainForm())
			{
				form.Show();
				SetParameters(form, 0.25m, 2.5m, 3, 1.5m, 0.75m, 4);
				// The values are read from MainForm's public static fields, which the screen
				// switch has filled.
				Assert.Equal(0.25m, MainForm.start_delay);
				Assert.Equal(2.5m, MainForm.warmup_time);
				Assert.Equal(3m, MainForm.no_cycles);
				Assert.Equal(1.5m, MainForm.low_time);
				Assert.Equal(0.75m, MainForm.high_time);
				Assert.Equal(4m, MainForm.cool_down_time);
			}
		}
	}
}
