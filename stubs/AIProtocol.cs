// Stand-in for the utility's protocol library (AIProtocol) and its AICmd helper. Each call sends
// its command to the module stand-in and records command and reply in the CmdDebug and the CIO,
// which reports them as a config event. 0 is success.
using System;
using LANNOTRA;
using LANNOTRA.Sys;
using Module = IOModule.Module;

namespace Protocol
{
    public static class AIProtocol
    {
        static short Send(CIO io, ref CmdDebug cmd, string command, string reply, short code)
        {
            cmd.command = command;
            cmd.reply = reply;
            io.Record(command, reply);
            return code;
        }

        // eng is the reading, raw the reading times the register scale. Outside the input range
        // the value is still given, with the under- or over-range code. A channel without a
        // reading is one the module lacks: an error.
        public static short ReadAI(CIO io, ref CmdDebug cmd, short ch, short dataFormat, short option, ref float eng, ref short raw)
        {
            Module m = io.module;
            string command = "ReadAI CH" + ch;
            if (ch < 0 || ch >= m.reading.Length)
                return Send(io, ref cmd, command, "?", -1);
            eng = m.reading[ch];
            raw = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(eng * m.scale)));
            short code = 0;
            if (eng < m.rangeLow)
                code = (short)ConstUM.DataFormatUnderrange;
            else if (eng > m.rangeHigh)
                code = (short)ConstUM.DataFormatOverrange;
            return Send(io, ref cmd, command, eng.ToString("+0.000;-0.000"), code);
        }

        public static short GetAI_ChAlarmMode(CIO io, ref CmdDebug cmd, short ch, ref short mode)
        {
            mode = io.module.alarmMode;
            return Send(io, ref cmd, "GetAlarmMode CH" + ch, mode.ToString(), 0);
        }

        // "M" Momentary (1), "L" Latched (2).
        public static short EnableAI_ChAlarmMode(CIO io, ref CmdDebug cmd, short ch, string mode)
        {
            string command = "EnableAlarm CH" + ch + " " + mode;
            int value = "_ML".IndexOf(mode);
            if (value < 1 || mode.Length != 1)
                return Send(io, ref cmd, command, "?", -1);
            io.module.alarmMode = (short)value;
            return Send(io, ref cmd, command, "!", 0);
        }

        public static short DisableAI_ChAlarm(CIO io, ref CmdDebug cmd, short ch)
        {
            io.module.alarmMode = 0;
            return Send(io, ref cmd, "DisableAlarm CH" + ch, "!", 0);
        }

        // software 0 gives the hardware threshold index, 1 the software one.
        public static short GetLeakIndex(CIO io, ref CmdDebug cmd, short software, ref short index)
        {
            index = software == 1 ? io.module.softwareIndex : io.module.hardwareIndex;
            return Send(io, ref cmd, "GetLeakIndex " + software, index.ToString(), 0);
        }

        // Sets the software threshold index, 0..24.
        public static short SetLeakIndex(CIO io, ref CmdDebug cmd, short index)
        {
            string command = "SetLeakIndex " + index;
            if (index < 0 || index > 24)
                return Send(io, ref cmd, command, "?", -1);
            io.module.softwareIndex = index;
            return Send(io, ref cmd, command, "!", 0);
        }

        // The threshold index in force, the DO status (1 on) and the sound-off button (1 pressed).
        public static short GetSimpleAI_AlarmStatus_DIO(CIO io, ref CmdDebug cmd, ref short index, ref short alarmStatus, ref short soundOff)
        {
            Module m = io.module;
            index = m.SoftwareConfig ? m.softwareIndex : m.hardwareIndex;
            alarmStatus = m.doStatus;
            soundOff = m.soundOff;
            return Send(io, ref cmd, "GetAlarmStatus", index + "," + alarmStatus + "," + soundOff, 0);
        }

        // 0 disabled, 1..250 seconds, 251 continuous.
        public static short SetBeeperConfig(CIO io, ref CmdDebug cmd, ushort beeper)
        {
            string command = "SetBeeper " + beeper;
            if (beeper > 251)
                return Send(io, ref cmd, command, "?", -1);
            io.module.beeper = beeper;
            return Send(io, ref cmd, command, "!", 0);
        }

        public static short GetBeeperConfig(CIO io, ref CmdDebug cmd, ref ushort beeper)
        {
            beeper = io.module.beeper;
            return Send(io, ref cmd, "GetBeeper", beeper.ToString(), 0);
        }

        // One bit per DO channel.
        public static short SetPower_Safe_AI(CIO io, ref CmdDebug cmd, ushort powerOn, ushort safe)
        {
            io.module.powerOn = powerOn;
            io.module.safe = safe;
            return Send(io, ref cmd, "SetPowerOnSafe " + powerOn + "," + safe, "!", 0);
        }

        public static short GetPower_Safe_AI(CIO io, ref CmdDebug cmd, ref ushort powerOn, ref ushort safe)
        {
            powerOn = io.module.powerOn;
            safe = io.module.safe;
            return Send(io, ref cmd, "GetPowerOnSafe", powerOn + "," + safe, 0);
        }

        public static short SetAI_DOOutput(CIO io, ref CmdDebug cmd, short ch, short value)
        {
            io.module.doStatus = value;
            return Send(io, ref cmd, "SetDO CH" + ch + " " + value, "!", 0);
        }

        // Only a latched alarm (mode 2) has a latch: its DO status is cleared.
        public static short ClearAI_AlarmLatch(CIO io, ref CmdDebug cmd, short ch, short option)
        {
            if (io.module.alarmMode == 2)
                io.module.doStatus = 0;
            return Send(io, ref cmd, "ClearLatch CH" + ch, "!", 0);
        }
    }
}

namespace LANNOTRA
{
    public static class AICmd
    {
        // Channel AI[0]; after the call AI[3] holds the raw value, and Value[0] the reading
        // under DCON or the raw value under Modbus.
        public static short ReadAI(CIO io, ref CmdDebug debug, int[] AI, float[] Value)
        {
            float eng = 0;
            short raw = 0;
            short code = global::Protocol.AIProtocol.ReadAI(io, ref debug, (short)AI[0], (short)(io.FF & 3), 0, ref eng, ref raw);
            AI[3] = raw;
            Value[0] = io.useProtocol == 0 ? eng : raw;
            return code;
        }
    }
}
