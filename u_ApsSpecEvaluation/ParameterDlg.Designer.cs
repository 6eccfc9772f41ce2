using System;

namespace u_ApsSpecEvaluation
{
	public partial class ParameterDlg
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterDlg));
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cmbTriggerOutput = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cmbTriggerPolarity = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbCaptureMode = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.numedtIntegTime = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.numedtAverageCount = new System.Windows.Forms.NumericUpDown();
			this.numedtScanCount = new System.Windows.Forms.NumericUpDown();
			this.btnReflection = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numedtIntegTime)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numedtAverageCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numedtScanCount)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cmbTriggerOutput);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.cmbTriggerPolarity);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.cmbCaptureMode);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.numedtIntegTime);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// cmbTriggerOutput
			// 
			this.cmbTriggerOutput.FormattingEnabled = true;
			this.cmbTriggerOutput.Items.AddRange(new object[] {
			resources.GetString("cmbTriggerOutput.Items"),
			resources.GetString("cmbTriggerOutput.Items1"),
			resources.GetString("cmbTriggerOutput.Items2")});
			resources.ApplyResources(this.cmbTriggerOutput, "cmbTriggerOutput");
			this.cmbTriggerOutput.Name = "cmbTriggerOutput";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// cmbTriggerPolarity
			// 
			this.cmbTriggerPolarity.FormattingEnabled = true;
			this.cmbTriggerPolarity.Items.AddRange(new object[] {
			resources.GetString("cmbTriggerPolarity.Items"),
			resources.GetString("cmbTriggerPolarity.Items1")});
			resources.ApplyResources(this.cmbTriggerPolarity, "cmbTriggerPolarity");
			this.cmbTriggerPolarity.Name = "cmbTriggerPolarity";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// cmbCaptureMode
			// 
			this.cmbCaptureMode.FormattingEnabled = true;
			this.cmbCaptureMode.Items.AddRange(new object[] {
			resources.GetString("cmbCaptureMode.Items"),
			resources.GetString("cmbCaptureMode.Items1")});
			resources.ApplyResources(this.cmbCaptureMode, "cmbCaptureMode");
			this.cmbCaptureMode.Name = "cmbCaptureMode";
			this.cmbCaptureMode.SelectedIndexChanged += new System.EventHandler(this.cmbCaptureMode_SelectedIndexChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// numedtIntegTime
			// 
			resources.ApplyResources(this.numedtIntegTime, "numedtIntegTime");
			this.numedtIntegTime.Name = "numedtIntegTime";
			this.numedtIntegTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numedtIntegTime_KeyDown);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.numedtAverageCount);
			this.groupBox2.Controls.Add(this.numedtScanCount);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label4);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// numedtAverageCount
			// 
			resources.ApplyResources(this.numedtAverageCount, "numedtAverageCount");
			this.numedtAverageCount.Name = "numedtAverageCount";
			// 
			// numedtScanCount
			// 
			resources.ApplyResources(this.numedtScanCount, "numedtScanCount");
			this.numedtScanCount.Name = "numedtScanCount";
			// 
			// btnReflection
			// 
			resources.ApplyResources(this.btnReflection, "btnReflection");
			this.btnReflection.Name = "btnReflection";
			this.btnReflection.UseVisualStyleBackColor = true;
			this.btnReflection.Click += new System.EventHandler(this.btnReflection_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ParameterDlg
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnReflection);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ParameterDlg";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(ParameterDlg_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numedtIntegTime)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numedtAverageCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numedtScanCount)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button btnReflection;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.NumericUpDown numedtIntegTime;
		private System.Windows.Forms.NumericUpDown numedtAverageCount;
		private System.Windows.Forms.NumericUpDown numedtScanCount;
		private System.Windows.Forms.ComboBox cmbCaptureMode;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cmbTriggerPolarity;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbTriggerOutput;
		private System.Windows.Forms.Label label8;
	}
}
