/*
 * Checks the leakage window against a stub module built from the LC291 base file plus extra keys.
 * In most tests one step sets a control or a field of io.module, and the next step, a tick later,
 * checks the result once the monitor loop has run. Values read after Show returns show what the
 * window wrote to the module.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;
using static Harness;

// frmLeakage: the leakage detector's monitor and settings.
public class LeakageTests
{
    [Theory]
    [InlineData(0, "352.26")]
    [InlineData(1, "352.3")]
    public void LeakageResistanceShowsChannelZero(int protocol, string shown)
    {
        // The same reading 352.26 shows with two decimals under DCON (0) and rounded to one
        // decimal under Modbus (1).
        Show(Module("LC291", "useProtocol=" + protocol, "ai=352.26"), false, f => Assert.Equal(shown, Find<TextBox>(f, "txtLeakage").Text));
    }

    [Fact]
    public void ThresholdIndexComesFromTheModuleAndIsEditableOnlyUnderSoftwareConfiguration()
    {
        // Switch 2 is off, so the threshold is set by hardware and the combo box stays read-only
        // until a later step turns switch 2 on.
        CIO io = Module("LC291", "dip=0,0,0,1");
        Show(io, false,
            f =>
            {
                Assert.Equal(5, Find<ComboBox>(f, "cboAlarmThreshold").SelectedIndex);
                Assert.False(Find<ComboBox>(f, "cboAlarmThreshold").Enabled);
                io.module.hardwareIndex = 7;
            },
            f =>
            {
                Assert.Equal(7, Find<ComboBox>(f, "cboAlarmThreshold").SelectedIndex);
                io.module.dip[2] = 1;
            },
            f => Assert.True(Find<ComboBox>(f, "cboAlarmThreshold").Enabled));
        // A second run on the same module, with switch 2 still on, opens on 13 rather than the
        // hardware index 7, and a choice of 20 goes to softwareIndex while hardwareIndex keeps 7.
        Show(io, false, f =>
        {
            Assert.Equal(13, Find<ComboBox>(f, "cboAlarmThreshold").SelectedIndex);
            Find<ComboBox>(f, "cboAlarmThreshold").SelectedIndex = 20;
        });
        Assert.Equal(20, io.module.softwareIndex);
        Assert.Equal(7, io.module.hardwareIndex);
    }

    [Fact]
    public void AlarmModeIsWrittenAndSetsTheDOBoxAndClearLatch()
    {
        CIO io = Module("LC291");
        // The combo index is the mode as in Module: 2 Latched leaves only Clear Latch usable, 0
        // Disabled only the DO box, 1 Momentary neither.
        Show(io, false,
            f => Find<ComboBox>(f, "cboAlarmMode").SelectedIndex = 2,
            f =>
            {
                Assert.Equal(2, io.module.alarmMode);
                Assert.False(Find<CheckBox>(f, "ckDO").Enabled);
                Assert.True(Find<Button>(f, "btnClearLatch").Enabled);
                Find<ComboBox>(f, "cboAlarmMode").SelectedIndex = 0;
            },
            f =>
            {
                Assert.Equal(0, io.module.alarmMode);
                Assert.True(Find<CheckBox>(f, "ckDO").Enabled);
                Assert.False(Find<Button>(f, "btnClearLatch").Enabled);
                Find<ComboBox>(f, "cboAlarmMode").SelectedIndex = 1;
            },
            f =>
            {
                Assert.Equal(1, io.module.alarmMode);
                Assert.False(Find<CheckBox>(f, "ckDO").Enabled);
                Assert.False(Find<Button>(f, "btnClearLatch").Enabled);
            });
    }

    [Fact]
    public void BeeperTimeIsReadAndWritten()
    {
        CIO io = Module("LC291");
        Show(io, false,
            f =>
            {
                Assert.Equal("30 sec", Find<ComboBox>(f, "cboBeepTime").Text);
                // The list index equals the beeper value, so index 251 is continuous beeping and
                // is written to the module as 251.
                Find<ComboBox>(f, "cboBeepTime").SelectedIndex = 251;
            },
            f => Assert.Equal("Beep Continuously", Find<ComboBox>(f, "cboBeepTime").Text));
        Assert.Equal(251, io.module.beeper);
    }

    [Theory]
    [InlineData(1, 1, "Red", "Green")]
    [InlineData(0, 0, "White", "White")]
    public void StatusLightsShowTheAlarmAndTheSoundOffButton(int alarmMode, int soundOff, string alarm, string button)
    {
        // doStatus=1 checks the DO box in both cases; an enabled alarm with the button pressed
        // shows red and green, a disabled alarm with the button released shows both white.
        Show(Module("LC291", "doStatus=1", "alarmMode=" + alarmMode, "soundOff=" + soundOff), false, f =>
        {
            Assert.Equal(Color.FromName(alarm), Find<Label>(f, "lbAlarmStatus").BackColor);
            Assert.Equal(Color.FromName(button), Find<Label>(f, "lbBtn").BackColor);
            Assert.True(Find<CheckBox>(f, "ckDO").Checked);
        });
    }

    [Fact]
    public void DOIsSetByHandWhileTheAlarmIsDisabled()
    {
        CIO io = Module("LC291", "alarmMode=0", "doStatus=0");
        // Mono raises CheckStateChanged for CheckState, as a click does, and not for Checked.
        Show(io, false, f => Find<CheckBox>(f, "ckDO").CheckState = CheckState.Checked);
        Assert.Equal(1, io.module.doStatus);
    }

    [Fact]
    public void ClearLatchClearsALatchedAlarm()
    {
        CIO io = Module("LC291", "alarmMode=2", "doStatus=1");
        // Clear Latch on a latched, active alarm sets the module's DO status to 0, and the box is
        // unchecked by the next step.
        Show(io, false, f => Click(f, "btnClearLatch"), f => Assert.False(Find<CheckBox>(f, "ckDO").Checked));
        Assert.Equal(0, io.module.doStatus);
    }

    [Fact]
    public void PowerOnAndSafeValuesAreShownAndSetFromTheDOBox()
    {
        CIO io = Module("LC291", "alarmMode=0", "doStatus=1", "powerOn=0", "safe=1");
        Show(io, false,
            f =>
            {
                // Power On copies the DO box, checked from doStatus=1, into powerOn; doStatus is
                // then cleared so Safe, clicked in the next step, stores 0.
                Click(f, "btnPowerOn");
                io.module.doStatus = 0;
            },
            f =>
            {
                Click(f, "btnSafe");
                // The radio buttons make the DO box show the stored power-on or safe value; while
                // it shows the power-on value, btnPowerOn is disabled.
                Find<RadioButton>(f, "rdoPO").Checked = true;
            },
            f =>
            {
                Assert.Equal("Power On Value", Find<CheckBox>(f, "ckDO").Text);
                Assert.True(Find<CheckBox>(f, "ckDO").Checked);
                Assert.False(Find<Button>(f, "btnPowerOn").Enabled);
                Find<RadioButton>(f, "rdoSA").Checked = true;
            },
            f =>
            {
                Assert.Equal("Safe Value", Find<CheckBox>(f, "ckDO").Text);
                Assert.False(Find<CheckBox>(f, "ckDO").Checked);
            });
        Assert.Equal(1, io.module.powerOn);
        Assert.Equal(0, io.module.safe);
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void AutoConfiguredModulesOnlineCannotSetPowerOnOrSafeValues(bool offline, bool enabled)
    {
        // Auto configuration locks the two buttons only online; offline they stay enabled.
        Show(Module("LC291", "autoConfig=1"), offline, f =>
        {
            Assert.Equal(enabled, Find<Button>(f, "btnPowerOn").Enabled);
            Assert.Equal(enabled, Find<Button>(f, "btnSafe").Enabled);
        });
    }

    [Fact]
    public void HostWatchdogIsRefreshedEachPass()
    {
        CIO io = Module("LC291");
        string before = null;
        Show(io, false,
            f =>
            {
                // Controls[0] of the watchdog control holds its status text; the base file alone
                // gives an enabled watchdog with timeout 100 and normal status.
                before = Find<TabPage>(f, "tbWDT").Controls.OfType<WDTCtrl>().Single().Controls[0].Text;
                // The next step sees Timeout, so the watchdog status is read again on each pass.
                io.module.wdtStatus = true;
            },
            f => Assert.Contains("Status: Timeout", Find<TabPage>(f, "tbWDT").Controls.OfType<WDTCtrl>().Single().Controls[0].Text));
        Assert.Contains("Enabled", before);
        Assert.Contains("Timeout: 100", before);
        Assert.Contains("Status: Normal", before);
    }

    [Theory]
    [InlineData("isRemote=1", "ru87K=0", false)]
    [InlineData("slotLocate=0", "ru87K=0", false)]
    [InlineData("slotLocate=0", "ru87K=1", true)]
    public void RemoteOrSlottedModulesHideTheSwitches(string where, string ru87K, bool switches)
    {
        // A remote module, or slotLocate 0 with ru87K off, hides the switches, base label and
        // switch labels, adds an iniComment and renames the Set button; slotLocate 0 with ru87K on
        // keeps them all.
        Show(Module("LC291", where, ru87K), false, f =>
        {
            TabPage page = Find<TabPage>(f, "tbConfiguration");
            Assert.Equal(switches, page.Controls.OfType<dipSwCtrl>().Single().Visible);
            Assert.Equal(switches, Find<Label>(f, "lbBase").Visible);
            Assert.All(SwitchLabels(f), l => Assert.Equal(switches, l.Visible));
            Assert.Equal(!switches, page.Controls.OfType<iniComment>().Any());
            Assert.Equal(switches ? "Set" : "Write Configurations to I/O Module", Find<Button>(f, "btnSetting").Text);
        });
    }
}
