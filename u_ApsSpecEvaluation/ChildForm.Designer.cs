namespace u_ApsSpecEvaluation
{
    partial class ChildForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChildForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.cGraph = new u_ApsSpecEvaluation.CGraph();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.chkDarkSub = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.edtPeakVal = new System.Windows.Forms.TextBox();
            this.edtFWHM = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.edtPeakCenter = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.edtYAxisMax = new System.Windows.Forms.TextBox();
            this.edtStandDeviation = new System.Windows.Forms.TextBox();
            this.edtAverage = new System.Windows.Forms.TextBox();
            this.edtYAxisMin = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.edtReferenceData = new System.Windows.Forms.TextBox();
            this.edtDarkData = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.edtXCursor2Y = new System.Windows.Forms.TextBox();
            this.edtXCursor2X = new System.Windows.Forms.TextBox();
            this.edtXCursor1Y = new System.Windows.Forms.TextBox();
            this.edtXCursor1X = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.edtMeasMode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtnXWavelength = new System.Windows.Forms.RadioButton();
            this.rbtnXPixel = new System.Windows.Forms.RadioButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label34 = new System.Windows.Forms.Label();
            this.edtTriggerOutput = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.edtTriggerPolarity = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.edtCaptureMode = new System.Windows.Forms.TextBox();
            this.edtIntegrationTime = new System.Windows.Forms.TextBox();
            this.edtAverageCount = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.edtScanCount = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.edtFirmVersion = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.edtSerialNumber = new System.Windows.Forms.TextBox();
            this.edtUnitID = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.edtWavelengthCoeffB5 = new System.Windows.Forms.TextBox();
            this.edtWavelengthCoeffB4 = new System.Windows.Forms.TextBox();
            this.edtWavelengthCoeffB3 = new System.Windows.Forms.TextBox();
            this.edtWavelengthCoeffB2 = new System.Windows.Forms.TextBox();
            this.edtWavelengthCoeffB1 = new System.Windows.Forms.TextBox();
            this.edtWavelengthCoeffA0 = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.edtEEPROMB5 = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.edtAppB5 = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.edtEEPROMB4 = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.edtAppB4 = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.edtEEPROMB3 = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.edtAppB3 = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.edtEEPROMB2 = new System.Windows.Forms.TextBox();
            this.edtAppA0 = new System.Windows.Forms.TextBox();
            this.edtAppB2 = new System.Windows.Forms.TextBox();
            this.edtEEPROMA0 = new System.Windows.Forms.TextBox();
            this.edtEEPROMB1 = new System.Windows.Forms.TextBox();
            this.edtAppB1 = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.edtYaxisTitle = new System.Windows.Forms.TextBox();
            this.edtXaxisTitle = new System.Windows.Forms.TextBox();
            this.edtGraphTitle = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btnColor = new System.Windows.Forms.Button();
            this.cmbLineWidth = new System.Windows.Forms.ComboBox();
            this.edtColor = new System.Windows.Forms.TextBox();
            this.cmbLineStyle = new System.Windows.Forms.ComboBox();
            this.cmbDataPlot = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblScanCount = new System.Windows.Forms.Label();
            this.lblTotalScanCount = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.imageListLineStyle = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.cGraph);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // cGraph
            // 
            this.cGraph.BackColor = System.Drawing.Color.Gray;
            this.cGraph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.cGraph, "cGraph");
            this.cGraph.Name = "cGraph";
            this.cGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cGraph_MouseMove);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.progressBar1);
            this.splitContainer2.Panel2.Controls.Add(this.lblScanCount);
            this.splitContainer2.Panel2.Controls.Add(this.lblTotalScanCount);
            this.splitContainer2.Panel2.Controls.Add(this.label1);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage4);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.chkDarkSub);
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.edtReferenceData);
            this.tabPage1.Controls.Add(this.edtDarkData);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.edtMeasMode);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // chkDarkSub
            // 
            this.chkDarkSub.AutoCheck = false;
            resources.ApplyResources(this.chkDarkSub, "chkDarkSub");
            this.chkDarkSub.Name = "chkDarkSub";
            this.chkDarkSub.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.edtPeakVal);
            this.groupBox4.Controls.Add(this.edtFWHM);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.edtPeakCenter);
            this.groupBox4.Controls.Add(this.label13);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // edtPeakVal
            // 
            resources.ApplyResources(this.edtPeakVal, "edtPeakVal");
            this.edtPeakVal.Name = "edtPeakVal";
            this.edtPeakVal.ReadOnly = true;
            // 
            // edtFWHM
            // 
            resources.ApplyResources(this.edtFWHM, "edtFWHM");
            this.edtFWHM.Name = "edtFWHM";
            this.edtFWHM.ReadOnly = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // edtPeakCenter
            // 
            resources.ApplyResources(this.edtPeakCenter, "edtPeakCenter");
            this.edtPeakCenter.Name = "edtPeakCenter";
            this.edtPeakCenter.ReadOnly = true;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.edtYAxisMax);
            this.groupBox3.Controls.Add(this.edtStandDeviation);
            this.groupBox3.Controls.Add(this.edtAverage);
            this.groupBox3.Controls.Add(this.edtYAxisMin);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label9);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // edtYAxisMax
            // 
            resources.ApplyResources(this.edtYAxisMax, "edtYAxisMax");
            this.edtYAxisMax.Name = "edtYAxisMax";
            this.edtYAxisMax.ReadOnly = true;
            // 
            // edtStandDeviation
            // 
            resources.ApplyResources(this.edtStandDeviation, "edtStandDeviation");
            this.edtStandDeviation.Name = "edtStandDeviation";
            this.edtStandDeviation.ReadOnly = true;
            // 
            // edtAverage
            // 
            resources.ApplyResources(this.edtAverage, "edtAverage");
            this.edtAverage.Name = "edtAverage";
            this.edtAverage.ReadOnly = true;
            // 
            // edtYAxisMin
            // 
            resources.ApplyResources(this.edtYAxisMin, "edtYAxisMin");
            this.edtYAxisMin.Name = "edtYAxisMin";
            this.edtYAxisMin.ReadOnly = true;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // edtReferenceData
            // 
            resources.ApplyResources(this.edtReferenceData, "edtReferenceData");
            this.edtReferenceData.Name = "edtReferenceData";
            this.edtReferenceData.ReadOnly = true;
            // 
            // edtDarkData
            // 
            resources.ApplyResources(this.edtDarkData, "edtDarkData");
            this.edtDarkData.Name = "edtDarkData";
            this.edtDarkData.ReadOnly = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.edtXCursor2Y);
            this.groupBox2.Controls.Add(this.edtXCursor2X);
            this.groupBox2.Controls.Add(this.edtXCursor1Y);
            this.groupBox2.Controls.Add(this.edtXCursor1X);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // edtXCursor2Y
            // 
            resources.ApplyResources(this.edtXCursor2Y, "edtXCursor2Y");
            this.edtXCursor2Y.Name = "edtXCursor2Y";
            this.edtXCursor2Y.ReadOnly = true;
            // 
            // edtXCursor2X
            // 
            resources.ApplyResources(this.edtXCursor2X, "edtXCursor2X");
            this.edtXCursor2X.Name = "edtXCursor2X";
            this.edtXCursor2X.ReadOnly = true;
            // 
            // edtXCursor1Y
            // 
            resources.ApplyResources(this.edtXCursor1Y, "edtXCursor1Y");
            this.edtXCursor1Y.Name = "edtXCursor1Y";
            this.edtXCursor1Y.ReadOnly = true;
            // 
            // edtXCursor1X
            // 
            resources.ApplyResources(this.edtXCursor1X, "edtXCursor1X");
            this.edtXCursor1X.Name = "edtXCursor1X";
            this.edtXCursor1X.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // edtMeasMode
            // 
            resources.ApplyResources(this.edtMeasMode, "edtMeasMode");
            this.edtMeasMode.Name = "edtMeasMode";
            this.edtMeasMode.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtnXWavelength);
            this.groupBox1.Controls.Add(this.rbtnXPixel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rbtnXWavelength
            // 
            resources.ApplyResources(this.rbtnXWavelength, "rbtnXWavelength");
            this.rbtnXWavelength.Checked = true;
            this.rbtnXWavelength.Name = "rbtnXWavelength";
            this.rbtnXWavelength.TabStop = true;
            this.rbtnXWavelength.UseVisualStyleBackColor = true;
            this.rbtnXWavelength.CheckedChanged += new System.EventHandler(this.rbtnXWavelength_CheckedChanged);
            // 
            // rbtnXPixel
            // 
            resources.ApplyResources(this.rbtnXPixel, "rbtnXPixel");
            this.rbtnXPixel.Name = "rbtnXPixel";
            this.rbtnXPixel.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.label34);
            this.tabPage2.Controls.Add(this.edtTriggerOutput);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Controls.Add(this.edtTriggerPolarity);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Controls.Add(this.edtCaptureMode);
            this.tabPage2.Controls.Add(this.edtIntegrationTime);
            this.tabPage2.Controls.Add(this.edtAverageCount);
            this.tabPage2.Controls.Add(this.label17);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Controls.Add(this.edtScanCount);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // edtTriggerOutput
            // 
            resources.ApplyResources(this.edtTriggerOutput, "edtTriggerOutput");
            this.edtTriggerOutput.Name = "edtTriggerOutput";
            this.edtTriggerOutput.ReadOnly = true;
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // edtTriggerPolarity
            // 
            resources.ApplyResources(this.edtTriggerPolarity, "edtTriggerPolarity");
            this.edtTriggerPolarity.Name = "edtTriggerPolarity";
            this.edtTriggerPolarity.ReadOnly = true;
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // edtCaptureMode
            // 
            resources.ApplyResources(this.edtCaptureMode, "edtCaptureMode");
            this.edtCaptureMode.Name = "edtCaptureMode";
            this.edtCaptureMode.ReadOnly = true;
            // 
            // edtIntegrationTime
            // 
            resources.ApplyResources(this.edtIntegrationTime, "edtIntegrationTime");
            this.edtIntegrationTime.Name = "edtIntegrationTime";
            this.edtIntegrationTime.ReadOnly = true;
            // 
            // edtAverageCount
            // 
            resources.ApplyResources(this.edtAverageCount, "edtAverageCount");
            this.edtAverageCount.Name = "edtAverageCount";
            this.edtAverageCount.ReadOnly = true;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // edtScanCount
            // 
            resources.ApplyResources(this.edtScanCount, "edtScanCount");
            this.edtScanCount.Name = "edtScanCount";
            this.edtScanCount.ReadOnly = true;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.edtFirmVersion);
            this.tabPage3.Controls.Add(this.label35);
            this.tabPage3.Controls.Add(this.edtSerialNumber);
            this.tabPage3.Controls.Add(this.edtUnitID);
            this.tabPage3.Controls.Add(this.groupBox5);
            this.tabPage3.Controls.Add(this.label23);
            this.tabPage3.Controls.Add(this.label21);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // edtFirmVersion
            // 
            resources.ApplyResources(this.edtFirmVersion, "edtFirmVersion");
            this.edtFirmVersion.Name = "edtFirmVersion";
            this.edtFirmVersion.ReadOnly = true;
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // edtSerialNumber
            // 
            resources.ApplyResources(this.edtSerialNumber, "edtSerialNumber");
            this.edtSerialNumber.Name = "edtSerialNumber";
            this.edtSerialNumber.ReadOnly = true;
            // 
            // edtUnitID
            // 
            resources.ApplyResources(this.edtUnitID, "edtUnitID");
            this.edtUnitID.Name = "edtUnitID";
            this.edtUnitID.ReadOnly = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.edtWavelengthCoeffB5);
            this.groupBox5.Controls.Add(this.edtWavelengthCoeffB4);
            this.groupBox5.Controls.Add(this.edtWavelengthCoeffB3);
            this.groupBox5.Controls.Add(this.edtWavelengthCoeffB2);
            this.groupBox5.Controls.Add(this.edtWavelengthCoeffB1);
            this.groupBox5.Controls.Add(this.edtWavelengthCoeffA0);
            this.groupBox5.Controls.Add(this.label29);
            this.groupBox5.Controls.Add(this.label28);
            this.groupBox5.Controls.Add(this.label27);
            this.groupBox5.Controls.Add(this.label26);
            this.groupBox5.Controls.Add(this.label25);
            this.groupBox5.Controls.Add(this.label24);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // edtWavelengthCoeffB5
            // 
            resources.ApplyResources(this.edtWavelengthCoeffB5, "edtWavelengthCoeffB5");
            this.edtWavelengthCoeffB5.Name = "edtWavelengthCoeffB5";
            this.edtWavelengthCoeffB5.ReadOnly = true;
            // 
            // edtWavelengthCoeffB4
            // 
            resources.ApplyResources(this.edtWavelengthCoeffB4, "edtWavelengthCoeffB4");
            this.edtWavelengthCoeffB4.Name = "edtWavelengthCoeffB4";
            this.edtWavelengthCoeffB4.ReadOnly = true;
            // 
            // edtWavelengthCoeffB3
            // 
            resources.ApplyResources(this.edtWavelengthCoeffB3, "edtWavelengthCoeffB3");
            this.edtWavelengthCoeffB3.Name = "edtWavelengthCoeffB3";
            this.edtWavelengthCoeffB3.ReadOnly = true;
            // 
            // edtWavelengthCoeffB2
            // 
            resources.ApplyResources(this.edtWavelengthCoeffB2, "edtWavelengthCoeffB2");
            this.edtWavelengthCoeffB2.Name = "edtWavelengthCoeffB2";
            this.edtWavelengthCoeffB2.ReadOnly = true;
            // 
            // edtWavelengthCoeffB1
            // 
            resources.ApplyResources(this.edtWavelengthCoeffB1, "edtWavelengthCoeffB1");
            this.edtWavelengthCoeffB1.Name = "edtWavelengthCoeffB1";
            this.edtWavelengthCoeffB1.ReadOnly = true;
            // 
            // edtWavelengthCoeffA0
            // 
            resources.ApplyResources(this.edtWavelengthCoeffA0, "edtWavelengthCoeffA0");
            this.edtWavelengthCoeffA0.Name = "edtWavelengthCoeffA0";
            this.edtWavelengthCoeffA0.ReadOnly = true;
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.groupBox7);
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.edtEEPROMB5);
            this.groupBox7.Controls.Add(this.label46);
            this.groupBox7.Controls.Add(this.edtAppB5);
            this.groupBox7.Controls.Add(this.label45);
            this.groupBox7.Controls.Add(this.edtEEPROMB4);
            this.groupBox7.Controls.Add(this.label44);
            this.groupBox7.Controls.Add(this.edtAppB4);
            this.groupBox7.Controls.Add(this.label43);
            this.groupBox7.Controls.Add(this.label36);
            this.groupBox7.Controls.Add(this.label39);
            this.groupBox7.Controls.Add(this.edtEEPROMB3);
            this.groupBox7.Controls.Add(this.label38);
            this.groupBox7.Controls.Add(this.edtAppB3);
            this.groupBox7.Controls.Add(this.label37);
            this.groupBox7.Controls.Add(this.edtEEPROMB2);
            this.groupBox7.Controls.Add(this.edtAppA0);
            this.groupBox7.Controls.Add(this.edtAppB2);
            this.groupBox7.Controls.Add(this.edtEEPROMA0);
            this.groupBox7.Controls.Add(this.edtEEPROMB1);
            this.groupBox7.Controls.Add(this.edtAppB1);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // edtEEPROMB5
            // 
            this.edtEEPROMB5.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.edtEEPROMB5, "edtEEPROMB5");
            this.edtEEPROMB5.Name = "edtEEPROMB5";
            this.edtEEPROMB5.ReadOnly = true;
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // 
            // edtAppB5
            // 
            resources.ApplyResources(this.edtAppB5, "edtAppB5");
            this.edtAppB5.Name = "edtAppB5";
            this.edtAppB5.ReadOnly = true;
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // edtEEPROMB4
            // 
            this.edtEEPROMB4.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.edtEEPROMB4, "edtEEPROMB4");
            this.edtEEPROMB4.Name = "edtEEPROMB4";
            this.edtEEPROMB4.ReadOnly = true;
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.Name = "label44";
            // 
            // edtAppB4
            // 
            resources.ApplyResources(this.edtAppB4, "edtAppB4");
            this.edtAppB4.Name = "edtAppB4";
            this.edtAppB4.ReadOnly = true;
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // 
            // edtEEPROMB3
            // 
            this.edtEEPROMB3.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.edtEEPROMB3, "edtEEPROMB3");
            this.edtEEPROMB3.Name = "edtEEPROMB3";
            this.edtEEPROMB3.ReadOnly = true;
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // 
            // edtAppB3
            // 
            resources.ApplyResources(this.edtAppB3, "edtAppB3");
            this.edtAppB3.Name = "edtAppB3";
            this.edtAppB3.ReadOnly = true;
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // edtEEPROMB2
            // 
            this.edtEEPROMB2.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.edtEEPROMB2, "edtEEPROMB2");
            this.edtEEPROMB2.Name = "edtEEPROMB2";
            this.edtEEPROMB2.ReadOnly = true;
            // 
            // edtAppA0
            // 
            resources.ApplyResources(this.edtAppA0, "edtAppA0");
            this.edtAppA0.Name = "edtAppA0";
            this.edtAppA0.ReadOnly = true;
            // 
            // edtAppB2
            // 
            resources.ApplyResources(this.edtAppB2, "edtAppB2");
            this.edtAppB2.Name = "edtAppB2";
            this.edtAppB2.ReadOnly = true;
            // 
            // edtEEPROMA0
            // 
            this.edtEEPROMA0.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.edtEEPROMA0, "edtEEPROMA0");
            this.edtEEPROMA0.Name = "edtEEPROMA0";
            this.edtEEPROMA0.ReadOnly = true;
            // 
            // edtEEPROMB1
            // 
            this.edtEEPROMB1.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.edtEEPROMB1, "edtEEPROMB1");
            this.edtEEPROMB1.Name = "edtEEPROMB1";
            this.edtEEPROMB1.ReadOnly = true;
            // 
            // edtAppB1
            // 
            resources.ApplyResources(this.edtAppB1, "edtAppB1");
            this.edtAppB1.Name = "edtAppB1";
            this.edtAppB1.ReadOnly = true;
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Controls.Add(this.groupBox13);
            this.tabPage4.Controls.Add(this.groupBox6);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.edtYaxisTitle);
            this.groupBox13.Controls.Add(this.edtXaxisTitle);
            this.groupBox13.Controls.Add(this.edtGraphTitle);
            this.groupBox13.Controls.Add(this.label42);
            this.groupBox13.Controls.Add(this.label41);
            this.groupBox13.Controls.Add(this.label40);
            resources.ApplyResources(this.groupBox13, "groupBox13");
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.TabStop = false;
            // 
            // edtYaxisTitle
            // 
            resources.ApplyResources(this.edtYaxisTitle, "edtYaxisTitle");
            this.edtYaxisTitle.Name = "edtYaxisTitle";
            this.edtYaxisTitle.Leave += new System.EventHandler(this.edtYaxisTitle_Leave);
            // 
            // edtXaxisTitle
            // 
            resources.ApplyResources(this.edtXaxisTitle, "edtXaxisTitle");
            this.edtXaxisTitle.Name = "edtXaxisTitle";
            this.edtXaxisTitle.Leave += new System.EventHandler(this.edtXaxisTitle_Leave);
            // 
            // edtGraphTitle
            // 
            resources.ApplyResources(this.edtGraphTitle, "edtGraphTitle");
            this.edtGraphTitle.Name = "edtGraphTitle";
            this.edtGraphTitle.Leave += new System.EventHandler(this.edtGraphTitle_Leave);
            // 
            // label42
            // 
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.btnColor);
            this.groupBox6.Controls.Add(this.cmbLineWidth);
            this.groupBox6.Controls.Add(this.edtColor);
            this.groupBox6.Controls.Add(this.cmbLineStyle);
            this.groupBox6.Controls.Add(this.cmbDataPlot);
            this.groupBox6.Controls.Add(this.label33);
            this.groupBox6.Controls.Add(this.label32);
            this.groupBox6.Controls.Add(this.label31);
            this.groupBox6.Controls.Add(this.label30);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // btnColor
            // 
            resources.ApplyResources(this.btnColor, "btnColor");
            this.btnColor.Name = "btnColor";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // cmbLineWidth
            // 
            this.cmbLineWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLineWidth.FormattingEnabled = true;
            this.cmbLineWidth.Items.AddRange(new object[] {
            resources.GetString("cmbLineWidth.Items"),
            resources.GetString("cmbLineWidth.Items1"),
            resources.GetString("cmbLineWidth.Items2"),
            resources.GetString("cmbLineWidth.Items3"),
            resources.GetString("cmbLineWidth.Items4")});
            resources.ApplyResources(this.cmbLineWidth, "cmbLineWidth");
            this.cmbLineWidth.Name = "cmbLineWidth";
            this.cmbLineWidth.SelectedIndexChanged += new System.EventHandler(this.cmbLineWidth_SelectedIndexChanged);
            // 
            // edtColor
            // 
            this.edtColor.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.edtColor, "edtColor");
            this.edtColor.Name = "edtColor";
            this.edtColor.ReadOnly = true;
            // 
            // cmbLineStyle
            // 
            this.cmbLineStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLineStyle.FormattingEnabled = true;
            this.cmbLineStyle.Items.AddRange(new object[] {
            resources.GetString("cmbLineStyle.Items"),
            resources.GetString("cmbLineStyle.Items1"),
            resources.GetString("cmbLineStyle.Items2"),
            resources.GetString("cmbLineStyle.Items3"),
            resources.GetString("cmbLineStyle.Items4")});
            resources.ApplyResources(this.cmbLineStyle, "cmbLineStyle");
            this.cmbLineStyle.Name = "cmbLineStyle";
            this.cmbLineStyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cmbLineStyle_DrawItem);
            this.cmbLineStyle.SelectedIndexChanged += new System.EventHandler(this.cmbLineStyle_SelectedIndexChanged);
            // 
            // cmbDataPlot
            // 
            this.cmbDataPlot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataPlot.FormattingEnabled = true;
            this.cmbDataPlot.Items.AddRange(new object[] {
            resources.GetString("cmbDataPlot.Items"),
            resources.GetString("cmbDataPlot.Items1"),
            resources.GetString("cmbDataPlot.Items2")});
            resources.ApplyResources(this.cmbDataPlot, "cmbDataPlot");
            this.cmbDataPlot.Name = "cmbDataPlot";
            this.cmbDataPlot.SelectedIndexChanged += new System.EventHandler(this.cmbDataPlot_SelectedIndexChanged);
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.MarqueeAnimationSpeed = 1;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // lblScanCount
            // 
            resources.ApplyResources(this.lblScanCount, "lblScanCount");
            this.lblScanCount.Name = "lblScanCount";
            // 
            // lblTotalScanCount
            // 
            resources.ApplyResources(this.lblTotalScanCount, "lblTotalScanCount");
            this.lblTotalScanCount.Name = "lblTotalScanCount";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // imageListLineStyle
            // 
            this.imageListLineStyle.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLineStyle.ImageStream")));
            this.imageListLineStyle.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLineStyle.Images.SetKeyName(0, "ico0042.jpg");
            this.imageListLineStyle.Images.SetKeyName(1, "ico0043.jpg");
            this.imageListLineStyle.Images.SetKeyName(2, "ico0044.jpg");
            this.imageListLineStyle.Images.SetKeyName(3, "ico0045.jpg");
            this.imageListLineStyle.Images.SetKeyName(4, "ico0046.jpg");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ChildForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SpecEvaluationView_Load);
            this.Activated += new System.EventHandler(this.ChildForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChildForm_FormClosing);
            this.Resize += new System.EventHandler(this.ChildForm_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TextBox edtDarkData;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox edtMeasMode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtnXWavelength;
        private System.Windows.Forms.RadioButton rbtnXPixel;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox edtFWHM;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox edtStandDeviation;
        private System.Windows.Forms.TextBox edtAverage;
        private System.Windows.Forms.TextBox edtYAxisMin;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox edtReferenceData;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox edtXCursor2Y;
        private System.Windows.Forms.TextBox edtXCursor2X;
        private System.Windows.Forms.TextBox edtXCursor1Y;
        private System.Windows.Forms.TextBox edtXCursor1X;
        private System.Windows.Forms.TextBox edtPeakVal;
        private System.Windows.Forms.TextBox edtPeakCenter;
        private System.Windows.Forms.TextBox edtScanCount;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox edtIntegrationTime;
        private System.Windows.Forms.TextBox edtAverageCount;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox edtSerialNumber;
        private System.Windows.Forms.TextBox edtUnitID;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox edtWavelengthCoeffB5;
        private System.Windows.Forms.TextBox edtWavelengthCoeffB4;
        private System.Windows.Forms.TextBox edtWavelengthCoeffB3;
        private System.Windows.Forms.TextBox edtWavelengthCoeffB2;
        private System.Windows.Forms.TextBox edtWavelengthCoeffB1;
        private System.Windows.Forms.TextBox edtWavelengthCoeffA0;
        private System.Windows.Forms.TextBox edtYAxisMax;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox cmbLineWidth;
        private System.Windows.Forms.ComboBox cmbDataPlot;
        private System.Windows.Forms.TextBox edtYaxisTitle;
        private System.Windows.Forms.TextBox edtXaxisTitle;
        private System.Windows.Forms.TextBox edtGraphTitle;
        private System.Windows.Forms.ComboBox cmbLineStyle;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.TextBox edtColor;
        private System.Windows.Forms.ImageList imageListLineStyle;
        private System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.Label lblTotalScanCount;
        private System.Windows.Forms.Label lblScanCount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private CGraph cGraph;
        private System.Windows.Forms.TextBox edtCaptureMode;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox edtTriggerPolarity;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox edtTriggerOutput;
        private System.Windows.Forms.TextBox edtFirmVersion;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TextBox edtEEPROMB5;
        private System.Windows.Forms.TextBox edtAppB5;
        private System.Windows.Forms.TextBox edtEEPROMB4;
        private System.Windows.Forms.TextBox edtAppB4;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox edtEEPROMB3;
        private System.Windows.Forms.TextBox edtAppB3;
        private System.Windows.Forms.TextBox edtEEPROMB2;
        private System.Windows.Forms.TextBox edtAppB2;
        private System.Windows.Forms.TextBox edtEEPROMB1;
        private System.Windows.Forms.TextBox edtAppB1;
        private System.Windows.Forms.TextBox edtEEPROMA0;
        private System.Windows.Forms.TextBox edtAppA0;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.CheckBox chkDarkSub;
    }
}
