// Stand-in for the host platform's API, written from this project's calls: a strategy's orders,
// fills and position, simulated on the run's bars.
using System;
using System.Collections.Generic;
using System.Linq;
using NinjaTrader.Cbi;

namespace NinjaTrader.NinjaScript
{
    public enum CalculationMode { Price, Ticks }
    public enum EntryHandling { AllEntries }
    public enum MaximumBarsLookBack { TwoHundredFiftySix }
    public enum StartBehavior { ImmediatelySubmit, WaitUntilFlat }
    public enum RealtimeErrorHandling { StopCancelClose }
    public enum StopTargetHandling { PerEntryExecution }
    public enum Priority { Low, Medium }
}

namespace NinjaTrader.NinjaScript.Strategies
{
    /// <summary>
    /// Orders fill on the primary bars: market entries and exits at the bar's close, limit entries
    /// at their price once a bar trades through it while flat, stops and targets when a bar reaches them.
    /// One position at a time.
    /// </summary>
    public abstract class Strategy : NinjaScriptBase
    {
        private readonly Dictionary<string, KeyValuePair<CalculationMode, double>> stops = new Dictionary<string, KeyValuePair<CalculationMode, double>>();
        private readonly Dictionary<string, KeyValuePair<CalculationMode, double>> targets = new Dictionary<string, KeyValuePair<CalculationMode, double>>();
        private readonly List<Order> pending = new List<Order>();
        private readonly List<Execution> fills = new List<Execution>();
        private readonly Dictionary<string, int> lastEntryBar = new Dictionary<string, int>();
        private readonly Dictionary<string, int> lastExitBar = new Dictionary<string, int>();
        private string entryName;
        private double entryPrice;

        public Position Position { get; private set; }
        public int EntriesPerDirection { get; set; }
        public EntryHandling EntryHandling { get; set; }
        public bool IsExitOnSessionCloseStrategy { get; set; }
        public int ExitOnSessionCloseSeconds { get; set; }
        public bool IsFillLimitOnTouch { get; set; }
        public MaximumBarsLookBack MaximumBarsLookBack { get; set; }
        public OrderFillResolution OrderFillResolution { get; set; }
        public int Slippage { get; set; }
        public StartBehavior StartBehavior { get; set; }
        public TimeInForce TimeInForce { get; set; }
        public bool TraceOrders { get; set; }
        public RealtimeErrorHandling RealtimeErrorHandling { get; set; }
        public StopTargetHandling StopTargetHandling { get; set; }
        public int BarsRequiredToTrade { get; set; }
        public bool IsInstantiatedOnEachOptimizationIteration { get; set; }
        public int DefaultQuantity { get { return Settings.DefaultQuantity; } }

        protected Strategy() { Position = new Position(); }

        internal override IEnumerable<Execution> Fills { get { return fills; } }

        // The isSimulated and isMIT flags are accepted and change nothing.
        public void SetStopLoss(string fromEntrySignal, CalculationMode mode, double value, bool isSimulatedStop)
        {
            stops[fromEntrySignal] = new KeyValuePair<CalculationMode, double>(mode, value);
        }

        public void SetProfitTarget(string fromEntrySignal, CalculationMode mode, double value, bool isMIT)
        {
            targets[fromEntrySignal] = new KeyValuePair<CalculationMode, double>(mode, value);
        }

        /// <summary>
        /// The quantity is ignored, and the entry fills at this bar's close, whereas NinjaTrader
        /// fills a historical market order at the next bar's open.
        /// </summary>
        public Order EnterLong(int quantity, string signalName) { return Enter(MarketPosition.Long, signalName, Close[0]); }
        public Order EnterShort(int quantity, string signalName) { return Enter(MarketPosition.Short, signalName, Close[0]); }
        /// <summary>
        /// The quantity is ignored, and the limit stays pending until it is filled, replaced or
        /// cancelled, whereas NinjaTrader by default cancels an entry order that is not resubmitted
        /// on the next bar.
        /// </summary>
        public Order EnterLongLimit(int quantity, double limitPrice, string signalName) { return Submit(MarketPosition.Long, limitPrice, signalName); }
        public Order EnterShortLimit(int quantity, double limitPrice, string signalName) { return Submit(MarketPosition.Short, limitPrice, signalName); }

        public void ExitLong(string fromEntrySignal) { Exit(MarketPosition.Long, fromEntrySignal, "Sell"); }
        public void ExitShort(string fromEntrySignal) { Exit(MarketPosition.Short, fromEntrySignal, "Buy to cover"); }

        public void CancelOrder(Order order)
        {
            if (order != null)
                pending.Remove(order);
        }

        public double GetCurrentBid() { return Close[0]; }
        public double GetCurrentBid(int barsSeriesIndex) { return Closes[barsSeriesIndex][0]; }
        public double GetCurrentAsk() { return Close[0]; }
        public double GetCurrentAsk(int barsSeriesIndex) { return Closes[barsSeriesIndex][0]; }

        /// <summary>
        /// The series index and executionsAgo are ignored; only the newest execution under that
        /// name counts, unlike NinjaTrader, which honours both.
        /// </summary>
        public int BarsSinceEntryExecution(int barsInProgressIndex, string signalName, int executionsAgo) { return BarsSince(lastEntryBar, signalName); }
        public int BarsSinceExitExecution(int barsInProgressIndex, string signalName, int executionsAgo) { return BarsSince(lastExitBar, signalName); }

        private int BarsSince(Dictionary<string, int> lastBar, string name)
        {
            int bar;
            return lastBar.TryGetValue(name, out bar) ? CurrentBar - bar : -1;
        }

        private Order Submit(MarketPosition direction, double limitPrice, string signalName)
        {
            pending.RemoveAll(o => o.Name == signalName);
            Order order = new Order(signalName, direction, limitPrice);
            pending.Add(order);
            return order;
        }

        private Order Enter(MarketPosition direction, string signalName, double price)
        {
            if (Position.MarketPosition != MarketPosition.Flat)
                return null;
            Position.MarketPosition = direction;
            entryName = signalName;
            entryPrice = price;
            Fill(lastEntryBar, signalName, price);
            return new Order(signalName, direction, price);
        }

        private void Exit(MarketPosition direction, string fromEntrySignal, string exitName)
        {
            if (Position.MarketPosition == direction && entryName == fromEntrySignal)
                Flatten(exitName, Close[0]);
        }

        private void Flatten(string exitName, double price)
        {
            Position.MarketPosition = MarketPosition.Flat;
            Fill(lastExitBar, exitName, price);
        }

        private void Fill(Dictionary<string, int> lastBar, string name, double price)
        {
            lastBar[name] = CurrentBar;
            fills.Add(new Execution { Time = Time[0], Name = name, Price = price });
        }

        // The price a stop or target of the open position stands at, or null where none is set.
        private double? Level(Dictionary<string, KeyValuePair<CalculationMode, double>> levels, int side)
        {
            KeyValuePair<CalculationMode, double> level;
            if (!levels.TryGetValue(entryName, out level))
                return null;
            if (level.Key == CalculationMode.Price)
                return level.Value;
            int sign = Position.MarketPosition == MarketPosition.Long ? side : -side;
            return entryPrice + sign * level.Value * TickSize;
        }

        // Before the script sees a bar: the pending limits, then the open position's stop and target, against that bar's range.
        internal override void Update(int bar)
        {
            UpdateBars(bar);
            if (Position.MarketPosition != MarketPosition.Flat)
            {
                double? stop = Level(stops, -1), target = Level(targets, 1);
                bool isLong = Position.MarketPosition == MarketPosition.Long;
                if (stop.HasValue && (isLong ? Low[0] <= stop : High[0] >= stop))
                    Flatten("Stop loss", stop.Value);
                else if (target.HasValue && (isLong ? High[0] >= target : Low[0] <= target))
                    Flatten("Profit target", target.Value);
            }
            foreach (Order order in pending.ToList())
            {
                // A fill needs the bar to trade strictly through the limit, and IsFillLimitOnTouch
                // is not consulted, unlike NinjaTrader, which fills on a touch when it is set.
                if (Position.MarketPosition == MarketPosition.Flat && (order.Direction == MarketPosition.Long ? Low[0] < order.LimitPrice : High[0] > order.LimitPrice))
                {
                    pending.Remove(order);
                    Enter(order.Direction, order.Name, order.LimitPrice);
                }
            }
            base.Update(bar);
        }
    }
}
