/*
 * Shows one I/O module's settings in a tabbed window: a ConfigCtrl on the Configuration page, an
 * Event Log page kept only in debug mode, and an About page that lists library versions. The
 * constructor subscribes to EventCenter's config, exception and protocol events, builds the
 * controls, and then adds the ConfigCtrl. Load uses that control to list versions, read the type
 * code and data format, and set the window title. Events are acted on only between the first
 * Activated and Closing, through the activated flag. Closing clears that flag, may save the
 * session's service commands, and removes the three subscriptions.
 */
namespace LANNOTRA
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Var = LANNOTRA.UI.Resource;

	/// <summary>
	/// Generic settings window for any LC module without a window of its own: configuration,
	/// event log and versions. It has no monitor loop.
	/// </summary>
	public class frm_LC : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabAI;
		private System.Windows.Forms.TabPage tbConfiguration;
		private System.Windows.Forms.Button btnSetting;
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
		/// Created in ConfigID and left null if that fails. In that case LoadVer throws inside Load
		/// before GetConfig runs, and the Setting button's handler throws into its own catch.
		/// </summary>
		private ConfigCtrl ioConfig;
        /// <summary>
        /// The module connection passed to the constructor, whose isOffline is overwritten there
        /// with the ifOffline argument.
        /// </summary>
        private CIO gIO;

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
		/// <summary>
		/// Pages are added in the order Configuration, Event Log, About, so TabPages[0] in ConfigID
		/// and SelectedIndex 0 in Load both mean the Configuration page. The Log All Commands box
		/// starts unticked.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabAI = new System.Windows.Forms.TabControl();
			this.tbConfiguration = new System.Windows.Forms.TabPage();
			this.btnSetting = new System.Windows.Forms.Button();
			this.tbEvent = new System.Windows.Forms.TabPage();
			this.ckLogOption = new System.Windows.Forms.CheckBox();
			this.btnSaveEvent = new System.Windows.Forms.Button();
			this.lstEvent = new System.Windows.Forms.ListBox();
			this.btnClear = new System.Windows.Forms.Button();
			this.tbAbout = new System.Windows.Forms.TabPage();
			this.lstAbout = new System.Windows.Forms.ListBox();
			this.btnExit = new System.Windows.Forms.Button();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.tabAI.SuspendLayout();
			this.tbConfiguration.SuspendLayout();
			this.tbEvent.SuspendLayout();
			this.tbAbout.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabAI
			// 
			this.tabAI.Controls.Add(this.tbConfiguration);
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
			this.tbConfiguration.Controls.Add(this.btnSetting);
			this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
			this.tbConfiguration.Name = "tbConfiguration";
			this.tbConfiguration.Size = new System.Drawing.Size(676, 331);
			this.tbConfiguration.Text = "Configuration";
			// 
			// btnSetting
			// 
			this.btnSetting.Location = new System.Drawing.Point(431, 273);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Size = new System.Drawing.Size(215, 28);
			this.btnSetting.TabIndex = 112;
			this.btnSetting.Text = "Set Module Configurations";
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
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
			// frm_LC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(703, 455);
			this.Controls.Add(this.tabAI);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.statusBar);
			this.Name = "frm_LC";
			this.Text = "frm_LC";
			this.Load += new System.EventHandler(this.frm_LC_Load);
			this.Activated += new System.EventHandler(this.frm_LC_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frm_LC_Closing);
			this.tabAI.ResumeLayout(false);
			this.tbConfiguration.ResumeLayout(false);
			this.tbEvent.ResumeLayout(false);
			this.tbAbout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Type code and data format last read by ConfigCtrl.GetConfig. useFF is the value the
        /// Setting button writes back to the module.
        /// </summary>
        byte useTT = 0;
        byte useFF = 0;

        public string assemName = String.Empty;
        public string assemVer = String.Empty;

        /// <summary>
        /// Set by the first Activated and cleared at Closing. While it is false, OnConfigEvent and
        /// OnExceptionMessage drop every event, including those raised during construction or Load,
        /// which comes before Activated.
        /// </summary>
        bool activated = false;
        bool OfflineFlag = false;

        bool supportParity = false;
        bool supportDelay = false;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = false;

        /// <summary>
        /// The subscriptions are made before InitializeComponent and ConfigID, but anything raised
        /// meanwhile is dropped because activated is still false.
        /// </summary>
        public frm_LC(CIO io, bool ifOffline)
        {
            //get assembly information and format the client text with name and version 
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName myAssemblyName = myAssembly.GetName();
            assemName = myAssemblyName.Name;
            assemVer = myAssemblyName.Version.ToString();
            gIO = io;
            gIO.isOffline = ifOffline;

            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);

            InitializeComponent();

            try
            {
                ConfigID();
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Init UI failed ");
            }
        }

        private void OnProtocolChanged(int protocol)
        {
        }
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            // Nothing is shown until the form has been activated, and nothing after it starts
            // closing.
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
        /// <summary>
        /// The module's firmware text read as hex: "A103" gives 0xA103, which the title and the CSV
        /// name print back with X4 as A103, while "12" would print as 0012.
        /// </summary>
        int Firmware
        {
            get
            {
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }
        /// <summary>
        /// Routes by grade. Grades 0 and 4 go to the status bar, and grade 0 also goes to the list
        /// when Log All Commands is ticked. Grades 1, 3 and 5 show a message box and always log.
        /// Grade 2 logs only when the box is ticked, then closes the form. Any other grade is
        /// ignored.
        /// </summary>
        void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:// show no log
                        // The box sits on the Event Log page, so when ConfigID removes that page
                        // it stays unticked and grade 0 messages never reach the list.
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
                    // Fatal error: closes the form.
                    case 2://fatal err
                        if (ckLogOption.Checked)
                            lstEvent.Items.Add(title + "==>" + message);

                        MessageBox.Show(Var.communicationConfigInfo, message);
                        // Close runs frm_LC_Closing, which clears activated and unsubscribes, so
                        // events raised after this are ignored.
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
            }
        }
        /// <summary>
        /// Reads ioConfig's name and version, so it must run after ConfigID has created the
        /// control.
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
            this.Close();
        }
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            short err = 0;

            // The module keeps the data format it has: the format last read is written back
            // with the rest of the configuration.
            try
            {
                err = ioConfig.UpdateModuleConfig(useFF);
                // Any non-zero result closes the form instead of reloading the configuration.
                if (err != 0)
                {
                    this.Close();
                }
                else {
                    // After a successful write, re-reading refreshes useTT, useFF and the
                    // control's display with what the module now reports.
                    ioConfig.GetConfig(ref useTT, ref useFF);
                }
            }
            catch (Exception err1)
            {
                EventCenter.Raise(err1.Message, "Show type code error");
            }
        }
        /// <summary>
        /// Each list line is passed to Document.TLog under the module ID. The list is not cleared,
        /// so saving twice passes the same lines twice.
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
        private void ConfigID()
        {
            try
            {
                // Places the button 30 pixels in from the bottom-right corner of the configuration
                // page.
                btnSetting.Location = new Point(this.tbConfiguration.Width - btnSetting.Width - 30, this.tbConfiguration.Bottom - btnSetting.Height - 30);

                // Only parity and delay support are turned on; Modbus-engineer and type-code
                // support stay false.
                supportDelay = true;
                supportParity = true;
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                // TabPages[0] is the Configuration page because InitializeComponent added it
                // first.
                tabAI.TabPages[0].Controls.Add(ioConfig);

                // In non-debug mode the Event Log tab is removed.
                if (gIO.ifDebug == 0)
                {
                    // The removed page's list still receives grade 1, 3 and 5 messages, but they
                    // can no longer be seen or saved.
                    tabAI.TabPages.Remove(tbEvent);
                }
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "ConfigID failed ");
            }
        }
        private void frm_LC_Load(object sender, System.EventArgs e)
        {
            try
            {
                LoadVer();
                // Fills useTT and useFF. It is skipped when LoadVer throws, which leaves both at
                // 0.
                ioConfig.GetConfig(ref useTT, ref useFF);
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Exception at FormLoad");
            }

            // Sets the title by mode. For ID M1 with firmware A103, remote gives "M1
            // Firmware[A103] [Offline Configuration]", offline gives "M1 [Offline Configuration]",
            // and otherwise the title is "M1 Firmware[A103]".
            if (gIO.isRemote)
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            else if (gIO.isOffline && !gIO.isRemote)
                this.Text = ID + " [Offline Configuration]";
            else
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";

            tabAI.SelectedIndex = 0;
        }

        private void frm_LC_Activated(object sender, System.EventArgs e)
        {
            activated = true;
        }

        private void frm_LC_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cleared first, so that events raised while saving or unsubscribing show no box and
            // touch no control.
            activated = false;

            if (Utility.LogProtocol)
            {
                // The file name is the ID, an underscore and four hex firmware digits, for example
                // M1_A103.csv.
                gIO.SaveServiceCmd(Document.logPath, ID + "_" + Firmware.ToString("X4") + ".csv", ID);
                ModTable.UpdateModbusRegisterSupportModuleList();
            }

            // The events are static, so without removal they would keep this form alive and keep
            // calling it after it closes. A new delegate for the same method on this instance
            // compares equal to the one added in the constructor, so -= removes that one.
            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
        }
	}
}
