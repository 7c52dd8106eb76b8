// Stand-ins for the utility's small libraries: Utility, IOModule and Protocol (their names and
// versions and the helpers the plug-in calls), ConstUM, CmdDebug, the message resources, IPlugin,
// EventCenter, Document and ModTable.
using System;
using System.Collections.Generic;
using System.IO;

namespace LANNOTRA
{
    public interface IPlugin
    {
        void Execute(CIO io, bool ifOffline);
    }

    public enum ConstUM
    {
        DataFormatUnderrange = 0x101,
        DataFormatOverrange = 0x102
    }

    public static class Utility
    {
        public static string assemName = typeof(Utility).Assembly.GetName().Name;
        public static string assemVer = typeof(Utility).Assembly.GetName().Version.ToString();
        public static bool LogProtocol = false;

        // "A103" gives 0xA103; text that is not hex digits gives 0.
        public static int ToFirmware(string firmware)
        {
            int value = 0;
            int.TryParse(firmware, System.Globalization.NumberStyles.AllowHexSpecifier, null, out value);
            return value;
        }

        public static string Float2Str(float value, int digits)
        {
            return value.ToString("F" + digits);
        }
    }

    public static class IOModule
    {
        public static string assemName = Utility.assemName;
        public static string assemVer = Utility.assemVer;
    }

    public static class Protocol
    {
        public static string assemName = Utility.assemName;
        public static string assemVer = Utility.assemVer;

        // bits[i] = bit i of value, for i < count.
        public static void toBinary(uint value, short count, byte[] bits)
        {
            for (int i = 0; i < count; i++)
                bits[i] = (byte)((value >> i) & 1);
        }
    }

    public static class EventCenter
    {
        public delegate void ConfigEventHandler(int grade, string title, string message);
        public delegate void ExceptionHandler(string exceptionSource, string msg);
        public delegate void ProtocolChangedHandler(int protocol);

        public static event ConfigEventHandler doConfigEvent;
        public static event ExceptionHandler ExceptionEvent;
        public static event ProtocolChangedHandler ProtocolChangedEvent;

        public static void Raise(string source, string message)
        {
            if (ExceptionEvent != null)
                ExceptionEvent(source, message);
        }

        public static void RaiseConfig(int grade, string title, string message)
        {
            if (doConfigEvent != null)
                doConfigEvent(grade, title, message);
        }
    }

    public static class Document
    {
        // The folder log_report beside the program.
        public static string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log_report");

        // Appends the text, with the time, as a line of logPath\<id>.log.
        public static void TLog(string id, string text)
        {
            Directory.CreateDirectory(logPath);
            File.AppendAllText(Path.Combine(logPath, id + ".log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
        }
    }

    public static class ModTable
    {
        // Rewrites logPath\ModbusModuleList.txt with the module IDs that have a saved
        // service-command file ID_FIRMWARE.csv in logPath.
        public static void UpdateModbusRegisterSupportModuleList()
        {
            SortedSet<string> ids = new SortedSet<string>();
            foreach (string file in Directory.GetFiles(Document.logPath, "*_*.csv"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                ids.Add(name.Substring(0, name.LastIndexOf('_')));
            }
            File.WriteAllLines(Path.Combine(Document.logPath, "ModbusModuleList.txt"), ids);
        }
    }
}

namespace LANNOTRA.Sys
{
    public class CmdDebug
    {
        public string name;
        public string command = "";
        public string reply = "";

        public CmdDebug(string name)
        {
            this.name = name;
        }
    }
}

namespace LANNOTRA.UI
{
    public static class Resource
    {
        public static string communicationConfigInfo = "Communication failed. Check the module's configuration and connection.";
        public static string communicationConfigError = "Communication error. Check the cable, the baud rate and the address.";
        public static string possibleInitConfigInfo = "The module does not answer at this address. Try it in INIT mode.";
    }
}
