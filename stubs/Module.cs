// Stand-in for the I/O module itself (the type of CIO.module). It holds what the module file
// gives and what commands write, and answers with what it holds. Nothing in it depends on the ID.
using System;

namespace IOModule
{
    public class Module
    {
        public string ID;
        public string Firmware = "0000";
        public short aiCh = 0;
        public short doCh = 0;
        public bool ru87K = false;
        public bool autoConfig = false;

        // DIP switches 0..3 (0 or 1) and the rotary switch.
        public byte[] dip = new byte[4];
        public int rotary = 0;

        // Each AI channel's reading in engineering units, the input range, and the integer
        // scale of the register (1000: 12345 is 12.345, 10: 1234 is 123.4).
        public float[] reading = new float[0];
        public float rangeLow = -10;
        public float rangeHigh = 10;
        public int scale = 1000;

        public byte TT = 0;
        public byte FF = 0;

        // 0 Disabled, 1 Momentary, 2 Latched.
        public short alarmMode = 0;
        // Alarm output (DO) status and the sound-off button, 1 for on or pressed.
        public short doStatus = 0;
        public short soundOff = 0;
        // Threshold indexes 0..24 set by hardware and by software.
        public short hardwareIndex = 0;
        public short softwareIndex = 0;
        // 0 disabled, 1..250 seconds, 251 continuous.
        public ushort beeper = 0;
        // One bit per DO channel.
        public ushort powerOn = 0;
        public ushort safe = 0;

        public bool wdtEnabled = false;
        public int wdtTimeout = 0;
        public bool wdtStatus = false;

        // The address set by the switches: 96 plus the rotary switch, plus 16 when switch 1 is on.
        public int Address
        {
            get
            {
                return 96 + rotary + (dip[1] == 1 ? 16 : 0);
            }
        }

        // Switch 2 on allows software configuration.
        public bool SoftwareConfig
        {
            get
            {
                return dip[2] == 1;
            }
        }
    }
}
