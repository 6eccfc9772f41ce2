using System;

namespace u_ApsSpecEvaluation
{
	public partial class VersionDlg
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
			this.lblEXEVersion = new System.Windows.Forms.Label();
			this.lblDllVersion = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblEXEVersion
			// 
			this.lblEXEVersion.Location = new System.Drawing.Point(20, 15);
			this.lblEXEVersion.Name = "lblEXEVersion";
			this.lblEXEVersion.Size = new System.Drawing.Size(260, 20);
			// 
			// lblDllVersion
			// 
			this.lblDllVersion.Location = new System.Drawing.Point(20, 40);
			this.lblDllVersion.Name = "lblDllVersion";
			this.lblDllVersion.Size = new System.Drawing.Size(260, 20);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(205, 70);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// VersionDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(295, 107);
			this.Controls.Add(this.lblEXEVersion);
			this.Controls.Add(this.lblDllVersion);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionDlg";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Version information";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lblEXEVersion;
		private System.Windows.Forms.Label lblDllVersion;
		private System.Windows.Forms.Button btnOK;
	}
}
