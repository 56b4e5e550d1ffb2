/*
 * Builds a user control of six labelled numeric inputs for one session and returns their current
 * values as a parameters struct. The five duration inputs take two decimal places and range up to
 * 60. The cycle count has no decimal places and runs from 1 to 50. Whatever InitializeComponent
 * sets as each input's Value is what GetParameterValues returns until the user edits it.
 */
using System.Windows.Forms;

namespace HIITtimer
{
	/// <summary>
	/// The parameter screen: one input for each value of a session. Durations are minutes and
	/// take fractions; the number of cycles is whole.
	/// </summary>
	public class ParameterControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// The values of a session, as MainForm copies them into its statics.
        /// </summary>
        public struct parameters
        {
            public decimal start_delay;
            public decimal warmup_time;
            public decimal cool_down_time;
            /// <summary>
            /// Kept as decimal like the durations, although the cycles input shows no decimal
            /// places and so only holds whole numbers.
            /// </summary>
            public decimal no_cycles;
            public decimal low_time;
            public decimal high_time;
        }
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown StartDelayNumericUpDown;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown WarmupNumericUpDown;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown CyclesNumericUpDown;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown LowNumericUpDown;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown HighNumericUpDown;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown CoolDownNumericUpDown;
		private System.ComponentModel.IContainer components = null;

		#region Windows Code
		/// <summary>
		/// The defaults set here are the values a session uses if the parameter screen is never
		/// changed.
		/// </summary>
		public ParameterControl()
		{
            InitializeComponent();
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
            this.label1 = new System.Windows.Forms.Label();
            this.StartDelayNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.WarmupNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.CyclesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.LowNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.HighNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.CoolDownNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.StartDelayNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WarmupNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CyclesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LowNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HighNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoolDownNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Times New Roman", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(120, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start Delay (min)";
            // 
            // StartDelayNumericUpDown
            // 
            this.StartDelayNumericUpDown.DecimalPlaces = 2;
            this.StartDelayNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartDelayNumericUpDown.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.StartDelayNumericUpDown.Location = new System.Drawing.Point(400, 20);
            this.StartDelayNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.StartDelayNumericUpDown.Name = "StartDelayNumericUpDown";
            this.StartDelayNumericUpDown.Size = new System.Drawing.Size(120, 45);
            this.StartDelayNumericUpDown.TabIndex = 1;
            this.StartDelayNumericUpDown.Value = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Times New Roman", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(120, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(220, 26);
            this.label2.TabIndex = 2;
            this.label2.Text = "Warm-up (min)";
            // 
            // WarmupNumericUpDown
            // 
            this.WarmupNumericUpDown.DecimalPlaces = 2;
            this.WarmupNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WarmupNumericUpDown.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.WarmupNumericUpDown.Location = new System.Drawing.Point(400, 85);
            this.WarmupNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.WarmupNumericUpDown.Name = "WarmupNumericUpDown";
            this.WarmupNumericUpDown.Size = new System.Drawing.Size(120, 45);
            this.WarmupNumericUpDown.TabIndex = 3;
            this.WarmupNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Times New Roman", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(120, 159);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(220, 26);
            this.label3.TabIndex = 4;
            this.label3.Text = "Number of Cycles";
            // 
            // CyclesNumericUpDown
            // 
            this.CyclesNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CyclesNumericUpDown.Location = new System.Drawing.Point(400, 150);
            this.CyclesNumericUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.CyclesNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.CyclesNumericUpDown.Name = "CyclesNumericUpDown";
            this.CyclesNumericUpDown.Size = new System.Drawing.Size(120, 45);
            this.CyclesNumericUpDown.TabIndex = 5;
            this.CyclesNumericUpDown.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Times New Roman", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(120, 224);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(220, 26);
            this.label4.TabIndex = 6;
            this.label4.Text = "Low Interval (min)";
            // 
            // LowNumericUpDown
            // 
            this.LowNumericUpDown.DecimalPlaces = 2;
            this.LowNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LowNumericUpDown.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.LowNumericUpDown.Location = new System.Drawing.Point(400, 215);
            this.LowNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.LowNumericUpDown.Name = "LowNumericUpDown";
            this.LowNumericUpDown.Size = new System.Drawing.Size(120, 45);
            this.LowNumericUpDown.TabIndex = 7;
            this.LowNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Times New Roman", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(120, 289);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(220, 26);
            this.label5.TabIndex = 8;
            this.label5.Text = "High Interval (min)";
            // 
            // HighNumericUpDown
            // 
            this.HighNumericUpDown.DecimalPlaces = 2;
            this.HighNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HighNumericUpDown.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.HighNumericUpDown.Location = new System.Drawing.Point(400, 280);
            this.HighNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.HighNumericUpDown.Name = "HighNumericUpDown";
            this.HighNumericUpDown.Size = new System.Drawing.Size(120, 45);
            this.HighNumericUpDown.TabIndex = 9;
            this.HighNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Times New Roman", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(120, 354);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(220, 26);
            this.label6.TabIndex = 10;
            this.label6.Text = "Cool Down (min)";
            // 
            // CoolDownNumericUpDown
            // 
            this.CoolDownNumericUpDown.DecimalPlaces = 2;
            this.CoolDownNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CoolDownNumericUpDown.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.CoolDownNumericUpDown.Location = new System.Drawing.Point(400, 345);
            this.CoolDownNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.CoolDownNumericUpDown.Name = "CoolDownNumericUpDown";
            this.CoolDownNumericUpDown.Size = new System.Drawing.Size(120, 45);
            this.CoolDownNumericUpDown.TabIndex = 11;
            this.CoolDownNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // ParameterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.StartDelayNumericUpDown);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.WarmupNumericUpDown);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.CyclesNumericUpDown);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.LowNumericUpDown);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.HighNumericUpDown);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.CoolDownNumericUpDown);
            this.Name = "ParameterControl";
            this.Size = new System.Drawing.Size(633, 420);
            ((System.ComponentModel.ISupportInitialize)(this.StartDelayNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WarmupNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CyclesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LowNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HighNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoolDownNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// The values that the inputs hold now.
        /// </summary>
        public parameters GetParameterValues()
        {
            // pm is left unassigned, so C#'s definite-assignment rule forces every struct field to
            // be set before the return; a field added to parameters without a line here stops the
            // build.
            parameters pm;
            pm.start_delay = StartDelayNumericUpDown.Value;
            pm.warmup_time = WarmupNumericUpDown.Value;
            pm.no_cycles = CyclesNumericUpDown.Value;
            pm.low_time = LowNumericUpDown.Value;
            pm.high_time = HighNumericUpDown.Value;
            pm.cool_down_time = CoolDownNumericUpDown.Value;
            return pm;
        }
    }
}
