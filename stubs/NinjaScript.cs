// Stand-in for the host platform's API, written from this project's calls: the script base, its
// series and the host's run loop, which plays bars from a CSV file through a script.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.Data
{
    public enum BarsPeriodType { Minute, Second }

    /// <summary>One series of bars. CurrentBar is the last bar closed at the run's present bar.</summary>
    public class Bars
    {
        public readonly List<DateTime> Times = new List<DateTime>();
        public readonly List<double> Opens = new List<double>(), Highs = new List<double>(), Lows = new List<double>(), Closes = new List<double>(), Volumes = new List<double>();
        // The primary bar at which each of these bars is complete.
        private readonly List<int> closedAt = new List<int>();
        public int CurrentBar = -1;

        /// <summary>Reads "time,open,high,low,close,volume" lines after a header line.</summary>
        public static Bars Load(string path)
        {
            Bars bars = new Bars();
            foreach (string line in File.ReadLines(path).Skip(1))
            {
                string[] f = line.Split(',');
                bars.Add(DateTime.Parse(f[0], CultureInfo.InvariantCulture), double.Parse(f[1], CultureInfo.InvariantCulture), double.Parse(f[2], CultureInfo.InvariantCulture),
                    double.Parse(f[3], CultureInfo.InvariantCulture), double.Parse(f[4], CultureInfo.InvariantCulture), double.Parse(f[5], CultureInfo.InvariantCulture), bars.Times.Count);
            }
            return bars;
        }

        /// <summary>Groups these bars into periods of the given length; a bar belongs to the period it closes in.</summary>
        public Bars Group(TimeSpan period)
        {
            Bars grouped = new Bars();
            long lastKey = long.MinValue;
            for (int i = 0; i < Times.Count; i++)
            {
                long key = (Times[i].Ticks + period.Ticks - 1) / period.Ticks;
                if (key != lastKey)
                    grouped.Add(new DateTime(key * period.Ticks), Opens[i], Highs[i], Lows[i], Closes[i], Volumes[i], i);
                else
                {
                    int j = grouped.Times.Count - 1;
                    grouped.Highs[j] = Math.Max(grouped.Highs[j], Highs[i]);
                    grouped.Lows[j] = Math.Min(grouped.Lows[j], Lows[i]);
                    grouped.Closes[j] = Closes[i];
                    grouped.Volumes[j] += Volumes[i];
                    grouped.closedAt[j] = i;
                }
                lastKey = key;
            }
            return grouped;
        }

        /// <summary>Moves CurrentBar to the last bar complete at the given primary bar.</summary>
        public void MoveTo(int primaryBar)
        {
            while (CurrentBar + 1 < closedAt.Count && closedAt[CurrentBar + 1] <= primaryBar)
                CurrentBar++;
        }

        private void Add(DateTime time, double open, double high, double low, double close, double volume, int closedAtBar)
        {
            Times.Add(time); Opens.Add(open); Highs.Add(high); Lows.Add(low); Closes.Add(close); Volumes.Add(volume);
            closedAt.Add(closedAtBar);
        }
    }
}

namespace NinjaTrader.NinjaScript
{
    public enum State { SetDefaults, Configure, DataLoaded, Historical, Realtime, Terminated }
    public enum Calculate { OnBarClose, OnEachTick, OnPriceChange }

    [AttributeUsage(AttributeTargets.Property)]
    public class NinjaScriptPropertyAttribute : Attribute { }

    public interface ISeries<T>
    {
        T this[int barsAgo] { get; }
        int Count { get; }
    }

    /// <summary>Values kept bar by bar along a series of bars, read and written bars-ago from its current bar.</summary>
    public class Series<T> : ISeries<T>
    {
        private readonly Bars bars;
        private readonly List<T> values;

        public Series(Bars bars, List<T> values) { this.bars = bars; this.values = values; }

        public T this[int barsAgo]
        {
            get { return values[Index(barsAgo)]; }
            set { values[Index(barsAgo)] = value; }
        }

        public int Count { get { return bars.CurrentBar + 1; } }

        private int Index(int barsAgo)
        {
            if (barsAgo < 0 || barsAgo > bars.CurrentBar)
                throw new ArgumentOutOfRangeException("barsAgo", barsAgo, "Bar " + (bars.CurrentBar - barsAgo) + " is not on the series (current bar " + bars.CurrentBar + ").");
            return bars.CurrentBar - barsAgo;
        }
    }

    /// <summary>The lowest or highest of the last n values of a series, as MIN and MAX give it.</summary>
    public class Extreme : ISeries<double>
    {
        private readonly ISeries<double> input;
        private readonly int period;
        private readonly bool highest;

        public Extreme(ISeries<double> input, int period, bool highest) { this.input = input; this.period = period; this.highest = highest; }

        public double this[int barsAgo]
        {
            get
            {
                IEnumerable<double> last = Enumerable.Range(barsAgo, Math.Min(period, input.Count - barsAgo)).Select(i => input[i]);
                return highest ? last.Max() : last.Min();
            }
        }

        public int Count { get { return input.Count; } }
    }

    public abstract class NinjaScriptBase
    {
        private string licenceRefused;
        internal readonly List<Bars> BarsArray = new List<Bars>();
        internal readonly List<NinjaScriptBase> Children = new List<NinjaScriptBase>();
        internal readonly Dictionary<string, DrawingTool> DrawObjects = new Dictionary<string, DrawingTool>();
        internal RunSettings Settings;

        public State State { get; private set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Calculate Calculate { get; set; }
        public int BarsInProgress { get; private set; }
        public int[] CurrentBars { get; private set; }
        public int CurrentBar { get { return BarsArray[0].CurrentBar; } }
        public ISeries<double>[] Highs { get; private set; }
        public ISeries<double>[] Lows { get; private set; }
        public ISeries<double>[] Closes { get; private set; }
        public ISeries<double> Open { get; private set; }
        public ISeries<double> High { get { return Highs[0]; } }
        public ISeries<double> Low { get { return Lows[0]; } }
        public ISeries<double> Close { get { return Closes[0]; } }
        public ISeries<double> Volume { get; private set; }
        public ISeries<DateTime> Time { get; private set; }
        public ISeries<double> Input { get; private set; }
        public Series<double> Value { get; private set; }
        public double TickSize { get { return Settings.TickSize; } }
        public Instrument Instrument { get { return new Instrument(Settings.InstrumentType); } }
        public Gui.Chart.ChartControl ChartControl { get { return null; } }

        protected abstract void OnStateChange();
        protected virtual void OnBarUpdate() { }

        /// <summary>Stands for the vendor's licence server, which refuses every script it is asked about.</summary>
        public void VendorLicense(string vendor, string product, string url, string email, Func<bool> condition)
        {
            licenceRefused = vendor + " " + product;
        }

        public void AddDataSeries(BarsPeriodType periodType, int value)
        {
            BarsArray.Add(BarsArray[0].Group(periodType == BarsPeriodType.Minute ? TimeSpan.FromMinutes(value) : TimeSpan.FromSeconds(value)));
        }

        public int ToTime(DateTime time) { return time.Hour * 10000 + time.Minute * 100 + time.Second; }

        public ISeries<double> MIN(ISeries<double> input, int period) { return new Extreme(input, period, false); }
        public ISeries<double> MAX(ISeries<double> input, int period) { return new Extreme(input, period, true); }

        public void RemoveDrawObject(string tag) { DrawObjects.Remove(tag); }
        public void ForceRefresh() { }
        public void Log(string message, LogLevel level) { Console.WriteLine(level + ": " + message); }

        public void Alert(string id, Priority priority, string message, string soundLocation, int rearmSeconds, System.Windows.Media.Brush backBrush, System.Windows.Media.Brush foreBrush)
        {
            Console.WriteLine("Alert " + id + " (" + priority + "): " + message);
        }

        /// <summary>Sets a script going on its owner's bars and input, as the host does for the indicators a script creates.</summary>
        protected T StartChild<T>(T child, ISeries<double> input, Action<T> setParameters) where T : NinjaScriptBase
        {
            child.Settings = Settings;
            child.BarsArray.AddRange(BarsArray);
            child.Move(State.SetDefaults);
            setParameters(child);
            child.Move(State.Configure);
            child.Load(input);
            Children.Add(child);
            return child;
        }

        // Children started during this state's own change have been through it already.
        internal void Move(State state)
        {
            NinjaScriptBase[] started = Children.ToArray();
            State = state;
            OnStateChange();
            foreach (NinjaScriptBase child in started)
                child.Move(state);
        }

        // The DataLoaded step: every series of the script is laid over its bars.
        internal void Load(ISeries<double> input)
        {
            Highs = BarsArray.Select(b => new Series<double>(b, b.Highs)).ToArray();
            Lows = BarsArray.Select(b => new Series<double>(b, b.Lows)).ToArray();
            Closes = BarsArray.Select(b => new Series<double>(b, b.Closes)).ToArray();
            Open = new Series<double>(BarsArray[0], BarsArray[0].Opens);
            Volume = new Series<double>(BarsArray[0], BarsArray[0].Volumes);
            Time = new Series<DateTime>(BarsArray[0], BarsArray[0].Times);
            Value = new Series<double>(BarsArray[0], new List<double>(new double[BarsArray[0].Times.Count]));
            Input = input ?? Close;
            CurrentBars = new int[BarsArray.Count];
            Move(State.DataLoaded);
        }

        internal void UpdateBars(int bar)
        {
            foreach (Bars bars in BarsArray)
                bars.MoveTo(bar);
            for (int i = 0; i < BarsArray.Count; i++)
                CurrentBars[i] = BarsArray[i].CurrentBar;
        }

        internal virtual void Update(int bar)
        {
            UpdateBars(bar);
            foreach (NinjaScriptBase child in Children)
                child.Update(bar);
            BarsInProgress = 0;
            OnBarUpdate();
        }

        /// <summary>
        /// The host's run loop: the script's states in order, with one bar update per primary bar
        /// of the file. A script whose licence was refused is not started.
        /// </summary>
        public RunReport Run(string barFile, RunSettings settings)
        {
            RunReport report = new RunReport();
            if (licenceRefused != null)
            {
                Console.WriteLine("Licence refused for " + licenceRefused + ": " + GetType().Name + " is not started.");
                report.LicenceRefused = true;
                return report;
            }
            Settings = settings;
            BarsArray.Add(Bars.Load(barFile));
            Move(State.SetDefaults);
            Move(State.Configure);
            Load(null);
            Move(State.Historical);
            for (int bar = 0; bar < BarsArray[0].Times.Count; bar++)
            {
                Update(bar);
                report.Values.Add(new KeyValuePair<DateTime, double>(Time[0], Value[0]));
            }
            Move(State.Terminated);
            report.Fills.AddRange(Fills);
            report.DrawObjects.AddRange(DrawObjects.Values);
            return report;
        }

        internal virtual IEnumerable<Execution> Fills { get { return Enumerable.Empty<Execution>(); } }
    }

    /// <summary>What the host's run is given: the instrument's type and tick size, and the order quantity.</summary>
    public class RunSettings
    {
        public double TickSize { get; set; }
        public InstrumentType InstrumentType { get; set; }
        public int DefaultQuantity { get; set; }
    }

    /// <summary>What a run gives back: the refusal, or each bar's value, the fills and what was left drawn.</summary>
    public class RunReport
    {
        public bool LicenceRefused { get; set; }
        public readonly List<KeyValuePair<DateTime, double>> Values = new List<KeyValuePair<DateTime, double>>();
        public readonly List<Execution> Fills = new List<Execution>();
        public readonly List<DrawingTool> DrawObjects = new List<DrawingTool>();
    }
}

namespace NinjaTrader.NinjaScript.Indicators
{
    public abstract partial class Indicator : NinjaScriptBase
    {
        private readonly List<string> plots = new List<string>();
        private readonly List<string> lines = new List<string>();

        public bool IsSuspendedWhileInactive { get; set; }
        public bool IsOverlay { get; set; }
        public bool DrawOnPricePanel { get; set; }
        public int BarsRequiredToPlot { get; set; }

        public double this[int barsAgo] { get { return Value[barsAgo]; } }

        public void AddPlot(System.Windows.Media.Brush brush, string name) { plots.Add(name); }
        public void AddPlot(Gui.Stroke stroke, Gui.PlotStyle plotStyle, string name) { plots.Add(name); }
        public void AddLine(System.Windows.Media.Brush brush, double value, string name) { lines.Add(name + " at " + value); }
    }
}
