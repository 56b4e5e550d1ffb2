using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RowCoach2;
using Xunit;
using static Tests.Reach;

namespace Tests
{
	public class RowCoach2Tests
	{
		/// <summary>The program lists the profiles of its own folder as its screens are built.</summary>
		private static string ProfilePath(string name)
		{
			return Path.Combine(Application.StartupPath, name + ".profile");
		}

		/// <summary>
		/// Chooses the profile on the Profile screen and goes back to the Coach screen. A chosen
		/// file that is not there would end START in a modal message box, so it is checked here.
		/// </summary>
		private static void Choose(MainForm form, string name)
		{
			Button face = Get<Button>(form, "FaceButton");
			Panel panel = Get<Panel>(form, "ControlPanel");
			face.PerformClick();
			Assert.Equal("Coach", face.Text);
			Assert.True(panel.Controls[1].Visible);
			ComboBox list = Get<ComboBox>(panel.Controls[1], "ProfileComboBox");
			Assert.Contains(name, list.Items.Cast<string>());
			list.SelectedItem = name;
			Assert.True(File.Exists(Global.ProfileFileName));
			face.PerformClick();
			Assert.True(panel.Controls[0].Visible);
		}

		private static CoachControl Coach(MainForm form)
		{
			return (CoachControl)Get<Panel>(form, "ControlPanel").Controls[0];
		}

		/// <summary>The worker shows its last frame through the UI thread, which pumps while it waits.</summary>
		private static bool WorkerEnds(CoachControl coach)
		{
			return PumpUntil(() => !Get<Thread>(coach, "coach_thread").IsAlive, 5000);
		}

		[Fact]
		public void ChoosingAProfileSetsItsFileAndEnablesStart()
		{
			Global.ProfileFileName = "";
			using (new TestFiles("1,20\n", ProfilePath("RowCoachChoice")))
			using (MainForm form = new MainForm())
			{
				form.Show();
				Button start = Get<Button>(form, "SSButton");
				Assert.False(start.Enabled);

				Choose(form, "RowCoachChoice");
				Assert.Equal(ProfilePath("RowCoachChoice"), Global.ProfileFileName);
				Assert.True(start.Enabled);
			}
		}

		[Fact]
		public void CoachedRowShowsEachRateAnimatesAndEndsEachTime()
		{
			using (new TestFiles("0,60\n0,50\n", ProfilePath("RowCoachShort")))
			using (MainForm form = new MainForm())
			{
				// Then a frame shown from the worker thread itself throws, as under a debugger.
				Control.CheckForIllegalCrossThreadCalls = true;
				form.Show();
				Choose(form, "RowCoachShort");
				CoachControl coach = Coach(form);
				TextBox rate = Get<TextBox>(coach, "RateTextBox");
				PictureBox rower = Get<PictureBox>(coach, "RowPictureBox");
				List<string> rates = new List<string>();
				HashSet<Image> frames = new HashSet<Image>();
				rate.TextChanged += (sender, e) => rates.Add(rate.Text);
				Button start = Get<Button>(form, "SSButton");

				start.PerformClick();
				Assert.Equal("STOP", start.Text);
				Assert.True(PumpUntil(() => { frames.Add(rower.Image); return start.Text == "START"; }, 20000));

				Assert.Equal(new[] { "60", "50", "0" }, rates);
				Assert.True(frames.Count > 1);
				Assert.Equal("00", Get<TextBox>(coach, "MinTextBox").Text);
				Assert.Equal("00", Get<TextBox>(coach, "SecTextBox").Text);

				// START at once, while the worker still ends its stroke, rows the profile again.
				start.PerformClick();
				Assert.True(PumpUntil(() => start.Text == "START", 20000));
				Assert.Equal(new[] { "60", "50", "0", "60", "50", "0" }, rates);
				Assert.True(WorkerEnds(coach));
			}
		}

		[Fact]
		public void StopEndsTheRow()
		{
			using (new TestFiles("1,60\n", ProfilePath("RowCoachLong")))
			using (MainForm form = new MainForm())
			{
				form.Show();
				Choose(form, "RowCoachLong");
				CoachControl coach = Coach(form);
				System.Windows.Forms.Timer clock = Get<System.Windows.Forms.Timer>(coach, "Timer");
				Button start = Get<Button>(form, "SSButton");
				start.PerformClick();
				Assert.True(PumpUntil(() => clock.Enabled, 10000));

				start.PerformClick();
				Assert.Equal("START", start.Text);
				Assert.Equal("0", Get<TextBox>(coach, "RateTextBox").Text);
				Assert.True(PumpUntil(() => !clock.Enabled, 5000));
				Assert.Equal("00", Get<TextBox>(coach, "MinTextBox").Text);
				Assert.True(WorkerEnds(coach));
			}
		}

		[Theory]
		[InlineData("5,18\n10,22\n", true)]
		[InlineData("5,18\nfast,22\n", false)]
		[InlineData("5,18\n10,0\n", false)]
		[InlineData("", false)]
		public void ProfileCheckAcceptsOnlyWholeMinutesRateLines(string lines, bool valid)
		{
			string path = Path.GetTempFileName();
			using (new TestFiles(lines, path))
			using (MainForm form = new MainForm())
			{
				CoachControl coach = Coach(form);
				Set(coach, "profile_file", new StreamReader(path));
				Assert.Equal(valid, (bool)Call(coach, "CheckProfile"));
			}
		}
	}
}
