// Stand-ins for the utility's configuration controls: ConfigCtrl (address, type code, data
// format and protocol), dipSwCtrl (the module's DIP switches), WDTCtrl (host watchdog) and
// iniComment. Plain controls sized to sit where the forms put them.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class ConfigCtrl : UserControl
    {
        public string assemName = Utility.assemName;
        public string assemVer = Utility.assemVer;
        CIO gIO;
        Label lbAddress = new Label();
        Label lbTT = new Label();
        Label lbFF = new Label();
        Label lbProtocol = new Label();

        public ConfigCtrl(CIO io, bool offline, bool parity, bool delay, bool modbusEngineer, bool moduleTypeCode)
        {
            gIO = io;
            Size = new Size(300, 120);
            Label[] labels = { lbAddress, lbTT, lbFF, lbProtocol };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Location = new Point(10, 10 + i * 26);
                labels[i].Size = new Size(280, 22);
                Controls.Add(labels[i]);
            }
            ShowConfig();
        }

        void ShowConfig()
        {
            lbAddress.Text = "Address: " + gIO.module.Address + " (0x" + gIO.module.Address.ToString("X2") + ")";
            lbTT.Text = "Type Code (TT): " + gIO.module.TT.ToString("X2");
            lbFF.Text = "Data Format (FF): " + gIO.module.FF.ToString("X2");
            lbProtocol.Text = "Protocol: " + (gIO.useProtocol == 0 ? "DCON" : "Modbus RTU");
        }

        public void GetConfig(ref byte TT, ref byte FF)
        {
            TT = gIO.module.TT;
            FF = gIO.module.FF;
            gIO.FF = FF;
            ShowConfig();
        }

        // Writes format as the module's data format. The module refuses it (non-zero) under
        // hardware configuration, when DIP switch 2 is off. The CIO records and reports the command.
        public short UpdateModuleConfig(byte format)
        {
            string command = "SetConfig FF=" + format.ToString("X2");
            if (!gIO.module.SoftwareConfig)
            {
                gIO.Record(command, "?");
                return -1;
            }
            gIO.module.FF = format;
            gIO.FF = format;
            gIO.Record(command, "!");
            ShowConfig();
            return 0;
        }

        public bool UpdateZTSoftwareConfig(byte[] dip)
        {
            return dip[2] == 1;
        }
    }

    public class dipSwCtrl : UserControl
    {
        CIO gIO;
        Label[] lbSwitch;
        byte[] lastDip;

        public dipSwCtrl(CIO io, bool offline, int height, int noOfSwitch, Color txtColor, bool supportRemoteReset)
        {
            gIO = io;
            Size = new Size(80, height);
            lbSwitch = new Label[noOfSwitch];
            for (int i = 0; i < noOfSwitch; i++)
            {
                lbSwitch[i] = new Label();
                lbSwitch[i].ForeColor = txtColor;
                lbSwitch[i].BorderStyle = BorderStyle.FixedSingle;
                lbSwitch[i].Location = new Point(5, i * (height - 22) / noOfSwitch);
                lbSwitch[i].Size = new Size(70, 22);
                Controls.Add(lbSwitch[i]);
            }
        }

        // The Y of switch i in the parent's coordinates.
        public int SwitchLocation(int i)
        {
            return Top + lbSwitch[i].Top;
        }

        public void UpdateDipSwich(byte[] dip, ref int address, ref bool hwConfig, ref int format, ref int typeCode, ref bool restart)
        {
            bool changed = false;
            for (int i = 0; i < lbSwitch.Length; i++)
            {
                dip[i] = gIO.module.dip[i];
                if (lastDip != null && lastDip[i] != dip[i])
                    changed = true;
                lbSwitch[i].Text = i + (dip[i] == 1 ? "  ON" : "  OFF");
                lbSwitch[i].BackColor = dip[i] == 1 ? Color.LightGreen : Color.White;
            }
            lastDip = (byte[])gIO.module.dip.Clone();
            address = gIO.module.Address;
            hwConfig = !gIO.module.SoftwareConfig;
            format = gIO.module.FF & 3;
            typeCode = gIO.module.TT;
            restart = changed;
        }
    }

    public class WDTCtrl : UserControl
    {
        CIO gIO;
        Label lbWDT = new Label();

        public WDTCtrl(CIO io, bool offline)
        {
            gIO = io;
            Size = new Size(300, 90);
            lbWDT.Location = new Point(10, 10);
            lbWDT.Size = new Size(280, 70);
            Controls.Add(lbWDT);
            UpdateWDT();
        }

        public void UpdateWDT()
        {
            lbWDT.Text = "Host WDT: " + (gIO.module.wdtEnabled ? "Enabled" : "Disabled")
                + "\nTimeout: " + gIO.module.wdtTimeout + " x 0.1 s"
                + "\nStatus: " + (gIO.module.wdtStatus ? "Timeout" : "Normal");
        }
    }

    public class iniComment : UserControl
    {
        public iniComment(CIO io)
        {
            Size = new Size(215, 36);
            Label lbComment = new Label();
            lbComment.Dock = DockStyle.Fill;
            lbComment.Text = "The configuration is written to the I/O module with the button below.";
            Controls.Add(lbComment);
        }
    }
}
