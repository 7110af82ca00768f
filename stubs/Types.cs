// Stand-in for the host platform's API, written from this project's calls: instruments, orders,
// drawing, chart types and resource strings. Nothing is rendered; drawn objects are kept by tag.
using System;
using System.Windows;
using System.Windows.Controls;
using NinjaTrader.NinjaScript;

namespace NinjaTrader.Cbi
{
    public enum InstrumentType { Future, Forex, CryptoCurrency }
    public enum MarketPosition { Flat, Long, Short }
    public enum OrderFillResolution { High }
    public enum TimeInForce { Gtc }
    public enum LogLevel { Warning }

    public class MasterInstrument
    {
        public InstrumentType InstrumentType { get; set; }
    }

    public class Instrument
    {
        public Instrument(InstrumentType type) { MasterInstrument = new MasterInstrument { InstrumentType = type }; }
        public MasterInstrument MasterInstrument { get; private set; }
    }

    public class Position
    {
        /// <summary>
        /// Only the direction is kept; NinjaTrader's Position also carries the quantity and average
        /// price.
        /// </summary>
        public MarketPosition MarketPosition { get; internal set; }
    }

    public class Order
    {
        public Order(string name, MarketPosition direction, double limitPrice) { Name = name; Direction = direction; LimitPrice = limitPrice; }
        public string Name { get; private set; }
        public MarketPosition Direction { get; private set; }
        public double LimitPrice { get; private set; }
    }

    public class Execution
    {
        public DateTime Time { get; set; }
        public string Name { get; set; }
        public double Price { get; set; }
    }
}

namespace NinjaTrader.Core
{
    public static class Globals
    {
        // Crypto-currency volumes are kept as whole units of a hundred-millionth of a coin.
        public static double ToCryptocurrencyVolume(long volume) { return volume / 100000000.0; }
    }
}

namespace NinjaTrader.Core.FloatingPoint { }
namespace NinjaTrader.NinjaScript.AddOns { }

namespace NinjaTrader.Gui
{
    public enum PlotStyle { Bar }

    public class Stroke
    {
        public Stroke(System.Windows.Media.Brush brush, int width) { Brush = brush; Width = width; }
        public System.Windows.Media.Brush Brush { get; private set; }
        public int Width { get; private set; }
    }
}

namespace NinjaTrader.Gui.Tools
{
    public class SimpleFont
    {
        public SimpleFont(string family, int size) { Family = family; Size = size; }
        public string Family { get; private set; }
        public int Size { get; private set; }
    }
}

namespace NinjaTrader.Gui.Chart
{
    /// <summary>The control a chart draws a script on. The run loop has no chart, so a script's ChartControl is null.</summary>
    public class ChartControl : FrameworkElement { }

    public class ChartTab
    {
        public ChartControl ChartControl { get; set; }
    }

    public class ChartTrader : ContentControl { }

    public class Chart : Window
    {
        public TabControl MainTabControl { get; set; }

        public object FindFirst(string name) { return LogicalTreeHelper.FindLogicalNode(this, name); }
    }
}

namespace NinjaTrader.NinjaScript.DrawingTools
{
    public class DrawingTool
    {
        public string Tag { get; set; }
        public string Kind { get; set; }
        public string Text { get; set; }
        public double Y { get; set; }

        public override string ToString() { return Kind + " " + Tag + (Text != null ? " \"" + Text.Trim() + "\"" : " at " + Y); }
    }

    /// <summary>Keeps each drawn object on its owner by tag; a new object replaces one with the same tag.</summary>
    public static class Draw
    {
        public static DrawingTool TextFixed(NinjaScriptBase owner, string tag, string text, TextPosition textPosition)
        {
            return Keep(owner, tag, "TextFixed", text, 0);
        }

        public static DrawingTool TextFixed(NinjaScriptBase owner, string tag, string text, TextPosition textPosition, System.Windows.Media.Brush textBrush, Gui.Tools.SimpleFont font, System.Windows.Media.Brush outlineBrush, System.Windows.Media.Brush areaBrush, int areaOpacity)
        {
            return Keep(owner, tag, "TextFixed", text, 0);
        }

        /// <summary>
        /// barsAgo and the brush are ignored, so only the tag, the text and y are kept, unlike
        /// NinjaTrader, which anchors the text at that bar.
        /// </summary>
        public static DrawingTool Text(NinjaScriptBase owner, string tag, string text, int barsAgo, double y, System.Windows.Media.Brush textBrush)
        {
            return Keep(owner, tag, "Text", text, y);
        }

        public static DrawingTool Diamond(NinjaScriptBase owner, string tag, bool isAutoScale, int barsAgo, double y, System.Windows.Media.Brush brush)
        {
            return Keep(owner, tag, "Diamond", null, y);
        }

        public static DrawingTool Rectangle(NinjaScriptBase owner, string tag, int startBarsAgo, double startY, int endBarsAgo, double endY, System.Windows.Media.Brush brush)
        {
            return Keep(owner, tag, "Rectangle", null, endY);
        }

        public static DrawingTool RegionHighlightY(NinjaScriptBase owner, string tag, bool isGlobal, double startY, double endY, System.Windows.Media.Brush brush, System.Windows.Media.Brush areaBrush, int areaOpacity)
        {
            return Keep(owner, tag, "RegionHighlightY", null, endY);
        }

        private static DrawingTool Keep(NinjaScriptBase owner, string tag, string kind, string text, double y)
        {
            DrawingTool tool = new DrawingTool { Tag = tag, Kind = kind, Text = text, Y = y };
            owner.DrawObjects[tag] = tool;
            return tool;
        }
    }
}

namespace NinjaTrader.Custom
{
    /// <summary>The host's resource strings that the indicators read, in plain English.</summary>
    public static class Resource
    {
        /// <summary>
        /// These are fixed English texts, whereas the host's resource strings follow the language
        /// the user has chosen.
        /// </summary>
        public static string Period { get { return "Period"; } }
        public static string NinjaScriptParameters { get { return "Parameters"; } }
        public static string NinjaScriptOnPriceChangeError { get { return "{0} needs Calculate set to On each tick or On bar close; on price change it misses volume that comes without a change in price."; } }
        public static string NinjaScriptIndicatorNameEMA { get { return "EMA"; } }
        public static string NinjaScriptIndicatorDescriptionEMA { get { return "The exponential moving average: an average that weighs recent values more."; } }
        public static string NinjaScriptIndicatorNameVOL { get { return "VOL"; } }
        public static string NinjaScriptIndicatorDescriptionVOL { get { return "The volume of each bar."; } }
        public static string NinjaScriptIndicatorNameVOLMA { get { return "VOLMA"; } }
        public static string NinjaScriptIndicatorDescriptionVOLMA { get { return "An exponential moving average of volume."; } }
        public static string VOLVolume { get { return "Volume"; } }
        public static string NinjaScriptIndicatorZeroLine { get { return "Zero line"; } }
    }
}
