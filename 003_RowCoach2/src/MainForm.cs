/*
 * Main window. A panel holds the coach view at index 0 and the profile picker at index 1, and the
 * Profile/Coach button switches between them. The start/stop button's text carries the state: a
 * click passes START or STOP to the coach view, which sets the text back through SSButtonState.
 * Start is enabled only on returning to the coach view with a profile chosen. Closing the form
 * stops the coach view's worker and Timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace RowCoach2
{
	public class MainForm : Form
	{
		private System.ComponentModel.IContainer components = null;

		public MainForm()
		{
			InitializeComponent();
			this.InitControls();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.label1 = new System.Windows.Forms.Label();
			this.ControlPanel = new System.Windows.Forms.Panel();
			this.SSButton = new System.Windows.Forms.Button();
			this.FaceButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.Font = new System.Drawing.Font("Times New Roman", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(408, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(22, 59);
			this.label1.TabIndex = 4;
			this.label1.Text = ":";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ControlPanel
			// 
			this.ControlPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.ControlPanel.Location = new System.Drawing.Point(0, 0);
			this.ControlPanel.Name = "ControlPanel";
			this.ControlPanel.Size = new System.Drawing.Size(655, 489);
			this.ControlPanel.TabIndex = 6;
			// 
			// SSButton
			// 
			this.SSButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.SSButton.AutoSize = true;
			this.SSButton.BackColor = System.Drawing.Color.Green;
			this.SSButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.SSButton.Enabled = false;
			this.SSButton.FlatAppearance.BorderSize = 2;
			this.SSButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SSButton.Font = new System.Drawing.Font("Times New Roman", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SSButton.Location = new System.Drawing.Point(6, 495);
			this.SSButton.Name = "SSButton";
			this.SSButton.Size = new System.Drawing.Size(178, 60);
			this.SSButton.TabIndex = 7;
			this.SSButton.Text = "START";
			this.SSButton.UseVisualStyleBackColor = false;
			this.SSButton.Click += new System.EventHandler(this.SSButton_Click);
			// 
			// FaceButton
			// 
			this.FaceButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.FaceButton.AutoSize = true;
			this.FaceButton.BackColor = System.Drawing.Color.Black;
			this.FaceButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.FaceButton.FlatAppearance.BorderSize = 2;
			this.FaceButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.FaceButton.Font = new System.Drawing.Font("Times New Roman", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FaceButton.ForeColor = System.Drawing.Color.White;
			this.FaceButton.Location = new System.Drawing.Point(471, 495);
			this.FaceButton.Name = "FaceButton";
			this.FaceButton.Size = new System.Drawing.Size(178, 60);
			this.FaceButton.TabIndex = 8;
			this.FaceButton.Text = "Profile";
			this.FaceButton.UseVisualStyleBackColor = false;
			this.FaceButton.Click += new System.EventHandler(this.FaceButton_Click);
			// 
			// MainForm
			// 
			this.AcceptButton = this.SSButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(655, 557);
			this.Controls.Add(this.FaceButton);
			this.Controls.Add(this.SSButton);
			this.Controls.Add(this.ControlPanel);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Simple Rowing Coach";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainForm_HelpButtonClicked);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		private void MainForm_Shown(object sender, EventArgs e)
		{
		}

		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			((CoachControl)ControlPanel.Controls[0]).ExitControl();
		}

		private void MainForm_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			Help.ShowHelp(this, "rowcoach.chm");
			// Cancelling stops the form from going on to its default help handling after the help
			// file opens.
			e.Cancel = true;
		}

		private void FaceButton_Click(object sender, EventArgs e)
		{
			if (this.ControlPanel.Controls[0].Visible)
			{
				this.ControlPanel.Controls[1].Visible = true;
				this.ControlPanel.Controls[0].Visible = false;
				this.FaceButton.Text = "Coach";
			}
			else
			{
				this.ControlPanel.Controls[0].Visible = true;
				this.ControlPanel.Controls[1].Visible = false;
				this.FaceButton.Text = "Profile";
				// The button starts disabled, so a session can start only after a visit to the
				// picker with a file selected.
				if (Global.ProfileFileName.Length > 0)
				{
					this.SSButton.Enabled = true;
					this.SSButton.Focus();
				}
				else 
					this.SSButton.Enabled = false;
			}
		}

		private void SSButton_Click(object sender, EventArgs e)
		{
			// The button text is the only record of whether a session is running.
			if (this.SSButton.Text == "START")
				((CoachControl)this.ControlPanel.Controls[0]).SSButton_Click(true);
			else
				((CoachControl)this.ControlPanel.Controls[0]).SSButton_Click(false);
		}

		/// <summary>
		/// Called by CoachControl through Parent.Parent, which depends on it sitting in
		/// ControlPanel.
		/// </summary>
		public void SSButtonState(bool start)
		{
			if (start)
			{
				this.SSButton.Text = "START";
				this.SSButton.BackColor = Color.Green;
			}
			else
			{
				this.SSButton.Text = "STOP";
				this.SSButton.BackColor = Color.Red;
			}
		}

		private void InitControls()
		{
			this.SuspendLayout();
			// The add order fixes the indexes 0 and 1 that every cast and toggle in this form
			// relies on.
			this.ControlPanel.Controls.Add(new CoachControl());
			this.ControlPanel.Controls[0].Dock = DockStyle.Fill;
			this.ControlPanel.Controls[0].Visible = true;
			this.ControlPanel.Controls.Add(new ParameterControl());
			this.ControlPanel.Controls[1].Dock = DockStyle.Fill;
			this.ControlPanel.Controls[1].Visible = false;
			this.ResumeLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel ControlPanel;
		private System.Windows.Forms.Button SSButton;
		private System.Windows.Forms.Button FaceButton;
	}
}
