using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using LANNOTRA;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Harness
{
    // Captions of the message boxes (and any other dialog) closed during the last run.
    public static List<string> Boxes = new List<string>();

    // A CIO built from a module file holding the base keys of the ID, then the extra lines
    // (a later key wins).
    public static CIO Module(string id, params string[] lines)
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, id + ".txt")).Concat(lines));
        return new CIO(path);
    }

    // Starts the plug-in as the utility does. A timer started before the window opens runs one
    // step a tick while the window and its monitor loop run, then clicks Exit. A step that
    // throws stops the run and its exception is thrown here. Returns the number of steps run
    // before the window began to close.
    public static int Run(CIO io, bool offline, params Action<Form>[] steps)
    {
        Form form = null;
        Exception error = null;
        int tick = 0, done = 0;
        bool closing = false;
        HashSet<Form> closed = new HashSet<Form>();
        Boxes.Clear();
        Timer closer = new Timer { Interval = 40 };
        closer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !f.Name.StartsWith("frm")).ToList())
            {
                if (closed.Add(box))
                    Boxes.Add(box.Text);
                box.Close();
            }
        };
        Timer script = new Timer { Interval = 120 };
        script.Tick += (s, e) =>
        {
            if (form == null && (form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name.StartsWith("frm"))) != null)
                form.FormClosing += (o, a) => closing = true;
            if (++tick < 4 || form == null && tick < 100 || closing)
                return;
            try
            {
                if (done < steps.Length)
                {
                    steps[done++](form);
                    return;
                }
                script.Stop();
                if (form != null && !form.IsDisposed && form.Visible)
                    Click(form, "btnExit");
            }
            catch (Exception exc)
            {
                script.Stop();
                error = error ?? exc;
                form?.Close();
            }
        };
        closer.Start();
        script.Start();
        IPlugin plugin = new LC_IO();
        plugin.Execute(io, offline);
        script.Dispose();
        closer.Dispose();
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
        return done;
    }

    // Run, where every step must run while the window is open.
    public static void Show(CIO io, bool offline, params Action<Form>[] steps)
    {
        Xunit.Assert.Equal(steps.Length, Run(io, offline, steps));
    }

    public static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true).Single();
    }

    // Shows the tab page that holds the control, then clicks it as a user would.
    public static void Click(Form form, string name)
    {
        Button button = Find<Button>(form, name);
        for (Control c = button; c != null; c = c.Parent)
            if (c is TabPage)
                ((TabControl)c.Parent).SelectedTab = (TabPage)c;
        Application.DoEvents();
        button.PerformClick();
    }

    // The labels on the Configuration page that have no name: the switch labels.
    public static Label[] SwitchLabels(Form form)
    {
        return Find<TabPage>(form, "tbConfiguration").Controls.OfType<Label>().Where(l => l.Name == "").ToArray();
    }
}
