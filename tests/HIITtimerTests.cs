using System.Windows.Forms;
using HIITtimer;
using Xunit;
using static Tests.Reach;

namespace Tests
{
	public class HIITtimerTests
	{
		[Fact]
		public void ParameterScreenValuesReachTheStaticsWhenTheTimerComesBack()
		{
			using (MainForm form = new MainForm())
			{
				form.Show();
				Button face = Get<Button>(form, "FaceButton");
				Panel panel = Get<Panel>(form, "ControlPanel");

				face.PerformClick();
				Assert.Equal("Timer", face.Text);
				ParameterControl parameters = (ParameterControl)panel.Controls[1];
				Assert.True(parameters.Visible);
				Get<NumericUpDown>(parameters, "StartDelayNumericUpDown").Value = 0.25m;
				Get<NumericUpDown>(parameters, "WarmupNumericUpDown").Value = 2.5m;
				Get<NumericUpDown>(parameters, "CyclesNumericUpDown").Value = 3;
				Get<NumericUpDown>(parameters, "LowNumericUpDown").Value = 1.5m;
				Get<NumericUpDown>(parameters, "HighNumericUpDown").Value = 0.75m;
				Get<NumericUpDown>(parameters, "CoolDownNumericUpDown").Value = 4;

				face.PerformClick();
				Assert.Equal("Parameters", face.Text);
				Assert.True(panel.Controls[0].Visible);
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
