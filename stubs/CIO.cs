// Stand-in for the utility's CIO: one module's connection and the options the utility keeps for
// it, built from a module file. It keeps every command sent in this session with its reply.
using System;
using System.Collections.Generic;
using System.IO;
using Module = IOModule.Module;

namespace LANNOTRA
{
    public class CIO
    {
        public Module module = new Module();
        public bool isOffline = false;
        public bool isRemote = false;
        public int wantSetProtocol = 0;
        // 0 DCON, 1 and up Modbus.
        public int useProtocol = 0;
        public byte FF = 0;
        public int ifDebug = 0;
        // -1 when the module is in no slot.
        public int slotLocate = -1;

        // Command and reply of each exchange, in order.
        public List<string[]> commands = new List<string[]>();

        public CIO(string path)
        {
            global::Utility.ModuleFile f = new global::Utility.ModuleFile(path);
            module.ID = f.Text("ID", null);
            module.Firmware = f.Text("Firmware", "0000");
            module.reading = f.Floats("ai");
            module.aiCh = (short)f.Int("aiCh", module.reading.Length);
            module.doCh = (short)f.Int("doCh", 0);
            module.ru87K = f.Bool("ru87K");
            module.autoConfig = f.Bool("autoConfig");
            float[] dip = f.Floats("dip");
            for (int i = 0; i < dip.Length && i < 4; i++)
                module.dip[i] = (byte)dip[i];
            module.rotary = f.Int("rotary", 0);
            module.rangeLow = f.Float("rangeLow", -10);
            module.rangeHigh = f.Float("rangeHigh", 10);
            module.scale = f.Int("scale", 1000);
            module.TT = f.Hex("TT");
            module.FF = f.Hex("FF");
            module.alarmMode = (short)f.Int("alarmMode", 0);
            module.doStatus = (short)f.Int("doStatus", 0);
            module.soundOff = (short)f.Int("soundOff", 0);
            module.hardwareIndex = (short)f.Int("hardwareIndex", 0);
            module.softwareIndex = (short)f.Int("softwareIndex", 0);
            module.beeper = (ushort)f.Int("beeper", 0);
            module.powerOn = (ushort)f.Int("powerOn", 0);
            module.safe = (ushort)f.Int("safe", 0);
            module.wdtEnabled = f.Bool("wdtEnabled");
            module.wdtTimeout = f.Int("wdtTimeout", 0);
            module.wdtStatus = f.Bool("wdtStatus");

            useProtocol = f.Int("useProtocol", 0);
            wantSetProtocol = f.Int("wantSetProtocol", useProtocol);
            isRemote = f.Bool("isRemote");
            slotLocate = f.Int("slotLocate", -1);
            ifDebug = f.Int("ifDebug", 0);
            FF = module.FF;
            Utility.LogProtocol = f.Bool("LogProtocol");
        }

        // Keeps the command with its reply and reports it as a config event of grade 0 (title the
        // command, message the reply), as the utility's libraries report each command they send.
        public void Record(string command, string reply)
        {
            commands.Add(new string[] { command, reply });
            EventCenter.RaiseConfig(0, command, reply);
        }

        // Writes the session's commands as CSV lines "id,command,reply" to path\fileName.
        public void SaveServiceCmd(string path, string fileName, string id)
        {
            Directory.CreateDirectory(path);
            List<string> lines = new List<string>();
            foreach (string[] cmd in commands)
                lines.Add(id + "," + cmd[0] + "," + cmd[1]);
            File.WriteAllLines(Path.Combine(path, fileName), lines);
        }
    }
}
