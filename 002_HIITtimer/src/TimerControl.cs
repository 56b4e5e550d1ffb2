/*
 * Runs an interval workout as a state machine driven by timer ticks. START sets a start-delay
 * deadline and enables ManualTimer. On each tick the clock is compared with wait_time, and the
 * control either shows the time elapsed in the current interval or moves on to the next one. The
 * sequence is start delay, warm-up, alternating low and high intervals for the configured number
 * of cycles, then cool-down, after which the timer disables itself. Each interval's length is read
 * from MainForm's static minute values when that interval begins, so the form must fill them
 * before START.
 */
using System;
using System.Windows.Forms;
using System.Media;
using System.Drawing;
using System.ComponentModel;


namespace HIITtimer
{
	/// <summary>
	/// Summary description for TimerControl.
	/// </summary>
	public class TimerControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// The values are only compared for equality, and their numbers do not give the order of
        /// the phases: high (HIT) follows low (LIT).
        /// </summary>
        enum TIMER_STATUS { START_UP=0, WARM_UP=1, HIT=2, LIT=3, COOL_DOWN=4 };
        private System.Windows.Forms.TextBox SecTextBox;
		private System.Windows.Forms.TextBox MinTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button SSButton;
		private System.Windows.Forms.TextBox CycleTextBox;
        private System.Windows.Forms.Timer ManualTimer;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Cycle time counter
        /// </summary>
        private int cycle;                     // the current cycle
        /// <summary> to print minutes and seconds </summary>
        private long start_time;               // start time of each interval
        /// <summary>
        /// End of the current interval
        /// </summary>
        private long wait_time;               // end of the current interval
        /// <summary>
        /// Timer Status - are we in high low or on the clock?
        /// </summary>
        private TIMER_STATUS ts;  
        /// <summary>
        /// Ten-second warning
        /// </summary>
        private bool ten_second_warning = false;
        
        /// <summary>
        /// One player is shared by every sound cue. Each cue sets SoundLocation to a relative file
        /// name, which resolves against the working directory, before calling Play.
        /// </summary>
        SoundPlayer player = new SoundPlayer();

		#region Windows Code
		public TimerControl()
		{
            InitializeComponent();

		}

		/// <summary>
		/// ManualTimer was created with components as its container, so disposing components also
		/// disposes the timer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );

		}
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.SecTextBox = new System.Windows.Forms.TextBox();
            this.MinTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SSButton = new System.Windows.Forms.Button();
            this.CycleTextBox = new System.Windows.Forms.TextBox();
            this.ManualTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // SecTextBox
            // 
            this.SecTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecTextBox.Font = new System.Drawing.Font("Times New Roman", 72F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SecTextBox.Location = new System.Drawing.Point(349, 160);
            this.SecTextBox.Name = "SecTextBox";
            this.SecTextBox.Size = new System.Drawing.Size(134, 145);
            this.SecTextBox.TabIndex = 8;
            this.SecTextBox.TabStop = false;
            this.SecTextBox.Text = "00";
            this.SecTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MinTextBox
            // 
            this.MinTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MinTextBox.Font = new System.Drawing.Font("Times New Roman", 72F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinTextBox.Location = new System.Drawing.Point(149, 160);
            this.MinTextBox.Name = "MinTextBox";
            this.MinTextBox.Size = new System.Drawing.Size(134, 145);
            this.MinTextBox.TabIndex = 9;
            this.MinTextBox.TabStop = false;
            this.MinTextBox.Text = "00";
            this.MinTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Times New Roman", 72F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(271, 156);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 136);
            this.label4.TabIndex = 10;
            this.label4.Text = ":";
            // 
            // SSButton
            // 
            this.SSButton.BackColor = System.Drawing.Color.Green;
            this.SSButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.SSButton.FlatAppearance.BorderSize = 2;
            this.SSButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SSButton.Font = new System.Drawing.Font("Times New Roman", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SSButton.Location = new System.Drawing.Point(184, 321);
            this.SSButton.Name = "SSButton";
            this.SSButton.Size = new System.Drawing.Size(265, 91);
            this.SSButton.TabIndex = 0;
            this.SSButton.Text = "START";
            this.SSButton.UseVisualStyleBackColor = false;
            this.SSButton.Click += new System.EventHandler(this.SSButton_Click);
            // 
            // CycleTextBox
            // 
            this.CycleTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CycleTextBox.Font = new System.Drawing.Font("Times New Roman", 72F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CycleTextBox.Location = new System.Drawing.Point(5, 6);
            this.CycleTextBox.Name = "CycleTextBox";
            this.CycleTextBox.Size = new System.Drawing.Size(622, 145);
            this.CycleTextBox.TabIndex = 6;
            this.CycleTextBox.TabStop = false;
            this.CycleTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ManualTimer
            // 
            this.ManualTimer.Tick += new System.EventHandler(this.Manual_Timer_Tick);
            // 
            // TimerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SecTextBox);
            this.Controls.Add(this.MinTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SSButton);
            this.Controls.Add(this.CycleTextBox);
            this.Name = "TimerControl";
            this.Size = new System.Drawing.Size(633, 420);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        ///  Event handler for the timer control
        /// </summary>
        /// <param name="sender"> The object which raised the event </param>
        /// <param name="e"> the event </param>
		private void Manual_Timer_Tick(object sender, EventArgs e)
        {
            
            // All times are DateTime ticks of 100 ns: 10,000,000 per second and 600,000,000 per
            // minute. That is why minute durations are multiplied by 600000000 and why 110000000
            // means eleven seconds.
            long now = System.DateTime.Now.Ticks;   // for the exercise clock part
            long m,s; 
            //
            //  Start delay state
            //
            if (ts == TIMER_STATUS.START_UP)         // Start delay
            {
                // The state blocks below are separate ifs, not else-ifs, so a state entered in one
                // block is checked again in the same tick. A phase of zero length can therefore
                // pass straight through to the next one.
                if (wait_time <= now)
                {
                    cycle = 1;
                    CycleTextBox.Text = "Warmup";
                    MinTextBox.Text = "00";
                    SecTextBox.Text = "00";
                    player.SoundLocation = "bell.wav";
                    player.Play();
                    start_time = now;
                    // The decimal product is truncated to whole ticks; for example, 0.5 minutes
                    // gives 300,000,000 ticks, which is thirty seconds.
                    wait_time = now + (long)(MainForm.warmup_time * 600000000);    
                    ten_second_warning = false;
                    ts = TIMER_STATUS.WARM_UP;
                }
                else
                {
                    // The clap plays once per interval, when eleven or fewer seconds remain. On
                    // that tick the display is not refreshed, and the flag is cleared at every
                    // phase change so the next interval can warn again.
                    if ((wait_time - now <= 110000000) && (!ten_second_warning))
                    {
                        ten_second_warning = true;
                        player.SoundLocation = "clap.wav";
                        player.Play();
                    }
                    else
                    {
                        // Elapsed time counts up from start_time: 95 seconds is 950,000,000 ticks,
                        // giving m = 1 and s = 95 % 60 = 35, shown as 01:35. Minutes are not
                        // capped, so a 100-minute phase shows three digits.
                        m = (now - start_time) / 600000000;
                        s = (now - start_time) / 10000000 % 60;
                        MinTextBox.Text = m.ToString().PadLeft(2, '0');
                        SecTextBox.Text = s.ToString().PadLeft(2, '0');
                    }
                }
            }
            //
            //  Warm up state
            //
            if (ts == TIMER_STATUS.WARM_UP)        // Warm up
            {
                if (wait_time <= now)
                {
                    // Low and high intervals share one cycle number, so Low 1 is followed by High
                    // 1.
                    cycle = 1;
                    CycleTextBox.Text = "Low "+cycle.ToString();
                    MinTextBox.Text = "00";
                    SecTextBox.Text = "00";
                    player.SoundLocation = "bell.wav";
                    player.Play();
                    start_time = now;
                    wait_time = now + (long)(MainForm.low_time * 600000000);
                    ten_second_warning = false;                  
                    ts = TIMER_STATUS.LIT;
                }
                else
                {
                    if ((wait_time - now <= 110000000)&&(!ten_second_warning))
                    {
                        ten_second_warning = true;
                        player.SoundLocation = "clap.wav";
                        player.Play();
                    }
                    else
                    {
                        m = (now - start_time) / 600000000;
                        s = (now - start_time) / 10000000 % 60;
                        MinTextBox.Text = m.ToString().PadLeft(2, '0');
                        SecTextBox.Text = s.ToString().PadLeft(2, '0');
                    }
                }
            }
            //
            //  Low gear state
            //
            if (ts == TIMER_STATUS.LIT)	               // Lo
            {
                if (wait_time <= now)
                {
                    CycleTextBox.Text = "High "+cycle.ToString();
                    MinTextBox.Text = "00";
                    SecTextBox.Text = "00";
                    player.SoundLocation = "bell.wav";
                    player.Play();
                    start_time = now;
                    wait_time = now + (long)(MainForm.high_time * 600000000);
                    ts = TIMER_STATUS.HIT;
                    ten_second_warning = false;

                }
                else
                {
                    if ((wait_time - now <= 110000000) && (!ten_second_warning))
                    {
                        ten_second_warning = true;
                        player.SoundLocation = "clap.wav";
                        player.Play();
                    }
                    else
                    {
                        m = (now - start_time) / 600000000;
                        s = (now - start_time) / 10000000 % 60;
                        MinTextBox.Text = m.ToString().PadLeft(2, '0');
                        SecTextBox.Text = s.ToString().PadLeft(2, '0');
                    }
                }
            }
            //
            //  High Gear state
            //
            if (ts == TIMER_STATUS.HIT)
            {
                if (wait_time <= now)
                {
                    // The counter advances after each high interval and is compared with no_cycles
                    // truncated to an int. With no_cycles = 3, finishing High 3 makes cycle 4,
                    // which exceeds 3 and starts the cool-down. A value below 1 still runs one
                    // low/high pair.
                    cycle++;
                    if (cycle > (int)MainForm.no_cycles)
                    {
                        CycleTextBox.Text = "Cool down";
                        wait_time = now + (long)(MainForm.cool_down_time * 600000000);
                        ts = TIMER_STATUS.COOL_DOWN;
                    }
                    else
                    {
                        CycleTextBox.Text = "Low " + cycle.ToString();
                        wait_time = now + (long)(MainForm.low_time * 600000000);
                        ts = TIMER_STATUS.LIT;
                    }
                    // These steps are shared by both branches, so start_time is reset whichever
                    // phase follows.
                    MinTextBox.Text = "00";
                    SecTextBox.Text = "00";
                    player.SoundLocation = "bell.wav";
                    player.Play();
                    start_time = now;
                    ten_second_warning = false;
                }
                else
                {
                    if ((wait_time - now <= 110000000) && (!ten_second_warning))
                    {
                        ten_second_warning = true;
                        player.SoundLocation = "clap.wav";
                        player.Play();
                    }
                    else
                    {
                        m = (now - start_time) / 600000000;
                        s = (now - start_time) / 10000000 % 60;
                        MinTextBox.Text = m.ToString().PadLeft(2, '0');
                        SecTextBox.Text = s.ToString().PadLeft(2, '0');
                    }
                }
            }
            //
            //   Cool down 
            //
            if (ts == TIMER_STATUS.COOL_DOWN)        // Cool down
            {
                // Cool-down has no eleven-second clap. When it ends, the control returns to idle:
                // the timer is disabled and the START button is restored, as a manual stop would
                // do.
                if (wait_time <= now)
                {
                    cycle = 1;
                    CycleTextBox.Text ="";
                    MinTextBox.Text = "00";
                    SecTextBox.Text = "00";
                    player.SoundLocation = "bell.wav";
                    player.Play();
                    ten_second_warning = false;

                    ts = TIMER_STATUS.START_UP;
                    ManualTimer.Enabled = false;
                    SSButton.Text = "START";
                    SSButton.BackColor = Color.Green;
                }
                else
                {
                    m = (now - start_time) / 600000000;
                    s = (now - start_time) / 10000000 % 60;
                    MinTextBox.Text = m.ToString().PadLeft(2, '0');
                    SecTextBox.Text = s.ToString().PadLeft(2, '0');
                }
            }

		}
		private void SSButton_Click(object sender, EventArgs e)
		{
            // The button's text is the only record of whether a run is active, so it must stay
            // exactly START or STOP.
            if (SSButton.Text == "START")
            {
                SSButton.Text = "STOP";
                SSButton.BackColor = Color.Red;            // Start
                // Every START restarts the run from the start delay; cycle becomes 1 when the
                // warm-up begins.
                cycle = 0;
                ts = TIMER_STATUS.START_UP;
                start_time = System.DateTime.Now.Ticks;
                // A zero start_delay makes wait_time equal to start_time, so the first tick goes
                // straight to the warm-up.
                wait_time = start_time + (long)(MainForm.start_delay * 600000000);
                ManualTimer.Enabled = true;
            }
            else
            {
                // Stopping only disables the timer and clears the display. ts and the deadlines
                // keep their values until the next START overwrites them.
                SSButton.Text = "START";
                SSButton.BackColor = Color.Green;
                ManualTimer.Enabled = false;
                CycleTextBox.Text = "";
                MinTextBox.Text = "00";
                SecTextBox.Text = "00";
            }
		}
    }
}
