/*
 * Runs the MDI main window of a spectrometer program. On load it initializes the USB layer, reads
 * the save-axis setting from an ini file and starts power-saving prevention. It then opens the
 * device, fills a DataManager from the device's EEPROM and current parameters, and shows one
 * ChildForm holding it. Toolbar buttons call the same methods as their menu items, and the
 * measurement, file and graph methods work through m_ChildForm and its DataManager, returning
 * early while it is null. ChangeEnableMenu switches the menus between states 0, 1, 3 and 4, and
 * SetStatusBarValue shows capture progress; both lock m_syncObject. When the child window leaves
 * the MDI area, this form closes, writes the ini file and closes the device.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Win32;
using u_ApsSpecEvaluation.Properties;

namespace u_ApsSpecEvaluation
{
	/// <summary>
	/// MainForm.cs			: Step1 初期化
	///
	///						: Step2 測定
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		// Private Declares
		private			bool				    m_bShowMasureStatusbar	= true;
		/// <summary>
		/// These visibility flags start true to match the Checked state set in the designer, and
		/// each View menu handler flips its own flag.
		/// </summary>
		private			bool				    m_bShowMainToolbar		= true;
		private			bool				    m_bShowMasureToolbar	= true;
		private			bool				    m_bShowFuncToolbar		= true;
		private			bool				    m_bShowGraphToolbar		= true;
		
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The designer controls below are switched in pairs, menu item and toolbar button, by
		/// ChangeEnableMenu. It sets Enabled on each pair and also sets Checked on the zoom and log
		/// pairs.
		/// </summary>
		private System.Windows.Forms.MenuStrip menuMain;
		private System.Windows.Forms.ToolStripMenuItem MenuItemFile;
		private System.Windows.Forms.ToolStripMenuItem MenuItemMeasDataFileRead;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTextDataSave;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAppEnd;
		private System.Windows.Forms.ToolStripMenuItem MenuItemMeasure;
		private System.Windows.Forms.ToolStripMenuItem MenuItemMonitor;
		private System.Windows.Forms.ToolStripMenuItem MenuItemMeasureData;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDark;
		private System.Windows.Forms.ToolStripMenuItem MenuItemTool;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDisp;
		private System.Windows.Forms.ToolStripMenuItem MenuItemHelp;
		private System.Windows.Forms.ToolStripMenuItem MenuItemReference;
		private System.Windows.Forms.ToolStripMenuItem MenuItemMeasureStop;
		private System.Windows.Forms.ToolStripMenuItem MenuItemParameter;
		private System.Windows.Forms.ToolStripMenuItem MenuItemCalcSetting;
		private System.Windows.Forms.ToolStripMenuItem MenuItemAutoZoom;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDefaultGraph;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDispStatusBar;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDispMainToolBar;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDispMasuerToolBar;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDispFuncToolBar;
		private System.Windows.Forms.ToolStripMenuItem MenuItemDispGraphToolBar;
		private System.Windows.Forms.ToolStripMenuItem MenuItemSystemInfo;
		private System.Windows.Forms.ToolStripMenuItem MenuItemVersionInfo;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMeasStatus;
		/// <summary>
		/// Status strip holding the state label and the progress bar that SetStatusBarValue
		/// updates. The View menu can hide it.
		/// </summary>
		private System.Windows.Forms.StatusStrip statusMeasure;
		private System.Windows.Forms.ToolStripMenuItem MenuItemGraphInfo;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatuslblState;
		/// <summary>
		/// The designer Maximum of 5000 is overwritten with each scan total. The marquee style used
		/// for monitor mode runs with MarqueeAnimationSpeed 1, the update period in milliseconds.
		/// </summary>
		private System.Windows.Forms.ToolStripProgressBar toolStripMesureProgress;
		private System.Windows.Forms.ToolStrip toolStripFunction;
		private System.Windows.Forms.ToolStripButton ToolbtnParameter;
		private System.Windows.Forms.ToolStripButton ToolbtnCalcSetting;
		private System.Windows.Forms.ToolStrip toolStripGraph;
		private System.Windows.Forms.ToolStripButton ToolbtnAutoZoom;
		private System.Windows.Forms.ToolStripButton ToolbtnDefaultGraph;
		private System.Windows.Forms.ToolStripButton ToolbtnGraphInfo;
		private System.Windows.Forms.ToolStrip toolStripMeasure;
		private System.Windows.Forms.ToolStripButton ToolbtnMonitor;
		private System.Windows.Forms.ToolStripButton ToolbtnReference;
		private System.Windows.Forms.ToolStripButton ToolbtnMeasureData;
		private System.Windows.Forms.ToolStripButton ToolbtnDark;
		private System.Windows.Forms.ToolStripButton ToolbtnMeasureStop;
		private System.Windows.Forms.ToolStrip toolStripMain;
		private System.Windows.Forms.ToolStripButton ToolbtnMeasDataFileRead;
		private System.Windows.Forms.ToolStripButton ToolbtnTextDataSave;
		private System.Windows.Forms.ToolStripButton ToolbtnSystemInfo;
		private System.Windows.Forms.ToolStripButton ToolbtnVersionInfo;
		private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
		private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
		private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
		private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
		private System.Windows.Forms.ToolStripContentPanel ContentPanel;
		/// <summary>
		/// Panel hosting the main, measure, function and graph toolbars, which the View menu hides
		/// and shows one by one.
		/// </summary>
		private System.Windows.Forms.ToolStripPanel toolStripPanel1;
		/// <summary>
		/// Unlike ToolbtnAutoZoom, this button and MenuItemLog have no CheckOnClick, so their check
		/// marks change only through code.
		/// </summary>
		private System.Windows.Forms.ToolStripButton ToolbtnLog;
		private System.Windows.Forms.ToolStripMenuItem MenuItemLog;
		/// <summary>
		/// The shared USB layer, created in Initialize. The same instance goes by ref to the child
		/// window, ParameterDlg and the calibration dialog, and Uninitialize releases it.
		/// </summary>
		private	CommUSB					        m_pCommUSB				= null;
		/// <summary>
		/// When true, a close cannot be cancelled. It is set when the child window is removed and
		/// on resume from sleep.
		/// </summary>
		private	bool					        m_bChildFormClose		= false;
		/// <summary>
		/// Read only by IsStopAllDevice, which casts each entry to ChildForm.
		/// </summary>
		private ArrayList				        m_aryChaildForm			= null;
		/// <summary>
		/// The one device window. OpenDevice sets it after the device has opened and its data has
		/// been read, and handlers that need device data return early while it is null.
		/// </summary>
		private ChildForm				        m_ChildForm				= null;
		/// <summary>
		/// Holds the save axis read from the ini file and the power-saving choice.
		/// DisplaySystemInfo swaps in a new object on OK.
		/// </summary>
		private	CommonData				        m_pCommonData			= null;
		/// <summary>
		/// The MDI client area, found once in Initialize so that its ControlRemoved event can be
		/// hooked.
		/// </summary>
		private MdiClient				        m_objMdiClient			= null;

		/// <summary>
		/// Lock shared by ChangeEnableMenu and SetStatusBarValue. It is null until Initialize runs.
		/// </summary>
		private Object					        m_syncObject			= null;

		/// <summary>
		/// Started in Initialize. DisplaySystemInfo starts or stops it to match the setting, and
		/// FormClosing may stop it.
		/// </summary>
		private PreventPowSavingManager			m_pPreventPowSavingManager	= null;

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose. With disposing false,
			// only the base class runs.
			if( disposing )
				if(components != null)
				{
					components.Dispose();
				}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		///				
		/// このメソッドの内容をコード エディタで変更しないようにしてください。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.MenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMeasDataFileRead = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTextDataSave = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAppEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMeasure = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMeasureData = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDark = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemReference = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMeasureStop = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTool = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCalcSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAutoZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemLog = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDefaultGraph = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemGraphInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDisp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDispStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDispMainToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDispMasuerToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDispFuncToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDispGraphToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSystemInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemVersionInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.toolStripStatusLabelMeasStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusMeasure = new System.Windows.Forms.StatusStrip();
            this.toolStripStatuslblState = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripMesureProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripFunction = new System.Windows.Forms.ToolStrip();
            this.ToolbtnParameter = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnCalcSetting = new System.Windows.Forms.ToolStripButton();
            this.toolStripGraph = new System.Windows.Forms.ToolStrip();
            this.ToolbtnAutoZoom = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnLog = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnDefaultGraph = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnGraphInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripMeasure = new System.Windows.Forms.ToolStrip();
            this.ToolbtnMonitor = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnReference = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnMeasureData = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnDark = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnMeasureStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.ToolbtnMeasDataFileRead = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnTextDataSave = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnSystemInfo = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnVersionInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripPanel1 = new System.Windows.Forms.ToolStripPanel();
            this.menuMain.SuspendLayout();
            this.statusMeasure.SuspendLayout();
            this.toolStripFunction.SuspendLayout();
            this.toolStripGraph.SuspendLayout();
            this.toolStripMeasure.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.toolStripPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            resources.ApplyResources(this.menuMain, "menuMain");
            this.menuMain.BackgroundImage = null;
            this.menuMain.Font = null;
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemFile,
            this.MenuItemMeasure,
            this.MenuItemTool,
            this.MenuItemDisp,
            this.MenuItemHelp});
            this.menuMain.Name = "menuMain";
            // 
            // MenuItemFile
            // 
            resources.ApplyResources(this.MenuItemFile, "MenuItemFile");
            this.MenuItemFile.BackgroundImage = null;
            this.MenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemMeasDataFileRead,
            this.MenuItemTextDataSave,
            this.MenuItemAppEnd});
            this.MenuItemFile.Name = "MenuItemFile";
            this.MenuItemFile.ShortcutKeyDisplayString = null;
            // 
            // MenuItemMeasDataFileRead
            // 
            resources.ApplyResources(this.MenuItemMeasDataFileRead, "MenuItemMeasDataFileRead");
            this.MenuItemMeasDataFileRead.BackgroundImage = null;
            this.MenuItemMeasDataFileRead.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0004;
            this.MenuItemMeasDataFileRead.Name = "MenuItemMeasDataFileRead";
            this.MenuItemMeasDataFileRead.ShortcutKeyDisplayString = null;
            this.MenuItemMeasDataFileRead.Click += new System.EventHandler(this.MenuItemMeasDataFileRead_Click);
            // 
            // MenuItemTextDataSave
            // 
            resources.ApplyResources(this.MenuItemTextDataSave, "MenuItemTextDataSave");
            this.MenuItemTextDataSave.BackgroundImage = null;
            this.MenuItemTextDataSave.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0005;
            this.MenuItemTextDataSave.Name = "MenuItemTextDataSave";
            this.MenuItemTextDataSave.ShortcutKeyDisplayString = null;
            this.MenuItemTextDataSave.Click += new System.EventHandler(this.MenuItemTextDataSave_Click);
            // 
            // MenuItemAppEnd
            // 
            resources.ApplyResources(this.MenuItemAppEnd, "MenuItemAppEnd");
            this.MenuItemAppEnd.BackgroundImage = null;
            this.MenuItemAppEnd.Name = "MenuItemAppEnd";
            this.MenuItemAppEnd.ShortcutKeyDisplayString = null;
            this.MenuItemAppEnd.Click += new System.EventHandler(this.MenuItemAppEnd_Click);
            // 
            // MenuItemMeasure
            // 
            resources.ApplyResources(this.MenuItemMeasure, "MenuItemMeasure");
            this.MenuItemMeasure.BackgroundImage = null;
            this.MenuItemMeasure.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemMonitor,
            this.MenuItemMeasureData,
            this.MenuItemDark,
            this.MenuItemReference,
            this.MenuItemMeasureStop});
            this.MenuItemMeasure.Name = "MenuItemMeasure";
            this.MenuItemMeasure.ShortcutKeyDisplayString = null;
            // 
            // MenuItemMonitor
            // 
            resources.ApplyResources(this.MenuItemMonitor, "MenuItemMonitor");
            this.MenuItemMonitor.BackgroundImage = null;
            this.MenuItemMonitor.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0009;
            this.MenuItemMonitor.Name = "MenuItemMonitor";
            this.MenuItemMonitor.ShortcutKeyDisplayString = null;
            this.MenuItemMonitor.Click += new System.EventHandler(this.MenuItemMonitor_Click);
            // 
            // MenuItemMeasureData
            // 
            resources.ApplyResources(this.MenuItemMeasureData, "MenuItemMeasureData");
            this.MenuItemMeasureData.BackgroundImage = null;
            this.MenuItemMeasureData.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0010;
            this.MenuItemMeasureData.Name = "MenuItemMeasureData";
            this.MenuItemMeasureData.ShortcutKeyDisplayString = null;
            this.MenuItemMeasureData.Click += new System.EventHandler(this.MenuItemMeasureData_Click);
            // 
            // MenuItemDark
            // 
            resources.ApplyResources(this.MenuItemDark, "MenuItemDark");
            this.MenuItemDark.BackgroundImage = null;
            this.MenuItemDark.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0011;
            this.MenuItemDark.Name = "MenuItemDark";
            this.MenuItemDark.ShortcutKeyDisplayString = null;
            this.MenuItemDark.Click += new System.EventHandler(this.MenuItemDark_Click);
            // 
            // MenuItemReference
            // 
            resources.ApplyResources(this.MenuItemReference, "MenuItemReference");
            this.MenuItemReference.BackgroundImage = null;
            this.MenuItemReference.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0012;
            this.MenuItemReference.Name = "MenuItemReference";
            this.MenuItemReference.ShortcutKeyDisplayString = null;
            this.MenuItemReference.Click += new System.EventHandler(this.MenuItemReference_Click);
            // 
            // MenuItemMeasureStop
            // 
            resources.ApplyResources(this.MenuItemMeasureStop, "MenuItemMeasureStop");
            this.MenuItemMeasureStop.BackgroundImage = null;
            this.MenuItemMeasureStop.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0013;
            this.MenuItemMeasureStop.Name = "MenuItemMeasureStop";
            this.MenuItemMeasureStop.ShortcutKeyDisplayString = null;
            this.MenuItemMeasureStop.Click += new System.EventHandler(this.MenuItemMeasureStop_Click);
            // 
            // MenuItemTool
            // 
            resources.ApplyResources(this.MenuItemTool, "MenuItemTool");
            this.MenuItemTool.BackgroundImage = null;
            this.MenuItemTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemParameter,
            this.MenuItemCalcSetting,
            this.MenuItemAutoZoom,
            this.MenuItemLog,
            this.MenuItemDefaultGraph,
            this.MenuItemGraphInfo});
            this.MenuItemTool.Name = "MenuItemTool";
            this.MenuItemTool.ShortcutKeyDisplayString = null;
            // 
            // MenuItemParameter
            // 
            resources.ApplyResources(this.MenuItemParameter, "MenuItemParameter");
            this.MenuItemParameter.BackgroundImage = null;
            this.MenuItemParameter.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0015;
            this.MenuItemParameter.Name = "MenuItemParameter";
            this.MenuItemParameter.ShortcutKeyDisplayString = null;
            this.MenuItemParameter.Click += new System.EventHandler(this.MenuItemParameter_Click);
            // 
            // MenuItemCalcSetting
            // 
            resources.ApplyResources(this.MenuItemCalcSetting, "MenuItemCalcSetting");
            this.MenuItemCalcSetting.BackgroundImage = null;
            this.MenuItemCalcSetting.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0016;
            this.MenuItemCalcSetting.Name = "MenuItemCalcSetting";
            this.MenuItemCalcSetting.ShortcutKeyDisplayString = null;
            this.MenuItemCalcSetting.Click += new System.EventHandler(this.MenuItemCalcSetting_Click);
            // 
            // MenuItemAutoZoom
            // 
            resources.ApplyResources(this.MenuItemAutoZoom, "MenuItemAutoZoom");
            this.MenuItemAutoZoom.BackgroundImage = null;
            this.MenuItemAutoZoom.CheckOnClick = true;
            this.MenuItemAutoZoom.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0025;
            this.MenuItemAutoZoom.Name = "MenuItemAutoZoom";
            this.MenuItemAutoZoom.ShortcutKeyDisplayString = null;
            this.MenuItemAutoZoom.Click += new System.EventHandler(this.MenuItemAutoZoom_Click);
            // 
            // MenuItemLog
            // 
            resources.ApplyResources(this.MenuItemLog, "MenuItemLog");
            this.MenuItemLog.BackgroundImage = null;
            this.MenuItemLog.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0028;
            this.MenuItemLog.Name = "MenuItemLog";
            this.MenuItemLog.ShortcutKeyDisplayString = null;
            this.MenuItemLog.Click += new System.EventHandler(this.MenuItemLog_Click);
            // 
            // MenuItemDefaultGraph
            // 
            resources.ApplyResources(this.MenuItemDefaultGraph, "MenuItemDefaultGraph");
            this.MenuItemDefaultGraph.BackgroundImage = null;
            this.MenuItemDefaultGraph.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0027;
            this.MenuItemDefaultGraph.Name = "MenuItemDefaultGraph";
            this.MenuItemDefaultGraph.ShortcutKeyDisplayString = null;
            this.MenuItemDefaultGraph.Click += new System.EventHandler(this.MenuItemDefaultGraph_Click);
            // 
            // MenuItemGraphInfo
            // 
            resources.ApplyResources(this.MenuItemGraphInfo, "MenuItemGraphInfo");
            this.MenuItemGraphInfo.BackgroundImage = null;
            this.MenuItemGraphInfo.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0038;
            this.MenuItemGraphInfo.Name = "MenuItemGraphInfo";
            this.MenuItemGraphInfo.ShortcutKeyDisplayString = null;
            this.MenuItemGraphInfo.Click += new System.EventHandler(this.MenuItemGraphInfo_Click);
            // 
            // MenuItemDisp
            // 
            resources.ApplyResources(this.MenuItemDisp, "MenuItemDisp");
            this.MenuItemDisp.BackgroundImage = null;
            this.MenuItemDisp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemDispStatusBar,
            this.MenuItemDispMainToolBar,
            this.MenuItemDispMasuerToolBar,
            this.MenuItemDispFuncToolBar,
            this.MenuItemDispGraphToolBar});
            this.MenuItemDisp.Name = "MenuItemDisp";
            this.MenuItemDisp.ShortcutKeyDisplayString = null;
            // 
            // MenuItemDispStatusBar
            // 
            resources.ApplyResources(this.MenuItemDispStatusBar, "MenuItemDispStatusBar");
            this.MenuItemDispStatusBar.BackgroundImage = null;
            this.MenuItemDispStatusBar.Checked = true;
            this.MenuItemDispStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemDispStatusBar.Name = "MenuItemDispStatusBar";
            this.MenuItemDispStatusBar.ShortcutKeyDisplayString = null;
            this.MenuItemDispStatusBar.Click += new System.EventHandler(this.MenuItemDispStatusBar_Click);
            // 
            // MenuItemDispMainToolBar
            // 
            resources.ApplyResources(this.MenuItemDispMainToolBar, "MenuItemDispMainToolBar");
            this.MenuItemDispMainToolBar.BackgroundImage = null;
            this.MenuItemDispMainToolBar.Checked = true;
            this.MenuItemDispMainToolBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemDispMainToolBar.Name = "MenuItemDispMainToolBar";
            this.MenuItemDispMainToolBar.ShortcutKeyDisplayString = null;
            this.MenuItemDispMainToolBar.Click += new System.EventHandler(this.MenuItemDispMainToolBar_Click);
            // 
            // MenuItemDispMasuerToolBar
            // 
            resources.ApplyResources(this.MenuItemDispMasuerToolBar, "MenuItemDispMasuerToolBar");
            this.MenuItemDispMasuerToolBar.BackgroundImage = null;
            this.MenuItemDispMasuerToolBar.Checked = true;
            this.MenuItemDispMasuerToolBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemDispMasuerToolBar.Name = "MenuItemDispMasuerToolBar";
            this.MenuItemDispMasuerToolBar.ShortcutKeyDisplayString = null;
            this.MenuItemDispMasuerToolBar.Click += new System.EventHandler(this.MenuItemDispMasuerToolBar_Click);
            // 
            // MenuItemDispFuncToolBar
            // 
            resources.ApplyResources(this.MenuItemDispFuncToolBar, "MenuItemDispFuncToolBar");
            this.MenuItemDispFuncToolBar.BackgroundImage = null;
            this.MenuItemDispFuncToolBar.Checked = true;
            this.MenuItemDispFuncToolBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemDispFuncToolBar.Name = "MenuItemDispFuncToolBar";
            this.MenuItemDispFuncToolBar.ShortcutKeyDisplayString = null;
            this.MenuItemDispFuncToolBar.Click += new System.EventHandler(this.MenuItemDispFuncToolBar_Click);
            // 
            // MenuItemDispGraphToolBar
            // 
            resources.ApplyResources(this.MenuItemDispGraphToolBar, "MenuItemDispGraphToolBar");
            this.MenuItemDispGraphToolBar.BackgroundImage = null;
            this.MenuItemDispGraphToolBar.Checked = true;
            this.MenuItemDispGraphToolBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemDispGraphToolBar.Name = "MenuItemDispGraphToolBar";
            this.MenuItemDispGraphToolBar.ShortcutKeyDisplayString = null;
            this.MenuItemDispGraphToolBar.Click += new System.EventHandler(this.MenuItemDispGraphToolBar_Click);
            // 
            // MenuItemHelp
            // 
            resources.ApplyResources(this.MenuItemHelp, "MenuItemHelp");
            this.MenuItemHelp.BackgroundImage = null;
            this.MenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemSystemInfo,
            this.MenuItemVersionInfo});
            this.MenuItemHelp.Name = "MenuItemHelp";
            this.MenuItemHelp.ShortcutKeyDisplayString = null;
            // 
            // MenuItemSystemInfo
            // 
            resources.ApplyResources(this.MenuItemSystemInfo, "MenuItemSystemInfo");
            this.MenuItemSystemInfo.BackgroundImage = null;
            this.MenuItemSystemInfo.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0040;
            this.MenuItemSystemInfo.Name = "MenuItemSystemInfo";
            this.MenuItemSystemInfo.ShortcutKeyDisplayString = null;
            this.MenuItemSystemInfo.Click += new System.EventHandler(this.MenuItemSystemInfo_Click);
            // 
            // MenuItemVersionInfo
            // 
            resources.ApplyResources(this.MenuItemVersionInfo, "MenuItemVersionInfo");
            this.MenuItemVersionInfo.BackgroundImage = null;
            this.MenuItemVersionInfo.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0041;
            this.MenuItemVersionInfo.Name = "MenuItemVersionInfo";
            this.MenuItemVersionInfo.ShortcutKeyDisplayString = null;
            this.MenuItemVersionInfo.Click += new System.EventHandler(this.MenuItemVersionInfo_Click);
            // 
            // BottomToolStripPanel
            // 
            resources.ApplyResources(this.BottomToolStripPanel, "BottomToolStripPanel");
            this.BottomToolStripPanel.BackgroundImage = null;
            this.BottomToolStripPanel.Font = null;
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // TopToolStripPanel
            // 
            resources.ApplyResources(this.TopToolStripPanel, "TopToolStripPanel");
            this.TopToolStripPanel.BackgroundImage = null;
            this.TopToolStripPanel.Font = null;
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // RightToolStripPanel
            // 
            resources.ApplyResources(this.RightToolStripPanel, "RightToolStripPanel");
            this.RightToolStripPanel.BackgroundImage = null;
            this.RightToolStripPanel.Font = null;
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // LeftToolStripPanel
            // 
            resources.ApplyResources(this.LeftToolStripPanel, "LeftToolStripPanel");
            this.LeftToolStripPanel.BackgroundImage = null;
            this.LeftToolStripPanel.Font = null;
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // ContentPanel
            // 
            resources.ApplyResources(this.ContentPanel, "ContentPanel");
            this.ContentPanel.BackgroundImage = null;
            this.ContentPanel.Font = null;
            // 
            // toolStripStatusLabelMeasStatus
            // 
            resources.ApplyResources(this.toolStripStatusLabelMeasStatus, "toolStripStatusLabelMeasStatus");
            this.toolStripStatusLabelMeasStatus.BackgroundImage = null;
            this.toolStripStatusLabelMeasStatus.Name = "toolStripStatusLabelMeasStatus";
            // 
            // statusMeasure
            // 
            resources.ApplyResources(this.statusMeasure, "statusMeasure");
            this.statusMeasure.BackgroundImage = null;
            this.statusMeasure.Font = null;
            this.statusMeasure.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelMeasStatus,
            this.toolStripStatuslblState,
            this.toolStripMesureProgress});
            this.statusMeasure.Name = "statusMeasure";
            // 
            // toolStripStatuslblState
            // 
            resources.ApplyResources(this.toolStripStatuslblState, "toolStripStatuslblState");
            this.toolStripStatuslblState.BackgroundImage = null;
            this.toolStripStatuslblState.Name = "toolStripStatuslblState";
            // 
            // toolStripMesureProgress
            // 
            resources.ApplyResources(this.toolStripMesureProgress, "toolStripMesureProgress");
            this.toolStripMesureProgress.MarqueeAnimationSpeed = 1;
            this.toolStripMesureProgress.Maximum = 5000;
            this.toolStripMesureProgress.Name = "toolStripMesureProgress";
            // 
            // toolStripFunction
            // 
            resources.ApplyResources(this.toolStripFunction, "toolStripFunction");
            this.toolStripFunction.BackgroundImage = null;
            this.toolStripFunction.Font = null;
            this.toolStripFunction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolbtnParameter,
            this.ToolbtnCalcSetting});
            this.toolStripFunction.Name = "toolStripFunction";
            // 
            // ToolbtnParameter
            // 
            resources.ApplyResources(this.ToolbtnParameter, "ToolbtnParameter");
            this.ToolbtnParameter.BackgroundImage = null;
            this.ToolbtnParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnParameter.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0015;
            this.ToolbtnParameter.Name = "ToolbtnParameter";
            this.ToolbtnParameter.Click += new System.EventHandler(this.ToolbtnParameter_Click);
            // 
            // ToolbtnCalcSetting
            // 
            resources.ApplyResources(this.ToolbtnCalcSetting, "ToolbtnCalcSetting");
            this.ToolbtnCalcSetting.BackgroundImage = null;
            this.ToolbtnCalcSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnCalcSetting.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0016;
            this.ToolbtnCalcSetting.Name = "ToolbtnCalcSetting";
            this.ToolbtnCalcSetting.Click += new System.EventHandler(this.ToolbtnCalcSetting_Click);
            // 
            // toolStripGraph
            // 
            resources.ApplyResources(this.toolStripGraph, "toolStripGraph");
            this.toolStripGraph.BackgroundImage = null;
            this.toolStripGraph.Font = null;
            this.toolStripGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolbtnAutoZoom,
            this.ToolbtnLog,
            this.ToolbtnDefaultGraph,
            this.ToolbtnGraphInfo});
            this.toolStripGraph.Name = "toolStripGraph";
            // 
            // ToolbtnAutoZoom
            // 
            resources.ApplyResources(this.ToolbtnAutoZoom, "ToolbtnAutoZoom");
            this.ToolbtnAutoZoom.BackgroundImage = null;
            this.ToolbtnAutoZoom.CheckOnClick = true;
            this.ToolbtnAutoZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnAutoZoom.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0025;
            this.ToolbtnAutoZoom.Name = "ToolbtnAutoZoom";
            this.ToolbtnAutoZoom.Click += new System.EventHandler(this.ToolbtnAutoZoom_Click);
            // 
            // ToolbtnLog
            // 
            resources.ApplyResources(this.ToolbtnLog, "ToolbtnLog");
            this.ToolbtnLog.BackgroundImage = null;
            this.ToolbtnLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnLog.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0028;
            this.ToolbtnLog.Name = "ToolbtnLog";
            this.ToolbtnLog.Click += new System.EventHandler(this.ToolbtnLog_Click);
            // 
            // ToolbtnDefaultGraph
            // 
            resources.ApplyResources(this.ToolbtnDefaultGraph, "ToolbtnDefaultGraph");
            this.ToolbtnDefaultGraph.BackgroundImage = null;
            this.ToolbtnDefaultGraph.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnDefaultGraph.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0027;
            this.ToolbtnDefaultGraph.Name = "ToolbtnDefaultGraph";
            this.ToolbtnDefaultGraph.Click += new System.EventHandler(this.ToolbtnDefaultGraph_Click);
            // 
            // ToolbtnGraphInfo
            // 
            resources.ApplyResources(this.ToolbtnGraphInfo, "ToolbtnGraphInfo");
            this.ToolbtnGraphInfo.BackgroundImage = null;
            this.ToolbtnGraphInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnGraphInfo.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0038;
            this.ToolbtnGraphInfo.Name = "ToolbtnGraphInfo";
            this.ToolbtnGraphInfo.Click += new System.EventHandler(this.ToolbtnGraphInfo_Click);
            // 
            // toolStripMeasure
            // 
            resources.ApplyResources(this.toolStripMeasure, "toolStripMeasure");
            this.toolStripMeasure.BackgroundImage = null;
            this.toolStripMeasure.Font = null;
            this.toolStripMeasure.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolbtnMonitor,
            this.ToolbtnReference,
            this.ToolbtnMeasureData,
            this.ToolbtnDark,
            this.ToolbtnMeasureStop});
            this.toolStripMeasure.Name = "toolStripMeasure";
            // 
            // ToolbtnMonitor
            // 
            resources.ApplyResources(this.ToolbtnMonitor, "ToolbtnMonitor");
            this.ToolbtnMonitor.BackgroundImage = null;
            this.ToolbtnMonitor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnMonitor.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0009;
            this.ToolbtnMonitor.Name = "ToolbtnMonitor";
            this.ToolbtnMonitor.Click += new System.EventHandler(this.ToolbtnMonitor_Click);
            // 
            // ToolbtnReference
            // 
            resources.ApplyResources(this.ToolbtnReference, "ToolbtnReference");
            this.ToolbtnReference.BackgroundImage = null;
            this.ToolbtnReference.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnReference.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0012;
            this.ToolbtnReference.Name = "ToolbtnReference";
            this.ToolbtnReference.Click += new System.EventHandler(this.ToolbtnReference_Click);
            // 
            // ToolbtnMeasureData
            // 
            resources.ApplyResources(this.ToolbtnMeasureData, "ToolbtnMeasureData");
            this.ToolbtnMeasureData.BackgroundImage = null;
            this.ToolbtnMeasureData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnMeasureData.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0010;
            this.ToolbtnMeasureData.Name = "ToolbtnMeasureData";
            this.ToolbtnMeasureData.Click += new System.EventHandler(this.ToolbtnMeasureData_Click);
            // 
            // ToolbtnDark
            // 
            resources.ApplyResources(this.ToolbtnDark, "ToolbtnDark");
            this.ToolbtnDark.BackgroundImage = null;
            this.ToolbtnDark.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnDark.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0011;
            this.ToolbtnDark.Name = "ToolbtnDark";
            this.ToolbtnDark.Click += new System.EventHandler(this.ToolbtnDark_Click);
            // 
            // ToolbtnMeasureStop
            // 
            resources.ApplyResources(this.ToolbtnMeasureStop, "ToolbtnMeasureStop");
            this.ToolbtnMeasureStop.BackgroundImage = null;
            this.ToolbtnMeasureStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnMeasureStop.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0013;
            this.ToolbtnMeasureStop.Name = "ToolbtnMeasureStop";
            this.ToolbtnMeasureStop.Click += new System.EventHandler(this.ToolbtnMeasureStop_Click);
            // 
            // toolStripMain
            // 
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.BackgroundImage = null;
            this.toolStripMain.Font = null;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolbtnMeasDataFileRead,
            this.ToolbtnTextDataSave,
            this.ToolbtnSystemInfo,
            this.ToolbtnVersionInfo});
            this.toolStripMain.Name = "toolStripMain";
            // 
            // ToolbtnMeasDataFileRead
            // 
            resources.ApplyResources(this.ToolbtnMeasDataFileRead, "ToolbtnMeasDataFileRead");
            this.ToolbtnMeasDataFileRead.BackgroundImage = null;
            this.ToolbtnMeasDataFileRead.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnMeasDataFileRead.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0004;
            this.ToolbtnMeasDataFileRead.Name = "ToolbtnMeasDataFileRead";
            this.ToolbtnMeasDataFileRead.Click += new System.EventHandler(this.ToolbtnMeasDataFileRead_Click);
            // 
            // ToolbtnTextDataSave
            // 
            resources.ApplyResources(this.ToolbtnTextDataSave, "ToolbtnTextDataSave");
            this.ToolbtnTextDataSave.BackgroundImage = null;
            this.ToolbtnTextDataSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnTextDataSave.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0005;
            this.ToolbtnTextDataSave.Name = "ToolbtnTextDataSave";
            this.ToolbtnTextDataSave.Click += new System.EventHandler(this.ToolbtnTextDataSave_Click);
            // 
            // ToolbtnSystemInfo
            // 
            resources.ApplyResources(this.ToolbtnSystemInfo, "ToolbtnSystemInfo");
            this.ToolbtnSystemInfo.BackgroundImage = null;
            this.ToolbtnSystemInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnSystemInfo.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0040;
            this.ToolbtnSystemInfo.Name = "ToolbtnSystemInfo";
            this.ToolbtnSystemInfo.Click += new System.EventHandler(this.ToolbtnSystemInfo_Click);
            // 
            // ToolbtnVersionInfo
            // 
            resources.ApplyResources(this.ToolbtnVersionInfo, "ToolbtnVersionInfo");
            this.ToolbtnVersionInfo.BackgroundImage = null;
            this.ToolbtnVersionInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnVersionInfo.Image = global::u_ApsSpecEvaluation.Properties.Resources.ico0041;
            this.ToolbtnVersionInfo.Name = "ToolbtnVersionInfo";
            this.ToolbtnVersionInfo.Click += new System.EventHandler(this.ToolbtnVersionInfo_Click);
            // 
            // toolStripPanel1
            // 
            resources.ApplyResources(this.toolStripPanel1, "toolStripPanel1");
            this.toolStripPanel1.BackgroundImage = null;
            this.toolStripPanel1.Controls.Add(this.toolStripMain);
            this.toolStripPanel1.Controls.Add(this.toolStripMeasure);
            this.toolStripPanel1.Controls.Add(this.toolStripFunction);
            this.toolStripPanel1.Controls.Add(this.toolStripGraph);
            this.toolStripPanel1.Font = null;
            this.toolStripPanel1.Name = "toolStripPanel1";
            this.toolStripPanel1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.toolStripPanel1.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.toolStripPanel1);
            this.Controls.Add(this.statusMeasure);
            this.Controls.Add(this.menuMain);
            this.Font = null;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuMain;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.statusMeasure.ResumeLayout(false);
            this.statusMeasure.PerformLayout();
            this.toolStripFunction.ResumeLayout(false);
            this.toolStripFunction.PerformLayout();
            this.toolStripGraph.ResumeLayout(false);
            this.toolStripGraph.PerformLayout();
            this.toolStripMeasure.ResumeLayout(false);
            this.toolStripMeasure.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.toolStripPanel1.ResumeLayout(false);
            this.toolStripPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		//-----------------------------------------------------------------------
		public	MainForm()
		{
			// PowerModeChanged is a static SystemEvents event and is subscribed right after the
			// controls exist. Sleep and resume are therefore seen even before Load runs
			// Initialize.
			InitializeComponent();

			//電源状態変更通知完了イベントハンドラ登録
			SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
		}

		//-----------------------------------------------------------------------
		~MainForm()
		{
		}

		//-----------------------------------------------------------------------
		private void MainForm_MdiChildActivate(object sender, System.EventArgs e)
		{
			// Fires whenever the active MDI child changes. ChangeChildFormColor handles the case
			// where no child is active.
			ChangeChildFormColor();
		}

		private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			switch (e.Mode)
			{
				// On resume from sleep the device session is not resumed. After a one-second wait
				// and a message, the application closes itself.
				case Microsoft.Win32.PowerModes.Resume:
					System.Threading.Thread.Sleep(1000);	//１秒待つ
					// The message is owned by this form and blocks until it is dismissed, so the
					// close below waits for the user.
					MessageBox.Show(this, Resources.STR_MSG_SLEEP);

					// Set before Close so that FormClosing cannot cancel this shutdown.
					m_bChildFormClose = true;
					// Close runs FormClosing, which writes the ini file and releases the device as
					// on a normal exit.
					Close();
					break;
				// Measurement is stopped before the system suspends. StopMeasure does nothing when
				// no device window is open.
				case Microsoft.Win32.PowerModes.Suspend:
					//測定停止
					StopMeasure();
					break;
				// Power status changes, such as a switch to battery, need no action here.
				case Microsoft.Win32.PowerModes.StatusChange:
					break;
			}
		}

		//-----------------------------------------------------------------------
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			bool		bRet = false;

			// If initialization fails, the form closes before any device is opened.
			bRet = Initialize();

			// Initialize fails only when the USB layer cannot start, so nothing else exists yet
			// when the form closes here.
			if (false == bRet) { Close(); return; }

			// The result of opening the device is not acted on. A failed open leaves the menus in
			// state 0, with no device window.
			bRet = OpenDevice();
		}

		//-----------------------------------------------------------------------
		public bool Initialize()
		{
			long		lRet					= 1;

			// One CommUSB instance serves the whole run. OpenDevice opens it, the child window and
			// dialogs use it, and Uninitialize releases it.
			m_pCommUSB = new CommUSB();
			// The returned code is compared with UsbErr.SUCCESS, the same check applied to every
			// device call in this form.
			lRet = m_pCommUSB.CommUSBInitialize();
			// On failure, CommonData, the lock object and the power manager stay null. FormClosing
			// relies on the null CommonData to skip its cleanup.
			if( lRet != (long)UsbErr.SUCCESS ) { return false; }

			// This must exist before ReadIniFile, which writes m_bSaveWaveLength into it.
			m_pCommonData	= new CommonData();

			ReadIniFile();

			//同期オブジェクト
			m_syncObject = new object();

			//電源関連
			m_pPreventPowSavingManager = new PreventPowSavingManager();
			// Power-saving prevention starts at launch regardless of the setting.
			// DisplaySystemInfo can stop it later.
			m_pPreventPowSavingManager.Start();

			// Setting IsMdiContainer adds the MdiClient to Controls, so GetMdiClient below finds
			// it and does not return null.
			IsMdiContainer = true;
			m_objMdiClient = GetMdiClient(this);
			// When a child window is removed from the MDI area, the main form closes too. The
			// application therefore lives exactly as long as its single device window.
			m_objMdiClient.ControlRemoved += new ControlEventHandler(MdiClient_ControlRemoved);

			MdiChildActivate += new EventHandler(MainForm_MdiChildActivate);
			// ChangeEnableMenu locks m_syncObject, so this call must come after the lock object is
			// created above. OpenDevice later raises the menus to state 1.
			ChangeEnableMenu(0);

			// NONE shows the stopped text and hides the progress bar. The two counts are not used
			// in that case.
			SetStatusBarValue(DataType.NONE, 0, 0);
			return true;
		}

		//-----------------------------------------------------------------------
		public void ReadIniFile()
		{
			// Capacity 255, the same size passed to GetPrivateProfileString below.
			System.Text.StringBuilder						lpReturnedString = new System.Text.StringBuilder( 255 );
			string strFileName = "";

			strFileName = Application.UserAppDataPath;
			// Application.UserAppDataPath contains the assembly's company, product and version.
			// The ini file is therefore per user and per application version.
			strFileName = strFileName + "\\u-ApsSpecEvaluation.ini";

			// The returned length is not used. Only the buffer text decides the setting below.
			Utility.GetPrivateProfileString("UserSetting", "SaveSetting", "WaveLength", lpReturnedString, 255, strFileName);

			// Only "Pixel", compared case-insensitively, selects pixel saving. A missing file or
			// key gives the default "WaveLength", as does any other text.
			if( string.Compare(lpReturnedString.ToString() ,"Pixel", true) == 0 )
			{
				// Values such as "pixel" or "PIXEL" also land here, because the comparison ignores
				// case.
				m_pCommonData.m_bSaveWaveLength = false;
			}
			else
			{
				m_pCommonData.m_bSaveWaveLength = true;
			}
		}

		//-----------------------------------------------------------------------
		public void WriteIniFile()
		{
			string		 strFileName	= "";
			string		 strData		= "";

			// Same per-user, per-version path as ReadIniFile, so the next start of this version
			// reads back what is written here.
			strFileName = Application.UserAppDataPath;
			strFileName = strFileName + "\\u-ApsSpecEvaluation.ini";

			if( m_pCommonData.m_bSaveWaveLength )
			{
				// The two strings written match what ReadIniFile checks, so the choice survives a
				// restart. ReadIniFile maps any text other than Pixel to WaveLength.
				strData = "WaveLength";
			}
			else
			{
				strData = "Pixel";
			}

			// Only the axis choice for saving is kept between runs.
			Utility.WritePrivateProfileString("UserSetting", "SaveSetting", strData, strFileName);
		}

		//-----------------------------------------------------------------------
		private void MdiClient_ControlRemoved(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			// This flag forces FormClosing to let the close go through even if the close was
			// cancelled earlier in the chain.
			m_bChildFormClose = true;
			// Closed once the removal is complete: closing within it fails under Mono.
			BeginInvoke(new MethodInvoker(Close));
		}

		//-----------------------------------------------------------------------
		public static MdiClient GetMdiClient(Form objForm)
		{
			// Returns the first MdiClient among the form's direct controls, or null if the form is
			// not an MDI container.
			foreach (Control objControl in objForm.Controls)
			{
				// The is test also matches a subclass of MdiClient, and the loop stops at the
				// first match.
				if (objControl is MdiClient) { return (MdiClient)objControl; }
			}

			return null;
		}

		//-----------------------------------------------------------------------
		//MeasDataFileRead
		private void MenuItemMeasDataFileRead_Click(object sender, System.EventArgs e)
		{
			// The menu item and the toolbar button both run ReadTextData.
			ReadTextData();
		}

		//-----------------------------------------------------------------------
		//MeasDataFileRead
		private void ToolbtnMeasDataFileRead_Click(object sender, System.EventArgs e)
		{
			ReadTextData();
		}

		//-----------------------------------------------------------------------
		//MeasData内部形式
		public void ReadTextData()
		{
			ReadSettingDlg				pReadSettingDlg = null;
			DialogResult				eDiaRet = DialogResult.Cancel;
			DataManager					pDataManager	= null;
			ImageData					pImageData		= null;
			EEPROMData					pEEPROMData		= null;
			OpenFileDialog				pOpenFileDialog = null;
			string						strFileName = "";
			DataType					eData = DataType.NONE;
			ushort[]					pData = null;


			// Reading is possible only after a device window exists, because the data is stored in
			// that window's DataManager.
			if (null == m_ChildForm)
			{
				return;
			}

			// All three come from the child window's DataManager. The pixel count that sizes the
			// buffer below is the one read from the device when it was opened.
			pDataManager	= m_ChildForm.GetDataManager();
			pImageData		= pDataManager.GetImageData();
			pEEPROMData		= pDataManager.GetEEPROMData();

			pReadSettingDlg = new ReadSettingDlg();
			pReadSettingDlg.SetTitle(Resources.STR_SELECT_DATATYPE);
			// The first dialog picks the data type the file will replace. Cancelling it, or the
			// file dialog, returns before any stored data changes.
			eDiaRet = pReadSettingDlg.ShowDialog();

			if (DialogResult.OK != eDiaRet) { return; }

			eData = pReadSettingDlg.GetDataType();

			pOpenFileDialog				= new OpenFileDialog();
			pOpenFileDialog.FileName	= "";
			// The same filter SaveTextData uses, so files written by this form can be picked here.
			pOpenFileDialog.Filter		= "CSV file for CALTETIX spectrometer|*.csv";
			eDiaRet						= pOpenFileDialog.ShowDialog();

			if (DialogResult.OK != eDiaRet) { return; }

			strFileName = pOpenFileDialog.FileName;

			// The buffer is sized to the connected device's pixel count, so the file must match
			// that count.
			pData = new ushort[pEEPROMData.m_usPixelSize];

			// A default DateTime. ReadFileData replaces it with the file's creation time once the
			// file is found.
			DateTime dtTime = new DateTime();
			// The buffer may be partly filled when this fails, but it is then thrown away. Stored
			// data changes only after a full read.
			bool bRet = ReadFileData(strFileName, ref pData, pEEPROMData.m_usPixelSize, ref dtTime);

			if (!bRet)
			{
				// One generic message covers a missing file, a file with too few lines, a line
				// with fewer than two commas, and a value that does not parse.
				MessageBox.Show(Resources.STR_FILE_READ_ERROR);
				return;
			}

			// The chosen data type is replaced, not appended to. Its old captures are cleared and
			// the file's spectrum becomes capture 0.
			pImageData.ClearData(eData);
			pImageData.AddData(pData, 0, eData);
			// The date stored for this type is the file's creation time. SaveParameter later
			// writes that date as its Date line when the type is MEASURE.
			pImageData.SetDataDate(eData, dtTime);

			// The child window is told in turn about the new date, the current data type, the
			// graph and the menu state.
			m_ChildForm.UpDateDate(eData);
			pDataManager.SetDataType(eData);
			m_ChildForm.UpDateGraph();
			// Same 4-or-1 rule as in DispParameterDlg: 4 when any MEASURE capture exists after the
			// load, otherwise 1.
			m_ChildForm.ChangeMenu(pImageData.GetDataCount(DataType.MEASURE) > 0 ? 4 : 1);
		}

		//-----------------------------------------------------------------------
		public bool ReadFileData(string strFileName, ref ushort[] pusAryData, ushort usPixelCount, ref DateTime pdtDate)
		{
			StreamReader			pStreamReader	= null;

			string					strLine			= "";
			string					strValue		= "";
			int						nPixel			= 0;
			int						nCammaS			= 0;
			int						nCammaE			= 0;
			int						nCount			= 0;
			double					dblValue		= 0;

			try
			{

				// For a missing file, pdtDate is left as the caller passed it.
				if (!File.Exists(strFileName))
				{
					return false;
				}

				// A null array also returns false, before the date is read.
				if (null == pusAryData) { return false; }

				// The date given to the loaded spectrum is the file's creation time on disk, not a
				// value stored inside the file.
				pdtDate		= File.GetCreationTime(strFileName);

				// A StreamReader given only a path detects a byte-order mark and otherwise decodes
				// UTF-8.
				pStreamReader	= new StreamReader(strFileName);
				// The first line is read and thrown away because it is the column header
				// ("Pixel,Average,1,2,..." or "Wavelength[nm],Average,...").
				strLine		= pStreamReader.ReadLine();

				// Values go into indices 0 to usPixelCount - 1, so the caller's array must be at
				// least that long. A shorter array throws, and the catch returns false.
				for (nPixel = 0; nPixel < usPixelCount; nPixel++)
				{
					// The file must hold at least usPixelCount data lines after the header, or the
					// whole read fails. Any lines past the device's pixel count are ignored.
					if (-1 == pStreamReader.Peek()) { return false; }

					strLine = "";
					strLine		= pStreamReader.ReadLine();

					// Only the text between the first two commas is parsed. Capture columns after
					// the second comma are never read.
					nCammaS = strLine.IndexOf(',');
					if (-1 == nCammaS) { return false; }

					// Each line needs at least two commas. A file saved with a single capture
					// still has them, because its rows look like "x,avg,v1".
					nCammaE = strLine.IndexOf(',', nCammaS + 1);
					if (-1 == nCammaE) { return false; }

					// Length of the second comma-separated field, that is nCammaE - nCammaS - 1.
					// For the line "400.123,1234.5,1230,1239" the commas sit at 7 and 14, so 6
					// characters are taken from index 8, giving "1234.5". This second field is the
					// Average column written by SaveMeasureData, so reading back one of this
					// program's own files loads the averaged spectrum.
					nCount = (nCammaE - 1) - (nCammaS + 1) + 1;
					strValue = strLine.Substring(nCammaS + 1, nCount);

					// TryParse uses the current culture. A file written on a machine with a
					// different decimal separator can fail here and make the whole read return
					// false.
					if (!double.TryParse(strValue, out dblValue)) { return false; }

					// The cast to ushort drops the fraction, so an average of 1234.5 is stored as
					// 1234. The caller gets only integer counts back, not the exact saved average.
					pusAryData[nPixel]		= (ushort)dblValue;
				}
			} 
			catch (Exception)
			{
				// Any exception, for example from an unreadable file or a too-short array, becomes
				// a plain false.
				return false;
			}
			finally
			{
				// Runs on each return inside the try, including the early false returns in the
				// loop. Once opened, the reader is therefore closed on every path.
				if (null != pStreamReader) { pStreamReader.Close(); }
			}

			return true;
		}

		//-----------------------------------------------------------------------
		//MenuItemTextDataSave
		private void MenuItemTextDataSave_Click(object sender, System.EventArgs e)
		{
			SaveTextData();
		}

		////-----------------------------------------------------------------------
		//MenuItemTextDataSave
		private void ToolbtnTextDataSave_Click(object sender, System.EventArgs e)
		{
			SaveTextData();
		}

		//-----------------------------------------------------------------------
		public void SaveTextData()
		{
			DialogResult		eDiaRet = DialogResult.Cancel;
			DataManager			pDataManager = null;
			ImageData			pImageData	= null;
			SaveSettingDlg		pSaveSettingDlg = null;
			bool				bRef	= false;
			bool				bDark	= false;
			bool				bWave	= false;
			string				strFileName = "";
			string				strSubFileName = "";
			string				strDir = "";
			FileDialog			fileDialog = null;
			EEPROMData			pEEPROMData = null;
			string				strHeadLine = "";
			bool				bDispWave = false;
			bool				bSaved = true;

			//未測定時
			if (null == m_ChildForm) { return; }

			pDataManager = m_ChildForm.GetDataManager();
			pEEPROMData = pDataManager.GetEEPROMData();
			// The flag InitializeDataManager stored from CheckWaveLength. It is passed to the save
			// dialog together with the remembered axis choice.
			bDispWave = pDataManager.GetIsDispWaveLength();
			
			pImageData = pDataManager.GetImageData();

			// The dialog offers dark and reference saving only when data of that type has been
			// captured.
			if (0 < pImageData.GetDataCount(DataType.DARK))		{ bDark = true; }

			if (0 < pImageData.GetDataCount(DataType.REFERENCE))	{ bRef = true; }

			// The unit string must be at least 8 characters long, or Substring throws. The same
			// rule applies everywhere a dialog title or file header is built from it.
			strHeadLine = pEEPROMData.m_stSpecInfo.unit.Substring(0, 8);
			strHeadLine = strHeadLine +" "+ Resources.STR_SAVEDATA_SETTING;

			pSaveSettingDlg = new SaveSettingDlg();
			pSaveSettingDlg.SetTitle(strHeadLine);
			// The dialog receives which extra data types exist and the axis options. Its public
			// fields then hold what to save and on which axis.
			pSaveSettingDlg.Initialize(bDark, bRef, m_pCommonData.m_bSaveWaveLength, bDispWave);
			eDiaRet = pSaveSettingDlg.ShowDialog();

			if (DialogResult.OK != eDiaRet) { return; }

			bWave = pSaveSettingDlg.m_bXAxisWaveLength;
			// The axis choice is stored before the file dialog opens. It is remembered, and later
			// written to the ini file, even if the user then cancels the save.
			m_pCommonData.m_bSaveWaveLength = bWave;

			fileDialog = new SaveFileDialog();
			fileDialog.FileName = "";
			fileDialog.Filter = "CSV file for CALTETIX spectrometer|*.csv";
			// One name is chosen here, and the parameter, dark and reference file names are all
			// derived from it.
			eDiaRet = fileDialog.ShowDialog();

			if (DialogResult.OK != eDiaRet) { return; }

			//測定条件ファイル保存
			if (pSaveSettingDlg.m_bSaveMesureParam)
			{
				// The parameter file takes the chosen name with .txt in place of the extension.
				// For example, C:\d\x.csv becomes C:\d\x.txt.
				strFileName = Path.ChangeExtension(fileDialog.FileName, ".txt");
				// bSaved starts true and each write ANDs into it. With three files and one
				// failure, the other two are still written and a single error message follows.
				bSaved &= SaveParameter(strFileName, pDataManager);
			}

			//測定ファイル保存
			if (pSaveSettingDlg.m_bSaveMesureData)
			{
				// The measurement file takes the chosen name unchanged.
				strFileName = fileDialog.FileName;
				bSaved &= SaveMeasureData(strFileName, pDataManager, DataType.MEASURE, bWave);
			}
			
			//DarkFile保存
			if (pSaveSettingDlg.m_bSaveDarkData)
			{
				strSubFileName = fileDialog.FileName;
				strDir = Path.GetDirectoryName(strSubFileName);
				strSubFileName = Path.GetFileNameWithoutExtension(strSubFileName);
				// Dark data goes next to the measurement file with a suffix. For example,
				// C:\d\x.csv becomes C:\d\x_Dark.csv.
				strFileName = strDir + "\\" + strSubFileName + "_Dark.csv";

				// Dark and reference files use the same axis choice as the measurement file.
				bSaved &= SaveMeasureData(strFileName, pDataManager, DataType.DARK, bWave);
			}

			//リファレンス保存
			if (pSaveSettingDlg.m_bSaveRefData)
			{
				strSubFileName = fileDialog.FileName;
				strDir = Path.GetDirectoryName(strSubFileName);
				strSubFileName = Path.GetFileNameWithoutExtension(strSubFileName);
				// Reference data gets the suffix "_ref". For example, C:\d\x.csv becomes
				// C:\d\x_ref.csv.
				strFileName = strDir + "\\" + strSubFileName + "_ref.csv";

				bSaved &= SaveMeasureData(strFileName, pDataManager, DataType.REFERENCE, bWave);
			}

			if (!bSaved) { MessageBox.Show(Resources.STR_FILE_WRITE_ERROR); }
		}

		//-----------------------------------------------------------------------
		public bool SaveParameter(string strFileName, DataManager objDataManager)
		{
			ParameterData				pParameterData	= null;
			EEPROMData					pEEPROMData		= null;
			ImageData					pImageData		= null;

			StreamWriter				pStreamWriter	= null;

			string						strData			= "";
			string						strHed			= "";
			double						dblValue		= 0;

			try
			{
				// The whole text is built in strData before the file is created, so a failure
				// while building any line creates no file.
				pParameterData	= objDataManager.GetParameterData();
				pEEPROMData		= objDataManager.GetEEPROMData();
				pImageData		= objDataManager.GetImageData();

				strHed = pEEPROMData.m_stSpecInfo.unit.Substring(0, 8);
				strHed +="\r\n";
				// Each line has the form "Key = value" and ends with CRLF. The first line is
				// "UnitID = " followed by the eight unit characters.
				strData = string.Format("UnitID = {0}", strHed);

				// The serial number is cut to its first 8 characters, so a shorter string makes
				// the whole save return false.
				strHed = pEEPROMData.m_stModuleInfo.serial.Substring(0, 8);
				strHed += "\r\n";
				strData += string.Format("SerialNo = {0}", strHed);

				// The date is the MEASURE data date. For data loaded from a file, this is that
				// file's creation time.
				DateTime dtTime = pImageData.GetDataDate(DataType.MEASURE);
				// In this custom format, / and : become the current culture's date and time
				// separators, and HH gives a 24-hour clock.
				strHed = String.Format("Date = {0}", dtTime.ToString("yyyy/MM/dd HH:mm:ss")) + "\r\n";
				strData += strHed;

				dblValue = pParameterData.m_dblExposureTime;
				// The exposure time is written with default formatting and a usec suffix, so 1000
				// gives "Integration = 1000 usec".
				strHed = String.Format("Integration = {0} usec", dblValue.ToString()) + "\r\n";
				strData += strHed;

				// Only capture-mode codes 0 and 2 have names. Any other code writes an empty
				// value.
				switch (pParameterData.m_lCaputureMode)
				{
					case 0:
						strHed = String.Format("CaptureMode = {0}", "SPECIFIED NUMBER") + "\r\n";
						break;

					case 2:
						strHed = String.Format("CaptureMode = {0}", "TRIGGER") + "\r\n";
						break;

					default:
						strHed = String.Format("CaptureMode = ") + "\r\n";
						break;
				}

				strData += strHed;

				// Calibration values are written as A0 and B1 to B5 from indices 0 to 5, so the
				// array must hold at least six entries. E9 keeps ten significant digits.
				strHed = String.Format("A0 = {0}", pEEPROMData.m_arydblCalibValue[0].ToString("E9")) + "\r\n";
				// For example, 1.5 is written as 1.500000000E+000: one digit before the point,
				// nine after it and a three-digit exponent.
				strData += strHed;

				strHed =String.Format("B1 = {0}", pEEPROMData.m_arydblCalibValue[1].ToString("E9")) + "\r\n";
				strData += strHed;

				strHed =String.Format("B2 = {0}", pEEPROMData.m_arydblCalibValue[2].ToString("E9")) + "\r\n";
				strData += strHed;

				strHed =String.Format("B3 = {0}", pEEPROMData.m_arydblCalibValue[3].ToString("E9")) + "\r\n";
				strData += strHed;

				strHed =String.Format("B4 = {0}", pEEPROMData.m_arydblCalibValue[4].ToString("E9")) + "\r\n";
				strData += strHed;

				strHed =String.Format("B5 = {0}", pEEPROMData.m_arydblCalibValue[5].ToString("E9")) + "\r\n";
				strData += strHed;

				// An average count of 10 gives "Averaging = 10 scan".
				strHed = String.Format("Averaging = {0} scan", pParameterData.m_unAverageCount) + "\r\n";
				strData += strHed;

				// Polarity code 1 is written as FALLING and 3 as RISING. Other codes leave the
				// value empty.
				switch (pParameterData.m_lTriggerPolarity)
				{
					case 1:
						strHed = String.Format("TriggerPolarity = {0}", "FALLING") + "\r\n";
						break;

					case 3:
						strHed = String.Format("TriggerPolarity = {0}", "RISING") + "\r\n";
						break;

					default:
						strHed =String.Format("TriggerPolarity = ") + "\r\n";
						break;
				}

				strData += strHed;

				// Trigger output code 1 is off, 3 is on and 0 is "no function". Other codes leave
				// the value empty.
				switch (pParameterData.m_lTriggerOutput)
				{
					case 1:
						strHed = String.Format("TriggerOutput = {0}", Resources.STR_TRIGGEROUTPUT_OFF) + "\r\n";
						break;

					case 3:
						strHed = String.Format("TriggerOutput = {0}", Resources.STR_TRIGGEROUTPUT_ON) + "\r\n";
						break;

					case 0:
						strHed = String.Format("TriggerOutput = {0}", Resources.STR_TRIGGEROUTPUT_NOFUNCTION) + "\r\n";
						break;

					default:
						strHed = String.Format("TriggerOutput = ") + "\r\n";
						break;
				}

				strData += strHed;

				// A StreamWriter given only a path overwrites an existing file and writes UTF-8
				// without a byte-order mark.
				pStreamWriter = new StreamWriter(strFileName);
				pStreamWriter.Write(strData);
				// Close flushes the text to disk. An exception here also reaches the catch and
				// returns false.
				pStreamWriter.Close();
			} 
			catch (Exception)
			{
				// A failed write still closes the file; closing may fail again and is then left.
				if (null != pStreamWriter) { try { pStreamWriter.Close(); } catch (Exception) { } }
				return false;
			}

			return true;
		}

		//-----------------------------------------------------------------------
		public bool SaveMeasureData(string strFileName, DataManager objDataManager, DataType objDataType, bool bWave)
		{
			string						strData = "";
			string						strValue = "";
			string						strTemp = "";
			string						strHead = "";
			ImageData					pImageData = null;
			EEPROMData					pEEPROMData = null;
			int							nCount = 0;
			int							nAry = 0;
			int							nPixel = 0;
			ushort						usPixelSize = 0;
			ArrayList					aryAll = new ArrayList();
			ArrayList					aryAverage = new ArrayList();
			ArrayList					aryXaxisPixel = new ArrayList();
			ArrayList					aryXaxisWave = new ArrayList();
			double						dblValue = 0;
			double						dblTemp = 0;
			ushort[]					pAry = null;
			StreamWriter				pStreamWriter = null;

			try
			{
				pImageData = objDataManager.GetImageData();
				// aryAll receives one entry per stored capture of this type, and each entry is
				// cast to ushort[] below.
				pImageData.GetAllData(ref aryAll, ref aryAverage, objDataType);

				pEEPROMData = objDataManager.GetEEPROMData();
				usPixelSize = pEEPROMData.m_usPixelSize;

				// Only the list matching bWave is read. Pixel entries are written with ToString,
				// and wavelength entries are unboxed as double, so that list must hold boxed
				// doubles.
				pImageData.GetXaxisData(ref aryXaxisPixel, ref aryXaxisWave);

				if (bWave)
				{
					strHead = "Wavelength[nm]";
				}
				else
				{
					strHead = "Pixel";
				}

				// The capture count sets both the number of numbered header columns and the
				// divisor for each row's average.
				nCount = aryAll.Count;
				// The header row is "<x axis>,Average,1,2,...,n", with one numbered column per
				// stored capture. For example, two captures give "Pixel,Average,1,2".
				strTemp = strHead + ",Average";

				for (nAry = 0; nAry < nCount; nAry++)
				{
					strTemp += ",";
					strTemp += (nAry + 1).ToString();
				}

				strTemp += "\r\n";
				// The header row starts the text, and each pixel row is appended after it.
				strData = strTemp;

				// One row is written per device pixel. The x-axis lists and every capture array
				// must therefore hold at least usPixelSize entries.
				for (nPixel = 0; nPixel < usPixelSize; nPixel++)
				{
					// A full row on the pixel axis, with x value 5 and captures 100 and 103, reads
					// "5,101.5,100,103" plus CRLF. The order is x value, average, then the
					// captures in stored order.
					if (!bWave)
					{
						strData += aryXaxisPixel[nPixel].ToString() + ",";
					}
					else
					{
						// Wavelengths are written with three decimals and pixels as plain
						// integers. The matching header is chosen above from the same bWave flag.
						strData = strData + String.Format("{0:F3}", (double)aryXaxisWave[nPixel]) + ",";
					}

					for (nAry = 0; nAry < nCount; nAry++)
					{
						pAry = ((ushort[])aryAll[nAry]);

						// The last capture column ends the row with CRLF, so a row is complete
						// only when at least one capture exists for this data type.
						if (nAry != (nCount - 1))
						{
							strValue += pAry[nPixel].ToString() + ",";
						}
						else
						{
							strValue += pAry[nPixel].ToString() + "\r\n";
						}

						// The sum is kept as a double, so adding many counts near 65535 cannot
						// wrap as a ushort sum would.
						dblTemp += pAry[nPixel];
					}

					// Mean of all captures at this pixel, written with one decimal. Captures of
					// 100 and 103 give "101.5".
					dblValue = dblTemp / nCount;
					// The average goes in before strValue, which already ends in CRLF from the
					// last capture column.
					strData = strData + dblValue.ToString("F1") + "," + strValue;

					// The row accumulators are reset for the next pixel.
					strValue = "";
					dblTemp = 0;
					dblValue = 0;
				}

				// The file is opened only after the whole text is built, so a failure while
				// formatting leaves any existing file as it was.
				pStreamWriter = new StreamWriter(strFileName);
				pStreamWriter.Write(strData);

				pStreamWriter.Close();
			} 
			catch (Exception)
			{
				// A failed write still closes the file; closing may fail again and is then left.
				if (null != pStreamWriter) { try { pStreamWriter.Close(); } catch (Exception) { } }
				return false;
			}

			return true;
		}

		//-----------------------------------------------------------------------
		private void MenuItemAppEnd_Click(object sender, System.EventArgs e)
		{
			// Close runs FormClosing, which saves the ini file and closes the device.
			Close();
		}

		////-----------------------------------------------------------------------
		private void MenuItemMonitor_Click(object sender, System.EventArgs e)
		{
			StartMeasure(DataType.MONITOR);
		}

		////-----------------------------------------------------------------------
		private void ToolbtnMonitor_Click(object sender, System.EventArgs e)
		{
			StartMeasure(DataType.MONITOR);
		}

		//-----------------------------------------------------------------------
		private void MenuItemMeasureData_Click(object sender, System.EventArgs e)
		{
			StartMeasure(DataType.MEASURE);
		}

		////-----------------------------------------------------------------------
		private void ToolbtnMeasureData_Click(object sender, System.EventArgs e)
		{
			StartMeasure(DataType.MEASURE);
		}

		////-----------------------------------------------------------------------
		private void MenuItemDark_Click(object sender, System.EventArgs e)
		{
			StartMeasure(DataType.DARK);
		}

		////-----------------------------------------------------------------------
		private void ToolbtnDark_Click(object sender, System.EventArgs e)
		{
			StartMeasure(DataType.DARK);
		}

		////-----------------------------------------------------------------------
		private void MenuItemReference_Click(object sender, System.EventArgs e)
		{
			StartMeasure(DataType.REFERENCE);
		}

		////-----------------------------------------------------------------------
		private void ToolbtnReference_Click(object sender, System.EventArgs e)
		{
			StartMeasure(DataType.REFERENCE);
		}

		//-----------------------------------------------------------------------
		private void MenuItemMeasureStop_Click(object sender, System.EventArgs e)
		{ 
			StopMeasure();
		}

		////-----------------------------------------------------------------------
		private void ToolbtnMeasureStop_Click(object sender, System.EventArgs e)
		{
			StopMeasure();
		}
		
		//-----------------------------------------------------------------------
		public void StartMeasure(DataType objDataType)
		{
			if (null == m_ChildForm) { return; }

			// Capturing runs in the child window, and this form passes only the data type.
			// MEASURE, DARK, REFERENCE and MONITOR all come through here.
			m_ChildForm.StartMeasure(objDataType);
		}

		//-----------------------------------------------------------------------
		public void StopMeasure()
		{
			if (null == m_ChildForm) { return; }

			// Also reached when the system suspends.
			m_ChildForm.StopMeasure();
		}

		////-----------------------------------------------------------------------
		private void MenuItemParameter_Click(object sender, System.EventArgs e)
		{
			DispParameterDlg();
		}

		//-----------------------------------------------------------------------
		public bool DispParameterDlg()
		{
			int						nIndex = 0;
			ParameterDlg			pParameterDlg = null;
			ParameterData			pParameterData = null;
			DialogResult			eDiaRet = DialogResult.Cancel;
			DataManager				pDataManager = null;
			EEPROMData				pEEPROMData = null;
			string					strHeadLine = "";
			double					dblOldValue = 0;
			ImageData				pImageData = null;


			//未測定時
			if (null == m_ChildForm) { return false; }

			// The index is the device ID stored by InitializeDataManager. It goes to ParameterDlg
			// together with the shared CommUSB.
			nIndex = m_ChildForm.GetDataManager().GetIndex();

			pDataManager = m_ChildForm.GetDataManager();
			pParameterData = pDataManager.GetParameterData();
			pEEPROMData = pDataManager.GetEEPROMData();

			pImageData = pDataManager.GetImageData();

			dblOldValue = pParameterData.m_dblExposureTime;

			strHeadLine = pEEPROMData.m_stSpecInfo.unit.Substring(0, 8);
			strHeadLine = strHeadLine +" "+ Resources.STR_PARAMETER_SETTING;

			// The dialog's edited values come back through GetDlgValue and are stored only on OK.
			pParameterDlg = new ParameterDlg(ref m_pCommUSB, nIndex);
			pParameterDlg.Initialize(pParameterData, pEEPROMData);
			pParameterDlg.SetTitle(strHeadLine);
			eDiaRet = pParameterDlg.ShowDialog();

			// A cancelled dialog still returns true. False means only that no device window
			// exists.
			if (DialogResult.OK != eDiaRet) { return true; }

			//積分時間が変更されたらグラフをクリアする
			pDataManager.SetParameterData(pParameterDlg.GetDlgValue());

			// The old exposure time was captured before the dialog opened. Any change clears
			// measure, dark and reference data, since spectra taken at another exposure would no
			// longer match.
			if (dblOldValue != pParameterDlg.GetDlgValue().m_dblExposureTime)
			{
				pImageData.ClearData(DataType.MEASURE);
				pImageData.ClearData(DataType.DARK);
				m_ChildForm.UpDateDate(DataType.DARK);
				pImageData.ClearData(DataType.REFERENCE);
				m_ChildForm.UpDateDate(DataType.REFERENCE);
				// After the clear there is no dark or reference data left to subtract, so the
				// child is told to update with NONE.
				m_ChildForm.UpDataDarkSubCheck(DataType.NONE);

				// The menus follow the remaining measurement data: state 4 with captures, state 1
				// without, which disables saving.
				if (pImageData.GetDataCount(DataType.MEASURE) > 0)
				{
					ChangeEnableMenu(4);
				}
				else
				{
					ChangeEnableMenu(1);
				}
			}

			// These steps run even when the exposure time did not change. The child gets the data
			// manager back and redraws its parameter tab.
			pDataManager.SetImageData(pImageData);
			m_ChildForm.SetDataManager(ref pDataManager);
			m_ChildForm.UpDateParameterTab();
			return true;
		}

		////-----------------------------------------------------------------------
		private void ToolbtnParameter_Click(object sender, System.EventArgs e)
		{
			DispParameterDlg();
		}

		////-----------------------------------------------------------------------
		private void MenuItemCalcSetting_Click(object sender, System.EventArgs e)
		{
			DispCalcSettingDlg();
		}

		////-----------------------------------------------------------------------
		private void ToolbtnCalcSetting_Click(object sender, System.EventArgs e)
		{
			DispCalcSettingDlg();
		}

		//-----------------------------------------------------------------------
		public void DispCalcSettingDlg()
		{
			CalcSettingDlg				pCalcSettingDlg = null;
			CalcSetting					pCalcSetting = null;
			ImageData					pImageData = null;
			EEPROMData					pEEPROMData = null;
			GraphSetting				pGraphSetting = null;
			DialogResult				eDiaRet = DialogResult.Cancel;
			DataManager					pDataManager = null;
			bool						bDarkDataExit = false;
			bool						bRefDataExit = false;
			bool						bMeasDataExit = false;
			string						strHeadLine = "";

			//未測定時
			if (null == m_ChildForm) { return; }

			pDataManager = m_ChildForm.GetDataManager();
			// The dialog gets this CalcSetting object itself and writes the checkbox states into
			// it on OK, so GetCalcSetting hands back the same object. A cancel leaves it
			// unchanged.
			pCalcSetting = pDataManager.GetCalcSetting();
			pImageData = pDataManager.GetImageData();
			pEEPROMData = pDataManager.GetEEPROMData();
			pGraphSetting = pDataManager.GetGraphSetting();

			if (0 < pImageData.GetDataCount(DataType.DARK))			{ bDarkDataExit = true; }

			if (0 < pImageData.GetDataCount(DataType.REFERENCE))	{ bRefDataExit = true; }

			// Measurement data is always reported as present to the dialog, whatever has actually
			// been captured.
			bMeasDataExit = true;

			strHeadLine = pEEPROMData.m_stSpecInfo.unit.Substring(0, 8);
			strHeadLine = strHeadLine +" "+ Resources.STR_ARITHMETIC;

			pCalcSettingDlg = new CalcSettingDlg();
			pCalcSettingDlg.Initialize(pCalcSetting);
			// SetControlState must follow Initialize, because it clears checks loaded there for
			// missing data. With no dark captures, dark subtraction is unchecked and becomes false
			// on OK.
			pCalcSettingDlg.SetControlState(bDarkDataExit, bRefDataExit, bMeasDataExit);
			pCalcSettingDlg.SetTitle(strHeadLine);
			eDiaRet = pCalcSettingDlg.ShowDialog();

			if (DialogResult.OK != eDiaRet) { return; }

			pCalcSetting = pCalcSettingDlg.GetCalcSetting();

			// The y axis shows a ratio only when reference display and ratio mode are both on.
			// Otherwise it shows raw AD counts.
			if ((pCalcSetting.m_bDispRefData) && (pCalcSetting.m_bRatioRefData))
			{
				pGraphSetting.m_strYAxisTitle = Resources.STR_RATIO;
			}
			else
			{
				pGraphSetting.m_strYAxisTitle = Resources.STR_ADCOUNT;
			}

			// The y-axis title was written into the data manager's GraphSetting above. The manager
			// then goes back to the child before the redraw.
			pDataManager.SetCulcSetting(pCalcSetting);
			m_ChildForm.SetDataManager(ref pDataManager);
			m_ChildForm.UpDateGraph();
		}

		//-----------------------------------------------------------------------
		private void MenuItemAutoZoom_Click(object sender, System.EventArgs e)
		{
			ChangeAutoScale();
		}

		//-----------------------------------------------------------------------
		private void ToolbtnAutoZoom_Click(object sender, System.EventArgs e)
		{
			ChangeAutoScale();
		}

		////-----------------------------------------------------------------------
		private void MenuItemLog_Click(object sender, System.EventArgs e)
		{
			ChangeLogScale();
		}

		////-----------------------------------------------------------------------
		private void ToolbtnLog_Click(object sender, System.EventArgs e)
		{
			ChangeLogScale();
		}

		//-----------------------------------------------------------------------
		public void ChangeLogScale()
		{
			DataManager				pDataManager = null;
			GraphSetting			pGraphSetting = null;

			if (null == m_ChildForm) { return; }

			pDataManager = m_ChildForm.GetDataManager();

			pGraphSetting = pDataManager.GetGraphSetting();

			// The check marks are set to the opposite of the current log setting, read before the
			// child form is asked to change the scale.
			if (false == pGraphSetting.m_bLogScale)
			{
				MenuItemLog.Checked = true;
				ToolbtnLog.Checked = true;
			}
			else
			{
				MenuItemLog.Checked = false;
				ToolbtnLog.Checked = false;
			}

			// The child window changes the log scale itself; this method only sets the marks.
			m_ChildForm.ChangeLogScale();
		}

		//-----------------------------------------------------------------------
		public void ChangeAutoScale()
		{
			DataManager				pDataManager = null;
			GraphSetting			pGraphSetting = null;

			//未測定時
			if (null == m_ChildForm) { return; }

			pDataManager = m_ChildForm.GetDataManager();
			pGraphSetting = pDataManager.GetGraphSetting();

			// Both items use CheckOnClick, so the click has already flipped them. This sets them
			// explicitly to the opposite of the setting read before the child form changes the
			// scale.
			if (false == pGraphSetting.m_bAutoScale)
			{
				MenuItemAutoZoom.Checked = true;
				ToolbtnAutoZoom.Checked = true;
			}
			else
			{
				MenuItemAutoZoom.Checked = false;
				ToolbtnAutoZoom.Checked = false;
			}

			m_ChildForm.ChangeAutoScale();
		}

		//-----------------------------------------------------------------------
		public void DefaultGraphScale()
		{
			if (null == m_ChildForm) { return; }

			// The zoom and log marks are cleared here without reading the graph setting back,
			// before the child resets its scale.
			MenuItemAutoZoom.Checked = false;
			ToolbtnAutoZoom.Checked = false;
			MenuItemLog.Checked = false;
			ToolbtnLog.Checked = false;
			m_ChildForm.DefaultGraphScale();
		}

		////-----------------------------------------------------------------------
		private void MenuItemDefaultGraph_Click(object sender, System.EventArgs e)
		{
			DefaultGraphScale();
		}

		////-----------------------------------------------------------------------
		private void ToolbtnDefaultGraph_Click(object sender, System.EventArgs e)
		{
			DefaultGraphScale();
		}

		////-----------------------------------------------------------------------
		private void MenuItemDispStatusBar_Click(object sender, System.EventArgs e)
		{
			// Each view toggle keeps its own flag instead of reading Visible, and sets its menu
			// check to match. The four toolbar toggles below follow the same pattern.
			if (true == m_bShowMasureStatusbar)
			{
				this.statusMeasure.Hide();
				m_bShowMasureStatusbar = false;
				MenuItemDispStatusBar.CheckState = CheckState.Unchecked;
			}
			else
			{
				this.statusMeasure.Show();
				m_bShowMasureStatusbar = true;
				MenuItemDispStatusBar.CheckState = CheckState.Checked;
			}
		}

		////-----------------------------------------------------------------------
		//Main toolbar ON/OFF
		private void MenuItemDispMainToolBar_Click(object sender, System.EventArgs e)
		{
			if (true == m_bShowMainToolbar)
			{
				this.toolStripMain.Hide();
				m_bShowMainToolbar = false;
				MenuItemDispMainToolBar.CheckState = CheckState.Unchecked;
			}
			else
			{
				this.toolStripMain.Show();
				m_bShowMainToolbar = true;
				MenuItemDispMainToolBar.CheckState = CheckState.Checked;
			}
		}

		////-----------------------------------------------------------------------
		//Measure Set toolbar ON/OFF
		private void MenuItemDispMasuerToolBar_Click(object sender, System.EventArgs e)
		{
			if (true == m_bShowMasureToolbar)
			{
				this.toolStripMeasure.Hide();
				m_bShowMasureToolbar = false;
				MenuItemDispMasuerToolBar.CheckState = CheckState.Unchecked;
			}
			else
			{
				this.toolStripMeasure.Show();
				m_bShowMasureToolbar = true;
				MenuItemDispMasuerToolBar.CheckState = CheckState.Checked;
			}
		}

		////-----------------------------------------------------------------------
		//Function Set toolbar ON/OFF
		private void MenuItemDispFuncToolBar_Click(object sender, System.EventArgs e)
		{
			if (true == m_bShowFuncToolbar)
			{
				this.toolStripFunction.Hide();
				m_bShowFuncToolbar = false;
				MenuItemDispFuncToolBar.CheckState = CheckState.Unchecked;
			}
			else
			{
				this.toolStripFunction.Show();
				m_bShowFuncToolbar = true;
				MenuItemDispFuncToolBar.CheckState = CheckState.Checked;
			}
		}

		////-----------------------------------------------------------------------
		//Graph Set toolbar ON/OFF
		private void MenuItemDispGraphToolBar_Click(object sender, System.EventArgs e)
		{
			if (true == m_bShowGraphToolbar)
			{
				this.toolStripGraph.Hide();
				m_bShowGraphToolbar = false;
				MenuItemDispGraphToolBar.CheckState = CheckState.Unchecked;
			}
			else
			{
				this.toolStripGraph.Show();
				m_bShowGraphToolbar = true;
				MenuItemDispGraphToolBar.CheckState = CheckState.Checked;
			}
		}

		////-----------------------------------------------------------------------
		private void MenuItemGraphInfo_Click(object sender, System.EventArgs e)
		{
			DispGraphInfo();
		}

		////-----------------------------------------------------------------------
		private void ToolbtnGraphInfo_Click(object sender, System.EventArgs e)
		{
			DispGraphInfo();
		}

		////-----------------------------------------------------------------------
		private void MenuItemSystemInfo_Click(object sender, System.EventArgs e)
		{
			DisplaySystemInfo();
		}

		//-----------------------------------------------------------------------
		private void ToolbtnSystemInfo_Click(object sender, System.EventArgs e)
		{
			DisplaySystemInfo();
		}

		//-----------------------------------------------------------------------
		public void DisplaySystemInfo()
		{
			SystemDlg pDlg = null;
			DialogResult eDiaRet = DialogResult.Cancel;

			// The dialog is built from the current CommonData. The object it returns is taken only
			// on OK.
			pDlg = new SystemDlg(m_pCommonData);

			eDiaRet = pDlg.ShowDialog();

			if (DialogResult.OK != eDiaRet) { return; }

			m_pCommonData = pDlg.GetDlgValue();

			// On OK the whole CommonData is replaced by the dialog's copy, and power-saving
			// prevention is switched to match its setting.
			if (m_pCommonData.m_bDisablePowerSave)
			{
				m_pPreventPowSavingManager.Start();
			}
			else
			{
				m_pPreventPowSavingManager.Stop();
			}

		}

		////-----------------------------------------------------------------------
		private void MenuItemVersionInfo_Click(object sender, System.EventArgs e)
		{
			DisplayVersionInfo();
		}

		////-----------------------------------------------------------------------
		private void ToolbtnVersionInfo_Click(object sender, System.EventArgs e)
		{
			DisplayVersionInfo();
		}

		//-----------------------------------------------------------------------
		public bool	OpenDevice()
		{
			long						lRet = 1;
			bool						bWavelength = true;

			//USBデバイスのオープン
			lRet = m_pCommUSB.Open();
			// On a failed open nothing else is created, and the menus stay in state 0 from
			// Initialize.
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			DataManager pDataManager = new DataManager();

			// bWavelength is true, so the graph always starts with a wavelength x axis. A failed
			// device read closes the device again and opens no device window.
			if (!InitializeDataManager(ref pDataManager, bWavelength)) { m_pCommUSB.Close(); return false; }

			//子ウィドウを開く
			m_ChildForm = new ChildForm();
			//子ウィンドウ初期化
			m_ChildForm.Initialize(this, ref m_pCommUSB, ref pDataManager);
			// The child window is initialized before it is made an MDI child and shown.
			m_ChildForm.MdiParent = this;
			m_ChildForm.Show();
			// State 1 is set only after the child window exists, so the zoom and log check marks
			// can be read from its graph setting.
			ChangeEnableMenu(1);

			return true;
		}

		//-----------------------------------------------------------------------
		public bool	CloseDevice()
		{
			//子ウインドウの取得に失敗
			if (null == m_ChildForm) { return false; }

			//子ウィンドウをクローズ
			m_ChildForm.Close();

			// True only means that Close was requested. False means m_ChildForm is null.
			return true;
		}

		//-----------------------------------------------------------------------
		public bool InitializeDataManager(ref DataManager pDataManager, bool bWavelength)
		{
			long				lRet			= 1;
			EEPROMData			pEepromData		= new EEPROMData();
			ParameterData		pParameterData	= new ParameterData();
			GraphSetting		pGraphSetting	= new GraphSetting();
			bool				bDispWave		= false;
			CalibCoeffStartDlg	pCalibDlg		= null;
			double[]			arydblCalibValue			= null;

			// Each device query returns 0 on success. The first failure returns false and leaves
			// the DataManager unfilled.
			lRet = m_pCommUSB.GetModuleInformation(ref pEepromData.m_stModuleInfo);
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			lRet = m_pCommUSB.GetSpectroInformation(ref pEepromData.m_stSpecInfo);
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			lRet = m_pCommUSB.GetModuleProperty(ref pEepromData.m_stModuleProperty);
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			// The module's pixel count is narrowed to ushort. It sets the size of every spectrum
			// buffer and file row count in this form.
			pEepromData.m_usPixelSize = (ushort)pEepromData.m_stModuleProperty.pixel;

			lRet = m_pCommUSB.GetExposureProperty(ref pEepromData.m_stExpProperty);
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			// The array already held by EEPROMData is passed, not replaced, so the device's
			// coefficients land in it directly.
			lRet = m_pCommUSB.GetCalibrationCoefficient(0, pEepromData.m_arydblCalibValue);
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			// The exposure, capture and trigger values read from here on are the device's current
			// settings, and they seed the parameter dialog.
			lRet = m_pCommUSB.GetExposureTime(ref pParameterData.m_dblExposureTime);
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			lRet = m_pCommUSB.GetExposureCycle(ref pParameterData.m_dblExposureCycle);
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			lRet = m_pCommUSB.GetCaptureMode(ref pParameterData.m_lCaputureMode);
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			lRet = m_pCommUSB.GetTriggerPolarity(ref pParameterData.m_lTriggerPolarity);
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			lRet = m_pCommUSB.GetTriggerOutput(ref pParameterData.m_lTriggerOutput);
			if (lRet != (long)UsbErr.SUCCESS) { return false; }

			//波長校正係数の入力
			arydblCalibValue = pEepromData.m_arydblCalibValue;

			pCalibDlg = new CalibCoeffStartDlg();
			// CalibCoeffStartDlg works on a clone, so pEepromData keeps the device's coefficients
			// whatever the dialog returns.
			pCalibDlg.Initialize(ref m_pCommUSB, arydblCalibValue);
			// The calibration dialog is modal and its result is not checked. The values it returns
			// are used whether it was confirmed or not.
			pCalibDlg.ShowDialog();
			// These are either the device's values or those read from a .wc file, as chosen in the
			// dialog.
			arydblCalibValue = pCalibDlg.GetCalibValue();

			// Decided from the coefficients the program will use, not from the device's stored
			// ones.
			bDispWave = Utility.CheckWaveLength(arydblCalibValue);

			if (bWavelength)
			{
				// Titles are resource strings chosen with the axis. The y title starts as AD
				// counts until the calc setting switches it to ratio.
				pGraphSetting.m_bWaveLengthGraph	= true;
				pGraphSetting.m_strXAxisTitle		= Resources.STR_WAVELENGTH;
				pGraphSetting.m_strGraphTitle		= Resources.STR_TITLE_WAVELENGTH;
			}
			else
			{
				pGraphSetting.m_bWaveLengthGraph	= false;
				pGraphSetting.m_strXAxisTitle		= Resources.STR_PIXEL;
				pGraphSetting.m_strGraphTitle		= Resources.STR_TITLE_PIXEL;
			}

			pGraphSetting.m_strYAxisTitle = Resources.STR_ADCOUNT;
			// The graph setting must provide at least three line entries. Entries 0 to 2 are
			// coloured red, blue and green.
			pGraphSetting.m_aryLineData[0].m_coLineColor = Color.Red;
			pGraphSetting.m_aryLineData[1].m_coLineColor = Color.Blue;
			pGraphSetting.m_aryLineData[2].m_coLineColor = Color.Green;

			// The DataManager is filled only after every device read and the calibration dialog
			// have finished.
			pDataManager.SetEEPROMData(pEepromData);
			pDataManager.SetParameterData(pParameterData);
			pDataManager.SetGraphSetting(pGraphSetting);
			// The device ID is stored as the DataManager's index. DispParameterDlg later passes it
			// to ParameterDlg.
			pDataManager.SetIndex(m_pCommUSB.GetID());
			pDataManager.SetIsDispWaveLength(bDispWave);
			// The device's stored coefficients stay in EEPROMData. The values returned by the
			// dialog are kept separately as the application calibration.
			pDataManager.SetAPLCalibValue(arydblCalibValue);

			return true;
		}

		//-----------------------------------------------------------------------
		public void DisplayVersionInfo()
		{
			VersionDlg					pVersionDlg = null;
			string						strDllVersion = "";
			string						strEXEVersion = "";
			FileVersionInfo				version = null;

			// The EXE version is read from the file version of the running assembly. The DLL
			// version comes from CommUSB.
			version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

			m_pCommUSB.GetDllVersion(ref strDllVersion);
			// FileVersion is read from the assembly's version resource.
			strEXEVersion = version.FileVersion;

			pVersionDlg = new VersionDlg();
			pVersionDlg.Initialize(strEXEVersion, strDllVersion);
			// Modal; its result is not needed.
			pVersionDlg.ShowDialog();
		}

		//-----------------------------------------------------------------------
		public void ChangeChildFormColor()
		{
			Form						childForm = null;

			childForm = this.ActiveMdiChild;
			// With no active child, no colour changes.
			if (null == childForm) { return; }

			// Only the active child gets the active graph colours. Any other activation shows the
			// device window's graph as inactive.
			if (childForm == m_ChildForm)	
			{
				// The active colours are used when the device window itself is the active child.
				m_ChildForm.ChangeGraphColor(true);
			}
			else
			{
				if( null != m_ChildForm) {m_ChildForm.ChangeGraphColor(false); }
			}
		}

		//-----------------------------------------------------------------------
		public	bool	IsStopAllDevice()
		{
			ChildForm				childForm = null;
			int						nCnt = 0;
			bool					bRet = false;

			// A null entry counts as stopped. The method returns false as soon as any window is
			// still measuring.
			for (nCnt = 0; nCnt < m_aryChaildForm.Count; nCnt++)
			{
				childForm = (ChildForm)m_aryChaildForm[nCnt];
				bRet = false;

				if (null == childForm) { continue; }

				// Entries are asked in list order, and the first one still measuring ends the
				// search.
				bRet = childForm.IsMeasure();

				if (bRet) { return false; }
			}

			return true;
		}

		//-----------------------------------------------------------------------
		public bool IsAutoZoom()
		{
			DataManager				pDataManager = null;
			GraphSetting			pGraphSetting = null;

			//未測定時
			if (null == m_ChildForm) { return false; }

			pDataManager	= m_ChildForm.GetDataManager();
			pGraphSetting	= pDataManager.GetGraphSetting();

			// ChangeEnableMenu uses this method and IsLog to reload check marks. Both read only
			// the child's graph setting.
			if (false == pGraphSetting.m_bAutoScale) { return false; }

			return true;
		}

		//-----------------------------------------------------------------------
		public	bool	IsLog()
		{
			DataManager				pDataManager = null;
			GraphSetting			pGraphSetting = null;

			//未測定時
			if (null == m_ChildForm) { return false; }

			pDataManager	= m_ChildForm.GetDataManager();
			pGraphSetting	= pDataManager.GetGraphSetting();

			if (false == pGraphSetting.m_bLogScale) { return false; }

			return true;
		}

		//-----------------------------------------------------------------------
		public void ChangeEnableMenu(int nStatus)
		{
			//スレッドセーフ
			System.Threading.Monitor.Enter(m_syncObject);

			// Menu and toolbar states. 0 means no device is open, so only exit, view toggles and
			// info are enabled. 1 means a device is open and idle. 3 means a measurement is
			// running, so Stop is enabled while exit, file, start and parameter items are
			// disabled. 4 means idle with measurement data, which also enables saving. Any other
			// value behaves like 0.
			switch(nStatus)
			{
				case 0:
					MenuItemMeasDataFileRead.Enabled	= false;
					MenuItemTextDataSave.Enabled	= false;
					MenuItemAppEnd.Enabled			= true;
					MenuItemMonitor.Enabled			= false;
					MenuItemMeasureData.Enabled		= false;
					MenuItemDark.Enabled			= false;
					MenuItemReference.Enabled		= false;
					MenuItemMeasureStop.Enabled		= false;
					MenuItemParameter.Enabled		= false;
					MenuItemCalcSetting.Enabled		= false;
					// With no device, the zoom and log check marks are cleared along with being
					// disabled.
					MenuItemAutoZoom.Checked		= false;
					MenuItemAutoZoom.Enabled		= false;
					MenuItemLog.Checked				= false;
					MenuItemLog.Enabled				= false;
					MenuItemDefaultGraph.Enabled	= false;
					MenuItemDispStatusBar.Enabled	= true;
					MenuItemDispMainToolBar.Enabled	= true;
					MenuItemDispMasuerToolBar.Enabled	= true;
					MenuItemDispFuncToolBar.Enabled	= true;
					MenuItemDispGraphToolBar.Enabled	= true;
					MenuItemGraphInfo.Enabled		= false;
					MenuItemSystemInfo.Enabled		= true;
					MenuItemVersionInfo.Enabled		= true;

					ToolbtnMeasDataFileRead.Enabled		= false;
					ToolbtnTextDataSave.Enabled		= false;
					ToolbtnSystemInfo.Enabled		= true;
					ToolbtnVersionInfo.Enabled		= true;
					ToolbtnMonitor.Enabled			= false;
					ToolbtnMeasureData.Enabled		= false;
					ToolbtnDark.Enabled				= false;
					ToolbtnReference.Enabled		= false;
					ToolbtnMeasureStop.Enabled		= false;
					ToolbtnParameter.Enabled		= false;
					ToolbtnCalcSetting.Enabled		= false;
					ToolbtnAutoZoom.Checked			= false;
					ToolbtnAutoZoom.Enabled			= false;
					ToolbtnLog.Checked				= false;
					ToolbtnLog.Enabled				= false;
					ToolbtnDefaultGraph.Enabled		= false;
					ToolbtnGraphInfo.Enabled		= false;
					break;
				// State 1, device idle: start, parameter and graph items are enabled, while save
				// and stop stay disabled.
				case 1:
					MenuItemMeasDataFileRead.Enabled	= true;
					MenuItemTextDataSave.Enabled	= false;
					MenuItemAppEnd.Enabled			= true;
					MenuItemMonitor.Enabled			= true;
					MenuItemMeasureData.Enabled		= true;
					MenuItemDark.Enabled			= true;
					MenuItemReference.Enabled		= true;
					MenuItemMeasureStop.Enabled		= false;
					MenuItemParameter.Enabled		= true;
					MenuItemCalcSetting.Enabled		= true;
					MenuItemAutoZoom.Enabled		= true;
					MenuItemLog.Enabled				= true;
					MenuItemDefaultGraph.Enabled	= true;
					MenuItemDispStatusBar.Enabled	= true;
					MenuItemDispMainToolBar.Enabled	= true;
					MenuItemDispMasuerToolBar.Enabled	= true;
					MenuItemDispFuncToolBar.Enabled	= true;
					MenuItemDispGraphToolBar.Enabled	= true;
					MenuItemGraphInfo.Enabled		= true;
					MenuItemSystemInfo.Enabled		= true;
					MenuItemVersionInfo.Enabled		= true;

					ToolbtnMeasDataFileRead.Enabled		= true;
					ToolbtnTextDataSave.Enabled		= false;
					ToolbtnSystemInfo.Enabled		= true;
					ToolbtnVersionInfo.Enabled		= true;
					ToolbtnMonitor.Enabled			= true;
					ToolbtnMeasureData.Enabled		= true;
					ToolbtnDark.Enabled				= true;
					ToolbtnReference.Enabled		= true;
					ToolbtnMeasureStop.Enabled		= false;
					ToolbtnParameter.Enabled		= true;
					ToolbtnCalcSetting.Enabled		= true;
					// Check marks are reloaded from the graph setting. IsAutoZoom and IsLog return
					// false when no device window exists.
					if (!IsAutoZoom()) { MenuItemAutoZoom.Checked = false; ToolbtnAutoZoom.Checked = false; }else{ MenuItemAutoZoom.Checked = true; ToolbtnAutoZoom.Checked = true; }
					if (!IsLog()) { MenuItemLog.Checked = false;	ToolbtnLog.Checked = false;}else{ MenuItemLog.Checked = true;	ToolbtnLog.Checked = true;}
					ToolbtnAutoZoom.Enabled			= true;
					ToolbtnLog.Enabled				= true;
					ToolbtnDefaultGraph.Enabled		= true;
					ToolbtnGraphInfo.Enabled		= true;
					break;
				// State 3, measuring: Stop is the only measurement item enabled, while calc
				// setting and all graph tools stay enabled.
				case 3:
					MenuItemMeasDataFileRead.Enabled	= false;
					MenuItemTextDataSave.Enabled	= false;
					MenuItemAppEnd.Enabled			= false;
					MenuItemMonitor.Enabled			= false;
					MenuItemMeasureData.Enabled		= false;
					MenuItemDark.Enabled			= false;
					MenuItemReference.Enabled		= false;
					MenuItemMeasureStop.Enabled		= true;
					MenuItemParameter.Enabled		= false;
					MenuItemCalcSetting.Enabled		= true;
					MenuItemAutoZoom.Enabled		= true;
					MenuItemLog.Enabled				= true;
					MenuItemDefaultGraph.Enabled	= true;
					MenuItemDispStatusBar.Enabled	= true;
					MenuItemDispMainToolBar.Enabled	= true;
					MenuItemDispMasuerToolBar.Enabled	= true;
					MenuItemDispFuncToolBar.Enabled	= true;
					MenuItemDispGraphToolBar.Enabled	= true;
					MenuItemGraphInfo.Enabled		= true;
					MenuItemSystemInfo.Enabled		= true;
					MenuItemVersionInfo.Enabled		= true;

					ToolbtnMeasDataFileRead.Enabled		= false;
					ToolbtnTextDataSave.Enabled		= false;
					ToolbtnSystemInfo.Enabled		= true;
					ToolbtnVersionInfo.Enabled		= true;
					ToolbtnMonitor.Enabled			= false;
					ToolbtnMeasureData.Enabled		= false;
					ToolbtnDark.Enabled				= false;
					ToolbtnReference.Enabled		= false;
					ToolbtnMeasureStop.Enabled		= true;
					ToolbtnParameter.Enabled		= false;
					ToolbtnCalcSetting.Enabled		= true;
					if (!IsAutoZoom()) { MenuItemAutoZoom.Checked = false; ToolbtnAutoZoom.Checked = false; }else{ MenuItemAutoZoom.Checked = true; ToolbtnAutoZoom.Checked = true; }
					if (!IsLog()) { MenuItemLog.Checked = false;	ToolbtnLog.Checked = false;}else{ MenuItemLog.Checked = true;	ToolbtnLog.Checked = true;}
					ToolbtnAutoZoom.Enabled			= true;
					ToolbtnLog.Enabled				= true;
					ToolbtnDefaultGraph.Enabled		= true;
					ToolbtnGraphInfo.Enabled		= true;
					break;
				// State 4 reloads only the zoom marks from the graph setting. The log marks keep
				// whatever they showed before.
				case 4:
					MenuItemMeasDataFileRead.Enabled	= true;
					MenuItemTextDataSave.Enabled	= true;
					MenuItemAppEnd.Enabled			= true;
					MenuItemMonitor.Enabled			= true;
					MenuItemMeasureData.Enabled		= true;
					MenuItemDark.Enabled			= true;
					MenuItemReference.Enabled		= true;
					MenuItemMeasureStop.Enabled		= false;
					MenuItemParameter.Enabled		= true;
					MenuItemCalcSetting.Enabled		= true;
					MenuItemAutoZoom.Enabled		= true;
					MenuItemLog.Enabled				= true;
					MenuItemDefaultGraph.Enabled	= true;
					MenuItemDispStatusBar.Enabled	= true;
					MenuItemDispMainToolBar.Enabled	= true;
					MenuItemDispMasuerToolBar.Enabled	= true;
					MenuItemDispFuncToolBar.Enabled	= true;
					MenuItemDispGraphToolBar.Enabled	= true;
					MenuItemGraphInfo.Enabled		= true;
					MenuItemSystemInfo.Enabled		= true;
					MenuItemVersionInfo.Enabled		= true;

					ToolbtnMeasDataFileRead.Enabled		= true;
					ToolbtnTextDataSave.Enabled		= true;
					ToolbtnSystemInfo.Enabled		= true;
					ToolbtnVersionInfo.Enabled		= true;
					ToolbtnMonitor.Enabled			= true;
					ToolbtnMeasureData.Enabled		= true;
					ToolbtnDark.Enabled				= true;
					ToolbtnReference.Enabled		= true;
					ToolbtnMeasureStop.Enabled		= false;
					ToolbtnParameter.Enabled		= true;
					ToolbtnCalcSetting.Enabled		= true;
					if (!IsAutoZoom()) { MenuItemAutoZoom.Checked = false; ToolbtnAutoZoom.Checked = false; }else{ MenuItemAutoZoom.Checked = true; ToolbtnAutoZoom.Checked = true; }
					ToolbtnAutoZoom.Enabled			= true;
					ToolbtnLog.Enabled				= true;
					ToolbtnDefaultGraph.Enabled		= true;
					ToolbtnGraphInfo.Enabled		= true;
					break;
				default:
					MenuItemMeasDataFileRead.Enabled	= false;
					MenuItemTextDataSave.Enabled	= false;
					MenuItemAppEnd.Enabled			= true;
					MenuItemMonitor.Enabled			= false;
					MenuItemMeasureData.Enabled		= false;
					MenuItemDark.Enabled			= false;
					MenuItemReference.Enabled		= false;
					MenuItemMeasureStop.Enabled		= false;
					MenuItemParameter.Enabled		= false;
					MenuItemCalcSetting.Enabled		= false;
					MenuItemAutoZoom.Checked		= false;
					MenuItemAutoZoom.Enabled		= false;
					MenuItemLog.Checked				= false;
					MenuItemLog.Enabled				= false;
					MenuItemDefaultGraph.Enabled	= false;
					MenuItemDispStatusBar.Enabled	= true;
					MenuItemDispMainToolBar.Enabled	= true;
					MenuItemDispMasuerToolBar.Enabled	= true;
					MenuItemDispFuncToolBar.Enabled	= true;
					MenuItemDispGraphToolBar.Enabled	= true;
					MenuItemGraphInfo.Enabled		= false;
					MenuItemSystemInfo.Enabled		= true;
					MenuItemVersionInfo.Enabled		= true;

					ToolbtnMeasDataFileRead.Enabled		= false;
					ToolbtnTextDataSave.Enabled		= false;
					ToolbtnSystemInfo.Enabled		= true;
					ToolbtnVersionInfo.Enabled		= true;
					ToolbtnMonitor.Enabled			= false;
					ToolbtnMeasureData.Enabled		= false;
					ToolbtnDark.Enabled				= false;
					ToolbtnReference.Enabled		= false;
					ToolbtnMeasureStop.Enabled		= false;
					ToolbtnParameter.Enabled		= false;
					ToolbtnCalcSetting.Enabled		= false;
					ToolbtnAutoZoom.Checked			= false;
					ToolbtnAutoZoom.Enabled			= false;
					ToolbtnLog.Checked				= false;
					ToolbtnLog.Enabled				= false;
					ToolbtnDefaultGraph.Enabled		= false;
					ToolbtnGraphInfo.Enabled		= false;
					break;
			}

			// Released after whichever case ran, so SetStatusBarValue can take the lock next.
			System.Threading.Monitor.Exit(m_syncObject);
		}

		//-----------------------------------------------------------------------
		public void DispGraphInfo()
		{
			if (null == m_ChildForm) { return; }

			m_ChildForm.DispGraphInfo();
		}

		//-----------------------------------------------------------------------
		public void SetStatusBarValue(DataType pDataType, uint unMeasureCount, uint unMaxMeasureCount)
		{
			string						strMode = "";

			//スレッドセーフ
			System.Threading.Monitor.Enter(m_syncObject);

			// The counts are used only in the last branch. NONE and MONITOR ignore them.
			if (DataType.NONE == pDataType)
			{
				//停止中
				strMode = Resources.STR_STATUSBAR_STOPPING;
				this.toolStripStatuslblState.Text = strMode;
				this.toolStripMesureProgress.Visible = false;
			}
			else if (DataType.MONITOR == pDataType)
			{
				strMode = Resources.STR_STATUSBAR_MEASURING;
				strMode = strMode + "(" + Resources.STR_MEASUREMODE_MONITOR + ")";
				this.toolStripStatuslblState.Text = strMode;
				// Monitor mode has no scan total, so the bar runs as a marquee and no count is
				// shown.
				this.toolStripMesureProgress.Style = ProgressBarStyle.Marquee;
				this.toolStripMesureProgress.Visible = true;
			}
			else
			{
				// MEASURE and DARK have their own labels. Any other type that reaches this branch
				// gets the reference label.
				if (DataType.MEASURE == pDataType)
				{
					strMode = Resources.STR_STATUSBAR_MEASURING;
					strMode = strMode + "(" + Resources.STR_MEASUREMODE_MEASURE + ")";
				}
				else if (DataType.DARK == pDataType)
				{
					strMode = Resources.STR_STATUSBAR_MEASURING;
					strMode = strMode + "(" + Resources.STR_MEASUREMODE_DARK + ")";
				}
				else
				{
					strMode = Resources.STR_STATUSBAR_MEASURING;
					strMode = strMode + "(" + Resources.STR_MEASUREMODE_REF + ")";
				}

				strMode += string.Format(" {0}scan / {1}scan", unMeasureCount, unMaxMeasureCount);

				this.toolStripStatuslblState.Text = strMode;
				// Maximum is set before Value so that Value is never above the bar's range when
				// the counts shrink. Doing it the other way round, for example going from 8 of 10
				// to 3 of 5, would throw. The uint counts are cast to int. For example, 3 of 10
				// gives the label " 3scan / 10scan" and a bar at 30 %.
				this.toolStripMesureProgress.Maximum = (int)unMaxMeasureCount;
				this.toolStripMesureProgress.Value = (int)unMeasureCount;
				// Continuous replaces a Marquee style left over from monitor mode.
				this.toolStripMesureProgress.Style = ProgressBarStyle.Continuous;
				this.toolStripMesureProgress.Visible = true;
			}

			System.Threading.Monitor.Exit(m_syncObject);
		}

		//-----------------------------------------------------------------------
		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A close started because the child window went away, or because the system resumed
			// from sleep, can never be cancelled.
			if (m_bChildFormClose) { e.Cancel = false; }

			// The order matters: the ini file is saved first, then the USB device is closed, then
			// power-saving prevention is released. Nothing runs when the close is cancelled, or
			// when Initialize failed before CommonData was created.
			if (!e.Cancel && null != m_pCommonData)
			{
				//iniファイルの書き込み
				WriteIniFile();
				//終了処理
				Uninitialize();
				// Stop is called only when the current setting asks for power saving to be
				// disabled.
				if (m_pCommonData.m_bDisablePowerSave)
				{
					m_pPreventPowSavingManager.Stop();
				}
			}
		}

		//-----------------------------------------------------------------------
		public void Uninitialize()
		{
			DataManager								pDataManager = null;

			//USBデバイスのクローズ
			if (null != this.m_ChildForm)
			{
				// The device is closed only when a child window with a data manager exists, which
				// OpenDevice creates only after a successful open.
				pDataManager = this.m_ChildForm.GetDataManager();

				if (null != pDataManager)
				{
					m_pCommUSB.Close();
				}
			}
			// The USB layer is released in every case, after any device close.
			m_pCommUSB.Uninitialize();
		}
	}
}
