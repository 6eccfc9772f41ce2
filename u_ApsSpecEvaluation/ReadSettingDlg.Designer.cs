using System;

namespace u_ApsSpecEvaluation
{
	public partial class ReadSettingDlg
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
			this.rdoMeasure = new System.Windows.Forms.RadioButton();
			this.rdoDark = new System.Windows.Forms.RadioButton();
			this.rdoReference = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// rdoMeasure
			// 
			this.rdoMeasure.Checked = true;
			this.rdoMeasure.Location = new System.Drawing.Point(20, 15);
			this.rdoMeasure.Name = "rdoMeasure";
			this.rdoMeasure.Size = new System.Drawing.Size(200, 20);
			this.rdoMeasure.TabStop = true;
			this.rdoMeasure.Text = global::u_ApsSpecEvaluation.Properties.Resources.STR_MEASUREMODE_MEASURE;
			// 
			// rdoDark
			// 
			this.rdoDark.Location = new System.Drawing.Point(20, 40);
			this.rdoDark.Name = "rdoDark";
			this.rdoDark.Size = new System.Drawing.Size(200, 20);
			this.rdoDark.Text = global::u_ApsSpecEvaluation.Properties.Resources.STR_MEASUREMODE_DARK;
			// 
			// rdoReference
			// 
			this.rdoReference.Location = new System.Drawing.Point(20, 65);
			this.rdoReference.Name = "rdoReference";
			this.rdoReference.Size = new System.Drawing.Size(200, 20);
			this.rdoReference.Text = global::u_ApsSpecEvaluation.Properties.Resources.STR_MEASUREMODE_REF;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(50, 100);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(140, 100);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// ReadSettingDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(265, 140);
			this.Controls.Add(this.rdoMeasure);
			this.Controls.Add(this.rdoDark);
			this.Controls.Add(this.rdoReference);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReadSettingDlg";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.RadioButton rdoMeasure;
		private System.Windows.Forms.RadioButton rdoDark;
		private System.Windows.Forms.RadioButton rdoReference;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
