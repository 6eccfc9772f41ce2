using System;

namespace u_ApsSpecEvaluation
{
	public partial class SaveSettingDlg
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkParameter = new System.Windows.Forms.CheckBox();
			this.chkMeasure = new System.Windows.Forms.CheckBox();
			this.chkDark = new System.Windows.Forms.CheckBox();
			this.chkReference = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rdoWaveLength = new System.Windows.Forms.RadioButton();
			this.rdoPixel = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkParameter);
			this.groupBox1.Controls.Add(this.chkMeasure);
			this.groupBox1.Controls.Add(this.chkDark);
			this.groupBox1.Controls.Add(this.chkReference);
			this.groupBox1.Location = new System.Drawing.Point(12, 10);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(250, 125);
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = global::u_ApsSpecEvaluation.Properties.Resources.STR_SELECT_SAVEDATA;
			// 
			// chkParameter
			// 
			this.chkParameter.Checked = true;
			this.chkParameter.Location = new System.Drawing.Point(15, 20);
			this.chkParameter.Name = "chkParameter";
			this.chkParameter.Size = new System.Drawing.Size(225, 20);
			this.chkParameter.Text = "Measurement parameters (.txt)";
			// 
			// chkMeasure
			// 
			this.chkMeasure.Checked = true;
			this.chkMeasure.Location = new System.Drawing.Point(15, 45);
			this.chkMeasure.Name = "chkMeasure";
			this.chkMeasure.Size = new System.Drawing.Size(225, 20);
			this.chkMeasure.Text = global::u_ApsSpecEvaluation.Properties.Resources.STR_MEASUREMODE_MEASURE;
			// 
			// chkDark
			// 
			this.chkDark.Location = new System.Drawing.Point(15, 70);
			this.chkDark.Name = "chkDark";
			this.chkDark.Size = new System.Drawing.Size(225, 20);
			this.chkDark.Text = global::u_ApsSpecEvaluation.Properties.Resources.STR_MEASUREMODE_DARK;
			// 
			// chkReference
			// 
			this.chkReference.Location = new System.Drawing.Point(15, 95);
			this.chkReference.Name = "chkReference";
			this.chkReference.Size = new System.Drawing.Size(225, 20);
			this.chkReference.Text = global::u_ApsSpecEvaluation.Properties.Resources.STR_MEASUREMODE_REF;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rdoWaveLength);
			this.groupBox2.Controls.Add(this.rdoPixel);
			this.groupBox2.Location = new System.Drawing.Point(12, 140);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(250, 75);
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "X axis";
			// 
			// rdoWaveLength
			// 
			this.rdoWaveLength.Location = new System.Drawing.Point(15, 20);
			this.rdoWaveLength.Name = "rdoWaveLength";
			this.rdoWaveLength.Size = new System.Drawing.Size(225, 20);
			this.rdoWaveLength.Text = global::u_ApsSpecEvaluation.Properties.Resources.STR_WAVELENGTH;
			// 
			// rdoPixel
			// 
			this.rdoPixel.Checked = true;
			this.rdoPixel.Location = new System.Drawing.Point(15, 45);
			this.rdoPixel.Name = "rdoPixel";
			this.rdoPixel.Size = new System.Drawing.Size(225, 20);
			this.rdoPixel.TabStop = true;
			this.rdoPixel.Text = global::u_ApsSpecEvaluation.Properties.Resources.STR_PIXEL;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(100, 225);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(187, 225);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// SaveSettingDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(275, 262);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveSettingDlg";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkParameter;
		private System.Windows.Forms.CheckBox chkMeasure;
		private System.Windows.Forms.CheckBox chkDark;
		private System.Windows.Forms.CheckBox chkReference;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rdoWaveLength;
		private System.Windows.Forms.RadioButton rdoPixel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
