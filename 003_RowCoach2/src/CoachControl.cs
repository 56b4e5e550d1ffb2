/*
 * Runs a rowing session from a profile file of "minutes,rate" lines. Starting reads and checks the
 * whole file, reopens it, loads the first entry and starts a worker thread. After a 3 second wait
 * and a start sound, the worker shows a ten-frame stroke animation timed to the current rate. A UI
 * Timer updates the clock and moves to the next entry when the current one's time is up. The two
 * threads share the rowing flag, stroke_delay and the reader. Clearing rowing makes the worker
 * finish its current stroke and stop, and makes the Timer reset the display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Media;
using System.Threading;

namespace RowCoach2
{
	public class CoachControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		private delegate void EnableTimerDelegate();

		/// <summary>
		/// Set by the worker once the session begins and cleared by the UI thread to stop it; the
		/// worker loop and the Timer both test it.
		/// </summary>
		private bool rowing = false;
		/// <summary>
		/// Milliseconds taken off each frame's sleep, adjusted once per stroke so that ten frames
		/// match the target cycle.
		/// </summary>
		private int load_delay = 0;
		private int rate = 0;
		/// <summary>
		/// TickCount at which the clock would read 00:00.
		/// </summary>
		private int start_ticks = 0;
		/// <summary>
		/// TickCount of the last clock refresh, so the text boxes change at most once a second.
		/// </summary>
		private int last_time = 0;
		private bool profile = false;
		/// <summary>
		/// Holds seconds just after ReadProfileLine, then an absolute TickCount deadline once
		/// converted.
		/// </summary>
		private int profile_entry_duration = 0;
		private StreamReader profile_file = null;
		private Thread coach_thread = null;
		/// <summary>
		/// Bound to EnableTimer so the worker can turn the Timer on through Invoke, since the Timer
		/// belongs to the UI thread.
		/// </summary>
		private EnableTimerDelegate TimerEnable;
		private Image[] image = null;
		private SoundPlayer start_player = new SoundPlayer("start.wav");
		private SoundPlayer row_player = new SoundPlayer("row.wav");
		private SoundPlayer wn_player = new SoundPlayer("waynuff.wav");
		/// <summary>
		/// Milliseconds per animation frame, 6000 / rate, so ten frames last one stroke. At rate 20
		/// that is 300 ms, a 3000 ms stroke and 20 strokes a minute.
		/// </summary>
		private int stroke_delay;
		private int now;
		private string profile_file_name;

		public CoachControl()
		{
			this.InitializeComponent();
			this.TimerEnable = new EnableTimerDelegate(this.EnableTimer);

			// Frames row1.jpg to row10.jpg go into slots 0 to 9, and slot 0 is the resting
			// picture.
			this.image = new Image[10];
			for (int i = 0; i < 10; i++)
				this.image[i] = Image.FromFile("row" + (i + 1) + ".jpg");
			this.RowPictureBox.Image = this.image[0];
			this.RateTextBox.Text = this.rate.ToString();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            RateTextBox = new TextBox();
            SecTextBox = new TextBox();
            MinTextBox = new TextBox();
            RowPictureBox = new PictureBox();
            label3 = new Label();
            label2 = new Label();
            label4 = new Label();
            Timer = new System.Windows.Forms.Timer(components);
            ((System.ComponentModel.ISupportInitialize)RowPictureBox).BeginInit();
            SuspendLayout();
            // 
            // RateTextBox
            // 
            RateTextBox.Anchor = AnchorStyles.None;
            RateTextBox.BackColor = Color.White;
            RateTextBox.Font = new Font("Times New Roman", 55F, FontStyle.Bold, GraphicsUnit.Point, 0);
            RateTextBox.Location = new Point(325, 127);
            RateTextBox.Name = "RateTextBox";
            RateTextBox.ReadOnly = true;
            RateTextBox.Size = new Size(134, 113);
            RateTextBox.TabIndex = 19;
            RateTextBox.TabStop = false;
            RateTextBox.Text = "0";
            RateTextBox.TextAlign = HorizontalAlignment.Center;
            // 
            // SecTextBox
            // 
            SecTextBox.Anchor = AnchorStyles.None;
            SecTextBox.BackColor = Color.White;
            SecTextBox.Font = new Font("Times New Roman", 55F, FontStyle.Bold, GraphicsUnit.Point, 0);
            SecTextBox.Location = new Point(409, 8);
            SecTextBox.Name = "SecTextBox";
            SecTextBox.ReadOnly = true;
            SecTextBox.Size = new Size(135, 113);
            SecTextBox.TabIndex = 17;
            SecTextBox.TabStop = false;
            SecTextBox.Text = "00";
            SecTextBox.TextAlign = HorizontalAlignment.Center;
            // 
            // MinTextBox
            // 
            MinTextBox.Anchor = AnchorStyles.None;
            MinTextBox.BackColor = Color.White;
            MinTextBox.Font = new Font("Times New Roman", 55F, FontStyle.Bold, GraphicsUnit.Point, 0);
            MinTextBox.Location = new Point(233, 8);
            MinTextBox.Margin = new System.Windows.Forms.Padding(1);
            MinTextBox.Name = "MinTextBox";
            MinTextBox.ReadOnly = true;
            MinTextBox.Size = new Size(135, 113);
            MinTextBox.TabIndex = 16;
            MinTextBox.TabStop = false;
            MinTextBox.Text = "00";
            MinTextBox.TextAlign = HorizontalAlignment.Center;
            // 
            // RowPictureBox
            // 
            RowPictureBox.Anchor = AnchorStyles.None;
            RowPictureBox.BorderStyle = BorderStyle.FixedSingle;
            RowPictureBox.Location = new Point(123, 247);
            RowPictureBox.Name = "RowPictureBox";
            RowPictureBox.Size = new Size(314, 227);
            RowPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            RowPictureBox.TabIndex = 21;
            RowPictureBox.TabStop = false;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.None;
            label3.Font = new Font("Microsoft Sans Serif", 48F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label3.Location = new Point(102, 137);
            label3.Name = "label3";
            label3.Size = new Size(207, 91);
            label3.TabIndex = 20;
            label3.Text = "Rate";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.None;
            label2.Font = new Font("Microsoft Sans Serif", 48F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.Location = new Point(8, 18);
            label2.Name = "label2";
            label2.Size = new Size(217, 91);
            label2.TabIndex = 18;
            label2.Text = "Time";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.None;
            label4.AutoSize = true;
            label4.Font = new Font("Times New Roman", 72F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label4.Location = new Point(347, -9);
            label4.Name = "label4";
            label4.Size = new Size(90, 136);
            label4.TabIndex = 25;
            label4.Text = ":";
            label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Timer
            // 
            Timer.Tick += new EventHandler(Timer_Tick);
            // 
            // CoachControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(RateTextBox);
            Controls.Add(SecTextBox);
            Controls.Add(MinTextBox);
            Controls.Add(RowPictureBox);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label4);
            Name = "CoachControl";
            Size = new Size(561, 480);
            ((System.ComponentModel.ISupportInitialize)RowPictureBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
		}
		#endregion Component Designer generated code

		private void EnableTimer()
		{
			this.Timer.Enabled = true;
		}

		private void CoachThread()
		{
			int delay = 0;
			try
			{
				Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Highest;

				Thread.Sleep(3000);
				this.rowing = true;
				this.profile = true;
				this.start_player.PlaySync();
				// Backdates the start by the time on display. Showing 01:30 would move it back
				// 90000 ms, so the clock goes on from that value.
				this.start_ticks = Environment.TickCount - int.Parse(this.MinTextBox.Text) * 60000 - int.Parse(this.SecTextBox.Text) * 1000;
				this.last_time = 0;

				// Turns the first entry's seconds into a deadline. "10,20" gives 600 s, so the
				// deadline is 600000 ms after now.
				this.profile_entry_duration = (this.profile_entry_duration * 1000) + Environment.TickCount;
				// The Timer starts only here, after the wait and start sound. The stop path tests
				// Timer.Enabled to tell whether the worker is still in that opening phase.
				this.Invoke(this.TimerEnable);

				do
				{		// the meat of the program
					if(this.rowing)
					{
						// delay starts at 0, so the row sound plays on the first stroke and then only
						// when stroke_delay changes. Two entries in a row with the same rate give
						// no cue.
						if (delay != this.stroke_delay)
						{
							this.row_player.Play();
							delay = this.stroke_delay;
						}

						int begin_time = Environment.TickCount;
						for (int i = 0; i < 10; i++)
						{
							// The PictureBox belongs to the UI thread, so each frame is shown through Invoke.
							this.Invoke(new MethodInvoker(() => this.RowPictureBox.Image = this.image[i]));
							Thread.Sleep(delay - this.load_delay);
						}

						int end_time = Environment.TickCount;
						int cycle_time = end_time - begin_time;

						// Outside a ±1% band, load_delay moves by 1 ms per cycle to absorb sleep
						// overshoot. With delay = 300 the band is 2970 to 3030 ms.
						if (cycle_time < (int)(delay * 9.9) || cycle_time > (int)(delay * 10.1))
						{
							if (cycle_time < delay * 10)
								this.load_delay--;
							else
								this.load_delay++;
						}
					}
				} while (this.rowing);

				// The loop has ended because rowing was cleared. These steps tidy up the session
				// on the worker side.
				this.profile_entry_duration = 0;
				this.profile_file.Close();
				this.Invoke(new MethodInvoker(() => this.RowPictureBox.Image = this.image[0]));
				this.load_delay = 0;
			}
			catch (Exception)
			{
				// An abort or a failure ends the session too: the reader is closed, and a running
				// Timer resets the display on its next tick.
				this.rowing = false;
				this.profile_file.Close();
			}
		}

		/// <summary>
		/// Reads one "minutes,rate" line. It returns false at end of file, on an empty line, or on
		/// a line without a comma. CheckProfile has made sure the rate is above 0, as it divides
		/// 6000, and int.Parse throws on non-numeric text.
		/// </summary>
		private bool ReadProfileLine()
		{
			string line;
			int duration;
			int comma;
			bool success = false;

			line = profile_file.ReadLine();
			if (line != null && line.Length > 0)
			{
				if ((comma = line.IndexOf(",")) != -1)
				{
					// Turns minutes into seconds. The caller turns seconds into a TickCount
					// deadline.
					duration = int.Parse(line.Substring(0, comma));
					this.rate = int.Parse(line.Substring(comma + 1));
					this.profile_entry_duration = duration * 60;
					this.RateTextBox.Text = this.rate.ToString();
					// A new rate reaches the worker only at its next stroke, when it compares
					// delay with stroke_delay.
					this.stroke_delay = 6000 / this.rate;
					success = true;
				}
			}

			return success;
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			int minutes;
			int seconds;

			if (this.rowing)
			{
				now = Environment.TickCount;

				if (now - this.last_time >= 1000)
				{
					// Elapsed 95000 ms shows as minutes 1 and seconds 35.
					minutes = (now - this.start_ticks) / 60000;
					seconds = ((now - this.start_ticks) / 1000) % 60;
					this.MinTextBox.Text = minutes.ToString().PadLeft(2, '0');
					this.SecTextBox.Text = seconds.ToString().PadLeft(2, '0');
					this.last_time = now;
				}

				if (this.profile)
				{
					// Both values are TickCount milliseconds, so the entry ends once now passes
					// its deadline.
					if (this.profile_entry_duration <= now)
					{
						// At end of file the session ends here. The worker sees rowing false after
						// its current stroke, and the next tick resets the display.
						if (!this.ReadProfileLine())
						{
							this.profile = false;
							this.rowing = false;
							this.wn_player.Play();
						}
						else
							this.profile_entry_duration = (this.profile_entry_duration * 1000) + now;
					}
				}
			}
			else
			{
				// Reached on the first tick after rowing is cleared, by the profile ending, a
				// stop, or the worker's catch.
				Timer.Enabled = false;
				this.MinTextBox.Text = "00";
				this.SecTextBox.Text = "00";
				this.RateTextBox.Text = "0";
				((MainForm)this.Parent.Parent).SSButtonState(true);
			}
		}

		/// <summary>
		/// Valid only if every line up to end of file parses with a rate above 0 and there is at
		/// least one line. The reader is always closed, so the caller must reopen the file.
		/// </summary>
		private bool CheckProfile()
		{
			string line = null;
			int duration, rate;
			int count = 0;
			int comma;
			bool error = false;

			do
			{
				try
				{
					line = this.profile_file.ReadLine();
					if (line != null && line.Length > 0)
					{
						if ((comma = line.IndexOf(",")) != -1)
						{
							duration = int.Parse(line.Substring(0, comma));
							rate = int.Parse(line.Substring(comma + 1));
							// The rate divides 6000, so it must be above 0.
							if (rate > 0)
								count++;
							else
								error = true;
						}
						else error = true;
					}
					else
						error = true;
				}
				catch (Exception)
				{
					error = true;
				}
			} while(!error);

			this.profile_file.Close();

			// A non-null line means the loop stopped on a bad or empty line and not at end of
			// file. "10,20" then "5,24" gives count 2 and line null, so true. A trailing empty
			// line makes it false.
			if (line != null || count <= 0)
				return false;
			else
				return true;
		}

		public void SSButton_Click(bool start)
		{
			if (start)
			{
				profile_file_name = Global.ProfileFileName;

				// A worker still ending the last session is stopped first: its end would close the
				// reader and clear the entry length that this session sets.
				if (this.coach_thread != null && this.coach_thread.IsAlive)
				{
					this.coach_thread.Abort();
					this.coach_thread.Join();
				}

				if (profile_file_name.Length > 0)
				{
					try
					{
						this.profile_file = new StreamReader(this.profile_file_name);
						// CheckProfile closes the reader, which is why the file is opened a second
						// time just below.
						if (CheckProfile())
						{
							this.profile_file = new StreamReader(this.profile_file_name);

							((MainForm)this.Parent.Parent).SSButtonState(false);

							// The first entry is loaded here on the UI thread, so the rate is on
							// screen during the worker's 3 second wait.
							this.ReadProfileLine();
							this.coach_thread = new Thread(new ThreadStart(this.CoachThread));
							this.coach_thread.Start();
						}
						else
							MessageBox.Show(this, "The selected profile has errors.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					catch (Exception exc)
					{
						MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
					MessageBox.Show(this, "No profile selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				// Only a worker still waiting or playing the start sound, with the Timer not yet
				// on, is aborted. Once the Timer is on, clearing rowing ends the worker after its
				// current stroke.
				if (this.coach_thread != null && this.coach_thread.IsAlive && !Timer.Enabled)
					this.coach_thread.Abort();

				((MainForm)this.Parent.Parent).SSButtonState(true);
				this.rowing = false;
				this.MinTextBox.Text = "00";
				this.SecTextBox.Text = "00";
				this.RateTextBox.Text = "0";
				this.rate = 0;
			}
		}

		/// <summary>
		/// Called while the form closes, so no worker or Timer tick outlives it.
		/// </summary>
		public void ExitControl()
		{
			if (this.coach_thread != null && this.coach_thread.IsAlive)
				this.coach_thread.Abort();

			Timer.Enabled = false;
		}

		private System.Windows.Forms.TextBox RateTextBox;
		private System.Windows.Forms.TextBox SecTextBox;
		private System.Windows.Forms.TextBox MinTextBox;
		private System.Windows.Forms.PictureBox RowPictureBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Timer Timer;
	}
}
