/*
 * Lists the ".profile" files in the application's startup folder by bare name. Choosing one stores
 * its full path in Global.ProfileFileName, which MainForm checks before enabling start and
 * CoachControl opens at start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace RowCoach2
{
	public class ParameterControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		public ParameterControl()
		{
			this.InitializeComponent();
			this.ProfileComboBox.Items.Clear();
			string[] file = Directory.GetFiles(Application.StartupPath, "*" + PROFILE_EXT);

			string name;
			int start;
			int end;
			for(int i = 0; i < file.Length; i++)
			{
				start = file[i].LastIndexOf(Path.DirectorySeparatorChar);
				name = file[i].Substring(start + 1);
				// end is the extension's index within the bare name, used as the length below. For
				// "easy.profile" end is 4, giving "easy".
				end = name.LastIndexOf(PROFILE_EXT);

				this.ProfileComboBox.Items.Add(file[i].Substring(start + 1, end));
			}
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ProfileComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ProfileComboBox
			// 
			this.ProfileComboBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.ProfileComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ProfileComboBox.FormattingEnabled = true;
			this.ProfileComboBox.Location = new System.Drawing.Point(129, 159);
			this.ProfileComboBox.Name = "ProfileComboBox";
			this.ProfileComboBox.Size = new System.Drawing.Size(464, 46);
			this.ProfileComboBox.TabIndex = 16;
			this.ProfileComboBox.SelectedIndexChanged += new System.EventHandler(this.ProfileComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Times New Roman", 19.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(13, 163);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 37);
			this.label1.TabIndex = 17;
			this.label1.Text = "Profile";
			// 
			// ParameterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ProfileComboBox);
			this.Name = "ParameterControl";
			this.Size = new System.Drawing.Size(607, 365);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void ProfileComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Rebuilds the full path from the shown name, reversing the trimming done in the
			// constructor.
			Global.ProfileFileName = Application.StartupPath + Path.DirectorySeparatorChar + this.ProfileComboBox.Text + PROFILE_EXT;
		}

		private readonly string PROFILE_EXT = ".profile";

		private System.Windows.Forms.ComboBox ProfileComboBox;
		private System.Windows.Forms.Label label1;
	}
}
