/*
 * Builds a Windows Forms window for one leakage-detection I/O module, reached through a shared CIO
 * object. It shows the module's configuration, DIP switch and WDT panels, reads the module's
 * alarm, beeper, threshold and power-on/safe settings, and writes them back when the user changes
 * a control. Once the form is first activated, a timer starts a polling loop on the UI thread.
 * Each pass of that loop refreshes the DIP switch labels, the leakage reading, the alarm and
 * sound-off state and the WDT panel. The 'activated' flag is shared by all the handlers: it is
 * cleared while the code itself sets controls from module data, so those changes are not sent back
 * as commands.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Var = LANNOTRA.UI.Resource;
using Utility;
using IOModule;
using Protocol;


namespace LANNOTRA
{
    /// <summary>
    /// Lifetime runs as follows: the constructor builds the controls and panels, Load reads the
    /// module settings, the first Activated event starts timer1, the first tick runs RunMonitor
    /// until runFlag is cleared, and Closing stops the loop and unsubscribes from EventCenter.
    /// </summary>
    public class frmLeakage : System.Windows.Forms.Form
    {
        

        /// <summary>
        /// Shared configuration panel; it is the source of the TT/FF codes and of the
        /// software-configuration decision in GetDIPInfo.
        /// </summary>
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private dipSwCtrl dipSW;
        private iniComment iniCtrl;
        private System.Windows.Forms.TabControl tabAI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Label lbBase;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.CheckBox ckLogOption;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Set only after RunMonitor returns, so the timer starts the blocking loop no more than
        /// once.
        /// </summary>
        private bool timerActived = false;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtLeakage;
        private System.Windows.Forms.Label lbLeakage;
        private System.Windows.Forms.ComboBox cboAlarmThreshold;
        private System.Windows.Forms.Label lbSensitive;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboAlarmMode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboBeepTime;
        private System.Windows.Forms.Label lbBtn;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnSafe;
        private System.Windows.Forms.Button btnPowerOn;
        /// <summary>
        /// Module connection passed in by the caller; every protocol call and the ID, Firmware and
        /// channel properties read through it.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// doBit, powerOnBit and safeBit each hold one byte (0 or 1) per DO channel, sized from
        /// DOCh in the constructor.
        /// </summary>
        private byte[] doBit;
        public byte[] powerOnBit;
        public byte[] safeBit;
        private System.Windows.Forms.CheckBox ckDO;
        private System.Windows.Forms.RadioButton rdoSA;
        private System.Windows.Forms.RadioButton rdoPO;
        private System.Windows.Forms.RadioButton rdoDO;
        private System.Windows.Forms.Button btnClearLatch;
        private System.Windows.Forms.Label lbAlarmStatus;

        /// <summary>
        /// Type and format codes, filled by ioConfig.GetConfig during Load.
        /// </summary>
        byte useTT = 0x00;
        byte useFF = 0x00;

        private bool hasWDT = false;
        private bool multiTypeCode = false;
        private bool hasDipSW = true;
        /// <summary>
        /// One entry per DIP switch as reported by dipSW.UpdateDipSwich; RunMonitor reads entries 0
        /// to 3.
        /// </summary>
        private byte[] dipArray = new byte[16];
        private int hardwareAddress = 0;
        private bool hardwareConfig = false;
        private int hardwareFormat = 0;
        private int hardwareTypeCode = 0;

        //for ZT series only
        private bool enableSoftwareConfig = false;
        private bool preSoftwareFlag = false;

        /// <summary>
        /// Low two bits of the module's FF code, passed to ReadAI as the data format.
        /// </summary>
        private short useDataFormat = 0;

        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        bool frmActivated = false;
        /// <summary>
        /// Gate for outgoing commands and event display; cleared around every read that sets
        /// controls, then set again.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Loop condition of RunMonitor; clearing it ends polling on the next pass.
        /// </summary>
        private bool runFlag = false;
        private bool OfflineFlag = false;
        private bool supportParity = false;
        private bool supportDelay = false;
        private bool supportModbusEngineer = false;
        /// <summary>
        /// Four labels placed beside the first four DIP switches, describing each switch's current
        /// meaning.
        /// </summary>
        private Label[] lbBit = new Label[4];
        private bool supportModuleTypeCode = false;

        /// <summary>
        /// Last power-on and safe words read from or written to the module, one bit per DO channel.
        /// </summary>
        private ushort powerONValue = 0;
        private ushort safeValue = 0;

        /// <summary>
        /// Module alarm mode as last read: 0 Disabled, 1 Momentary, 2 Latched, in the order of
        /// cboAlarmMode's items.
        /// </summary>
        public short alarmMode = 0;
        /// <summary>
        /// 25 entries shown as threshold choices; the combo index, not the value, is what is sent
        /// to the module.
        /// </summary>
        public double[] leakTable = new double[25] { 25.019 , 50.005 , 75.076 , 100.053 , 125.300 , 150.518 , 175.242 , 200.789 , 225.776 , 250.455 , 276.694 , 301.324
    , 327.684 , 352.209 , 376.780 , 400.651 , 427.655 , 453.021 , 475.529 , 500.333 , 527.802 , 550.422 , 575.025 , 601.884 , 631.324 };


        private System.ComponentModel.IContainer components = null;
		
        /// <summary>
        /// ifOffline is stored both on the CIO and in OfflineFlag, which the child panels receive.
        /// </summary>
        public frmLeakage(CIO io, bool ifOffline)
        {
            System.Reflection.Assembly exasm = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName asmName = exasm.GetName();
            assemName = asmName.Name;
            assemVer = asmName.Version.ToString();

            gIO = io;
            gIO.isOffline = ifOffline;
            // The DO arrays depend on gIO.module, so gIO has to be assigned before this point.
            doBit = new byte[DOCh];
            powerOnBit = new byte[DOCh];
            safeBit = new byte[DOCh];


            // Controls must exist before ConfigID, which positions and adds panels relative to
            // them.
            InitializeComponent();
            // Handlers are attached here and detached in frmLeakage_Closing; they do nothing until
            // 'activated' is set.
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                OfflineFlag = ifOffline;
                // A failure while building the panels is reported through EventCenter, so the form
                // is still created.
                this.ConfigID();
            }
            catch (Exception exc)
            {
                EventCenter.Raise(exc.Message, "Init UI failed ");
            }
        }

        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {
            }
        }

        private void ConfigID()
        {
            try
            {
                // Anchors the Set button 30 pixels in from the bottom-right corner of the
                // configuration page; the DIP switch and labels are placed relative to it.
                btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);

                hasWDT = true;
                supportModuleTypeCode = false;
                lbBase.Text = "Base =  96 (0x60)";
                multiTypeCode = false;
                supportDelay = true;
                supportParity = true;
                supportModbusEngineer = true;

                // The DIP switch panel gets the height above the Set button and four switches,
                // matching the four lbBit labels.
                dipSW = new dipSwCtrl(gIO, OfflineFlag, btnSetting.Top - tbConfiguration.Top, 4, Color.Black, false);
                tbConfiguration.Controls.Add(dipSW);
                dipSW.Left = btnSetting.Left + btnSetting.Width - dipSW.Width;
                // The base label sits just left of the DIP switch, and each bit label below it in
                // the row returned by SwitchLocation.
                lbBase.Location = new Point(dipSW.Left - lbBase.Width - 5, dipSW.Height - dipSW.Top - lbBase.Height);

                for (int i = 0; i < lbBit.Length; i++)
                {
                    lbBit[i] = new Label();
                    lbBit[i].Size = lbBase.Size;
                    tbConfiguration.Controls.Add(lbBit[i]);
                    lbBit[i].Location = new Point(lbBase.Left, dipSW.SwitchLocation(i));
                }


                // The support flags set above decide which options the configuration panel offers.
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                tabAI.TabPages[0].Controls.Add(ioConfig);

                // For a remote or slot-located module (unless ru87K), the DIP switch display is
                // hidden and an iniComment panel is shown above a wider Set button.
                if ((gIO.isRemote || gIO.slotLocate >= 0) && !gIO.module.ru87K)
                {
                    lbBase.Visible = false;
                    lbBit[0].Visible = false;
                    lbBit[1].Visible = false;
                    lbBit[2].Visible = false;
                    lbBit[3].Visible = false;
                    dipSW.Visible = false;

                    iniCtrl = new iniComment(gIO);
                    tabAI.TabPages[0].Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(btnSetting.Left, btnSetting.Top - btnSetting.Height - 10);
                    btnSetting.Width = iniCtrl.Width;
                    btnSetting.Text = "Write Configurations to I/O Module";
                }
                else
                    btnSetting.Text = "Set";

                if (hasWDT)
                {
                    wdt = new WDTCtrl(gIO, OfflineFlag);

                    // Tabs are located by name because removing a page shifts the indices of those
                    // after it.
                    int i = 0;
                    foreach (TabPage tb in tabAI.TabPages)
                    {
                        if (tb.Name == "tbWDT")
                        {
                            break;
                        }
                        i++;
                    }
                    tabAI.TabPages[i].Controls.Add(wdt);
                    wdt.Top = 0;
                }
                else
                {
                    int i = 0;
                    foreach (TabPage tb in tabAI.TabPages)
                    {
                        if (tb.Name == "tbWDT")
                        {
                            break;
                        }
                        i++;
                    }
                    // Without WDT support the WDT tab is removed rather than left empty.
                    tabAI.TabPages.RemoveAt(i);
                }

                //Debug Command
                if (gIO.ifDebug == 0) //No Debug
                {
                    // With ifDebug at 0 the Event Log tab is removed; lstEvent still exists and
                    // keeps receiving entries.
                    int i = 0;
                    foreach (TabPage tb in tabAI.TabPages)
                    {
                        if (tb.Name == "tbEvent")
                        {
                            break;
                        }
                        i++;
                    }
                    tabAI.TabPages.RemoveAt(i);
                }
            }
            catch (Exception exc)
            {
                EventCenter.Raise(exc.Message, "ConfigID failed ");
            }
        }

        /// <summary>
        /// Writes the configuration panel's settings to the module with a data format value of 0.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            byte dataFormatValue = 0x00;
            short returnCode = 0;
            try
            {
                returnCode = ioConfig.UpdateModuleConfig(dataFormatValue);
                // A nonzero code stops the monitor loop and closes the form; on success the data
                // format is read again.
                if (returnCode != 0)
                {
                    runFlag = false;
                    this.Close();
                }
                else
                {
                    this.LoadConfig(gIO);
                }
            }
            catch (Exception exc)
            {
                EventCenter.Raise(exc.Message, "Show type code error");
            }
        }


        /// <summary>
        /// Re-reads the data format from the CIO after the configuration may have changed.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            gIO = io;
            int protocol = 0;
            if (gIO.isRemote)
                protocol = gIO.wantSetProtocol;
            else
                protocol = gIO.useProtocol;

            // Keeps only the two low bits of FF; for example, FF 0x06 gives a format of 2.
            useDataFormat = (short)(gIO.FF & 0x0003);

        }

        /// <summary>
        /// Writes each event log line to the log through Document.TLog, tagged with the module ID.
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
            catch (Exception exc)
            {
                EventCenter.Raise(exc.Message, "Exception at SaveEventMessage");
            }
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            lstEvent.Items.Clear();
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            runFlag = false;
            this.Close();
        }

        /// <summary>
        /// The timer only launches RunMonitor; it is disabled first so no further ticks arrive
        /// while the loop pumps messages.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (timerActived == false)            
            {                
                runFlag = true;
                this.timer1.Enabled = false;                               
                RunMonitor();
                timerActived = true;
            }            
        }

        /// <summary>
        /// Order matters: the beep and threshold lists must be filled before GetBeepConfig and
        /// GetLeakageIndex select indices in them, and ioConfig.GetConfig fills useTT/useFF before
        /// anything else reads them.
        /// </summary>
        private void frmLeakage_Load(object sender, System.EventArgs e)
        {
            try
            {
                LoadVer();

                this.ioConfig.GetConfig(ref useTT, ref useFF);
                // Beep list: index 0 is disabled, indices 1 to 250 are seconds, and index 251
                // (added after the threshold loop) is continuous; the module's beep value is used
                // directly as the index.
                cboBeepTime.Items.Add("Beep Disabled");
                for (int i = 1; i < 251; i++)
                {
                    cboBeepTime.Items.Add(i.ToString() + " sec");
                }

                for (int i = 0; i < leakTable.Length; i++)
                {
                    // Each threshold entry reads like "[3] 100.053", so its position matches the
                    // index sent with SetLeakIndex.
                    cboAlarmThreshold.Items.Add("[" + i.ToString() + "] " + leakTable[i]);
                }
                cboBeepTime.Items.Add("Beep Continuously");

                LoadConfig(gIO);

                GetBeepConfig();

                GetDIPInfo();

                GetPowerOnSafeConfig();

                LoadAlarmConfig();


            }
            catch (Exception exc)
            {
                EventCenter.Raise(exc.Message, "Exception at FormLoad");
            }

            // The title shows firmware as four hex digits, for example 0x0102 as "0102"; offline
            // local modules show no firmware.
            if (gIO.isRemote)
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            else if (gIO.isOffline && !gIO.isRemote)
                this.Text = ID + " [Offline Configuration]";
            else
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
            tabAI.SelectedIndex = 0;
        }


        /// <summary>
        /// Exception messages are only shown once the form is active and not inside a settings
        /// read.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }


        ////Config event handle////
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    // Grades 0 and 4 share one branch: both update the status bar, and only grade
                    // 0 is also logged, when Log All Commands is checked.
                    case 0:

                    case 4:
                        if (ckLogOption.Checked)
                        {
                            if (grade == 0)
                                lstEvent.Items.Add(title + "==>" + message);
                        }
                        statusBar.Text = title + "==>" + message;
                        break;

                    case 1:
                        MessageBox.Show(message, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;

                    // Grade 2 is treated as a fatal communication problem: it shows the
                    // configuration info message and closes the form, ending the monitor loop.
                    case 2:
                        if (ckLogOption.Checked)
                        {
                            lstEvent.Items.Add(title + "==>" + message);
                        }
                        MessageBox.Show(Var.communicationConfigInfo, message);
                        runFlag = false;
                        this.Close();
                        break;

                    case 3:
                        lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.communicationConfigError, message);
                        break;

                    case 5:
                        MessageBox.Show(Var.possibleInitConfigInfo, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                }

                // Lets the new list entry, status text or message box be painted, since events may
                // arrive during the polling loop.
                Application.DoEvents();
            }

        }

        /// <summary>
        /// Firmware word of the module converted by Utility.ToFirmware, used in the title and the
        /// protocol log file name.
        /// </summary>
        private int Firmware
        {
            get
            {
                return LANNOTRA.Utility.ToFirmware(gIO.module.Firmware);
            }
        }

        private string ID
        {
            get
            {
                return gIO.module.ID;
            }
        }

        private short AICh
        {
            get
            {
                return gIO.module.aiCh;
            }
        }

        private short DOCh
        {
            get
            {
                return gIO.module.doCh;
            }
        }

        /// <summary>
        /// Only the first activation starts polling; later activations, such as returning from a
        /// message box, do nothing.
        /// </summary>
        private void frmLeakage_Activated(object sender, System.EventArgs e)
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
        /// Reads the DIP switches, then lets the configuration panel decide whether software
        /// configuration is on; hardware configuration is always taken as its inverse.
        /// </summary>
        private void GetDIPInfo()
        {
            bool enableClientAutoConfig = false;
            // Fills dipArray and the hardware address, configuration, format and type code by
            // reference.
            dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref enableClientAutoConfig);

            enableSoftwareConfig = ioConfig.UpdateZTSoftwareConfig(dipArray);
            if (enableSoftwareConfig != preSoftwareFlag)
            {
                preSoftwareFlag = enableSoftwareConfig;
            }
            hardwareConfig = !enableSoftwareConfig;

            // The threshold can only be chosen in the UI under software configuration; otherwise
            // it follows the module.
            if (enableSoftwareConfig)
                cboAlarmThreshold.Enabled = true;
            else
                cboAlarmThreshold.Enabled = false;
        }

        /// <summary>
        /// Runs on the UI thread until runFlag is cleared, keeping the form responsive only through
        /// Application.DoEvents at the end of each pass.
        /// </summary>
        private void RunMonitor()
        {
            short returnCode = 0;
            short index = 0;
            string[] DipMsg = new string[4];
            string[] NormalMsg = new string[4];

            // Each switch has two texts: DipMsg when the switch reads 1, NormalMsg when it reads
            // 0.
            DipMsg[3] = "DCON";
            DipMsg[2] = "Software Configure";
            DipMsg[1] = "AA = 96 + Rotoary + 16";
            DipMsg[0] = "INIT True(AA=0)";

            NormalMsg[3] = "Modbus RTU";
            NormalMsg[2] = "Hardware Configure";
            NormalMsg[1] = "AA =96 + Rotoary";
            NormalMsg[0] = "INIT False";


            Sys.CmdDebug myCommand;
            myCommand = new Sys.CmdDebug("ReadAI");
            float engValue = 0;
            short value = 0;

            while (runFlag)
            {
                try
                {
                    if (hasDipSW)
                    {
                        index = 0;
                        this.GetDIPInfo();
                        // Under hardware configuration the threshold is set by the module, so the
                        // combo is refreshed from it on every pass.
                        if (!enableSoftwareConfig)
                        {
                           this.GetLeakageIndex();
                        }

                        // The switch labels and the Set button state are updated only for module
                        // IDs containing "LC".
                        if (gIO.module.ID.IndexOf("LC") >= 0 )
                        {
                            if (dipArray[3] == 1)
                            lbBit[3].Text = DipMsg[3];
                        else
                            lbBit[3].Text = NormalMsg[3];

                        // Switch 2 selects software configuration, and only then can the Set
                        // button be used.
                        if (dipArray[2] == 1)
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
                    }

                    // Every AI channel is read, but only channel 0 is shown.
                    for (short Ch = 0; Ch < gIO.module.aiCh; Ch++)                     
                    {
                        returnCode = AIProtocol.ReadAI(gIO, ref myCommand, Ch, useDataFormat, 0,  ref engValue,  ref value);
                        if (returnCode == 0)
                        {
                            if (Ch == 0)
                            {
                                // Protocol 0 shows the engineering value; otherwise the raw value
                                // is divided by 10, so 1234 shows as 123.4.
                                if (gIO.useProtocol == 0)
                                    txtLeakage.Text = engValue.ToString();
                                else
                                    txtLeakage.Text = (value / 10f).ToString();
                            }

                        }
                    }

                                   
                    // Alarm state is read before the WDT panel is refreshed on each pass.
                    this.GetSoundOffStatus();
                    this.wdt.UpdateWDT();                    

                    // Offline mode waits an extra 10 ms per pass, 15 ms in all.
                    if (gIO.isOffline)
                        System.Threading.Thread.Sleep(10);

                    System.Threading.Thread.Sleep(5);
                    Application.DoEvents();
                }
                catch (Exception exc)
                {
                    // Any exception ends the loop after the message; polling is not restarted,
                    // because timerActived is then set.
                    MessageBox.Show(exc.Message, "Exception happened at Step " + index.ToString());
                    return;
                }
            }
        }        

        /// <summary>
        /// Reads the alarm mode of channel 0 and sets the mode combo, the DO checkbox and the Clear
        /// Latch button from it, then refreshes the threshold.
        /// </summary>
        private void LoadAlarmConfig()
        {
            Sys.CmdDebug prevCommand = new Sys.CmdDebug("");
            // This local shadows the field until it is copied into this.alarmMode below.
            short alarmMode = 0; 
            // Cleared so setting cboAlarmMode does not send the mode straight back to the module.
            activated = false;

            short returnCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref prevCommand, 0, ref alarmMode);
            if (returnCode == 0)
            {
                cboAlarmMode.SelectedIndex = alarmMode;
                this.alarmMode = alarmMode;
                // The DO checkbox can only drive the output when the alarm is disabled (mode 0).
                if ( this.alarmMode == 0 )
                    ckDO.Enabled = true;
                else
                    ckDO.Enabled = false;

                // Clear Latch is only usable in Latched mode (2).
                if (alarmMode == 2)
                    btnClearLatch.Enabled = true;
                else
                    btnClearLatch.Enabled = false;

                this.GetLeakageIndex();
            }

            activated = true;
        }

        /// <summary>
        /// Asks the module for the threshold index, passing 1 under software configuration and 0
        /// under hardware, and selects that index in the combo.
        /// </summary>
        private void GetLeakageIndex()
        {
            Sys.CmdDebug prevCommand = new Sys.CmdDebug("");
            short index = 0;
            short software = 0;
            if (this.enableSoftwareConfig)
                software = 1;
            else
                software = 0;

            short returnCode = AIProtocol.GetLeakIndex(gIO, ref prevCommand, software, ref index);
            if (returnCode == 0)
            {
                cboAlarmThreshold.SelectedIndex = index;
            }
        }

        private void cboAlarmThreshold_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Under hardware configuration the monitor sets the index from the module with
            // 'activated' true, so only a choice under software configuration is sent.
            if (activated && enableSoftwareConfig)
            {
                Sys.CmdDebug prevCommand = new Sys.CmdDebug("");
                short returnCode = AIProtocol.SetLeakIndex(gIO, ref prevCommand, (short)cboAlarmThreshold.SelectedIndex);
                if (returnCode == 0)
                    this.GetLeakageIndex();
            }
        }

        /// <summary>
        /// Reads the alarm and sound-off status and refreshes the DO area according to the selected
        /// radio button; radio changes take effect on the next pass, as they have no handlers.
        /// </summary>
        private void GetSoundOffStatus()
        {
            Sys.CmdDebug prevCommand = new Sys.CmdDebug("");
            short alarmStatus = 0;
            short SoundOffStatus = 0;
            short index = 0;

            // Cleared so setting ckDO.Checked below does not write the DO output.
            activated = false;
            short returnCode = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref prevCommand, ref index, ref alarmStatus, ref SoundOffStatus);
            if (returnCode == 0)
            {
                // Green means the sound-off button reports 1.
                if (SoundOffStatus == 1)
                    this.lbBtn.BackColor = Color.Green;
                else
                    this.lbBtn.BackColor = Color.White;

                if (this.rdoDO.Checked)
                {
                    // Power-on and safe buttons stay disabled while an online module is in
                    // auto-config.
                    if (gIO.module.autoConfig && !gIO.isOffline)
                    {
                        btnPowerOn.Enabled = false;
                        btnSafe.Enabled = false;
                    }
                    else
                    {
                        btnPowerOn.Enabled = true;
                        btnSafe.Enabled = true;
                    }

                    if (this.alarmMode == 0)
                        ckDO.Enabled = true;

                    ckDO.Text = "DO Status";
                    if (alarmStatus == 1)
                    {
                        ckDO.Checked = true;
                        // The alarm light turns red only when an alarm mode is set; with alarm
                        // disabled the DO bit just shows the output.
                        if (this.alarmMode != 0)
                            lbAlarmStatus.BackColor = Color.Red;
                    }
                    else
                    {
                        ckDO.Checked = false;
                        lbAlarmStatus.BackColor = Color.White;
                    }
                }
                else if ( this.rdoPO.Checked || this.rdoSA.Checked )
                {
                    btnPowerOn.Enabled = false;
                    btnSafe.Enabled = false;
                    // In the power-on or safe views the checkbox shows a stored value, so it is
                    // refreshed from the module and the set buttons are disabled.
                    this.GetPowerOnSafeConfig();
                }


            }

            activated = true;
        }

        private void LoadVer()
        {
            // Lists the name and version of each library the form uses on the About tab.
            lstAbout.Items.Add(assemName + ".dll Version :" + this.assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
        }

        private void frmLeakage_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clearing runFlag ends RunMonitor's loop on its next check, and timerActived is
            // reset.
            runFlag = false;
            activated = false;
            frmActivated = false;

            timer1.Enabled = false;
            timerActived = false;

            // When protocol logging is on, the commands sent are saved as ID_FFFF.csv, with the
            // firmware in four hex digits, and the Modbus register list is updated.
            if (Utility.LogProtocol)
            {
                gIO.SaveServiceCmd(Document.logPath, ID + "_" + Firmware.ToString("X4") + ".csv", ID);
                ModTable.UpdateModbusRegisterSupportModuleList();
            }
            // Removal with a new delegate works because delegates compare equal by target and
            // method.
            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
        }

        

        /// <summary>
        /// Sends the selected beep index to the module and reads it back, so the combo shows what
        /// the module accepted.
        /// </summary>
        private void cboBeepTime_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (activated)
            {
                ushort selectedIndex = (ushort)cboBeepTime.SelectedIndex;
                Sys.CmdDebug prevCommand = new Sys.CmdDebug("");
                short returnCode = AIProtocol.SetBeeperConfig(gIO, ref prevCommand, selectedIndex);
                if (returnCode == 0)
                {
                    this.GetBeepConfig();
                }
            }
        }

        /// <summary>
        /// Cleared while setting the combo so its change handler does not send the value back.
        /// </summary>
        private void GetBeepConfig()
        {
            activated = false;
            Sys.CmdDebug prevCommand = new Sys.CmdDebug("");
            ushort beepConfig = 0;
            short returnCode = AIProtocol.GetBeeperConfig(gIO, ref prevCommand, ref beepConfig);
            if (returnCode == 0)
                cboBeepTime.SelectedIndex = beepConfig;

            activated = true;
        }

        /// <summary>
        /// Index 0 disables the channel 0 alarm; indices 1 and 2 enable it with "M" or "L" from the
        /// mode array.
        /// </summary>
        private void cboAlarmMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string[] mode = { "D", "M", "L" };
            if (activated)
            {
                Sys.CmdDebug prevCommand = new Sys.CmdDebug("");
                short returnCode = -1;

                int modeOption = cboAlarmMode.SelectedIndex;

                if ( modeOption == 0 )
                    returnCode = AIProtocol.DisableAI_ChAlarm(gIO, ref prevCommand, 0);
                else
                    returnCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref prevCommand, 0, mode[cboAlarmMode.SelectedIndex]);
                // On success, reloading re-reads the mode and updates the DO checkbox and Clear
                // Latch button.
                if (returnCode == 0)
                    this.LoadAlarmConfig();

            }
        }

        /// <summary>
        /// Packs powerOnBit and safeBit into one word each, bit i from channel i, and writes both
        /// together; for 4 channels with bits {1,0,1,0} the word is 1 + 4 = 5.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short returnValue = 0;
            Sys.CmdDebug myCommand;
            myCommand = new Sys.CmdDebug("SetPower_Safe_AI");
            ushort powerOnValue = 0x0000;
            ushort safeValue = 0x0000;
            for (int i = 0; i < this.DOCh; i++)
                powerOnValue += (ushort)(powerOnBit[i] << i);

            for (int i = 0; i < this.DOCh; i++)
                safeValue += (ushort)(safeBit[i] << i);

            returnValue = AIProtocol.SetPower_Safe_AI(gIO, ref myCommand, powerOnValue, safeValue);
            if (returnValue == 0)
            {
                // The stored words change only when the module accepts the write.
                this.powerONValue = powerOnValue;
                this.safeValue = safeValue;
            }

            return returnValue;
        }
        /// <summary>
        /// Reads both words from the module, splits them into the bit arrays and shows the power-on
        /// or safe bit in ckDO for whichever radio button is selected.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {

            short returnValue = 0;
            ushort powerOnValue = 0x0000;
            ushort safeValue = 0x0000;
            Sys.CmdDebug myCommand;
            myCommand = new Sys.CmdDebug("GetPower_Safe_AI");
            returnValue = AIProtocol.GetPower_Safe_AI(gIO, ref myCommand, ref powerOnValue, ref safeValue);

            // The values are stored and split into bits only when the read succeeds. Otherwise
            // the values last read are kept.
            if (returnValue == 0)
            {
                this.powerONValue = powerOnValue;
                this.safeValue = safeValue;

                Protocol.toBinary((uint)powerOnValue, gIO.module.doCh, powerOnBit);
                Protocol.toBinary((uint)safeValue, gIO.module.doCh, safeBit);
            }

            for (short ch = 0; ch < this.DOCh; ch++)
            {
                // The checkbox is disabled in these views so the shown value cannot be toggled as
                // a live DO command.
                this.ckDO.Enabled = false;
                if ( this.rdoPO.Checked )
                {
                    ckDO.Text = "Power On Value";
                    if (powerOnBit[ch] == 1)
                        ckDO.Checked = true;
                    else
                        ckDO.Checked = false;
                }
                else if ( this.rdoSA.Checked)
                {
                    ckDO.Text = "Safe Value";
                    if (safeBit[ch] == 1)
                        ckDO.Checked = true;
                    else
                        ckDO.Checked = false;
                }
            }     

            return returnValue;
        }

        /// <summary>
        /// When active, the tick writes 1 or 0 to DO channel 0; code-driven changes are made with
        /// 'activated' cleared and send nothing.
        /// </summary>
        private void ckDO_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (activated)
            {
                Sys.CmdDebug myCommand;
                myCommand = new Sys.CmdDebug("");

                if (ckDO.Checked)
                    AIProtocol.SetAI_DOOutput(gIO, ref myCommand, 0, 1);
                else
                    AIProtocol.SetAI_DOOutput(gIO, ref myCommand, 0, 0);   
            }
        }

        /// <summary>
        /// Clears the alarm latch of channel 0.
        /// </summary>
        private void btnClearLatch_Click(object sender, System.EventArgs e)
        {
            Sys.CmdDebug myCommand;
            myCommand = new Sys.CmdDebug("");
            AIProtocol.ClearAI_AlarmLatch(gIO, ref myCommand, 0, 0);
        }

        /// <summary>
        /// In the DO view, channel 0's power-on bit is taken from the checkbox; the safe word sent
        /// alongside is the last value held in safeBit.
        /// </summary>
        private void btnPowerOn_Click(object sender, System.EventArgs e)
        {
            if (this.rdoDO.Checked)
            {
                if (ckDO.Checked)
                    powerOnBit[0] = 1;
                else
                    powerOnBit[0] = 0;
            }

            this.SetPowerOnSafeValue();
        }

        /// <summary>
        /// Same as the power-on button, but channel 0's safe bit is taken from the checkbox and the
        /// power-on word is sent unchanged.
        /// </summary>
        private void btnSafe_Click(object sender, System.EventArgs e)
        {
            if ( this.rdoDO.Checked )
            {
                if (ckDO.Checked)
                    safeBit[0] = 1;
                else
                    safeBit[0] = 0;
            }
            this.SetPowerOnSafeValue();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer containers are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.lbBase = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.rdoSA = new System.Windows.Forms.RadioButton();
            this.rdoPO = new System.Windows.Forms.RadioButton();
            this.rdoDO = new System.Windows.Forms.RadioButton();
            this.btnClearLatch = new System.Windows.Forms.Button();
            this.lbAlarmStatus = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnSafe = new System.Windows.Forms.Button();
            this.btnPowerOn = new System.Windows.Forms.Button();
            this.ckDO = new System.Windows.Forms.CheckBox();
            this.lbBtn = new System.Windows.Forms.Label();
            this.cboBeepTime = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cboAlarmMode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLeakage = new System.Windows.Forms.TextBox();
            this.lbLeakage = new System.Windows.Forms.Label();
            this.cboAlarmThreshold = new System.Windows.Forms.ComboBox();
            this.lbSensitive = new System.Windows.Forms.Label();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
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
            this.tabAI.Controls.Add(this.tbWDT);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbAbout);
            this.tabAI.Location = new System.Drawing.Point(3, 3);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(763, 360);
            this.tabAI.TabIndex = 131;
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.lbBase);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(755, 331);
            this.tbConfiguration.Text = "Configuration";
            // 
            // lbBase
            // 
            this.lbBase.BackColor = System.Drawing.Color.White;
            this.lbBase.Location = new System.Drawing.Point(489, 274);
            this.lbBase.Name = "lbBase";
            this.lbBase.Size = new System.Drawing.Size(120, 22);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(255, 274);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(215, 28);
            this.btnSetting.TabIndex = 112;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.rdoSA);
            this.tbAI.Controls.Add(this.rdoPO);
            this.tbAI.Controls.Add(this.rdoDO);
            this.tbAI.Controls.Add(this.btnClearLatch);
            this.tbAI.Controls.Add(this.lbAlarmStatus);
            this.tbAI.Controls.Add(this.label6);
            this.tbAI.Controls.Add(this.btnSafe);
            this.tbAI.Controls.Add(this.btnPowerOn);
            this.tbAI.Controls.Add(this.ckDO);
            this.tbAI.Controls.Add(this.lbBtn);
            this.tbAI.Controls.Add(this.cboBeepTime);
            this.tbAI.Controls.Add(this.label5);
            this.tbAI.Controls.Add(this.cboAlarmMode);
            this.tbAI.Controls.Add(this.label3);
            this.tbAI.Controls.Add(this.label2);
            this.tbAI.Controls.Add(this.label1);
            this.tbAI.Controls.Add(this.txtLeakage);
            this.tbAI.Controls.Add(this.lbLeakage);
            this.tbAI.Controls.Add(this.cboAlarmThreshold);
            this.tbAI.Controls.Add(this.lbSensitive);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(755, 331);
            this.tbAI.Text = "AI";
            // 
            // rdoSA
            // 
            this.rdoSA.Location = new System.Drawing.Point(16, 287);
            this.rdoSA.Name = "rdoSA";
            this.rdoSA.Size = new System.Drawing.Size(158, 16);
            this.rdoSA.TabIndex = 179;
            this.rdoSA.Text = "Read Safe Value";
            // 
            // rdoPO
            // 
            this.rdoPO.Location = new System.Drawing.Point(16, 265);
            this.rdoPO.Name = "rdoPO";
            this.rdoPO.Size = new System.Drawing.Size(158, 16);
            this.rdoPO.TabIndex = 179;
            this.rdoPO.Text = "Read Power On Value";
            // 
            // rdoDO
            // 
            this.rdoDO.Checked = true;
            this.rdoDO.Location = new System.Drawing.Point(16, 243);
            this.rdoDO.Name = "rdoDO";
            this.rdoDO.Size = new System.Drawing.Size(158, 16);
            this.rdoDO.TabIndex = 179;
            this.rdoDO.Text = "Read DO";
            // 
            // btnClearLatch
            // 
            this.btnClearLatch.Location = new System.Drawing.Point(573, 130);
            this.btnClearLatch.Name = "btnClearLatch";
            this.btnClearLatch.Size = new System.Drawing.Size(97, 22);
            this.btnClearLatch.TabIndex = 178;
            this.btnClearLatch.Text = "Clear Latch";
            this.btnClearLatch.Click += new System.EventHandler(this.btnClearLatch_Click);
            // 
            // lbAlarmStatus
            // 
            this.lbAlarmStatus.BackColor = System.Drawing.Color.White;
            this.lbAlarmStatus.Location = new System.Drawing.Point(536, 130);
            this.lbAlarmStatus.Name = "lbAlarmStatus";
            this.lbAlarmStatus.Size = new System.Drawing.Size(20, 19);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(373, 127);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 20);
            this.label6.Text = "Alarm Status";
            // 
            // btnSafe
            // 
            this.btnSafe.Location = new System.Drawing.Point(194, 213);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(133, 24);
            this.btnSafe.TabIndex = 173;
            this.btnSafe.Text = "Set to [Safe Value]";
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // btnPowerOn
            // 
            this.btnPowerOn.Location = new System.Drawing.Point(16, 213);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(169, 24);
            this.btnPowerOn.TabIndex = 172;
            this.btnPowerOn.Text = "Set to [Power-On Value]";
            this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
            // 
            // ckDO
            // 
            this.ckDO.Location = new System.Drawing.Point(16, 189);
            this.ckDO.Name = "ckDO";
            this.ckDO.Size = new System.Drawing.Size(183, 18);
            this.ckDO.TabIndex = 171;
            this.ckDO.Text = "DO for Alarm Output";
            this.ckDO.CheckStateChanged += new System.EventHandler(this.ckDO_CheckStateChanged);
            // 
            // lbBtn
            // 
            this.lbBtn.BackColor = System.Drawing.Color.White;
            this.lbBtn.Location = new System.Drawing.Point(536, 53);
            this.lbBtn.Name = "lbBtn";
            this.lbBtn.Size = new System.Drawing.Size(20, 19);
            // 
            // cboBeepTime
            // 
            this.cboBeepTime.Location = new System.Drawing.Point(205, 52);
            this.cboBeepTime.Name = "cboBeepTime";
            this.cboBeepTime.Size = new System.Drawing.Size(113, 23);
            this.cboBeepTime.TabIndex = 169;
            this.cboBeepTime.SelectedIndexChanged += new System.EventHandler(this.cboBeepTime_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(18, 130);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(167, 19);
            this.label5.Text = "Alarm Mode";
            // 
            // cboAlarmMode
            // 
            this.cboAlarmMode.Items.Add("Disabled");
            this.cboAlarmMode.Items.Add("Momentary");
            this.cboAlarmMode.Items.Add("Latched");
            this.cboAlarmMode.Location = new System.Drawing.Point(205, 124);
            this.cboAlarmMode.Name = "cboAlarmMode";
            this.cboAlarmMode.Size = new System.Drawing.Size(113, 23);
            this.cboAlarmMode.TabIndex = 162;
            this.cboAlarmMode.SelectedIndexChanged += new System.EventHandler(this.cboAlarmMode_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(373, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(156, 20);
            this.label3.Text = "Sound Off Button Status";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(183, 20);
            this.label2.Text = "Beeper On Alarm Time";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(324, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 21);
            this.label1.Text = "ohm";
            // 
            // txtLeakage
            // 
            this.txtLeakage.Location = new System.Drawing.Point(205, 16);
            this.txtLeakage.Name = "txtLeakage";
            this.txtLeakage.Size = new System.Drawing.Size(113, 23);
            this.txtLeakage.TabIndex = 149;
            this.txtLeakage.Text = "  ";
            // 
            // lbLeakage
            // 
            this.lbLeakage.Location = new System.Drawing.Point(16, 18);
            this.lbLeakage.Name = "lbLeakage";
            this.lbLeakage.Size = new System.Drawing.Size(183, 20);
            this.lbLeakage.Text = "Leakage Detect Resistance";
            // 
            // cboAlarmThreshold
            // 
            this.cboAlarmThreshold.Location = new System.Drawing.Point(207, 87);
            this.cboAlarmThreshold.Name = "cboAlarmThreshold";
            this.cboAlarmThreshold.Size = new System.Drawing.Size(111, 23);
            this.cboAlarmThreshold.TabIndex = 148;
            this.cboAlarmThreshold.SelectedIndexChanged += new System.EventHandler(this.cboAlarmThreshold_SelectedIndexChanged);
            // 
            // lbSensitive
            // 
            this.lbSensitive.Location = new System.Drawing.Point(18, 89);
            this.lbSensitive.Name = "lbSensitive";
            this.lbSensitive.Size = new System.Drawing.Size(183, 21);
            this.lbSensitive.Text = "Threshold Index (Sensitivity)";
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(755, 331);
            this.tbWDT.Text = "Host WDT";
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(755, 331);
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
            this.tbAbout.Size = new System.Drawing.Size(755, 331);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(11, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(622, 242);
            this.lstAbout.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 403);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(769, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(4, 369);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(87, 28);
            this.btnExit.TabIndex = 133;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmLeakage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(769, 427);
            this.Controls.Add(this.tabAI);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Name = "frmLeakage";
            this.Text = "frmLeakage";
            this.Load += new System.EventHandler(this.frmLeakage_Load);
            this.Activated += new System.EventHandler(this.frmLeakage_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmLeakage_Closing);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
