using System;

namespace u_ApsSpecEvaluation
{
	public partial class CalibCoeffStartDlg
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
			this.rdoDevice = new System.Windows.Forms.RadioButton();
			this.rdoFile = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCoeff
			// 
			this.lblCoeff.Location = new System.Drawing.Point(20, 15);
			this.lblCoeff.Name = "lblCoeff";
			this.lblCoeff.Size = new System.Drawing.Size(240, 90);
			// 
			// rdoDevice
			// 
			this.rdoDevice.Checked = true;
			this.rdoDevice.Location = new System.Drawing.Point(20, 110);
			this.rdoDevice.Name = "rdoDevice";
			this.rdoDevice.Size = new System.Drawing.Size(240, 20);
			this.rdoDevice.TabStop = true;
			this.rdoDevice.Text = "Use the device (EEPROM) values";
			// 
			// rdoFile
			// 
			this.rdoFile.Location = new System.Drawing.Point(20, 135);
			this.rdoFile.Name = "rdoFile";
			this.rdoFile.Size = new System.Drawing.Size(240, 20);
			this.rdoFile.Text = "Read from a .wc file";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(185, 165);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// CalibCoeffStartDlg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(275, 202);
			this.Controls.Add(this.lblCoeff);
			this.Controls.Add(this.rdoDevice);
			this.Controls.Add(this.rdoFile);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalibCoeffStartDlg";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Wavelength calibration coefficients";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lblCoeff;
		private System.Windows.Forms.RadioButton rdoDevice;
		private System.Windows.Forms.RadioButton rdoFile;
		private System.Windows.Forms.Button btnOK;
	}
}
