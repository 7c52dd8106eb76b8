/*
 * Windows Forms window that configures an I/O module and shows its analog input channels live,
 * working through the shared CIO object passed to the constructor. The constructor builds the tabs
 * and adds the configuration and DIP-switch controls in ConfigID, and Load fills the version list
 * and reads the module configuration. The first Activated event starts a timer, and its first tick
 * runs RunMonitor, a loop that pumps messages itself and refreshes switch labels and channel
 * readings until runFlag is cleared. Closing clears the flags that stop the loop and unsubscribes
 * the EventCenter handlers added in the constructor.
 */
namespace LANNOTRA
{
	using System;
	using System.Drawing; 
	using System.Windows.Forms;
	using LANNOTRA.Sys;
	using Var = LANNOTRA.UI.Resource;

	public class frm305 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Tab control holding the Configuration, AI, Event Log and About pages; ConfigID removes
		/// the Event Log page when debugging is off.
		/// </summary>
		private System.Windows.Forms.TabControl tabAI;
		private System.Windows.Forms.TabPage tbConfiguration;
		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.TabPage tbAI;
		private System.Windows.Forms.TabPage tbEvent;
		private System.Windows.Forms.CheckBox ckLogOption;
		private System.Windows.Forms.Button btnSaveEvent;
		private System.Windows.Forms.ListBox lstEvent;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.TabPage tbAbout;
		private System.Windows.Forms.ListBox lstAbout;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.StatusBar statusBar;
		/// <summary>
		/// Each txtAIn shows channel n; RunMonitor addresses these boxes through an array in
		/// channel order 0 to 4.
		/// </summary>
		private System.Windows.Forms.TextBox txtAI0;
		private System.Windows.Forms.Label lbCh0;
		private System.Windows.Forms.TextBox txtAI4;
		private System.Windows.Forms.Label lbCh4;
		private System.Windows.Forms.TextBox txtAI3;
		private System.Windows.Forms.Label lbCh3;
		private System.Windows.Forms.TextBox txtAI2;
		private System.Windows.Forms.Label lbCh2;
		private System.Windows.Forms.TextBox txtAI1;
		private System.Windows.Forms.Label lbCh1;
		/// <summary>
		/// Its only job is to start RunMonitor once, outside the Activated handler; the first tick
		/// disables it again.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lbBase;

		/// <summary>
		/// Configuration control created in ConfigID and placed on the first tab; Load,
		/// btnSetting_Click and RunMonitor all call into it, so they need ConfigID to have
		/// succeeded.
		/// </summary>
		private ConfigCtrl ioConfig;
        /// <summary>
        /// Shared module connection; its protocol, offline, remote and debug fields decide layout,
        /// title and how readings are formatted.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Only created when useProtocol is 0, so it is used only while hasDipSW is true.
        /// </summary>
        private dipSwCtrl dipSW;

        
		/// <summary>
		/// Standard designer dispose; only the components container is released here.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.tabAI = new System.Windows.Forms.TabControl();
			this.tbConfiguration = new System.Windows.Forms.TabPage();
			this.lbBase = new System.Windows.Forms.Label();
			this.btnSetting = new System.Windows.Forms.Button();
			this.tbAI = new System.Windows.Forms.TabPage();
			this.txtAI4 = new System.Windows.Forms.TextBox();
			this.lbCh4 = new System.Windows.Forms.Label();
			this.txtAI3 = new System.Windows.Forms.TextBox();
			this.lbCh3 = new System.Windows.Forms.Label();
			this.txtAI2 = new System.Windows.Forms.TextBox();
			this.lbCh2 = new System.Windows.Forms.Label();
			this.txtAI1 = new System.Windows.Forms.TextBox();
			this.lbCh1 = new System.Windows.Forms.Label();
			this.txtAI0 = new System.Windows.Forms.TextBox();
			this.lbCh0 = new System.Windows.Forms.Label();
			this.tbEvent = new System.Windows.Forms.TabPage();
			this.ckLogOption = new System.Windows.Forms.CheckBox();
			this.btnSaveEvent = new System.Windows.Forms.Button();
			this.lstEvent = new System.Windows.Forms.ListBox();
			this.btnClear = new System.Windows.Forms.Button();
			this.tbAbout = new System.Windows.Forms.TabPage();
			this.lstAbout = new System.Windows.Forms.ListBox();
			this.btnExit = new System.Windows.Forms.Button();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.timer1 = new System.Windows.Forms.Timer();
			this.tabAI.SuspendLayout();
			this.tbConfiguration.SuspendLayout();
			this.tbAI.SuspendLayout();
			this.tbEvent.SuspendLayout();
			this.tbAbout.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabAI
			// 
			this.tabAI.Controls.Add(this.tbConfiguration);
			this.tabAI.Controls.Add(this.tbAI);
			this.tabAI.Controls.Add(this.tbEvent);
			this.tabAI.Controls.Add(this.tbAbout);
			this.tabAI.Location = new System.Drawing.Point(3, 3);
			this.tabAI.Name = "tabAI";
			this.tabAI.SelectedIndex = 0;
			this.tabAI.Size = new System.Drawing.Size(684, 360);
			this.tabAI.TabIndex = 132;
			// 
			// tbConfiguration
			// 
			this.tbConfiguration.Controls.Add(this.lbBase);
			this.tbConfiguration.Controls.Add(this.btnSetting);
			this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
			this.tbConfiguration.Name = "tbConfiguration";
			this.tbConfiguration.Size = new System.Drawing.Size(676, 331);
			this.tbConfiguration.Text = "Configuration";
			// 
			// btnSetting
			// 
			this.btnSetting.Location = new System.Drawing.Point(306, 274);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Size = new System.Drawing.Size(215, 28);
			this.btnSetting.TabIndex = 112;
			this.btnSetting.Text = "Set Module Configurations";
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// tbAI
			// 
			this.tbAI.Controls.Add(this.txtAI4);
			this.tbAI.Controls.Add(this.lbCh4);
			this.tbAI.Controls.Add(this.txtAI3);
			this.tbAI.Controls.Add(this.lbCh3);
			this.tbAI.Controls.Add(this.txtAI2);
			this.tbAI.Controls.Add(this.lbCh2);
			this.tbAI.Controls.Add(this.txtAI1);
			this.tbAI.Controls.Add(this.lbCh1);
			this.tbAI.Controls.Add(this.txtAI0);
			this.tbAI.Controls.Add(this.lbCh0);
			this.tbAI.Location = new System.Drawing.Point(4, 25);
			this.tbAI.Name = "tbAI";
			this.tbAI.Size = new System.Drawing.Size(676, 331);
			this.tbAI.Text = "AI";
			// 
			// txtAI4
			// 
			this.txtAI4.Location = new System.Drawing.Point(78, 177);
			this.txtAI4.Name = "txtAI4";
			this.txtAI4.Size = new System.Drawing.Size(117, 23);
			this.txtAI4.TabIndex = 123;
			this.txtAI4.Text = "  ";
			// 
			// lbCh4
			// 
			this.lbCh4.Location = new System.Drawing.Point(19, 179);
			this.lbCh4.Name = "lbCh4";
			this.lbCh4.Size = new System.Drawing.Size(43, 21);
			this.lbCh4.Text = "CH:4";
			// 
			// txtAI3
			// 
			this.txtAI3.Location = new System.Drawing.Point(78, 138);
			this.txtAI3.Name = "txtAI3";
			this.txtAI3.Size = new System.Drawing.Size(117, 23);
			this.txtAI3.TabIndex = 120;
			this.txtAI3.Text = "  ";
			// 
			// lbCh3
			// 
			this.lbCh3.Location = new System.Drawing.Point(19, 140);
			this.lbCh3.Name = "lbCh3";
			this.lbCh3.Size = new System.Drawing.Size(43, 21);
			this.lbCh3.Text = "CH:3";
			// 
			// txtAI2
			// 
			this.txtAI2.Location = new System.Drawing.Point(78, 97);
			this.txtAI2.Name = "txtAI2";
			this.txtAI2.Size = new System.Drawing.Size(117, 23);
			this.txtAI2.TabIndex = 117;
			this.txtAI2.Text = "  ";
			// 
			// lbCh2
			// 
			this.lbCh2.Location = new System.Drawing.Point(19, 99);
			this.lbCh2.Name = "lbCh2";
			this.lbCh2.Size = new System.Drawing.Size(43, 21);
			this.lbCh2.Text = "CH:2";
			// 
			// txtAI1
			// 
			this.txtAI1.Location = new System.Drawing.Point(78, 58);
			this.txtAI1.Name = "txtAI1";
			this.txtAI1.Size = new System.Drawing.Size(117, 23);
			this.txtAI1.TabIndex = 114;
			this.txtAI1.Text = "  ";
			// 
			// lbCh1
			// 
			this.lbCh1.Location = new System.Drawing.Point(19, 60);
			this.lbCh1.Name = "lbCh1";
			this.lbCh1.Size = new System.Drawing.Size(43, 21);
			this.lbCh1.Text = "CH:1";
			// 
			// txtAI0
			// 
			this.txtAI0.Location = new System.Drawing.Point(78, 20);
			this.txtAI0.Name = "txtAI0";
			this.txtAI0.Size = new System.Drawing.Size(117, 23);
			this.txtAI0.TabIndex = 111;
			this.txtAI0.Text = "  ";
			// 
			// lbCh0
			// 
			this.lbCh0.Location = new System.Drawing.Point(19, 22);
			this.lbCh0.Name = "lbCh0";
			this.lbCh0.Size = new System.Drawing.Size(43, 21);
			this.lbCh0.Text = "CH:0 ";
			// 
			// tbEvent
			// 
			this.tbEvent.Controls.Add(this.ckLogOption);
			this.tbEvent.Controls.Add(this.btnSaveEvent);
			this.tbEvent.Controls.Add(this.lstEvent);
			this.tbEvent.Controls.Add(this.btnClear);
			this.tbEvent.Location = new System.Drawing.Point(4, 25);
			this.tbEvent.Name = "tbEvent";
			this.tbEvent.Size = new System.Drawing.Size(676, 331);
			this.tbEvent.Text = "Event Log";
			// 
			// ckLogOption
			// 
			this.ckLogOption.Location = new System.Drawing.Point(315, 236);
			this.ckLogOption.Name = "ckLogOption";
			this.ckLogOption.Size = new System.Drawing.Size(147, 15);
			this.ckLogOption.TabIndex = 114;
			this.ckLogOption.Text = "Log All Commands";
			// 
			// btnSaveEvent
			// 
			this.btnSaveEvent.Location = new System.Drawing.Point(3, 234);
			this.btnSaveEvent.Name = "btnSaveEvent";
			this.btnSaveEvent.Size = new System.Drawing.Size(177, 23);
			this.btnSaveEvent.TabIndex = 113;
			this.btnSaveEvent.Text = "Save to path\\log_report\\";
			this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
			// 
			// lstEvent
			// 
			this.lstEvent.Location = new System.Drawing.Point(3, 3);
			this.lstEvent.Name = "lstEvent";
			this.lstEvent.Size = new System.Drawing.Size(630, 226);
			this.lstEvent.TabIndex = 109;
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(186, 233);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(102, 23);
			this.btnClear.TabIndex = 107;
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// tbAbout
			// 
			this.tbAbout.Controls.Add(this.lstAbout);
			this.tbAbout.Location = new System.Drawing.Point(4, 25);
			this.tbAbout.Name = "tbAbout";
			this.tbAbout.Size = new System.Drawing.Size(676, 331);
			this.tbAbout.Text = "About";
			// 
			// lstAbout
			// 
			this.lstAbout.Location = new System.Drawing.Point(11, 8);
			this.lstAbout.Name = "lstAbout";
			this.lstAbout.Size = new System.Drawing.Size(622, 242);
			this.lstAbout.TabIndex = 0;
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(7, 369);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(126, 28);
			this.btnExit.TabIndex = 133;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 431);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(703, 24);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// lbBase
			// 
			this.lbBase.BackColor = System.Drawing.Color.White;
			this.lbBase.Location = new System.Drawing.Point(538, 274);
			this.lbBase.Name = "lbBase";
			this.lbBase.Size = new System.Drawing.Size(120, 22);
			// 
			// frm305
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(703, 455);
			this.Controls.Add(this.tabAI);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.statusBar);
			this.Name = "frm305";
			this.Text = "frm305";
			this.Load += new System.EventHandler(this.frm305_Load);
			this.Activated += new System.EventHandler(this.frm305_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frm305_Closing);
			this.tabAI.ResumeLayout(false);
			this.tbConfiguration.ResumeLayout(false);
			this.tbAI.ResumeLayout(false);
			this.tbEvent.ResumeLayout(false);
			this.tbAbout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set after RunMonitor returns, so a later tick does not start a second monitor loop.
        /// </summary>
        bool timerActived = false;

        /// <summary>
        /// Filled by ioConfig.GetConfig during Load.
        /// </summary>
        byte useTT = 0;
        byte useFF = 0;

        bool hasWDT = false;
        bool multiTypeCode = false;
        bool hasDipSW = true;

        /// <summary>
        /// Switch states written by dipSW.UpdateDipSwich; RunMonitor reads entries 0 to 3 and
        /// treats a value of 1 as on.
        /// </summary>
        byte[] dipArray = new byte[16];

        /// <summary>
        /// These four values are passed by ref to UpdateDipSwich on every monitor pass;
        /// hardwareConfig is then overwritten from the software-config result.
        /// </summary>
        int hardwareAddress = 0;
        bool hardwareConfig = false;
        int hardwareFormat = 0;
        int hardwareTypeCode = 0;
        bool enableSoftwareConfig = false;
        /// <summary>
        /// Last seen software-config state; a change against it sets needRestart in RunMonitor.
        /// </summary>
        bool preSoftwareFlag = false;

        /// <summary>
        /// Low two bits of the module FF value, set by LoadConfig.
        /// </summary>
        short useDataFormat = 0;

        public string assemName = String.Empty;
        public string assemVer = String.Empty;

        /// <summary>
        /// Makes the Activated handler start monitoring only the first time the form activates;
        /// Closing resets it.
        /// </summary>
        bool frmActivated = false;

        /// <summary>
        /// Gates OnConfigEvent and OnExceptionMessage, so events raised before activation or after
        /// closing show nothing.
        /// </summary>
        bool activated = false;
        /// <summary>
        /// Loop condition of RunMonitor; clearing it from a button, a fatal config event or Closing
        /// ends the loop on its next check.
        /// </summary>
        bool runFlag = false;
        bool OfflineFlag = false;

        /// <summary>
        /// One label per DIP switch, created in ConfigID beside switch i and texted by RunMonitor.
        /// </summary>
        System.Windows.Forms.Label[] lbBit = new System.Windows.Forms.Label[4];

        /// <summary>
        /// Capability flags passed to the ConfigCtrl constructor; ConfigID sets parity and delay to
        /// true before that call.
        /// </summary>
        bool supportParity = false;
        bool supportDelay = false;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = false;

        /// <summary>
        /// Takes the shared connection and an offline flag; handlers are subscribed before the
        /// controls exist, but they do nothing until activated is set.
        /// </summary>
        public frm305(CIO io, bool ifOffline)
        {
            //get assembly information and format the client text with name and version 
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName myAssemblyName = myAssembly.GetName();
            assemName = myAssemblyName.Name;
            assemVer = myAssemblyName.Version.ToString();
            gIO = io;
            // The offline flag is written onto the shared object, so everything else reading gIO
            // sees it too.
            gIO.isOffline = ifOffline;

            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);

            // Must run before ConfigID, which resizes and adds to the designer controls.
            InitializeComponent();

            try
            {
                // A failure here is only reported, so the form can still open without ioConfig,
                // and Load will then fail in its own try block.
                ConfigID();
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Init UI failed ");
            }
        }

        private void OnProtocolChanged(int protocol)
        {

            if (gIO.isRemote)
            {

            }
        }
        /// <summary>
        /// Shows the source as the box text and the message as its caption, only while the form is
        /// active.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }
        string ID
        {
            get
            {
                return gIO.module.ID;
            }
        }
        short AICh
        {
            get
            {
                return gIO.module.aiCh;
            }
        }
        short DOCh
        {
            get
            {
                return gIO.module.doCh;
            }
        }
        /// <summary>
        /// Routes config events by grade while the form is active: 0 and 4 go to the status bar,
        /// and 0 is also logged when ckLogOption is checked; 1, 3 and 5 show a box and log; 2 stops
        /// the monitor and closes the form. Other grades are ignored apart from the message pump.
        /// </summary>
        void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:// show no log
                        if (ckLogOption.Checked)
                        {
                            if (grade == 0)
                                lstEvent.Items.Add(title + "==>" + message);
                        }

                        statusBar.Text = title + "==>" + message;
                        break;
                    case 1://show and log
                        MessageBox.Show(message, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 2://fatal err
                        if (ckLogOption.Checked)
                            lstEvent.Items.Add(title + "==>" + message);

                        MessageBox.Show(Var.communicationConfigInfo, message);
                        runFlag = false;
                        this.Close();
                        break;
                    case 3:// communication err
                        lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.communicationConfigError, message);
                        break;
                    case 5:// possible wrong address
                        MessageBox.Show(Var.possibleInitConfigInfo, title);//"possible wrong address"
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                }
                // Lets the UI repaint, since these events can arrive while RunMonitor holds the UI
                // thread.
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Fills the About list with name and version of this assembly and four library assemblies,
        /// one line each; needs ioConfig, so it runs after ConfigID.
        /// </summary>
        void LoadVer()
        {
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
        }
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            runFlag = false;
            this.Close();
        }
        /// <summary>
        /// Writes the module configuration with a fixed data format value; a nonzero result closes
        /// the form, and zero reloads the configuration from gIO.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            byte dataFormatValue = 0;
            short err = 0;

            dataFormatValue = 0x40;

            // AA = &H60 Default, &H40 Engineering, &H20 Unsigned, &H00 2's complement benary
            try
            {
                err = ioConfig.UpdateModuleConfig(dataFormatValue);
                if (err != 0)
                {
                    runFlag = false;
                    this.Close();
                }
                else {
                    LoadConfig(gIO);
                }
            }
            catch (Exception err1)
            {
                EventCenter.Raise(err1.Message, "Show type code error");
            }
        }
        /// <summary>
        /// Rebinds gIO and derives useDataFormat from the two low bits of FF; for example FF = 0x42
        /// gives 2.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            gIO = io;
            int _protocol = 0;

            if(gIO.isRemote)
                _protocol = gIO.wantSetProtocol;
            else
                _protocol = gIO.useProtocol;

            useDataFormat = (short)(gIO.FF & 0x3);
        }

        /// <summary>
        /// Writes every Event Log line through Document.TLog under the module ID; the list itself
        /// is left as it is.
        /// </summary>
        private void btnSaveEvent_Click(object sender, System.EventArgs e)
        {
            try
            {
                for (int i = 0; i < lstEvent.Items.Count; i++)
                {
                    Document.TLog(ID, lstEvent.Items[i].ToString());
                }
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Exception at SaveEventMessage");
            }
        }
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            lstEvent.Items.Clear();
        }
        /// <summary>
        /// Module firmware converted by Utility.ToFirmware; the title and log file name show it as
        /// four hex digits, so 258 gives "0102".
        /// </summary>
        int Firmware
        {
            get
            {
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }
        /// <summary>
        /// Lays out the Configuration tab: the base label is shown only when useProtocol is 0, the
        /// set button sits 30 pixels in from the right and bottom, and the DIP-switch control plus
        /// one label per switch are added only for protocol 0.
        /// </summary>
        private void ConfigID()
        {
            try
            {
                lbBase.Text = "Base =  96 (0x60)";
                if (gIO.useProtocol > 0)
                    lbBase.Visible = false;

                // Right and bottom offsets are computed from the tab size, so this must follow
                // InitializeComponent.
                btnSetting.Location = new Point(this.tbConfiguration.Width - btnSetting.Width - 30, this.tbConfiguration.Bottom - btnSetting.Height - 30);

                supportDelay = true;
                supportParity = true;
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay,supportModbusEngineer,supportModuleTypeCode);
                tabAI.TabPages[0].Controls.Add(ioConfig);

                if (gIO.useProtocol == 0)
                {
                    // The height passed is the space above the set button; the control is given
                    // four switches.
                    dipSW = new dipSwCtrl(gIO, OfflineFlag, btnSetting.Top - tbConfiguration.Top, noOfSwitch: 4, txtColor: Color.Black, supportRemoteReset: false);
                    tbConfiguration.Controls.Add(dipSW);

                    // Right-aligns the switch control with the set button, and the base label is
                    // placed 5 pixels to its left.
                    dipSW.Left = btnSetting.Left + btnSetting.Width - dipSW.Width;
                    lbBase.Location = new Point(dipSW.Left - lbBase.Width - 5, dipSW.Height - dipSW.Top - lbBase.Height);
                    for (int i = 0; i < lbBit.Length; i++)
                    {
                        lbBit[i] = new System.Windows.Forms.Label();
                        lbBit[i].Size = lbBase.Size;
                        tbConfiguration.Controls.Add(lbBit[i]);
                        // Each bit label lines up vertically with switch i as reported by
                        // SwitchLocation.
                        lbBit[i].Location = new Point(lbBase.Left, dipSW.SwitchLocation(i));
                    }

                    hasDipSW = true;
                }
                else { hasDipSW = false; }

                // Counts pages until the one named tbEvent, then removes that page.
                if (gIO.ifDebug == 0)
                {
                    int ii = 0;
                    foreach (TabPage pg in tabAI.TabPages)
                    {
                        if (pg.Name == "tbEvent")
                        {
                            break;
                        }
                        ii++;
                    }
                    tabAI.TabPages.RemoveAt(ii);
                }

            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "ConfigID failed ");
            }
        }

        /// <summary>
        /// Blocking refresh loop on the UI thread: each pass reads the DIP switches when present,
        /// updates their labels, reads every AI channel, sleeps briefly and pumps messages so the
        /// form stays responsive.
        /// </summary>
        private void RunMonitor()
        {
            short err = 0;
            short tStep = 0;

            string[] DipMsg = new string[4];
            string[] NormalMsg = new string[4];

            // Index i holds the text for DIP switch i. DipMsg is used when the switch reads 1
            // and NormalMsg when it reads 0.
            DipMsg[3] = "DCON";
            DipMsg[2] = "Software Configure";
            DipMsg[1] = "AA = 96 + Rotoary + 16";
            DipMsg[0] = "INIT True(AA=0)";

            NormalMsg[3] = "Modbus RTU";
            NormalMsg[2] = "Hardware Configure";
            NormalMsg[1] = "AA =96 + Rotoary";
            NormalMsg[0] = "INIT False";

            bool needRestart = false;

            CmdDebug debug = new CmdDebug("ReadAI");

            // Call buffer for AICmd.ReadAI: element 0 carries the channel number in, and element 3
            // is read back as the raw value, with Value[0] as the scaled value.
            int[] AI = new int[32];
            float[] Value = new float[32];
            float floatValue = 0;

            short intValue = 0;

            // Array index equals channel number, so only five channels have a box.
            TextBox[] txtAI = { txtAI0, txtAI1, txtAI2, txtAI3, txtAI4 };
            short i;

            while (runFlag)
            {
                try
                {
                    if (hasDipSW)  //read config switch
                    {
                        // tStep is 0 before the switch read and 1 after it, and is not changed
                        // during channel reads, so the error box shows whether the switch read
                        // threw.
                        tStep = 0;
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref needRestart);
                        tStep = 1;
                        enableSoftwareConfig = ioConfig.UpdateZTSoftwareConfig(dipArray);

                        // Switch labels and the set-button enable are updated only for module IDs
                        // containing "LC"; switch 2 on enables the button.
                        if (gIO.module.ID.IndexOf("LC") >= 0)
                        {
                            if (dipArray[3] == 1)
                                lbBit[3].Text = DipMsg[3];
                            else
                                lbBit[3].Text = NormalMsg[3];
                            if (dipArray[2] == 1)//enable disable config AA=96 + AD
                            {
                                btnSetting.Enabled = true;
                                lbBit[2].Text = DipMsg[2];
                            }
                            else
                            {
                                btnSetting.Enabled = false;
                                lbBit[2].Text = NormalMsg[2];
                            }
                            if (dipArray[1] == 1)
                            {
                                lbBit[1].Text = DipMsg[1];
                            }
                            else
                            {
                                lbBit[1].Text = NormalMsg[1];
                            }
                            if (dipArray[0] == 1)
                                lbBit[0].Text = DipMsg[0];
                            else
                                lbBit[0].Text = NormalMsg[0];
                        }

                        // needRestart is set only when the software-config state changes between
                        // passes.
                        if (enableSoftwareConfig != preSoftwareFlag)
                        {
                            needRestart = true;
                            preSoftwareFlag = enableSoftwareConfig;
                        }

                        hardwareConfig = !enableSoftwareConfig;
                    }

                    for (i = 0; i < gIO.module.aiCh; i++)
                    {
                        AI[0] = i;
                        err = AICmd.ReadAI(gIO, ref debug, AI, Value);

                        intValue = (short)AI[3];
                        floatValue = Value[0];
                        if (err == 0)
                        {
                            if (floatValue >= 0)
                            {
                                // With protocol 1 or above the box shows the raw value and the
                                // scaled value divided by 1000; raw 1234 with 5000 gives "01234
                                // [+05.000]". With protocol 0 the value shows as is, so 5.0 gives
                                // "+05.000".
                                if (gIO.useProtocol >= 1)
                                    txtAI[i].Text = String.Format("{0:00000} [+{1:00.000}]", intValue, floatValue / 1000);

                                else
                                    txtAI[i].Text = String.Format("+{0:00.000}", floatValue);
                            }
                            else
                            {

                                if (gIO.useProtocol >= 1)
                                    txtAI[i].Text = String.Format("{0:00000} [{1:00.000}]", intValue, floatValue / 1000);
                                else
                                    txtAI[i].Text = String.Format("{0:00.000}", floatValue);
                            }
                        }
                        else if (err == (short)ConstUM.DataFormatUnderrange)
                        {//0.0 +- 3  (0.000)
                            txtAI[i].Text = Utility.Float2Str(floatValue, 3) + " [UnderRange]";

                        }
                        else if (err == (short)ConstUM.DataFormatOverrange)
                        {
                            txtAI[i].Text = Utility.Float2Str(floatValue, 3) + " [ExceedRange]";

                        }
                        else
                        {
                            // Any other error blanks the box instead of leaving an old reading.
                            txtAI[i].Text = "";
                        }
                    }

                    // Offline runs wait 15 ms per pass instead of 5 ms.
                    if (gIO.isOffline) System.Threading.Thread.Sleep(10);
                    System.Threading.Thread.Sleep(5);

                    Application.DoEvents();
                }
                catch (Exception err1)
                {
                    // Any exception ends the loop for good, since timerActived is then set and the
                    // timer stays off.
                    MessageBox.Show(err1.Message, "Exception happened at Step " + tStep);
                    return;
                }
            }
        }
        /// <summary>
        /// Runs after the constructor, so ioConfig exists if ConfigID succeeded; the title is set
        /// even if loading failed.
        /// </summary>
        private void frm305_Load(object sender, System.EventArgs e)
        {
            try
            {
                LoadVer();

                ioConfig.GetConfig(ref useTT, ref useFF);
                LoadConfig(gIO);

            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Exception at FormLoad");
            }

            // Remote shows firmware and an offline tag, offline alone shows only the tag, and
            // online shows firmware only.
            if (gIO.isRemote)
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            else if (gIO.isOffline && !gIO.isRemote)
                this.Text = ID + " [Offline Configuration]";
            else
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";

            tabAI.SelectedIndex = 0;
        }

        /// <summary>
        /// RunMonitor returns only once runFlag clears or an exception occurs, so timerActived is
        /// set only after that.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (!timerActived)
            {
                runFlag = true;
                timer1.Enabled = false;
                RunMonitor();
                timerActived = true;
            }
        }

        /// <summary>
        /// Starts monitoring only on the first activation, since Activated fires again each time
        /// the form regains focus.
        /// </summary>
        private void frm305_Activated(object sender, System.EventArgs e)
        {
            if (!frmActivated)
            {
                frmActivated = true;
                runFlag = true;
                activated = true;
                timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Clearing runFlag lets RunMonitor end on its next check, and resetting the other flags
        /// lets a later activation start over.
        /// </summary>
        private void frm305_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            activated = false;
            frmActivated = false;
            timer1.Enabled = false;
            timerActived = false;

            // When protocol logging is on, service commands are saved to a CSV named from the ID
            // and hex firmware, and the Modbus module list is updated.
            if (Utility.LogProtocol)
            {
                gIO.SaveServiceCmd(Document.logPath, ID + "_" + Firmware.ToString("X4") + ".csv", ID);
                ModTable.UpdateModbusRegisterSupportModuleList();
            }    

            // Removing works with new delegate instances because delegates compare equal by target
            // and method.
            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
        }
	}
}
