/*
 * Runs a round timer for fight training, with a large round and clock display on the left and a
 * settings panel on the right that can be hidden. Start picks one of two timers. The manual timer
 * uses the three number boxes. The profile timer uses rounds read from a .profile XML file in the
 * startup folder. Both tick handlers share the same fields: the round number, the current phase,
 * the tick at which that phase ends, and the one-shot warning flags. Each run opens with a 30
 * second wait, then alternates rounds and rests until the last round ends, with a bell at each
 * phase change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using System.Xml;

namespace FightTimer
{
	public class MainForm : Form
	{
		private IContainer components = null;
		private Timer ManualTimer;
		private Panel LeftPanel;
		private Button SettingButton;
		private TextBox SecTextBox;
		private TextBox MinTextBox;
		private Label label4;
		private Button SSButton;
		private TextBox RoundTextBox;
		private Panel RightPanel;
		private TabControl TabControl;
		private TabPage ManualTabPage;
		private NumericUpDown TimeBetweenRoundsNumericUpDown;
		private NumericUpDown TimePerRoundNumericUpDown;
		private NumericUpDown NoRoundsNumericUpDown;
		private Label label3;
		private Label label2;
		private Label label1;
		private TabPage ProfileTabPage;
		private ComboBox ProfileComboBox;
		private Timer ProfileTimer;

		/// <summary>
		/// 1-based number of the round that is running or coming up; 0 when idle.
		/// </summary>
		private int round;
		/// <summary>
		/// DateTime tick at which the current phase began; the clock shows time elapsed since then.
		/// </summary>
		private long start_time;
		/// <summary>
		/// Tick at which the current phase ends; both tick handlers compare DateTime.Now.Ticks
		/// against it.
		/// </summary>
		private long wait_time;
		private TIMER_STATUS ts;
		/// <summary>
		/// Makes the near-end warning sound play once per phase; it is reset at each phase change.
		/// </summary>
		private bool ten_second_warning;
		/// <summary>
		/// Profile-only flag for a round's own warning sound; set to true at round start when the
		/// round has no offset, so nothing plays.
		/// </summary>
		private bool custom_warning;

		private readonly string PROFILE_EXT	    = ".profile";
		/// <summary>
		/// SettingButton_Click tests for the "Show" prefix, so this text must keep starting with
		/// it.
		/// </summary>
		private readonly string SHOW_SETTINGS	  = "Show Settings";
		private readonly string HIDE_SETTINGS	  = "Hide Settings";

		private System.Media.SoundPlayer player = new SoundPlayer();

		/// <summary>
		/// Opens with the settings panel hidden and the form narrowed to the display panel.
		/// </summary>
		public MainForm()
		{
			 this.InitializeComponent();

			 this.SettingButton.Text = this.SHOW_SETTINGS;
			 this.RightPanel.Visible = false;
			 this.Width = this.LeftPanel.Width;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ManualTimer = new System.Windows.Forms.Timer(this.components);
            this.ProfileTimer = new System.Windows.Forms.Timer(this.components);
            this.LeftPanel = new System.Windows.Forms.Panel();
            this.SettingButton = new System.Windows.Forms.Button();
            this.SecTextBox = new System.Windows.Forms.TextBox();
            this.MinTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SSButton = new System.Windows.Forms.Button();
            this.RoundTextBox = new System.Windows.Forms.TextBox();
            this.RightPanel = new System.Windows.Forms.Panel();
            this.TabControl = new System.Windows.Forms.TabControl();
            this.ManualTabPage = new System.Windows.Forms.TabPage();
            this.TimeBetweenRoundsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.TimePerRoundNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.NoRoundsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ProfileTabPage = new System.Windows.Forms.TabPage();
            this.ProfileComboBox = new System.Windows.Forms.ComboBox();
            this.LeftPanel.SuspendLayout();
            this.RightPanel.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.ManualTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TimeBetweenRoundsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimePerRoundNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NoRoundsNumericUpDown)).BeginInit();
            this.ProfileTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // ManualTimer
            // 
            this.ManualTimer.Tick += new System.EventHandler(this.Manual_Timer_Tick);
            // 
            // ProfileTimer
            // 
            this.ProfileTimer.Tick += new System.EventHandler(this.ProfileTimer_Tick);
            // 
            // LeftPanel
            // 
            this.LeftPanel.Controls.Add(this.SettingButton);
            this.LeftPanel.Controls.Add(this.SecTextBox);
            this.LeftPanel.Controls.Add(this.MinTextBox);
            this.LeftPanel.Controls.Add(this.label4);
            this.LeftPanel.Controls.Add(this.SSButton);
            this.LeftPanel.Controls.Add(this.RoundTextBox);
            this.LeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftPanel.Name = "LeftPanel";
            this.LeftPanel.Size = new System.Drawing.Size(450, 459);
            this.LeftPanel.TabIndex = 8;
            // 
            // SettingButton
            // 
            this.SettingButton.BackColor = System.Drawing.Color.Black;
            this.SettingButton.ForeColor = System.Drawing.Color.White;
            this.SettingButton.Location = new System.Drawing.Point(368, 5);
            this.SettingButton.Name = "SettingButton";
            this.SettingButton.Size = new System.Drawing.Size(77, 63);
            this.SettingButton.TabIndex = 17;
            this.SettingButton.Text = "Show Settings";
            this.SettingButton.UseVisualStyleBackColor = false;
            this.SettingButton.Click += new System.EventHandler(this.SettingButton_Click);
            // 
            // SecTextBox
            // 
            this.SecTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.SecTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecTextBox.Font = new System.Drawing.Font("Times New Roman", 72F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SecTextBox.Location = new System.Drawing.Point(258, 183);
            this.SecTextBox.Name = "SecTextBox";
            this.SecTextBox.ReadOnly = true;
            this.SecTextBox.Size = new System.Drawing.Size(134, 145);
            this.SecTextBox.TabIndex = 14;
            this.SecTextBox.TabStop = false;
            this.SecTextBox.Text = "00";
            this.SecTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MinTextBox
            // 
            this.MinTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.MinTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MinTextBox.Font = new System.Drawing.Font("Times New Roman", 72F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinTextBox.Location = new System.Drawing.Point(58, 183);
            this.MinTextBox.Name = "MinTextBox";
            this.MinTextBox.ReadOnly = true;
            this.MinTextBox.Size = new System.Drawing.Size(134, 145);
            this.MinTextBox.TabIndex = 15;
            this.MinTextBox.TabStop = false;
            this.MinTextBox.Text = "00";
            this.MinTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Times New Roman", 72F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(182, 179);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 136);
            this.label4.TabIndex = 16;
            this.label4.Text = ":";
            // 
            // SSButton
            // 
            this.SSButton.BackColor = System.Drawing.Color.Green;
            this.SSButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.SSButton.FlatAppearance.BorderSize = 2;
            this.SSButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SSButton.Font = new System.Drawing.Font("Times New Roman", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SSButton.Location = new System.Drawing.Point(93, 358);
            this.SSButton.Name = "SSButton";
            this.SSButton.Size = new System.Drawing.Size(265, 91);
            this.SSButton.TabIndex = 13;
            this.SSButton.Text = "START";
            this.SSButton.UseVisualStyleBackColor = false;
            this.SSButton.Click += new System.EventHandler(this.SSButton_Click);
            // 
            // RoundTextBox
            // 
            this.RoundTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.RoundTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RoundTextBox.Font = new System.Drawing.Font("Times New Roman", 72F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RoundTextBox.Location = new System.Drawing.Point(120, 21);
            this.RoundTextBox.Name = "RoundTextBox";
            this.RoundTextBox.ReadOnly = true;
            this.RoundTextBox.Size = new System.Drawing.Size(210, 145);
            this.RoundTextBox.TabIndex = 12;
            this.RoundTextBox.TabStop = false;
            this.RoundTextBox.Text = "0";
            this.RoundTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // RightPanel
            // 
            this.RightPanel.Controls.Add(this.TabControl);
            this.RightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightPanel.Location = new System.Drawing.Point(450, 0);
            this.RightPanel.Name = "RightPanel";
            this.RightPanel.Size = new System.Drawing.Size(450, 459);
            this.RightPanel.TabIndex = 9;
            // 
            // TabControl
            // 
            this.TabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.TabControl.Controls.Add(this.ManualTabPage);
            this.TabControl.Controls.Add(this.ProfileTabPage);
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Multiline = true;
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(450, 459);
            this.TabControl.TabIndex = 8;
            this.TabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // ManualTabPage
            // 
            this.ManualTabPage.Controls.Add(this.TimeBetweenRoundsNumericUpDown);
            this.ManualTabPage.Controls.Add(this.TimePerRoundNumericUpDown);
            this.ManualTabPage.Controls.Add(this.NoRoundsNumericUpDown);
            this.ManualTabPage.Controls.Add(this.label3);
            this.ManualTabPage.Controls.Add(this.label2);
            this.ManualTabPage.Controls.Add(this.label1);
            this.ManualTabPage.Location = new System.Drawing.Point(4, 4);
            this.ManualTabPage.Name = "ManualTabPage";
            this.ManualTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ManualTabPage.Size = new System.Drawing.Size(442, 426);
            this.ManualTabPage.TabIndex = 0;
            this.ManualTabPage.Text = "Manual";
            this.ManualTabPage.UseVisualStyleBackColor = true;
            // 
            // TimeBetweenRoundsNumericUpDown
            // 
            this.TimeBetweenRoundsNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TimeBetweenRoundsNumericUpDown.Location = new System.Drawing.Point(314, 280);
            this.TimeBetweenRoundsNumericUpDown.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.TimeBetweenRoundsNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TimeBetweenRoundsNumericUpDown.Name = "TimeBetweenRoundsNumericUpDown";
            this.TimeBetweenRoundsNumericUpDown.Size = new System.Drawing.Size(120, 45);
            this.TimeBetweenRoundsNumericUpDown.TabIndex = 11;
            this.TimeBetweenRoundsNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // TimePerRoundNumericUpDown
            // 
            this.TimePerRoundNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TimePerRoundNumericUpDown.Location = new System.Drawing.Point(314, 191);
            this.TimePerRoundNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TimePerRoundNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TimePerRoundNumericUpDown.Name = "TimePerRoundNumericUpDown";
            this.TimePerRoundNumericUpDown.Size = new System.Drawing.Size(120, 45);
            this.TimePerRoundNumericUpDown.TabIndex = 10;
            this.TimePerRoundNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // NoRoundsNumericUpDown
            // 
            this.NoRoundsNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoRoundsNumericUpDown.Location = new System.Drawing.Point(314, 102);
            this.NoRoundsNumericUpDown.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.NoRoundsNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NoRoundsNumericUpDown.Name = "NoRoundsNumericUpDown";
            this.NoRoundsNumericUpDown.Size = new System.Drawing.Size(120, 45);
            this.NoRoundsNumericUpDown.TabIndex = 9;
            this.NoRoundsNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Times New Roman", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(9, 289);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(301, 26);
            this.label3.TabIndex = 8;
            this.label3.Text = "Time Between Rounds (min)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Times New Roman", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(9, 200);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(242, 26);
            this.label2.TabIndex = 7;
            this.label2.Text = "Time Per Round (min)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Times New Roman", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 111);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(179, 26);
            this.label1.TabIndex = 6;
            this.label1.Text = "Number Rounds";
            // 
            // ProfileTabPage
            // 
            this.ProfileTabPage.Controls.Add(this.ProfileComboBox);
            this.ProfileTabPage.Location = new System.Drawing.Point(4, 4);
            this.ProfileTabPage.Name = "ProfileTabPage";
            this.ProfileTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ProfileTabPage.Size = new System.Drawing.Size(442, 426);
            this.ProfileTabPage.TabIndex = 1;
            this.ProfileTabPage.Text = "Profile";
            this.ProfileTabPage.UseVisualStyleBackColor = true;
            // 
            // ProfileComboBox
            // 
            this.ProfileComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProfileComboBox.FormattingEnabled = true;
            this.ProfileComboBox.Location = new System.Drawing.Point(13, 190);
            this.ProfileComboBox.Name = "ProfileComboBox";
            this.ProfileComboBox.Size = new System.Drawing.Size(417, 46);
            this.ProfileComboBox.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AcceptButton = this.SSButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 459);
            this.Controls.Add(this.RightPanel);
            this.Controls.Add(this.LeftPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fight Timer";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainForm_HelpButtonClicked);
            this.LeftPanel.ResumeLayout(false);
            this.LeftPanel.PerformLayout();
            this.RightPanel.ResumeLayout(false);
            this.TabControl.ResumeLayout(false);
            this.ManualTabPage.ResumeLayout(false);
            this.ManualTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TimeBetweenRoundsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimePerRoundNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NoRoundsNumericUpDown)).EndInit();
            this.ProfileTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Cancelling the event keeps WinForms from entering its help-cursor mode after the help
		/// file opens.
		/// </summary>
		private void MainForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Help.ShowHelp(this, "fighttimer.chm");
			e.Cancel = true;
		}

		/// <summary>
		/// Any exception from loading or playing the file is swallowed, so a missing sound never
		/// stops a running timer.
		/// </summary>
		private void PlaySound(string sname)
		{
			try 
			{
				this.player.SoundLocation = sname;
				player.Play();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// DateTime ticks are 100 ns, so 600000000 is one minute and 10000000 one second.
		/// </summary>
		private void Manual_Timer_Tick(object sender, EventArgs e)
		{
			long cur_time = DateTime.Now.Ticks;

			if(ts == TIMER_STATUS.IN_ROUND)
			{
				if(cur_time >= wait_time)
				{
					// When the round that just ended is the last one, the run stops and the
					// display resets to 0 and 00:00.
					if(round == NoRoundsNumericUpDown.Value)
					{
						RoundTextBox.Text = "0";
						MinTextBox.Text = "00";
						SecTextBox.Text = "00";
						round = 0;
 						ten_second_warning = false;
						PlaySound("boxing_bell.wav");
						ManualTimer.Enabled = false;
						SSButton.Text = "START";
						SSButton.BackColor = Color.Green;
					}
					else
					{
						start_time = DateTime.Now.Ticks;
						// The rest length in minutes becomes ticks, e.g. 2 gives 1200000000. The
						// round number is incremented here, so the rest already shows the next
						// round.
						wait_time = start_time + ((long)TimeBetweenRoundsNumericUpDown.Value * 600000000);
						ts = TIMER_STATUS.BETWEEN_ROUNDS;
						round++;
 						ten_second_warning = false;
						RoundTextBox.Text = round.ToString();
						MinTextBox.Text = "00";
						SecTextBox.Text = "00";
 						PlaySound("boxing_bell.wav");
					}
				}
				else
				{		// <= 11 seconds left
					// 110000000 ticks is 11 seconds. A tick that plays the clap skips the display
					// update.
					if(((wait_time - cur_time) <= 110000000) && (ten_second_warning == false))
					{
						ten_second_warning = true;
						PlaySound("clap.wav");
					}
					else
					{
						// The clock counts up: 95 s elapsed is 950000000 ticks, giving min 1 and
						// sec 35, shown as 01:35.
						long min = ((cur_time - start_time) / 600000000);
						long sec = ((cur_time - start_time) / 10000000) % 60;
					
						MinTextBox.Text = min.ToString().PadLeft(2, '0');
						SecTextBox.Text = sec.ToString().PadLeft(2, '0');
					}
				}
			}	// TIME BETWEEN ROUNDS
			else
			{
				if(cur_time >= wait_time)
				{
					start_time = DateTime.Now.Ticks;
					wait_time = start_time + ((long)TimePerRoundNumericUpDown.Value * 600000000);
					ts = TIMER_STATUS.IN_ROUND;
					MinTextBox.Text = "0";
					SecTextBox.Text = "00";
					RoundTextBox.Text = round.ToString();
					ten_second_warning = false;
					PlaySound("boxing_bell.wav");
				}
				else
				{
					// 100000000 ticks is 10 seconds before the rest ends; the warning plays only
					// once per rest.
					if(((wait_time - cur_time) <= 100000000) && (ten_second_warning == false))
					{	// <= 10 seconds left...
						ten_second_warning = true;
						PlaySound("secondsout.wav");
					}
					else
					{
						// Switching between empty and the number on each tick makes the round
						// number blink during rests.
						if(RoundTextBox.Text.Length == 0)
							RoundTextBox.Text = round.ToString();
						else
							RoundTextBox.Text = "";
						
						long min = ((cur_time - start_time) / 600000000);
						long sec = ((cur_time - start_time) / 10000000) % 60;
					
						MinTextBox.Text = min.ToString().PadLeft(2, '0');
						SecTextBox.Text = sec.ToString().PadLeft(2, '0');
					}
				}
			}
		}

		/// <summary>
		/// Follows the same phase logic as the manual tick, but takes each round's length, rest and
		/// optional warning from profile[round - 1].
		/// </summary>
		private void ProfileTimer_Tick(object sender, EventArgs e)
		{
			long cur_time = DateTime.Now.Ticks;

			if(ts == TIMER_STATUS.IN_ROUND)
			{
				if(cur_time >= wait_time)
				{
					// The run ends after profile.Length rounds.
					if(round == profile.Length)
					{
						RoundTextBox.Text = "0";
						MinTextBox.Text = "00";
						SecTextBox.Text = "00";
						round = 0;
 						ten_second_warning = false;
						custom_warning = false;
						PlaySound("boxing_bell.wav");
						ProfileTimer.Enabled = false;
						SSButton.Text = "START";
						SSButton.BackColor = Color.Green;
					}
					else
					{
						start_time = DateTime.Now.Ticks;
						// round is still the 1-based number of the round that just finished, so
						// profile[round - 1] holds the wait that follows it.
						wait_time = start_time + (profile[round - 1].wait_time * 600000000);
						ts = TIMER_STATUS.BETWEEN_ROUNDS;
						round++;
 						ten_second_warning = false;
						RoundTextBox.Text = round.ToString();
						MinTextBox.Text = "00";
						SecTextBox.Text = "00";
 						PlaySound("boxing_bell.wav");
					}
				}
				else
				{		// <= 11 seconds left
					if(((wait_time - cur_time) <= 110000000) && (ten_second_warning == false))
					{
						ten_second_warning = true;
						PlaySound("clap.wav");
					}
					else
					{
						// custom sound at requested time ....
						if((custom_warning == false)
						  && ((wait_time - cur_time) <= (profile[round - 1].msg_offset * 10000000)))
						{
							custom_warning = true;
							PlaySound(profile[round - 1].msg_file);
						}
						else
						{
							long min = ((cur_time - start_time) / 600000000);
							long sec = ((cur_time - start_time) / 10000000) % 60;
					
							MinTextBox.Text = min.ToString().PadLeft(2, '0');
							SecTextBox.Text = sec.ToString().PadLeft(2, '0');
						}
					}
				}
			}	// TIME BETWEEN ROUNDS
			else
			{
				if(cur_time >= wait_time)
				{
					start_time = DateTime.Now.Ticks;
					// round - 1 indexes the round about to start, because round was set to 1 by
					// Start or incremented when the previous round ended.
					wait_time = start_time + (profile[round - 1].rd_time * 600000000);

					// No custom warning if the round has no offset...
					if(profile[round - 1].msg_offset == -1)
						custom_warning = true;
					else
						custom_warning = false;

					ts = TIMER_STATUS.IN_ROUND;
					MinTextBox.Text = "0";
					SecTextBox.Text = "00";
					RoundTextBox.Text = round.ToString();
					ten_second_warning = false;
					PlaySound("boxing_bell.wav");
				}
				else
				{
					if(((wait_time - cur_time) <= 100000000) && (ten_second_warning == false))
					{	// <= 10 seconds left...
						ten_second_warning = true;
						PlaySound("secondsout.wav");
					}
					else
					{
						if(RoundTextBox.Text.Length == 0)
							RoundTextBox.Text = round.ToString();
						else
							RoundTextBox.Text = "";
						
						long min = ((cur_time - start_time) / 600000000);
						long sec = ((cur_time - start_time) / 10000000) % 60;
					
						MinTextBox.Text = min.ToString().PadLeft(2, '0');
						SecTextBox.Text = sec.ToString().PadLeft(2, '0');
					}
				}
			}
		}

		private enum TIMER_STATUS : int
		{
			IN_ROUND,
			BETWEEN_ROUNDS,
		};

		public struct profile_data
		{
			/* File format for profile_data....

			<?xml version="1.0" ?>
			<Profile>
			  <Round>
				<In>3</In>
				<Wait>1</Wait>
				<WarnMsg>boxing_bell.wav</WarnMsg>
				<WarnOffset>20</WarnOffset>
			  </Round>
			  <Round>
				<In>3</In>
				<Wait>1</Wait>
			  </Round>
			</Profile>
			*/
			public long rd_time;		// minutes of timer run
			public long wait_time;		// minutes to wait before starting next timed round

			public string msg_file;		// wav file to play when timer hits 'msg_offset'
			public long msg_offset;		// seconds till end of round that should play the 'msg_file'
		};

		/// <summary>
		/// Filled by ParseProfile with one entry per Round element, in document order.
		/// </summary>
		private profile_data [] profile;

		/// <summary>
		/// Returns false when the file has no Round elements, leaving any earlier profile in place.
		/// A missing In or Wait leaves 0, and a missing WarnOffset becomes -1. Load and parse
		/// exceptions are not caught here.
		/// </summary>
		private bool ParseProfile()
		{
			bool ret_val = false;

			XmlDocument xr = new XmlDocument();
			// A null resolver keeps XmlDocument from fetching external resources the file refers
			// to.
			xr.XmlResolver = null;
			// The file is read from Application.StartupPath, the folder the list is built from.
			xr.Load(Path.Combine(Application.StartupPath, ProfileComboBox.Text + PROFILE_EXT));

			XmlNodeList xrd = xr.GetElementsByTagName("Round");
			XmlNode xn;

			if(xrd.Count > 0)
			{
				profile = new profile_data[xrd.Count];

				for(int index = 0; index < xrd.Count; index++)
				{	// round...

					XmlNode cur_n = xrd[index];

					xn = cur_n.SelectSingleNode("In");
					if((xn != null) && (xn.FirstChild.Value != null))
						profile[index].rd_time = long.Parse(xn.FirstChild.Value);

					xn = cur_n.SelectSingleNode("Wait");
					if((xn != null) && (xn.FirstChild.Value != null))
						profile[index].wait_time = long.Parse(xn.FirstChild.Value);

					xn = cur_n.SelectSingleNode("WarnMsg");
					if((xn != null) && (xn.FirstChild.Value != null))
						profile[index].msg_file = xn.FirstChild.Value;

					xn = cur_n.SelectSingleNode("WarnOffset");
					if((xn != null) && (xn.FirstChild.Value != null))
						profile[index].msg_offset = long.Parse(xn.FirstChild.Value);
					else
						profile[index].msg_offset = -1;
				}

				ret_val = true;
			}

			return ret_val;
		}

		/// <summary>
		/// START picks the timer by tab. The profile timer needs a selected name and a successful
		/// parse, or nothing starts. STOP disables both timers.
		/// </summary>
		private void SSButton_Click(object sender, EventArgs e)
		{
			Timer tmr = null;

			if(SSButton.Text == "START")
			{
				// check if manual timer is active...
				if(TabControl.SelectedTab.Name == "ManualTabPage")
				{
					tmr = ManualTimer;
				}
				else
				{	// profile is active...
					if(ProfileComboBox.Text.Length > 0)
					{
						if(ParseProfile() == true)
						{
							tmr = ProfileTimer;
						}
					}
				}

				if (tmr != null)
				{
					SSButton.Text = "STOP";
					SSButton.BackColor = Color.Red;
					round = 1;
					RoundTextBox.Text = "1";
					ts = TIMER_STATUS.BETWEEN_ROUNDS;
					start_time = DateTime.Now.Ticks;
					// 300000000 ticks is 30 seconds.
					wait_time = start_time + 300000000;	// 30 seconds after opening..
					ten_second_warning = false;
					tmr.Enabled = true;
				}
			}
			else
			{	// STOP!!!
				SSButton.Text = "START";
				SSButton.BackColor = Color.Green;
				ManualTimer.Enabled = false;
				ProfileTimer.Enabled = false;
				RoundTextBox.Text = "0";
				MinTextBox.Text = "00";
				SecTextBox.Text = "00";
			}
		}

		/// <summary>
		/// Widens or narrows the form to show or hide the settings, then returns focus to the start
		/// button.
		/// </summary>
		private void SettingButton_Click(object sender, EventArgs e)
		{
			if(SettingButton.Text.StartsWith("Show"))
			{
				SettingButton.Text = HIDE_SETTINGS;
				RightPanel.Visible = true;
				this.Width = LeftPanel.Width + RightPanel.Width;
			}
			else
			{
				SettingButton.Text = SHOW_SETTINGS;
				RightPanel.Visible = false;
				this.Width = LeftPanel.Width;
			}

			SSButton.Focus();
		}

		/// <summary>
		/// Rebuilds the profile list from the startup folder each time the Profile tab is selected.
		/// </summary>
		private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(TabControl.SelectedTab.Name == "ProfileTabPage")
			{	// update profile list...
				ProfileComboBox.Items.Clear();
				string [] cf = Directory.GetFiles(Application.StartupPath, "*" + PROFILE_EXT);
				for(int index = 0; index < cf.Length; index++)
				{
					int pi = cf[index].LastIndexOf(Path.DirectorySeparatorChar);
					string fn = cf[index].Substring(pi + 1);
					int ri = fn.LastIndexOf(PROFILE_EXT);
					// ri is the name's length without the extension: for "boxing.profile", ri is
					// 6, so "boxing" is added.
					ProfileComboBox.Items.Add(cf[index].Substring(pi + 1, ri));
				}
			}
		}
	}
}
