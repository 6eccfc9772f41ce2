using System;

namespace u_ApsSpecEvaluation
{
	public partial class CalibCoeffEndDlg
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
			this.lblCoeff = new System.Windows.Forms.Label();
			this.rdoKeep = new System.Windows.Forms.RadioButton();
			this.rdoFile = new System.Windows.Forms.RadioButton();
			this.rdoDevice = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCoeff
			// 
			this.lblCoeff.Location = new System.Drawing.Point(20, 15);
			this.lblCoeff.Name = "lblCoeff";
			this.lblCoeff.Size = new System.Drawing.Size(240, 90);
			// 
			// rdoKeep
			// 
			this.rdoKeep.Checked = true;
			this.rdoKeep.Location = new System.Drawing.Point(20, 110);
			this.rdoKeep.Name = "rdoKeep";
			this.rdoKeep.Size = new System.Drawing.Size(240, 20);
			this.rdoKeep.TabStop = true;
			this.rdoKeep.Text = "Close without saving";
			// 
			// rdoFile
			// 
			this.rdoFile.Location = new System.Drawing.Point(20, 135);
			this.rdoFile.Name = "rdoFile";
			this.rdoFile.Size = new System.Drawing.Size(240, 20);
			this.rdoFile.Text = "Save to a .wc file";
			// 
			// rdoDevice
			// 
			this.rdoDevice.Location = new System.Drawing.Point(20, 160);
			this.rdoDevice.Name = "rdoDevice";
			this.rdoDevice.Size = new System.Drawing.Size(240, 20);
			this.rdoDevice.Text = "Write to the device (EEPROM)";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(100, 190);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(187, 190);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// CalibCoeffEndDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(275, 227);
			this.Controls.Add(this.lblCoeff);
			this.Controls.Add(this.rdoKeep);
			this.Controls.Add(this.rdoFile);
			this.Controls.Add(this.rdoDevice);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalibCoeffEndDlg";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Wavelength calibration coefficients";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lblCoeff;
		private System.Windows.Forms.RadioButton rdoKeep;
		private System.Windows.Forms.RadioButton rdoFile;
		private System.Windows.Forms.RadioButton rdoDevice;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
