// The start: does the host's part for one script of the project. It creates the script by name,
// as the host does, and runs it on a bar file through the host stand-in in stubs/.
using System;
using NinjaTrader.Cbi;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators;

static class Program
{
    static int Main(string[] args)
    {
        Type type = args.Length == 2 ? typeof(NinjaScriptBase).Assembly.GetType("NinjaTrader.NinjaScript.Strategies.TELSAVEL." + args[0])
            ?? typeof(NinjaScriptBase).Assembly.GetType("NinjaTrader.NinjaScript.Indicators." + args[0]) : null;
        if (type == null || type.IsAbstract)
        {
            Console.Error.WriteLine("usage: Example.exe LetsRun21|LetsRun21HARDCODELargeLongWhenInThreeBarDown|VOLMA|VOL|EMA BARFILE");
            return 2;
        }

        NinjaScriptBase script = (NinjaScriptBase)Activator.CreateInstance(type);
        RunReport report = script.Run(args[1], new RunSettings { TickSize = 0.25, InstrumentType = InstrumentType.Future, DefaultQuantity = 1 });
        if (report.LicenceRefused)
            return 1;
        if (script is Indicator)
            foreach (var value in report.Values)
                Console.WriteLine(value.Key.ToString("yyyy-MM-dd HH:mm:ss") + " " + value.Value);
        else
        {
            foreach (Execution fill in report.Fills)
                Console.WriteLine(fill.Time.ToString("yyyy-MM-dd HH:mm:ss") + " " + fill.Name + " " + fill.Price);
            Console.WriteLine("drawn: " + string.Join("; ", report.DrawObjects));
        }
        return 0;
    }
}
