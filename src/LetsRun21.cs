/*
 * Sets up a breakout strategy for the NinjaTrader platform: it declares the long, short,
 * three-bar-trend, order and freeze state, fills in defaults, adds extra data series and attaches
 * a per-signal profit target and stop loss. Once the strategy reaches the Historical state, it
 * builds four Chart Trader buttons on the chart's UI thread. Suspend and Resume flip the public
 * suspend flag, Reset Low High only raises a step counter, and Reset To Zero copies the stored
 * reset prices into the long and short breakout points. CreateWPFControls must run before
 * InsertWPFControls, because the insert uses the grids and rows the create builds. On Terminated,
 * DisposeWPFControls unhooks every handler before the controls are removed.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
#endregion

//This namespace holds Strategies in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.Strategies.TELSAVEL
{
	public partial class LetsRun21 : Strategy
	{        
		#region Variables long only	
	    /// <summary>
	    /// Long-side breakout state. SetDefaults starts the two high trackers at 0 and the close
	    /// start at 1000000, so a fresh start holds no real price on this side.
	    /// </summary>
	    private int BarSequenceLong;
		private double HighStartPointLong;
        private double CloseStartPointLong;
		private double HighPointLong;	
		private double LowPointLong;
		/// <summary>
		/// Short-side mirror of the long state. SetDefaults starts the start low and both points at
		/// 1000000 and the close start at 0, the reverse of the long defaults.
		/// </summary>
		private int BarSequenceShort;
		private double LowStartPointShort;
		private double CloseStartPointShort;
		private double HighPointShort;
		private double LowPointShort;
    // add for UpBar 3 bar trend
        private double UpbarAhigh;
        /// <summary>
        /// Highs and lows of the three bars of the first three-bar uptrend indicator, plus the
        /// combined range and a step counter. All start at 0, and the trend flag starts true in
        /// SetDefaults.
        /// </summary>
        private double UpbarAlow;
        private double UpbarBhigh;
        private double UpbarBlow;
        private double UpbarChigh;
        private double UpbarClow;
        private double ThreeUpbarHigh;
        private double ThreeUpbarLow;
        private bool InThreeBarUptrend;
        private int STEPSThreeBarUPTREND;
    // add for DownBar 3 bar trend
        private double DownbarAhigh;
        /// <summary>
        /// Downtrend counterpart of the fields above. Every price here starts at 1000000 instead of
        /// 0.
        /// </summary>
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

        /// <summary>
        /// Order handles for the two long and two short entries, kept so their state can be checked
        /// after submission.
        /// </summary>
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
		private bool StopOnThreeBarTrendChangeTrigger;
		private bool Historicalstatus;
		private double Button3ResetLowPointLong;
		private double Button3ResetHighPointLong;
		private double Button3ResetLowPointShort;
		private double Button3ResetHighPointShort;
		private int Button3TwoStepCommence;
		private bool OnStartTradingSuspendedNotice;

        private double SecondUpbarAhigh;
        /// <summary>
        /// Second three-bar indicator state, shaped like the first. SetDefaults does not seed these
        /// fields, so they start at the language default of zero and false.
        /// </summary>
        private double SecondUpbarAlow;
        private double SecondUpbarBhigh;
        private double SecondUpbarBlow;
        private double SecondUpbarChigh;
        private double SecondUpbarClow;
        private double SecondThreeUpbarHigh;
        private double SecondThreeUpbarLow;
        private bool SecondInThreeBarUptrend;
        private int SecondSTEPSThreeBarUPTREND;
     // add for DownBar 3 bar trend
        private double SecondDownbarAhigh;
        private double SecondDownbarAlow;
        private double SecondDownbarBhigh;
        private double SecondDownbarBlow;
        private double SecondDownbarChigh;
        private double SecondDownbarClow;
        private double SecondThreeDownbarHigh;
        private double SecondThreeDownbarLow;
        private bool SecondInThreeBarDowntrend;
        private int SecondSTEPSThreeBarDOWNTREND;

		private bool NoLongUnlessAboveNumberOverCurrDayLowSuspend;
		private bool NoLongUnlessBelowNumberUnderPrevDayHighSuspend;
		private bool FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly;
		private bool LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly;
		#endregion

		#region Variables common		
		/// <summary>
		/// WPF pieces for the added Chart Trader rows. panelActive records whether the rows are
		/// currently inserted.
		/// </summary>
		private RowDefinition addedRow1;
		private RowDefinition addedRow2;
		private ChartTab chartTab;
		private Chart chartWindow;
		private Grid chartTraderGrid;
		private Grid chartTraderButtonsGrid;
		private Grid lowerButtonsGrid;
		private Grid upperButtonsGrid;
		private Button[] buttonsArray;
		private bool panelActive;
		private System.Windows.Controls.TabItem tabItem;
		#endregion
		
		#region Parameters public
		/// <summary>
		/// The strategy starts suspended. The Suspend and Resume buttons write this flag from the
		/// UI thread.
		/// </summary>
		public bool Button12SuspendTrading = true;
		public bool Button3ResetLow = false;
		public bool Button4ResetHigh = false;
        private int MinBarsSinceExitExecution = 0;
        public int DynamicStopDistance = 0;
        private bool DynamicStopIsSet = false;
        #endregion
		
        #region Strategy Initialization
        /////////////////////////////////////
        //  strategy initialization //
        /////////////////////////////////////  
		
		public LetsRun21()
		{
                // Answers false only when the chart's master instrument is a Future, and true for
                // every other instrument type.
                System.Func<bool> isNotFutureInstrument = delegate { if (Instrument.MasterInstrument.InstrumentType == InstrumentType.Future) return false; return true; };
                VendorLicense("PrisaLia", "LetsRun", "http://vendor.example", "support@vendor.example", isNotFutureInstrument);
		}
		
		#region OnStateChange
        /// <summary>
        /// SetDefaults only seeds values. Configure reads the user's property values to add series
        /// and stop/target orders. Historical and Realtime flip Historicalstatus, and Historical
        /// and Terminated create and tear down the chart buttons.
        /// </summary>
        protected override void OnStateChange()
        {
            if (State == State.SetDefaults)
            { 
                Description						= @"A breakout strategy with built-in trend-range indictors, customizable parameters, trade controls and discretionary switch.";
                Name							    = "LetsRun21";                  
				// Runs on every price change, not just bar close, so per-tick logic sees partial
				// bars.
				Calculate						    = Calculate.OnPriceChange;
                // One entry per direction, and each entry execution gets its own stop and target
                // under PerEntryExecution below.
                EntriesPerDirection				    = 1;
                EntryHandling					    = EntryHandling.AllEntries;
                IsExitOnSessionCloseStrategy	    = false;
                ExitOnSessionCloseSeconds		    = 30;
                IsFillLimitOnTouch				    = false;
                // Keeps 256 bars of history per series, so a lookback deeper than that is not
                // available.
                MaximumBarsLookBack				    = MaximumBarsLookBack.TwoHundredFiftySix;
                OrderFillResolution				    = OrderFillResolution.High;
                Slippage						    = 0;
                // WaitUntilFlat stops the strategy from submitting live orders until any
                // historical position it computed has returned to flat.
                StartBehavior					    = StartBehavior.WaitUntilFlat;
                TimeInForce						    = TimeInForce.Gtc;
                TraceOrders						    = false;
                RealtimeErrorHandling			    = RealtimeErrorHandling.StopCancelClose;
                StopTargetHandling				    = StopTargetHandling.PerEntryExecution;
                BarsRequiredToTrade				    = 1;
                // Disable this property for performance gains in Strategy Analyzer optimizations
                // See the Help Guide for additional information
                IsInstantiatedOnEachOptimizationIteration	= true;
                //tick value of -8 means go short 8 ticks BELOW the computed trigger value
				//tick value fo +2 means go shoft 2 ticks ABOVE the computed TRIGGER value
				LowHighTriggerDistance = -32;
				InvalidateFromLowHighResetTicks = 16;
				Trade1Target = 16;
				Trade1Stop = 134;
				DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose = 0;
				MinimumBarsSinceExitExecution = 6;  // at non-switch locations 6, at switch locations 9
				
				//longs
				BarSequenceLong = 0;
				// Long tracking starts with highs at 0 and the close start at 1000000.
				HighStartPointLong = 0;
	            CloseStartPointLong  = 1000000;			
	            HighPointLong = 0;	
	            LowPointLong = 0;
	            Trade1BREAKEVEN = 14;
	            
				//shorts
				BarSequenceShort = 0;
	            // Short tracking starts with lows at 1000000 and the close start at 0.
	            LowStartPointShort  = 1000000;			
	            CloseStartPointShort = 0;
	            HighPointShort = 1000000;	
	            LowPointShort = 1000000;

                
                TurnAlertsOn = false;  // false by default, turn true to hear sounds instead of visual alerts
               

Button12SuspendTrading=true;
// Reset sources are seeded so Reset To Zero pressed before any update puts both long points at 0
// and both short points at 1000000.
Button3ResetLowPointLong=1000000;
Button3ResetHighPointLong=0;
Button3ResetLowPointShort=1000000;
Button3ResetHighPointShort=0;
Button3TwoStepCommence = 0;
// Starts true so the suspended state can be announced once at startup.
OnStartTradingSuspendedNotice = true;


                // Suffix of every signal name. With the default, the profit target and stop attach
                // to the signals "LongLetsRun21" and "ShortLetsRun21", so entries must use those
                // names to get them.
                OutputandTradeID = "LetsRun21";
                

            // Bar sizes for the first and second three-bar indicators, 60 and 5 minutes by
            // default. They are used in Configure, so a change takes effect only when the strategy
            // is reconfigured.
            ThreeBarIndicatorBarSizeMinutes = 60;
                SecondThreeBarIndicatorBarSizeMinutes = 5;
                InThreeBarUptrendToStart = true;
                ADDAdvancedBarStop = true;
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
                // Downtrend bar fields start at 1000000, the high counterpart of the 0 used for
                // the uptrend fields.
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
                // Short stop locations start at 1000000 while the long ones start at 0.
                Short1EntryLocationForSettingStop = 1000000;
                SHORT1BarTrailStopLocation = 1000000;
                EnsureTrailingResetWhenFlat = 1;
        LongsOnlyIgnoreThreeBarTrend = true;  //true == DONT CARE ABOUT 3 BAR TREND
                ShortsOnlyIgnoreThreeBarTrend = false;  //true == DONT CARE ABOUT 3 BAR TREND
        LongOrShortDisregardTrend = false;
                StopOnThreeBarTrendChanges = false;
                StopOnThreeBarTrendChangeTrigger = false;
                LongsOnlyWHENINThreeBarTrend = false;
                LongsOnlyWHENINThreeBarDOWNTrend = false;
                ShortsOnlyWHENINThreeBarTrend = false;
                ShortsOnlyWHENINThreeBarUPTrend = false;
				RequireFirstAndSecondTrendMatch = false;  //this requires match between first and second trend indicator
				SecondThreeBarMUSTBEINSIDEThreeBar = false;
                StopAfterNumberOfDays = 0;
                StopOnInvalidation = false;
				WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly=false;
                FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly=false;
				LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly=false;
                // Written as a number, but the trailing comment calls the default false.
                NoLongUnlessAboveNumberOverCurrDayLow = 0;  //false
                NoLongUnlessAboveNumberOverCurrDayLowSuspend = false;
				NoLongUnlessBelowNumberUnderPrevDayHighSuspend = false;
                NoLongUnlessBelowNumberUnderPrevDayHigh = false;
				TradeOPPOSITEOfWhatsPrescribed = false;

				SwitchMinimumBarsSinceExitExecutionFrom930to10AM= 0;
				
			 UseMITOrders = true;
             UseSIMULATEDStop = true;

             // DynamicStopIsSet is reset here, so each new instance starts without a dynamic stop
             // in place.
             DynamicStopIsSet = false;
            }
            else if ( State == State.Configure )
            {
				// Added series get BarsInProgress indices in call order: 1 is the first three-bar
				// size, 2 the second, 3 the 10-second series and 4 the 1440-minute daily series.
				// Reordering these calls renumbers every series.
				AddDataSeries(BarsPeriodType.Minute, ThreeBarIndicatorBarSizeMinutes);
				AddDataSeries(BarsPeriodType.Minute, SecondThreeBarIndicatorBarSizeMinutes);
                AddDataSeries(BarsPeriodType.Second, 10);
                AddDataSeries(BarsPeriodType.Minute, 1440);
                // The two ifs test one bool, so exactly one pair runs. The last argument marks the
                // 16-tick default target as market-if-touched when UseMITOrders is true.
                if (UseMITOrders == true)
                {
                    SetProfitTarget("Long"+OutputandTradeID,CalculationMode.Ticks,Trade1Target,true);
                    SetProfitTarget("Short"+OutputandTradeID,CalculationMode.Ticks,Trade1Target,true);
                }
                if (UseMITOrders == false)
                {
                    SetProfitTarget("Long"+OutputandTradeID,CalculationMode.Ticks,Trade1Target,false);
                    SetProfitTarget("Short"+OutputandTradeID,CalculationMode.Ticks,Trade1Target,false);
                }
                // The last argument makes the 134-tick default stop a simulated stop when
                // UseSIMULATEDStop is true, otherwise a live stop order.
                if (UseSIMULATEDStop == true)
                {
                    SetStopLoss("Long"+OutputandTradeID, CalculationMode.Ticks, Trade1Stop,true);
                    SetStopLoss("Short"+OutputandTradeID, CalculationMode.Ticks, Trade1Stop,true);
                }
                if (UseSIMULATEDStop == false)
                {
                    SetStopLoss("Long"+OutputandTradeID, CalculationMode.Ticks, Trade1Stop,false);
                    SetStopLoss("Short"+OutputandTradeID, CalculationMode.Ticks, Trade1Stop,false);
                }
            }
			else if (State == State.Historical)
			{
			
				Historicalstatus =true;	//so you can do Alert() in OnBarUpdate but not in OnExecutionUpdate or OnExecutionUpdateRealtime			
			
			    // WPF controls must be built on the chart's dispatcher thread, so creation is
			    // posted there instead of run inline. With no chart, no buttons are made.
			    if (ChartControl != null){
                    ChartControl.Dispatcher.InvokeAsync(new Action(() => CreateWPFControls()));
                }

			}
			else if (State == State.Realtime)
			{

				Historicalstatus =false;	//so you can't do Alert() in OnExecutionUpdate() or OnExecutionUpdateRealtime

			}
            else if (State == State.Terminated)
			{

			  // Teardown is posted to the same dispatcher that built the controls.
			  if (ChartControl != null)
                ChartControl.Dispatcher.InvokeAsync(new Action(() => DisposeWPFControls()));	  		

			}

        }
		#endregion

        #endregion
		
		/// <summary>
		/// Suspend button handler: draws a centered notice under the tag "infobox" and sets the
		/// suspend flag. ForceRefresh repaints so the notice shows at once.
		/// </summary>
		protected void Button1Click(object sender, RoutedEventArgs e)
		{
			Draw.TextFixed(this, "infobox", "Trading Suspended", TextPosition.Center
			, Brushes.Green, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);
			
			Button12SuspendTrading=true;
			ForceRefresh();
		}	
	 	/// <summary>
	 	/// Resume button handler: reuses the "infobox" tag, so its notice replaces the Suspend one
	 	/// instead of stacking on it.
	 	/// </summary>
	 	protected void Button2Click(object sender, RoutedEventArgs e)
		{
			Draw.TextFixed(this, "infobox", "Trading Resumed", TextPosition.Center
			, Brushes.DarkRed, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);
			
			Button12SuspendTrading  = false;
			ForceRefresh();
		}
		 /// <summary>
		 /// Only raises the two-step counter to 1 and repaints. It moves no price and draws nothing
		 /// itself.
		 /// </summary>
		 protected void Button3Click(object sender, RoutedEventArgs e)
		{
			Button3TwoStepCommence=1;
			ForceRefresh();
		}
		 protected void Button4Click(object sender, RoutedEventArgs e)
		{

			
			// Uses its own tag "infobox2", so it does not overwrite the suspend or resume notice.
			// The leading spaces shift the centered text sideways.
			Draw.TextFixed(this, "infobox2", "                                    Reset To Zero", TextPosition.Center
			, Brushes.CadetBlue, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);
			
			// Both long points take Button3ResetHighPointLong and both short points take
			// Button3ResetLowPointShort, so each side's range collapses to zero width.
			HighPointLong=Button3ResetHighPointLong;
			LowPointLong = Button3ResetHighPointLong;
			HighPointShort = Button3ResetLowPointShort;
			LowPointShort = Button3ResetLowPointShort;
			
			
				
				// Range in ticks is (high - low) / TickSize, rounded by Convert.ToInt32. For
				// example, 4 points on a 0.25 tick gives 16, and right after this reset both sides
				// show 0.
				Draw.TextFixed(this,"LetsRun Fixed text_long","OnReset2Zero LowPointLong is "+LowPointLong+".  HighPointLong is "+HighPointLong+"= "+Convert.ToInt32((HighPointLong-LowPointLong)/TickSize)+".  ",TextPosition.BottomRight);
				
				Draw.TextFixed(this,"LetsRun Fixed text_short","OnReset2Zero HighPointShort is "+HighPointShort+".  LowPointShort is "+LowPointShort+"= "+Convert.ToInt32((HighPointShort-LowPointShort)/TickSize)+".  ",TextPosition.BottomLeft);
				
			ForceRefresh();
		}
		
        /// <summary>
        /// Builds the two button rows but inserts them only when the strategy's tab is selected.
        /// Later insertion is left to the tab-change handler.
        /// </summary>
        protected void CreateWPFControls()
        {
            chartWindow = Window.GetWindow(ChartControl.Parent) as Gui.Chart.Chart;
            // With no Chart window there is nothing to attach to. buttonsArray stays null, which
            // the dispose checks rely on.
            if (chartWindow == null)
                return;

            // Get the ChartTraderControl, which has the Grid named 'ChartTraderGrid'
            chartTraderGrid = (((Gui.Chart.ChartTrader)chartWindow.FindFirst("ChartWindowChartTraderControl")).Content) as Grid;
            // Get the nested Grid named 'ChartTraderButtonsGrid' which holds the trader buttons since we are going to add to it
            chartTraderButtonsGrid = chartTraderGrid.Children[0] as Grid;

            upperButtonsGrid = new Grid(); // Grid that will hold our first row of buttons with custom colors
            // The upper grid spans three columns of the Chart Trader buttons grid. Its own columns
            // are two equal buttons split by a margin-wide gap.
            Grid.SetColumnSpan(upperButtonsGrid, 3);

            upperButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            upperButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength((double)Application.Current.FindResource("MarginBase")) });
            upperButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition());

            lowerButtonsGrid = new Grid(); // Grid that will hold our second row of buttons with custom colors
            // The lower grid spans four columns of the outer Chart Trader grid, with the same
            // button-gap-button layout.
            Grid.SetColumnSpan(lowerButtonsGrid, 4);

            lowerButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            lowerButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength((double)Application.Current.FindResource("MarginBase")) });
            lowerButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // The 31- and 40-unit rows are added on insert, one to each parent grid.
            addedRow1 = new RowDefinition { Height = new GridLength(31) };
            addedRow2 = new RowDefinition { Height = new GridLength(40) };

            Style basicEntryButtonStyle = Application.Current.FindResource("BasicEntryButton") as Style;
            buttonsArray = new Button[4];
            for (int i = 0; i < 4; i++)
            {
                // Built on the first pass only, so the graying of the later passes stays.
                if (i == 0)
                {
                buttonsArray[0] = new Button
                {
                    Content = "Suspend",
                    Height = 30,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    Style = basicEntryButtonStyle
                };
                buttonsArray[1] = new Button
                {
                    Content = "Resume",
                    Height = 30,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    Style = basicEntryButtonStyle
                };

                buttonsArray[2] = new Button
                {
                    Content = "Reset Low High",
                    Height = 30,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    Style = basicEntryButtonStyle
                };
                buttonsArray[3] = new Button
                {
					Content = "Reset To Zero",
                    Height = 30,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    Style = basicEntryButtonStyle
                };
                }

                // Grays indices 1 and 2, Resume and Reset Low High. Index 0 and 3 keep the entry
                // style, since 0 and 3 are the only values under 4 divisible by 3.
                if (i % 3 != 0)
                {
                    buttonsArray[i].Background = Brushes.Gray;
                    buttonsArray[i].BorderBrush = Brushes.DimGray;
                }
            }

            // Add Click events for each of the buttons to handle user input
            buttonsArray[0].Click += new RoutedEventHandler(Button1Click);
            buttonsArray[1].Click += new RoutedEventHandler(Button2Click);
            buttonsArray[2].Click += new RoutedEventHandler(Button3Click);
            buttonsArray[3].Click += new RoutedEventHandler(Button4Click);
			
            // Buttons 0 and 2 stay in column 0 and buttons 1 and 3 go to column 2, leaving the
            // margin column 1 between them.
            Grid.SetColumn(buttonsArray[1], 2);
			Grid.SetColumn(buttonsArray[2], 0);
			Grid.SetColumn(buttonsArray[3], 2);

            // Suspend and Resume go in the upper grid, and the two reset buttons in the lower
            // grid.
            for (int i = 0; i < 2; i++)
            {
                upperButtonsGrid.Children.Add(buttonsArray[i]);
            }
            for (int i = 2; i < 4; i++)
            {
                lowerButtonsGrid.Children.Add(buttonsArray[i]);
            }

            // If the tab we use is Selected on creation, insert our controls, otherwise wait until we select our tab
            if (TabSelected())
                InsertWPFControls();
            chartWindow.MainTabControl.SelectionChanged += TabChangedHandler;
            // You will need to use SelectionChanged not Loaded or else you will get duplicate items when reloading workspace from disk
        }

        /// <summary>
        /// Every unsubscribe is guarded by a check on button 0, since CreateWPFControls builds all
        /// four buttons together or none.
        /// </summary>
        public void DisposeWPFControls()
        {
            // Unsubscribe handlers
            if (chartWindow != null)
            {
                chartWindow.MainTabControl.SelectionChanged -= TabChangedHandler;
            }
            // Dispose pieces to keep memory clean
            if (buttonsArray != null && buttonsArray[0] != null)
                buttonsArray[0].Click -= Button1Click;
            if (buttonsArray != null && buttonsArray[0] != null)
                buttonsArray[1].Click -= Button2Click;
            if (buttonsArray != null && buttonsArray[0] != null)
                buttonsArray[2].Click -= Button3Click;
			if (buttonsArray != null && buttonsArray[0] != null)
                buttonsArray[3].Click -= Button4Click;

            RemoveWPFControls();
        }

        /// <summary>
        /// The panelActive guard stops a second call from adding duplicate rows and children while
        /// the panel is in place.
        /// </summary>
        public void InsertWPFControls()
        {
            if (panelActive)
                // Do not create new row definitions if the panel is open.
                return;

            // Add our button row first...
            chartTraderButtonsGrid.RowDefinitions.Add(addedRow1);// add our custom row
            // last row = RowDefinitions.Count - 1 as index is 0 based
            Grid.SetRow(upperButtonsGrid, chartTraderButtonsGrid.RowDefinitions.Count - 1);
            // The upper grid goes into a new last row of the inner buttons grid.
            chartTraderButtonsGrid.Children.Add(upperButtonsGrid); // Insert our grid holding our buttons

            //...and our insta-flat row second
            chartTraderGrid.RowDefinitions.Add(addedRow2);// add our custom row
            // last row = RowDefinitions.Count - 1 as index is 0 based
            Grid.SetRow(lowerButtonsGrid, chartTraderGrid.RowDefinitions.Count - 1);
            // The lower grid goes into a new last row of the outer Chart Trader grid, so it sits
            // below the whole standard button block.
            chartTraderGrid.Children.Add(lowerButtonsGrid); // Insert our grid holding our buttons

            // Set only after both rows are in, so a later call is refused until this flag is
            // cleared.
            panelActive = true;
        }
	}
}
