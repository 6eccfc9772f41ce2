using System;

namespace u_ApsSpecEvaluation
{
	public partial class SystemDlg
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
			this.lblOS = new System.Windows.Forms.Label();
			this.lblDisplay = new System.Windows.Forms.Label();
			this.chkDisablePowerSave = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblOS
			// 
			this.lblOS.Location = new System.Drawing.Point(20, 15);
			this.lblOS.Name = "lblOS";
			this.lblOS.Size = new System.Drawing.Size(320, 20);
			// 
			// lblDisplay
			// 
			this.lblDisplay.Location = new System.Drawing.Point(20, 40);
			this.lblDisplay.Name = "lblDisplay";
			this.lblDisplay.Size = new System.Drawing.Size(320, 20);
			// 
			// chkDisablePowerSave
			// 
			this.chkDisablePowerSave.Location = new System.Drawing.Point(20, 70);
			this.chkDisablePowerSave.Name = "chkDisablePowerSave";
			this.chkDisablePowerSave.Size = new System.Drawing.Size(320, 20);
			this.chkDisablePowerSave.Text = "Prevent power saving while the program runs";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(178, 105);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(265, 105);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// SystemDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(355, 142);
			this.Controls.Add(this.lblOS);
			this.Controls.Add(this.lblDisplay);
			this.Controls.Add(this.chkDisablePowerSave);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SystemDlg";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "System information";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lblOS;
		private System.Windows.Forms.Label lblDisplay;
		private System.Windows.Forms.CheckBox chkDisablePowerSave;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
