using System;
using System.Windows.Forms;
namespace HIITtimer
{
	/// <summary>
	/// The main form for the application 
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Panel that hosts the timer screen and the parameter screen, stacked and docked to fill;
		/// only one is visible at a time.
		/// </summary>
		System.Windows.Forms.Panel BottomPanel;
		System.Windows.Forms.Panel ControlPanel;
		System.Windows.Forms.Button FaceButton;
        /// <summary>
        /// Durations are in minutes and are shared with TimerControl through these statics. They
        /// take the parameter screen's values when the form is built, and again each time the user
        /// returns from that screen.
        /// </summary>
        public static decimal start_delay;
        public static decimal warmup_time;
        public static decimal cool_down_time;
        public static decimal no_cycles;
        public static decimal low_time;
        public static decimal high_time;

        private void InitControls()
		{
			// Layout is suspended so both children are docked in one pass.
			SuspendLayout();
            // The order of Add fixes the indexes used elsewhere: Controls[0] is the TimerControl
            // and Controls[1] is the ParameterControl.
            ControlPanel.Controls.Add(new TimerControl());
            ControlPanel.Controls[0].Dock = DockStyle.Fill;
            ControlPanel.Controls[0].Visible = true;

            ControlPanel.Controls.Add(new ParameterControl());
            ControlPanel.Controls[1].Dock = DockStyle.Fill;
            ControlPanel.Controls[1].Visible = false;

            // The screen's starting values are installed now, so a START before the first visit
            // runs them.
            InstallParameters();
			ResumeLayout();
		}

        /// <summary>
        /// Copies the parameter screen's values into the statics.
        /// </summary>
        private void InstallParameters()
        {
            ParameterControl.parameters pm;
            // Values are copied into the statics only when the form is built and when leaving the
            // parameter screen. Edits take effect on the next START, because TimerControl reads
            // the statics only at interval changes.
            pm = ((ParameterControl)ControlPanel.Controls[1]).GetParameterValues();
            warmup_time = pm.warmup_time;
            start_delay = pm.start_delay;
            cool_down_time = pm.cool_down_time;
            no_cycles = pm.no_cycles;
            low_time = pm.low_time;
            high_time = pm.high_time;
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Focus goes to the timer so its START button gets keyboard input once the form is on
            // screen.
            ControlPanel.Controls[0].Focus();
        }

        /// <summary>
        /// Invoke help file when the user asks for help
        /// </summary>
        /// <param name="sender"> The object that raised the event </param>
        /// <param name="e"> The event data </param>
        private void MainForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Help.ShowHelp(this,"hiittimer.chm");
            e.Cancel = true;
        }
        private void FaceButton_Click(object sender, EventArgs e)
		{
			// The visible child decides the direction of the toggle. The button text is then set
			// to name the other screen.
			if (ControlPanel.Controls[0].Visible)
			{
                ControlPanel.Controls[1].Visible = true;
                ControlPanel.Controls[0].Visible = false;
                FaceButton.Text = "Timer";
			}
			else
			{
                //
                //  Grab new parameters and install them
                //
                InstallParameters();
                
                //
                //  Bring up the timer and bind the FaceButton
                //
                ControlPanel.Controls[0].Visible = true;
                ControlPanel.Controls[1].Visible = false;
                FaceButton.Text = "Parameters";
                ControlPanel.Controls[0].Focus();
			}
		}
		#region	Windows code
		private System.ComponentModel.IContainer components = null;
        public MainForm()
		{
			InitializeComponent();
            InitControls();

		}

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.FaceButton = new System.Windows.Forms.Button();
            this.ControlPanel = new System.Windows.Forms.Panel();
            this.BottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BottomPanel
            // 
            this.BottomPanel.BackColor = System.Drawing.SystemColors.Control;
            this.BottomPanel.Controls.Add(this.FaceButton);
            this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomPanel.Location = new System.Drawing.Point(0, 428);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(634, 39);
            this.BottomPanel.TabIndex = 0;
            // 
            // FaceButton
            // 
            this.FaceButton.BackColor = System.Drawing.Color.Orange;
            this.FaceButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FaceButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FaceButton.Location = new System.Drawing.Point(0, 0);
            this.FaceButton.Name = "FaceButton";
            this.FaceButton.Size = new System.Drawing.Size(634, 39);
            this.FaceButton.TabIndex = 0;
            this.FaceButton.Text = "Parameters";
            this.FaceButton.UseMnemonic = false;
            this.FaceButton.UseVisualStyleBackColor = false;
            this.FaceButton.Click += new System.EventHandler(this.FaceButton_Click);
            // 
            // ControlPanel
            // 
            this.ControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ControlPanel.Location = new System.Drawing.Point(0, 0);
            this.ControlPanel.Name = "ControlPanel";
            this.ControlPanel.Size = new System.Drawing.Size(634, 428);
            this.ControlPanel.TabIndex = 1;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 467);
            this.Controls.Add(this.ControlPanel);
            this.Controls.Add(this.BottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HIIT Timer";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainForm_HelpButtonClicked);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.BottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
