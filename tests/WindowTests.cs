/*
 * Runs each of the three windows through Harness.Run or Show and checks what they share: which
 * window Execute opens, the title, the Set command, the event log, config events, the about list
 * and what Exit saves. Each io.commands entry is a command and its reply, "!" in an accepted case
 * and "?" in a refused one.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;
using static Harness;

// What the three windows share: which window opens, title, configuration, event log, about, exit.
public class WindowTests
{
    [Theory]
    [InlineData("LC305", "frm305")]
    [InlineData("LC291", "frmLeakage")]
    [InlineData("LC200", "frm_LC")]
    public void ExecuteOpensTheWindowOfTheModuleID(string id, string window)
    {
        string name = null;
        Show(Module(id), false, f => name = f.Name);
        Assert.Equal(window, name);
    }

    [Fact]
    public void AWindowThatFailsToLoadIsReportedWithTheID()
    {
        string reported = null;
        EventCenter.ExceptionHandler log = (source, msg) => reported = source;
        EventCenter.ExceptionEvent += log;
        // A negative DO count makes frmLeakage's constructor throw.
        Assert.Equal(0, Run(Module("LC291", "doCh=-1"), false, f => { }));
        EventCenter.ExceptionEvent -= log;
        // The reported source is the ID joined directly to the failure text, with no separator.
        Assert.Equal("LC291Load Form Failed", reported);
    }

    [Theory]
    [InlineData("LC305", "isRemote=0", false, "LC305 Firmware[A103]")]
    [InlineData("LC305", "isRemote=0", true, "LC305 [Offline Configuration]")]
    [InlineData("LC305", "isRemote=1", true, "LC305 Firmware[A103] [Offline Configuration]")]
    [InlineData("LC291", "isRemote=0", false, "LC291 Firmware[B201]")]
    [InlineData("LC291", "isRemote=0", true, "LC291 [Offline Configuration]")]
    [InlineData("LC291", "isRemote=1", false, "LC291 Firmware[B201] [Offline Configuration]")]
    [InlineData("LC200", "isRemote=0", false, "LC200 Firmware[A010]")]
    [InlineData("LC200", "isRemote=0", true, "LC200 [Offline Configuration]")]
    [InlineData("LC200", "isRemote=1", false, "LC200 Firmware[A010] [Offline Configuration]")]
    public void TitleShowsIDFirmwareAndTheOfflineNote(string id, string remote, bool offline, string title)
    {
        // Online the title is ID and firmware; offline a local module drops the firmware, while
        // isRemote=1 keeps it and adds the offline note, for LC291 and LC200 even when online.
        Show(Module(id, remote), offline, f => Assert.Equal(title, f.Text));
    }

    [Theory]
    [InlineData("LC305", "40")]
    [InlineData("LC291", "00")]
    [InlineData("LC200", "02")]
    public void SetModuleConfigurationWritesTheDataFormatAndKeepsTheWindowOpen(string id, string format)
    {
        CIO io = Module(id, "FF=02");
        Show(io, false, f => Click(f, "btnSetting"), f => Assert.True(f.Visible));
        // Each window writes its own data format rather than the file's FF=02: LC305 40, LC291 00,
        // LC200 02; the stub module and the CIO then both hold that value.
        Assert.Equal(new[] { "SetConfig FF=" + format, "!" }, io.commands.Last(c => c[0].StartsWith("SetConfig")));
        Assert.Equal(Convert.ToByte(format, 16), io.module.FF);
        Assert.Equal(io.module.FF, io.FF);
    }

    [Theory]
    [InlineData("LC305")]
    [InlineData("LC291")]
    [InlineData("LC200")]
    public void ARefusedConfigurationClosesTheWindow(string id)
    {
        CIO io = Module(id);
        // The Set button is enabled with switch 2 on; it is turned off just before the click.
        int steps = Run(io, false, f => { io.module.dip[2] = 0; Click(f, "btnSetting"); }, f => { });
        Assert.Equal(1, steps);
        Assert.Equal("?", io.commands.Last(c => c[0].StartsWith("SetConfig"))[1]);
    }

    [Theory]
    [InlineData("LC305")]
    [InlineData("LC291")]
    [InlineData("LC200")]
    public void EventLogTabIsRemovedWithoutDebug(string id)
    {
        Show(Module(id, "ifDebug=0"), false, f =>
        {
            // With ifDebug=0 both the list box and its tab page are gone, not just hidden.
            Assert.Empty(f.Controls.Find("lstEvent", true));
            Assert.DoesNotContain("tbEvent", Find<TabControl>(f, "tabAI").TabPages.Cast<TabPage>().Select(p => p.Name));
        });
    }

    [Theory]
    [InlineData("LC305", "SetConfig FF=40==>!")]
    [InlineData("LC291", "SetConfig FF=00==>!")]
    [InlineData("LC200", "SetConfig FF=02==>!")]
    public void EventLogLogsAllCommandsSavesAndClears(string id, string setConfig)
    {
        Document.logPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        CIO io = Module(id);
        int logged = 0;
        Show(io, false,
            f => Find<CheckBox>(f, "ckLogOption").Checked = true,
            f => Click(f, "btnSetting"),
            f =>
            {
                ListBox list = Find<ListBox>(f, "lstEvent");
                Assert.Contains(setConfig, list.Items.Cast<string>());
                logged = list.Items.Count;
                Click(f, "btnSaveEvent");
                Click(f, "btnClear");
                Assert.Empty(list.Items);
            });
        string[] lines = File.ReadAllLines(Path.Combine(Document.logPath, id + ".log"));
        Assert.Equal(logged, lines.Length);
        // The saved file holds one line per list entry, each a prefix, a space and the entry.
        Assert.Contains(lines, l => l.EndsWith(" " + setConfig));
    }

    [Theory]
    [InlineData("LC305")]
    [InlineData("LC291")]
    [InlineData("LC200")]
    public void ConfigEventsGoWhereTheirGradeSays(string id)
    {
        string status = null;
        string[] list = null;
        int steps = Run(Module(id), false,
            f =>
            {
                // Grade 0 goes nowhere, 4 only to the status bar, 1, 3 and 5 to the event list and
                // a message box, and 2 to a message box and then closes the window.
                EventCenter.RaiseConfig(0, "Quiet", "0");
                EventCenter.RaiseConfig(4, "Status", "4");
                status = Find<StatusBar>(f, "statusBar").Text;
                EventCenter.RaiseConfig(1, "Shown", "1");
                EventCenter.RaiseConfig(3, "Error", "3");
                EventCenter.RaiseConfig(5, "Address", "5");
                list = Find<ListBox>(f, "lstEvent").Items.Cast<string>().ToArray();
                EventCenter.RaiseConfig(2, "Fatal", "2");
            },
            f => { });
        Assert.Equal("Status==>4", status);
        Assert.Equal(new[] { "Shown==>1", "Error==>3", "Address==>5" }, list);
        // Grades 1 and 5 caption their box with the title, 3 and 2 with the message.
        Assert.Equal(new[] { "Shown", "3", "Address", "2" }, Boxes);
        // Grade 2 is fatal: the window closed before the next step.
        Assert.Equal(1, steps);
    }

    [Theory]
    [InlineData("LC305")]
    [InlineData("LC291")]
    [InlineData("LC200")]
    public void ErrorsRaisedWhileActiveAreShown(string id)
    {
        // Only the error raised while the window is open shows a box, captioned with its message.
        Show(Module(id), false, f => EventCenter.Raise("Lost", "Read failed"));
        EventCenter.Raise("After", "Closed");
        Assert.Equal(new[] { "Read failed" }, Boxes);
    }

    [Theory]
    [InlineData("LC305")]
    [InlineData("LC291")]
    [InlineData("LC200")]
    public void AboutListsTheVersions(string id)
    {
        string[] about = null;
        Show(Module(id), false, f => about = Find<ListBox>(f, "lstAbout").Items.Cast<string>().ToArray());
        string own = typeof(LC_IO).Assembly.GetName().Version.ToString();
        string stubs = typeof(CIO).Assembly.GetName().Version.ToString();
        // The first line gives this plug-in assembly's version; the next four all carry the stub
        // assembly's version under the name Stubs.dll.
        Assert.Equal(new[] { "LC_IO.dll Version :" + own }.Concat(Enumerable.Repeat("Stubs.dll Version :" + stubs, 4)), about);
    }

    [Theory]
    [InlineData("LC305", "LC305_A103.csv")]
    [InlineData("LC291", "LC291_B201.csv")]
    [InlineData("LC200", "LC200_A010.csv")]
    public void ExitSavesTheCommandsWhenLogProtocolIsOnAndUnsubscribes(string id, string file)
    {
        Document.logPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        CIO io = Module(id, "LogProtocol=1");
        // While the window is open the config event has a subscriber; after Exit it must be null
        // again.
        Show(io, false, f => Assert.NotNull(Handlers()));
        Assert.Null(Handlers());
        // The monitor may finish its pass after the file is written.
        string[] saved = File.ReadAllLines(Path.Combine(Document.logPath, file));
        // Lines are ID,command,reply and match the first entries of io.commands; the file is named
        // from the ID and firmware.
        Assert.Equal(io.commands.Take(saved.Length).Select(c => id + "," + c[0] + "," + c[1]), saved);
        // Exit also writes ModbusModuleList.txt with the ID as its only line.
        Assert.Equal(new[] { id }, File.ReadAllLines(Path.Combine(Document.logPath, "ModbusModuleList.txt")));

        Document.logPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        // With no steps Run clicks Exit once the window is found; with LogProtocol=0 the log
        // directory is never created.
        Show(Module(id, "LogProtocol=0"), false);
        Assert.False(Directory.Exists(Document.logPath));
    }

    static Delegate Handlers()
    {
        // Reads the private static doConfigEvent field by reflection; null means no handler is
        // attached.
        return (Delegate)typeof(EventCenter).GetField("doConfigEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }
}
