/*
 * Three chart indicators: EMA smooths its input series exponentially, VOL plots each bar's volume,
 * and VOLMA plots an EMA of that volume by creating an EMA child on the Volume series. The
 * generated Indicator.EMA factory starts a child with its own input and period, and VOLMA reads
 * that child's current value on each of its own bar updates. Both volume indicators divide volume
 * down for crypto-currency instruments, and both warn when run with Calculate.OnPriceChange. EMA's
 * Period must be set before its Configure step, because the weights are computed there.
 */
#region Using declarations
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using NinjaTrader.Gui;
using NinjaTrader.Cbi;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
    public class VOLMA : Indicator
    {
        private EMA ema;

        [NinjaScriptProperty]
        [Display(ResourceType = typeof(NinjaTrader.Custom.Resource), Name = "Period",  GroupName = "NinjaScriptParameters",  Order = 0)]
        [Range(1, int.MaxValue)]
        public int Period { get; set; }

        /// <summary>
        /// The states arrive in order: SetDefaults sets names and the default Period, DataLoaded
        /// builds the child EMA, and Historical checks the calculate mode.
        /// </summary>
        protected override void OnStateChange()
        {
            if (State == State.SetDefaults)
            {
                Description = Custom.Resource.NinjaScriptIndicatorDescriptionVOLMA;
                Name = Custom.Resource.NinjaScriptIndicatorNameVOLMA;
                IsSuspendedWhileInactive = true;
                IsOverlay = false;
                DrawOnPricePanel = false;
                Period = 14;
                AddPlot(System.Windows.Media.Brushes.Goldenrod, Custom.Resource.NinjaScriptIndicatorNameVOLMA);
            }
            else if (State == State.DataLoaded)
            {
                // Built in DataLoaded because the Volume series only exists from that step; Period
                // has its final value by then, so the child uses the period the user chose.
                ema = EMA(Volume, Period);
            }
            else if (State == State.Historical && Calculate == Calculate.OnPriceChange)
            {
                // The warning is only drawn and logged; the indicator still runs and plots.
                NinjaTrader.NinjaScript.DrawingTools.Draw.TextFixed(this, "NinjaScriptInfo", string.Format(Custom.Resource.NinjaScriptOnPriceChangeError, Name), TextPosition.BottomRight);
                Log(string.Format(Custom.Resource.NinjaScriptOnPriceChangeError, Name), LogLevel.Warning);
            }
        }

        protected override void OnBarUpdate()
        {
            // For crypto the EMA is cut to a whole number before conversion, e.g. 250000000.7
            // becomes 250000000, which gives 2.5.
            Value[0] = Instrument.MasterInstrument.InstrumentType == InstrumentType.CryptoCurrency
                ? Core.Globals.ToCryptocurrencyVolume((long)ema[0]) 
                : ema[0];
        }
    }

    public class VOL : Indicator
    {
        protected override void OnStateChange()
        {
            if (State == State.SetDefaults)
            {
                Description = Custom.Resource.NinjaScriptIndicatorDescriptionVOL;
                Name = Custom.Resource.NinjaScriptIndicatorNameVOL;
                // Zero lets a value show from the very first bar, since raw volume needs no
                // warm-up.
                BarsRequiredToPlot = 0;
                Calculate = Calculate.OnEachTick;
                DrawOnPricePanel = false;
                IsSuspendedWhileInactive = true;
                AddPlot(new Gui.Stroke(System.Windows.Media.Brushes.DodgerBlue, 2), PlotStyle.Bar, Custom.Resource.VOLVolume);
                AddLine(System.Windows.Media.Brushes.DarkGray, 0.0, Custom.Resource.NinjaScriptIndicatorZeroLine);
            }
            else if (State == State.Historical && Calculate == Calculate.OnPriceChange)
            {
                NinjaTrader.NinjaScript.DrawingTools.Draw.TextFixed(this, "NinjaScriptInfo", string.Format(Custom.Resource.NinjaScriptOnPriceChangeError, Name), TextPosition.BottomRight);
                Log(string.Format(Custom.Resource.NinjaScriptOnPriceChangeError, Name), LogLevel.Warning);
            }
        }

        protected override void OnBarUpdate()
        {
            // Same crypto conversion as VOLMA, but applied to the bar's raw volume rather than to
            // an average.
            Value[0] = Instrument.MasterInstrument.InstrumentType == InstrumentType.CryptoCurrency
                ? Core.Globals.ToCryptocurrencyVolume((long)Volume[0])
                : Volume[0];
        }
    }

    public class EMA : Indicator
    {
        private double constant1;
        private double constant2;

        [NinjaScriptProperty]
        [Display(ResourceType = typeof(NinjaTrader.Custom.Resource), Name = "Period", GroupName = "NinjaScriptParameters", Order = 0)]
        [Range(1, int.MaxValue)]
        public int Period { get; set; }

        protected override void OnStateChange()
        {
            if (State == State.SetDefaults)
            {
                Description = Custom.Resource.NinjaScriptIndicatorDescriptionEMA;
                Name = Custom.Resource.NinjaScriptIndicatorNameEMA;
                IsOverlay = true;
                IsSuspendedWhileInactive = true;
                Period = 14;
                AddPlot(System.Windows.Media.Brushes.Goldenrod, Custom.Resource.NinjaScriptIndicatorNameEMA);
            }
            else if (State == State.Configure)
            {
                // The two weights always add up to one; Period 14 gives 2/15 ≈ 0.1333 for the new
                // value and ≈ 0.8667 for the previous one, and Period 1 makes the EMA equal to its
                // input.
                constant1 = 2.0 / (1 + Period);
                constant2 = 1.0 - (2.0 / (1 + Period));
            }
        }

        protected override void OnBarUpdate()
        {
            // The first bar has no Value[1], so it seeds with the input; with Period 14, inputs 10
            // and then 25 give 10 and then 25·0.1333 + 10·0.8667 = 12.0.
            Value[0] = CurrentBar == 0 ? Input[0] : Input[0] * constant1 + constant2 * Value[1];
        }
    }
}






#region NinjaScript generated code. Neither change nor remove.

namespace NinjaTrader.NinjaScript.Indicators
{
    public partial class Indicator
    {
        public EMA EMA(ISeries<double> input, int period)
        {
            // The lambda runs after SetDefaults and before Configure, so the given period replaces
            // the default 14 before the weights are computed from it.
            return StartChild(new EMA(), input, ema => ema.Period = period);
        }
    }
}

namespace NinjaTrader.NinjaScript.DrawingTools
{
    [TypeConverter("NinjaTrader.Custom.ResourceEnumConverter")]
    public enum TextPosition
    {
        BottomLeft,
        BottomRight,
        Center,
        TopLeft,
        TopRight
    }

    internal enum RegionHighlightMode
    {
        Time,
        Price
    }
}


#endregion
