using System;

namespace u_ApsSpecEvaluation
{
	public partial class CalcSettingDlg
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
			this.chkDarkSub = new System.Windows.Forms.CheckBox();
			this.chkDispRef = new System.Windows.Forms.CheckBox();
			this.chkRatio = new System.Windows.Forms.CheckBox();
			this.chkGaussFit = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// chkDarkSub
			// 
			this.chkDarkSub.Location = new System.Drawing.Point(20, 15);
			this.chkDarkSub.Name = "chkDarkSub";
			this.chkDarkSub.Size = new System.Drawing.Size(240, 20);
			this.chkDarkSub.Text = "Dark subtraction";
			// 
			// chkDispRef
			// 
			this.chkDispRef.Location = new System.Drawing.Point(20, 40);
			this.chkDispRef.Name = "chkDispRef";
			this.chkDispRef.Size = new System.Drawing.Size(240, 20);
			this.chkDispRef.Text = "Reference display";
			// 
			// chkRatio
			// 
			this.chkRatio.Location = new System.Drawing.Point(20, 65);
			this.chkRatio.Name = "chkRatio";
			this.chkRatio.Size = new System.Drawing.Size(240, 20);
			this.chkRatio.Text = global::u_ApsSpecEvaluation.Properties.Resources.STR_RATIO;
			// 
			// chkGaussFit
			// 
			this.chkGaussFit.Location = new System.Drawing.Point(20, 90);
			this.chkGaussFit.Name = "chkGaussFit";
			this.chkGaussFit.Size = new System.Drawing.Size(240, 20);
			this.chkGaussFit.Text = "Gauss fit (FWHM, peak, centre)";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(100, 125);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(187, 125);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// CalcSettingDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(275, 162);
			this.Controls.Add(this.chkDarkSub);
			this.Controls.Add(this.chkDispRef);
			this.Controls.Add(this.chkRatio);
			this.Controls.Add(this.chkGaussFit);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalcSettingDlg";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.CheckBox chkDarkSub;
		private System.Windows.Forms.CheckBox chkDispRef;
		private System.Windows.Forms.CheckBox chkRatio;
		private System.Windows.Forms.CheckBox chkGaussFit;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
