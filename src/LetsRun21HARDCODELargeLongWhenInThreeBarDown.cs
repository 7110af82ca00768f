using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Core;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators;

namespace NinjaTrader.NinjaScript.Strategies.TELSAVEL
{
	public partial class LetsRun21HARDCODELargeLongWhenInThreeBarDown : Strategy
	{
		#region Variables
		//The block below are just global variables used in this program
		#region Misc Variables
//Let's Run! says here - define variables with int first, letter then numbers

		private int BarSequenceLong;
		private double HighStartPointLong;
		private double CloseStartPointLong;
		private double HighPointLong;
		private double LowPointLong;
		private int BarSequenceShort;
		private double LowStartPointShort;
		private double CloseStartPointShort;
		private double HighPointShort;
		private double LowPointShort;
		#endregion

		private double UpbarAhigh; //This is keeping track of the previous bars information
		private double UpbarAlow;
		private double UpbarBhigh;
		private double UpbarBlow;
		private double UpbarChigh;
		private double UpbarClow;
		private double ThreeUpbarHigh;
		private double ThreeUpbarLow;
		private bool InThreeBarUptrend;
		private int STEPSThreeBarUPTREND;

		private double DownbarAhigh;
		private double DownbarAlow;
		private double DownbarBhigh;
		private double DownbarBlow;
		private double DownbarChigh;
		private double DownbarClow;
		private double ThreeDownbarHigh;
		private double ThreeDownbarLow;
		private bool InThreeBarDowntrend;
		private int STEPSThreeBarDOWNTREND;

		private double CurrentHighestBarCloseWhenFlat;
		private double CurrentLowestBarCloseWhenFlat;

		private double CurrTakeTradeLONGLocation;
		private double CurrTakeTrade2NDLONGLocation;

		private double CurrTakeTradeSHORTLocation;
		private double CurrTakeTrade2NDSHORTLocation;

		private Order Long1ordervar;
		private Order Long2ordervar;
		private Order Short1ordervar;
		private Order Short2ordervar;

		private int Set1stPendingLongOrderCount;
		private int Set2ndPendingLongOrderCount;
		private int Set1stPendingShortOrderCount;
		private int Set2ndPendingShortOrderCount;

		private double Long1EntryLocationForSettingStop;
		private int BarTrailTrade1StopCount;
		private double LONG1BarTrailStopLocation;

		private double Short1EntryLocationForSettingStop;
		private double SHORT1BarTrailStopLocation;

		private int EnsureTrailingResetWhenFlat;

		private double Long2EntryLocationForSettingStop;
		private int BarTrailTrade2StopCount;
		private double LONG2BarTrailStopLocation;

		private double Short2EntryLocationForSettingStop;
		private double SHORT2BarTrailStopLocation;

		private bool SixETimeRestrict;
		private int HalfHourResetSteps;

		private bool HalfHourDivertRestrict;
		private int HalfHourDivertSteps;
		private double SkippingLong1Location;
		private double SkippingLong1StopLocation;
		private double SkippingLong1TargetLocation;
		private double SkippingLong2Location;
		private double SkippingLong2StopLocation;
		private double SkippingLong2TargetLocation;
		private double SkippingShort1Location;
		private double SkippingShort1StopLocation;
		private double SkippingShort1TargetLocation;
		private double SkippingShort2Location;
		private double SkippingShort2StopLocation;
		private double SkippingShort2TargetLocation;

		private bool HalfHourDivertLock;
		private bool PendingLiveLong1Order;
		private bool PendingLiveShort1Order;
		private bool PendingDivertedLong1Order;
		private bool PendingDivertedShort1Order;

		private int CB;
		private int DivertedEntryBar;
		private double TriggerBarVolume;
		private double AfterTriggerToEntryVolume;
		private int VFTB;
		private double BarInProgressAfterTriggerToEntryVolume;
		private double CloseOf240BarWhenExceeds3xSMAVolume;
		private bool RestrictTrades240BarExceeds3xSMAVolume;
		private bool FreezeAdvanceXtimesVOLSMA;
		private double FreezeLocationXtimesVOLSMA;
		private int ATRFB;
		private int ATR2FB;
		private double ATRFreezeRangeCenter;
		private bool FreezeAdvanceATR;
		private double ATRFreezeAdvanceIfXBarsPriorDayMultiplier;
		private double ATRFreezePercentagePriorDayMultiplier;
		private int PDBT;
		private int PDBTN;
		private int PriorDayBarTweeksRating;

		private double ATRUPMOVEReleaseRetrace;
		private double ATRDOWNMOVEReleaseRetrace;

		private bool YMATRBadHalfHoursRestrict;

		private bool BreakEvenActivate;
		private int RAIXT;
		private int MAIXT;
		private int FAIXT;
		private int DLOGT;
		private int DSOGT;
		private int FCIRE;
		#region Misc
//Let's Run! says here - add in parameter region below and make sure parameter
		private bool StopOnThreeBarTrendChangeTrigger;

		private bool Historicalstatus;

		private double Button3ResetLowPointLong;
		private double Button3ResetHighPointLong;
		private double Button3ResetLowPointShort;
		private double Button3ResetHighPointShort;
		private int Button3TwoStepCommence;

		private bool OnStartTradingSuspendedNotice;
		#endregion
#region Global3barVariables
//Three green - previously called "Three Bar Uptrend" which is actually three up consecutively green higher closes started with red/green bars (how this is different in this example than another)
		private double SecondUpbarAhigh; //This is keeping track of the previous bars information
		private double SecondUpbarAlow;
		private double SecondUpbarBhigh;
		private double SecondUpbarBlow;
		private double SecondUpbarChigh;
		private double SecondUpbarClow;
		private double SecondThreeUpbarHigh;
		private double SecondThreeUpbarLow;
		private bool SecondInThreeBarUptrend;
	//Three red
		private double SecondDownbarAhigh;
		private double SecondDownbarAlow;
		private double SecondDownbarBhigh;
		private double SecondDownbarBlow;
		private double SecondDownbarChigh;
		private double SecondDownbarClow;
		private double SecondThreeDownbarHigh;
		private double SecondThreeDownbarLow;
		private bool SecondInThreeBarDowntrend;

		private int SecondSTEPSThreeBarUPTREND;

		private int SecondSTEPSThreeBarDOWNTREND;

#endregion
#region Current Day Low and previous Day HighVariables
		private bool NoLongUnlessAboveNumberOverCurrDayLowSuspend;
		private bool NoLongUnlessBelowNumberUnderPrevDayHighSuspend;

		private bool FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly;
		private bool LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly;
#endregion
#region Button Displays

		private Gui.Chart.ChartTab chartTab;
		private Gui.Chart.Chart chartWindow;
		private System.Windows.Controls.RowDefinition addedRow1;
		private System.Windows.Controls.RowDefinition addedRow2;
		private System.Windows.Controls.Grid chartTraderGrid;
		private System.Windows.Controls.Grid chartTraderButtonsGrid;

		private System.Windows.Controls.Grid lowerButtonsGrid;
		private System.Windows.Controls.Grid upperButtonsGrid;

		private System.Windows.Controls.Button[] buttonsArray;
		public bool Button12SuspendTrading;
		public bool Button3ResetLow;
		public bool Button4ResetHigh;

		private bool panelActive;
		private System.Windows.Controls.TabItem tabItem;
#endregion

#region DynamicStopDistanceVariables

		private int MinBarsSinceExitExecution;

//Where you calculate in the bulk of the nougat. In this strategy - it should only be an format that changes the number of ticks for calculating the individual stop location based on bars and then you comment this line back out.
public int DynamicStopDistance;

private bool DynamicStopIsSet;
#endregion

#endregion Variables

		public LetsRun21HARDCODELargeLongWhenInThreeBarDown()
		{
				VendorLicense("PrisaLia", "LetsRun", "http://www.vendor.example", "support@vendor.example", () =>
                {
					// The licence check fails only for crypto-currency instruments and passes for
					// every other instrument type.
					if (Instrument.MasterInstrument.InstrumentType == InstrumentType.CryptoCurrency)
					{
				    	return false;
					}
					return true;
					});
		}

		#region OnStateChange()

		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description					= "A breakout strategy with built-in trend-range indictors, customizable parameters, trade controls and discretionary switch.";
				Name						= "LetsRun21HARDCODELargeLongWhenInThreeBarDown";
				// Calculate.OnPriceChange runs the bar logic on every price change within a bar,
				// not only at bar close, so intrabar state can change many times before a bar
				// completes.
				Calculate					= Calculate.OnPriceChange;
				EntriesPerDirection				= 1;
				EntryHandling					= EntryHandling.AllEntries;
				IsExitOnSessionCloseStrategy			= false;
				ExitOnSessionCloseSeconds			= 30;
				IsFillLimitOnTouch				= false;
				// Series lookback is capped at 256 bars, so indexing further back than that is not
				// available.
				MaximumBarsLookBack				= MaximumBarsLookBack.TwoHundredFiftySix;
				OrderFillResolution				= OrderFillResolution.High;
				Slippage					= 0;
				StartBehavior					= StartBehavior.ImmediatelySubmit;
				TimeInForce					= TimeInForce.Gtc;
				TraceOrders					= false;
				RealtimeErrorHandling				= RealtimeErrorHandling.StopCancelClose;
				// PerEntryExecution gives each entry execution its own stop and target. This
				// matters once more than one entry per direction is allowed.
				StopTargetHandling				= StopTargetHandling.PerEntryExecution;  //note this is set to "PerEntryExecution" for multiple entries per directions(Stop Target Handling Mode.PerEntryExecution;) in the ninjascript and set to "ByStrategyPosition" (I don't know what the c# code is for this) for only one entry per direction or manual accounts multiple entries per direction
				// With BarsRequiredToTrade at 1, processing can start from the first bar of the
				// series.
				BarsRequiredToTrade				= 1;      // note, this is just a note, - this was used so if there was a gap in price the Strategy would not have a problem working. though wouldn't you just need one in the long run Bars.Count?
				// Disable this property for performance gains in Strategy Analyzer optimizations
				// See the Help Guide for additional information
				IsInstantiatedOnEachOptimizationIteration	= true;


	 		/// Let's Run! says here -
			//These below are default setting - you set the default by including the parameter region and taking the "get;
			///    set;" off the double/var name
			//and then adding the default number = to the double/var name. Below are just the numbers you want BEFORE the
			//parameter section so the program knows which ones to ignore overwriting with the default numbers you type
			//where "double name" == number... and you just change the number and take out the name/get
			//set

LowHighTriggerDistance = -266;

InvalidateFromLowHighResetTicks = 133;
Trade1Target = 334; //is the take take amount for longs
Trade1Stop = 334; //Trade1stIn is this the stop loss amount for longs - if UseTrailForLong1 is set to false. you can override UseTrailForLong1 as true if BarsInprogressTrail is not 0
DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose = 112;//This is how many ticks you need to make a dynamic stop when a new bar is formed 12, 100, 6, 4,

MinimumBarsSinceExitExecution = 1;

Trade1BREAKEVEN = 0; //Break Even

//Used to Reset to zero
BarSequenceLong = 0;
HighStartPointLong = 0;
// 1000000 is a starting value above any traded price. The first lower-price comparison replaces
// it, just as 0 is replaced by the first higher-price comparison.
CloseStartPointLong = 1000000;
HighPointLong = 0;
LowPointLong = 0;

BarSequenceShort = 0;
// On the short side, the low and high starting values are all 1000000, so they sit above any price
// until real values overwrite them.
LowStartPointShort = 1000000;
CloseStartPointShort = 0;
HighPointShort = 1000000;
LowPointShort = 1000000;

// This text is part of every entry signal name and the stop and target bindings above, so changing
// it changes which entries those orders attach to.
OutputandTradeID = "LetsRun21HCLarge3BarDown"; //Just make sure it doesn't match the other alert boxes and indicator names if you want to use the alert boxes that come up

//Let's Run! says here - copy and paste your default bool identifier to the ones to set to
InThreeBarUptrendToStart = true; // Let's Run! says here - this bool must be the same for both SecondEntryindicator and StartThreeBar or the StartThreeBar bool won't match up to the indicator's need for the indicator's bool which is InThreeBarUptrendToStart
SecondInThreeBarUptrendToStart = true;
ADDAdvancedBarStop = false; // Let's Run! says here - this will default at false

UpbarAhigh = 0;
UpbarAlow = 0;
UpbarBhigh = 0;
UpbarBlow = 0;
UpbarChigh = 0;
UpbarClow = 0;
ThreeUpbarHigh = 0;
ThreeUpbarLow = 0;
InThreeBarUptrend = true;
STEPSThreeBarUPTREND = 0;

DownbarAhigh = 1000000;
DownbarAlow = 1000000;
DownbarBhigh = 1000000;
DownbarBlow = 1000000;
DownbarChigh = 1000000;
DownbarClow = 1000000;
ThreeDownbarHigh = 1000000;
ThreeDownbarLow = 1000000;
STEPSThreeBarDOWNTREND = 0;

Long1EntryLocationForSettingStop = 0;
BarTrailTrade1StopCount = 0;
LONG1BarTrailStopLocation = 0;

Short1EntryLocationForSettingStop = 1000000;
SHORT1BarTrailStopLocation = 1000000;
EnsureTrailingResetWhenFlat = 1;

//Three Bar Label As Uptrend or Downtrend Controls

LongsOnlyIgnoreThreeBarTrend = false;
ShortsOnlyIgnoreThreeBarTrend = false;

ThreeBarIndicatorBarSizeMinutes = 240;
SecondThreeBarIndicatorBarSizeMinutes = 60; //For TTT this can be 60 as default

LongOrShortDisregardTrend = false; //when it's set to true it will ignore the ThreeBar
StopOnThreeBarTrendChanges = false;
StopOnThreeBarTrendChangeTrigger = false; //This is nested in above

LongsOnlyWHENINThreeBarTrend = false;
LongsOnlyWHENINThreeBarDOWNTrend = true;
ShortsOnlyWHENINThreeBarTrend = false;
ShortsOnlyWHENINThreeBarUPTrend = false;

RequireFirstAndSecondTrendMatch = false;
SecondThreeBarMUSTBEINSIDEThreeBar = false; //SecondEntryindicator

StopAfterNumberOfDays = 0;
StopOnInvalidation = false;

TurnAlertsOn = false;

// Trading starts suspended, so the Resume button must be pressed before live trading begins.
Button12SuspendTrading = true; //This is the default for on the first print

Button3ResetLowPointLong = 1000000;
Button3ResetHighPointLong = 0;

Button3ResetLowPointShort = 1000000;
Button3ResetHighPointShort = 0;

Button3TwoStepCommence = 0;

OnStartTradingSuspendedNotice = true;
NoLongUnlessAboveNumberOverCurrDayLow = 0;
NoLongUnlessAboveNumberOverCurrDayLowSuspend = false;
NoLongUnlessBelowNumberUnderPrevDayHighSuspend = false;
NoLongUnlessBelowNumberUnderPrevDayHigh = false;
TradeOPPOSITEOfWhatsPrescribed = false;

UseMITOrders = true;
UseSIMULATEDStop = true;
WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly = false;
FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly = false;
LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly = false;

SwitchMinimumBarsSinceExitExecutionFrom930to10AM = 0;

DynamicStopIsSet = false;
			}
			else if (State == State.Configure)
			{
					//this function is used to add data series
AddDataSeries(BarsPeriodType.Minute, ThreeBarIndicatorBarSizeMinutes);
AddDataSeries(BarsPeriodType.Minute, SecondThreeBarIndicatorBarSizeMinutes);
AddDataSeries(BarsPeriodType.Second, 10);

// 1440 minutes gives one bar per day, which serves as the daily series.
AddDataSeries(BarsPeriodType.Minute, 1440);

			// The two if blocks are complementary, so exactly one pair of targets is registered.
			// Only the last bool argument differs between the pairs.
			if (UseMITOrders == true)
			{
// The signal name must match the entry signal name exactly ("Long" + OutputandTradeID), or the
// target never attaches to the entry. With the default 334 ticks on a 0.25 tick instrument, the
// target sits 83.5 points from the fill.
SetProfitTarget("Long" + OutputandTradeID, CalculationMode.Ticks, Trade1Target, true);
SetProfitTarget("Short" + OutputandTradeID, CalculationMode.Ticks, Trade1Target, true);
			}
			if (UseMITOrders == false)
			{
SetProfitTarget("Long" + OutputandTradeID, CalculationMode.Ticks, Trade1Target, false);
SetProfitTarget("Short" + OutputandTradeID, CalculationMode.Ticks, Trade1Target, false);
			}
			// As with the targets, exactly one pair of stops is set. The final argument chooses a
			// simulated stop over one sent as a stop order.
			if (UseSIMULATEDStop == true)
			{
SetStopLoss("Long" + OutputandTradeID, CalculationMode.Ticks, Trade1Stop, true);
SetStopLoss("Short" + OutputandTradeID, CalculationMode.Ticks, Trade1Stop, true);
			}
			if (UseSIMULATEDStop == false)
			{
SetStopLoss("Long" + OutputandTradeID, CalculationMode.Ticks, Trade1Stop, false);
SetStopLoss("Short" + OutputandTradeID, CalculationMode.Ticks, Trade1Stop, false);
			}
			}
				        else if (State == State.Realtime)
        {
            // Historicalstatus is true while historical bars are processed and turns false once
            // the strategy reaches real-time data.
            Historicalstatus = false;

        }
       else if (State == State.Historical)
        {
            Historicalstatus = true;
            // ChartControl is null when the strategy runs without a chart, so no buttons are built
            // then. WPF elements must be touched on the chart's dispatcher thread, which is why
            // the work is queued with InvokeAsync instead of being run inline.
            if (ChartControl != null)
            	ChartControl.Dispatcher.InvokeAsync((() =>
                {
                    CreateWPFControls();
                }));

        }    else if (State == State.Terminated)
        {
            // Teardown also goes through the dispatcher, for the same threading reason as
            // creation.
            if (ChartControl != null)
                ChartControl.Dispatcher.InvokeAsync((() =>
                {
                    DisposeWPFControls();
                }));
        }
		}
		#endregion OnStateChange()

#region All functions

		/////////////////////////Buttons

		protected void Button1Click(object sender, System.Windows.RoutedEventArgs e)
{
		            Draw.TextFixed(this, "infobox", "-Use on NQ or MNQ 240 Minute Chart- Trading Suspended", NinjaTrader.NinjaScript.DrawingTools.TextPosition.Center, Brushes.Green, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);
// The click only changes the flag and the on-chart notice. No order is cancelled or closed here.
Button12SuspendTrading = true;
                                        ForceRefresh();
}

		protected void Button2Click(object sender, System.Windows.RoutedEventArgs e)
{
		            Draw.TextFixed(this, "infobox", "-Use on NQ or MNQ 240 Minute Chart- Trading Resumed", NinjaTrader.NinjaScript.DrawingTools.TextPosition.Center, Brushes.DarkRed, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);
Button12SuspendTrading = false;
                                        ForceRefresh();
}

		protected void Button3Click(object sender, System.Windows.RoutedEventArgs e)
{
// The click only arms a two-step reset by setting the flag to 1. The range itself is not changed
// in this handler.
Button3TwoStepCommence = 1;

                                        ForceRefresh();
}

		protected void Button4Click(object sender, System.Windows.RoutedEventArgs e)
{
		            Draw.TextFixed(this, "infobox2", "                                    -Use on NQ or MNQ 240 Minute Chart- Reset To Zero", NinjaTrader.NinjaScript.DrawingTools.TextPosition.Center, Brushes.CadetBlue, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);

//Long

HighPointLong = Button3ResetHighPointLong;
LowPointLong = Button3ResetHighPointLong;

		            // The displayed width in ticks is (High - Low) / TickSize. For example,
		            // 21000.00 and 20990.00 on a 0.25 tick give 40.
		            Draw.TextFixed(this, "LetsRun Fixed text_long", "OnReset2Zero LowPointLong is " + LowPointLong + ".  " + "HighPointLong is " + HighPointLong +  "= " + (Convert.ToInt32((HighPointLong - LowPointLong)/TickSize)) + ".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomRight);
//Short

HighPointShort = Button3ResetLowPointShort;
LowPointShort = Button3ResetLowPointShort;

		            Draw.TextFixed(this, "LetsRun Fixed text_short", "OnReset2Zero HighPointShort is " + HighPointShort + ".  " + "LowPointShort is " + LowPointShort + "= " + (Convert.ToInt32((HighPointShort - LowPointShort)/TickSize)) + ".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomLeft);

                                        ForceRefresh();
}

		/////////////////////////Buttons



protected void CreateWPFControls() //Let's Run! says here - this is key to what you see here and nowhere else without a bunch of conversions, don't change anything here unless you know what you are doing
{
	// GetWindow can return a non-chart window, and the cast then yields null. The early return
	// leaves buttonsArray null, which the null checks in DisposeWPFControls allow for.
	chartWindow = System.Windows.Window.GetWindow(ChartControl.Parent) as Gui.Chart.Chart;
	if(chartWindow == null){
		return;
	}

	chartTraderGrid     = (chartWindow.FindFirst("ChartWindowChartTraderControl") as ChartTrader).Content as System.Windows.Controls.Grid;

		// Child 0 of the Chart Trader grid is the grid holding the built-in buttons. The upper row
		// of new buttons is added to that grid.
		chartTraderButtonsGrid =  chartTraderGrid.Children[0] as System.Windows.Controls.Grid;

	this.upperButtonsGrid = new System.Windows.Controls.Grid();
	System.Windows.Controls.Grid.SetColumnSpan(upperButtonsGrid, 3);
	upperButtonsGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
	// The middle column is a fixed gap the width of the theme's MarginBase resource, and the
	// buttons go in columns 0 and 2 on either side of it.
	upperButtonsGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength((double)System.Windows.Application.Current.FindResource("MarginBase")) });
	upperButtonsGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

	this.lowerButtonsGrid = new System.Windows.Controls.Grid();
	System.Windows.Controls.Grid.SetColumnSpan(lowerButtonsGrid, 4);
	lowerButtonsGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
	lowerButtonsGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength((double)System.Windows.Application.Current.FindResource("MarginBase")) });
	lowerButtonsGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

	// These rows are created once and reused. InsertWPFControls adds them and RemoveWPFControls is
	// expected to take the same objects out again.
	addedRow1               = new System.Windows.Controls.RowDefinition { Height = new System.Windows.GridLength(31) };
	addedRow2               = new System.Windows.Controls.RowDefinition { Height = new System.Windows.GridLength(40) };
	System.Windows.Style basicEntryButtonStyle = System.Windows.Application.Current.FindResource("BasicEntryButton") as System.Windows.Style;
	this.buttonsArray = new System.Windows.Controls.Button[4];
	for (int i = 0; i < 4; i++)
			{
				// Built on the first pass only, so the graying of the later passes stays.
				if (i == 0)
				{
					buttonsArray[0] = new System.Windows.Controls.Button
					{
						Content = "Suspend",
						Height = 30,
						Margin = new System.Windows.Thickness(0, 0, 0, 0),
						Padding = new System.Windows.Thickness(0, 0, 0, 0),
						Style = basicEntryButtonStyle,
					};
					buttonsArray[1] = new System.Windows.Controls.Button
					{
						Content = "Resume",
						Height = 30,
						Margin = new System.Windows.Thickness(0, 0, 0, 0),
						Padding = new System.Windows.Thickness(0, 0, 0, 0),
						Style = basicEntryButtonStyle,
					};
					buttonsArray[2] = new System.Windows.Controls.Button
					{
						Content = "Reset Low High",
						Height = 30,
						Margin = new System.Windows.Thickness(0, 0, 0, 0),
						Padding = new System.Windows.Thickness(0, 0, 0, 0),
						Style = basicEntryButtonStyle,
					};
					buttonsArray[3] = new System.Windows.Controls.Button
					{
						Content = "Reset To Zero",
						Height = 30,
						Margin = new System.Windows.Thickness(0, 0, 0, 0),
						Padding = new System.Windows.Thickness(0, 0, 0, 0),
						Style = basicEntryButtonStyle,
					};
				}

				// With i % 3 != 0, only indexes 1 and 2 (Resume and Reset Low High) are grayed,
				// while Suspend and Reset To Zero keep the entry-button style.
				if (i % 3 != 0)
				{
					buttonsArray[i].Background = Brushes.Gray;
					buttonsArray[i].BorderBrush = Brushes.DimGray;
				}
			}
	buttonsArray[0].Click += Button1Click;
	buttonsArray[1].Click += Button2Click;
	buttonsArray[2].Click += Button3Click;
	buttonsArray[3].Click += Button4Click;

									// Button 0 stays in the default column 0. These calls put
									// Resume in column 2 of the upper grid, and Reset Low High and
									// Reset To Zero in columns 0 and 2 of the lower grid.
									System.Windows.Controls.Grid.SetColumn(buttonsArray[1], 2);
									System.Windows.Controls.Grid.SetColumn(buttonsArray[2], 0);
									System.Windows.Controls.Grid.SetColumn(buttonsArray[3], 2);

				// Buttons 0 and 1 go in the upper grid and 2 and 3 in the lower grid. The column
				// settings above only apply within each grid.
				for (int i = 0; i < 2; i++)
					upperButtonsGrid.Children.Add(buttonsArray[i]);

				for (int i = 2; i <4; i++)
					lowerButtonsGrid.Children.Add(buttonsArray[i]);

				// The controls are inserted right away only when this strategy's chart tab is the
				// selected one. Otherwise TabChangedHandler handles insertion on later tab
				// switches.
				if (TabSelected())
				{
					InsertWPFControls();
				}

				// The subscription is removed in DisposeWPFControls. Without that, the handler
				// would keep firing after the strategy ends.
				chartWindow.MainTabControl.SelectionChanged += TabChangedHandler;
	}

		////////////////////////CORE FUNCTIONS
		public void DisposeWPFControls()
		{
			if (chartWindow != null)
				chartWindow.MainTabControl.SelectionChanged -= TabChangedHandler;

			// Each guard checks only buttonsArray[0], relying on all four buttons being created
			// together in CreateWPFControls.
			if (buttonsArray != null && buttonsArray[0] != null)
				buttonsArray[0].Click -= Button1Click;
			if (buttonsArray != null && buttonsArray[0] != null)
				buttonsArray[1].Click -= Button2Click;
			if (buttonsArray != null && buttonsArray[0] != null)
				buttonsArray[2].Click -= Button3Click;
			if (buttonsArray != null && buttonsArray[0] != null)
				buttonsArray[3].Click -= Button4Click;

			// Handlers are detached before the controls are removed from the grids.
			RemoveWPFControls();
		}

		public void InsertWPFControls()
		{
			// The panelActive guard stops a second insert from adding another pair of rows and a
			// duplicate set of buttons, for example on repeated tab selection.
			if (panelActive)
				return;
				chartTraderButtonsGrid.RowDefinitions.Add(addedRow1);
		// Count - 1 is the index of the row just added, so the buttons land in the new bottom row.
		System.Windows.Controls.Grid.SetRow(upperButtonsGrid, chartTraderButtonsGrid.RowDefinitions.Count - 1);
		chartTraderButtonsGrid.Children.Add(upperButtonsGrid);

			chartTraderGrid.RowDefinitions.Add(addedRow2);

		System.Windows.Controls.Grid.SetRow(lowerButtonsGrid, chartTraderGrid.RowDefinitions.Count - 1);
		chartTraderGrid.Children.Add(lowerButtonsGrid);
				panelActive = true;
		}
#endregion
	}
}
