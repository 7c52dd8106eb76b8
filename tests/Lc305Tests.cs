/*
 * Checks the 305 window's analog input boxes and switch labels, under DCON and Modbus, with module
 * files built on the LC305 base file.
 */
using System.Linq;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;
using static Harness;

// frm305's monitor: analog inputs and DIP switches.
public class Lc305Tests
{
    /// <summary>
    /// Reads txtAI0 to txtAI4 in order; Find throws unless each name matches exactly one control.
    /// </summary>
    static string[] Inputs(Form f)
    {
        return Enumerable.Range(0, 5).Select(i => Find<TextBox>(f, "txtAI" + i).Text).ToArray();
    }

    [Fact]
    public void LiveAnalogInputsShowEachChannel()
    {
        string[] shown = null;
        // Five channels, four readings: the fifth does not answer.
        Show(Module("LC305", "aiCh=5", "ai=1.234,-2.5,12.345,-11"), false, f => shown = Inputs(f));
        // Each reading is signed and padded to two integer digits and three decimals; 12.345 and
        // -11 carry range tags, and the fifth box, with no reading, stays empty.
        Assert.Equal(new[] { "+01.234", "-02.500", "12.345 [ExceedRange]", "-11.000 [UnderRange]", "" }, shown);
    }

    [Fact]
    public void ModbusShowsTheRawValueFirstAndNoSwitches()
    {
        string[] shown = null;
        Show(Module("LC305", "useProtocol=1", "ai=1.234,-2.5"), false, f =>
        {
            shown = Inputs(f);
            Assert.False(Find<Label>(f, "lbBase").Visible);
            Assert.Empty(Find<TabPage>(f, "tbConfiguration").Controls.OfType<dipSwCtrl>());
            Assert.Empty(SwitchLabels(f));
        });
        // Under Modbus the register value comes first, 1.234 showing as 01234, with the
        // engineering value in brackets.
        Assert.Equal(new[] { "01234 [+01.234]", "-02500 [-02.500]" }, shown.Take(2));
    }

    [Theory]
    [InlineData("LC305")]
    [InlineData("LC291")]
    public void SwitchLabelsAndTheSetButtonFollowTheSwitches(string id)
    {
        CIO io = Module(id, "dip=1,1,0,0");
        Show(io, false,
            f =>
            {
                Assert.Equal(new[] { "INIT True(AA=0)", "AA = 96 + Rotoary + 16", "Hardware Configure", "Modbus RTU" }, SwitchLabels(f).Select(l => l.Text));
                Assert.False(Find<Button>(f, "btnSetting").Enabled);
                Assert.Equal("Base =  96 (0x60)", Find<Label>(f, "lbBase").Text);
                Assert.True(Find<TabPage>(f, "tbConfiguration").Controls.OfType<dipSwCtrl>().Single().Visible);
                // Turns switches 0 and 1 off and 2 and 3 on; the second step checks that the
                // labels and the Set button follow on the next pass.
                io.module.dip = new byte[] { 0, 0, 1, 1 };
            },
            f =>
            {
                Assert.Equal(new[] { "INIT False", "AA =96 + Rotoary", "Software Configure", "DCON" }, SwitchLabels(f).Select(l => l.Text));
                Assert.True(Find<Button>(f, "btnSetting").Enabled);
            });
    }
}
