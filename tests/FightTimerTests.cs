/*
 * Tests FightTimer's MainForm by reaching its fields and tick handlers through Reach: they set the
 * round inputs, click buttons, and force a tick by writing wait_time. Then they check the round
 * and clock text boxes, which timer is enabled, the sound location and the current period. Profile
 * tests write a .profile file beside the program before the form is built and delete it after the
 * form is disposed.
 */
using System.IO;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using FightTimer;
using Xunit;
using static Tests.Reach;

namespace Tests
{
	public class FightTimerTests
	{
		/// <summary>
		/// One minute in DateTime ticks of 100 ns: 60 s × 10,000,000 = 600,000,000, the unit that
		/// Period returns.
		/// </summary>
		private const long Minute = 600000000;

		private static string Text(MainForm form, string box)
		{
			return Get<TextBox>(form, box).Text;
		}

		/// <summary>
		/// The list and the chosen file are read from the program's folder, which is not the test's
		/// current folder.
		/// </summary>
		private static TestFiles WriteProfile(string name, string xml)
		{
			return new TestFiles(xml, Path.Combine(Application.StartupPath, name + ".profile"));
		}

		private static void ChooseProfile(MainForm form, string name)
		{
			// Opens the settings panel first, then moves to the profile tab; the Contains check
			// fails early if the list did not pick up the written file.
			Get<Button>(form, "SettingButton").PerformClick();
			TabControl tabs = Get<TabControl>(form, "TabControl");
			tabs.SelectedTab = Get<TabPage>(form, "ProfileTabPage");
			ComboBox list = Get<ComboBox>(form, "ProfileComboBox");
			Assert.Contains(name, list.Items.Cast<string>());
			list.SelectedItem = name;
		}

		/// <summary>The display as a manual session's end or STOP leaves it: round 0, 00:00 and START.</summary>
		private static void AssertBackAtStart(MainForm form, Button start)
		{
			Assert.Equal("START", start.Text);
			Assert.Equal("0", Text(form, "RoundTextBox"));
			Assert.Equal("00", Text(form, "MinTextBox"));
			Assert.Equal("00", Text(form, "SecTextBox"));
			Assert.False(Get<Timer>(form, "ManualTimer").Enabled);
		}

		[Fact]
		public void ManualSessionRunsFromStartToItsEnd()
		{
			using (MainForm form = new MainForm())
			{
				form.Show();
				Get<NumericUpDown>(form, "NoRoundsNumericUpDown").Value = 2;
				Get<NumericUpDown>(form, "TimePerRoundNumericUpDown").Value = 3;
				Get<NumericUpDown>(form, "TimeBetweenRoundsNumericUpDown").Value = 2;
				Button start = Get<Button>(form, "SSButton");

				start.PerformClick();
				Assert.Equal("STOP", start.Text);
				Assert.True(Get<Timer>(form, "ManualTimer").Enabled);
				// The opening rest is half a minute, 300,000,000 ticks, whatever the three inputs
				// hold.
				Assert.Equal(Minute / 2, Period(form));

				// The opening rest: the round number blinks, then "seconds out" 10 s before round 1.
				TickWithSecondsLeft(form, "Manual_Timer_Tick", 20);
				Assert.Equal("", Text(form, "RoundTextBox"));
				TickWithSecondsLeft(form, "Manual_Timer_Tick", 20);
				Assert.Equal("1", Text(form, "RoundTextBox"));
				// With 9 s left, under the 10-second mark, the seconds-out sound plays.
				TickWithSecondsLeft(form, "Manual_Timer_Tick", 9);
				Assert.Equal("secondsout.wav", Sound(form));

				// Expire puts wait_time one tick in the past, so the handler ends the rest, rings
				// the bell and starts a 3-minute round.
				Expire(form, "Manual_Timer_Tick");
				Assert.Equal("boxing_bell.wav", Sound(form));
				Assert.Equal(3 * Minute, Period(form));
				TickWithSecondsLeft(form, "Manual_Timer_Tick", 10);
				Assert.Equal("clap.wav", Sound(form));

				// The end of round 1 starts the 2-minute rest, and the round box already shows the
				// coming round.
				Expire(form, "Manual_Timer_Tick");
				Assert.Equal("2", Text(form, "RoundTextBox"));
				Assert.Equal(2 * Minute, Period(form));

				Expire(form, "Manual_Timer_Tick");
				Assert.Equal(3 * Minute, Period(form));
				Assert.Equal("2", Text(form, "RoundTextBox"));

				// With NoRounds at 2, the end of round 2 ends the session instead of starting
				// another rest.
				Expire(form, "Manual_Timer_Tick");
				AssertBackAtStart(form, start);
			}
		}

		[Fact]
		public void ProfileSessionRunsEachRoundWithItsOwnInWaitAndWarning()
		{
			// Round 1 runs 3 minutes, rests 2, and warns 30 s before its end. Round 2 runs 4
			// minutes, rests 1 and has no warning.
			using (WriteProfile("FightTimerTwoRounds",
				"<Profile><Round><In>3</In><Wait>2</Wait><WarnMsg>secondsout.wav</WarnMsg><WarnOffset>30</WarnOffset></Round>"
				+ "<Round><In>4</In><Wait>1</Wait></Round></Profile>"))
			using (MainForm form = new MainForm())
			{
				form.Show();
				ChooseProfile(form, "FightTimerTwoRounds");
				Button start = Get<Button>(form, "SSButton");

				start.PerformClick();
				Assert.Equal("STOP", start.Text);
				Assert.True(Get<Timer>(form, "ProfileTimer").Enabled);

				Expire(form, "ProfileTimer_Tick");
				Assert.Equal(3 * Minute, Period(form));
				// 25 s left is inside round 1's 30-second WarnOffset, so its WarnMsg sound plays.
				TickWithSecondsLeft(form, "ProfileTimer_Tick", 25);
				Assert.Equal("secondsout.wav", Sound(form));
				// Resetting the location by hand lets the 20 s tick, still inside the offset, show
				// that the warning is not played a second time.
				Get<SoundPlayer>(form, "player").SoundLocation = "boxing_bell.wav";
				TickWithSecondsLeft(form, "ProfileTimer_Tick", 20);
				Assert.Equal("boxing_bell.wav", Sound(form));

				// The rest after round 1 is round 1's Wait.
				Expire(form, "ProfileTimer_Tick");
				Assert.Equal("2", Text(form, "RoundTextBox"));
				Assert.Equal(2 * Minute, Period(form));

				// Round 2 has no WarnOffset, so nothing but the clock changes 25 s before its end.
				Expire(form, "ProfileTimer_Tick");
				Assert.Equal(4 * Minute, Period(form));
				TickWithSecondsLeft(form, "ProfileTimer_Tick", 25);
				Assert.Equal("boxing_bell.wav", Sound(form));

				// No rest follows the last round: the session ends at once with round 0 and the
				// timer off.
				Expire(form, "ProfileTimer_Tick");
				Assert.Equal("0", Text(form, "RoundTextBox"));
				Assert.Equal("START", start.Text);
				Assert.False(Get<Timer>(form, "ProfileTimer").Enabled);
			}
		}

		[Fact]
		public void ProfileWithoutRoundsOrNoProfileChosenDoesNotStart()
		{
			using (WriteProfile("FightTimerNoRounds", "<Profile></Profile>"))
			using (MainForm form = new MainForm())
			{
				form.Show();
				ChooseProfile(form, "FightTimerNoRounds");
				Button start = Get<Button>(form, "SSButton");

				start.PerformClick();
				Assert.Equal("START", start.Text);

				ComboBox list = Get<ComboBox>(form, "ProfileComboBox");
				// Clearing both the index and the text leaves no profile named at all, unlike the
				// empty profile above.
				list.SelectedIndex = -1;
				list.Text = "";
				start.PerformClick();
				Assert.Equal("START", start.Text);
				Assert.False(Get<Timer>(form, "ProfileTimer").Enabled);
			}
		}

		[Fact]
		public void StopEndsTheSessionAtAnyTime()
		{
			using (MainForm form = new MainForm())
			{
				form.Show();
				Button start = Get<Button>(form, "SSButton");
				start.PerformClick();
				// Puts the session inside round 1 with 30 s left before STOP is clicked.
				Expire(form, "Manual_Timer_Tick");
				TickWithSecondsLeft(form, "Manual_Timer_Tick", 30);

				start.PerformClick();
				AssertBackAtStart(form, start);
			}
		}

		[Fact]
		public void SettingsButtonOpensAndClosesTheSettingsPanel()
		{
			using (MainForm form = new MainForm())
			{
				form.Show();
				Button settings = Get<Button>(form, "SettingButton");
				Panel left = Get<Panel>(form, "LeftPanel");
				Panel right = Get<Panel>(form, "RightPanel");

				settings.PerformClick();
				Assert.Equal("Hide Settings", settings.Text);
				Assert.True(right.Visible);
				// The form resizes to fit its panels: left plus right when settings are shown,
				// left alone when hidden.
				Assert.Equal(left.Width + right.Width, form.Width);

				settings.PerformClick();
				Assert.Equal("Show Settings", settings.Text);
				Assert.False(right.Visible);
				Assert.Equal(left.Width, form.Width);
			}
		}
	}
}
