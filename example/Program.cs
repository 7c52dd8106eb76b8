// Example that does the utility's part: it builds the CIO from a module file, writes what
// EventCenter.ExceptionEvent raises to the console (the utility's event log) and starts the
// plug-in through IPlugin.  Usage: Example <module file> [offline]
using System;
using LANNOTRA;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.WriteLine("Usage: Example <module file> [offline]");
            return 1;
        }
        CIO io = new CIO(args[0]);
        bool offline = args.Length > 1 && args[1] == "offline";
        EventCenter.ExceptionEvent += (source, msg) => Console.WriteLine(source + ": " + msg);
        IPlugin plugin = new LC_IO();
        plugin.Execute(io, offline);
        return 0;
    }
}
