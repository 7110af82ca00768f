/*
 * Declares the strategy's user-editable parameters and a few chart-tab helpers for the same
 * partial class. Each parameter property uses DataAnnotations Display attributes, which place it
 * under the "Parameters" group in ascending Order. Range attributes bound the numeric inputs, and
 * NinjaScriptProperty registers each one as a NinjaScript parameter. The helpers react to chart
 * tab selection changes: when this strategy's chart tab is the selected one, the WPF controls are
 * inserted, and otherwise they are removed. RemoveWPFControls also clears the panelActive flag it
 * checks first, so the removal runs at most once until that flag is set again.
 */
#region Using declarations

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Core.FloatingPoint;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.Tools;

#endregion

namespace NinjaTrader.NinjaScript.Strategies.TELSAVEL
{
	public partial class LetsRun21 : Strategy
	{
		/// <summary>
		/// The range allows only negative values, from int.MinValue up to -1, so entering 0 or a
		/// positive number fails validation.
		/// </summary>
		[Display(Name = "LowHighTriggerDistance", Order = 10, GroupName = "Parameters")]
		[Range(int.MinValue, -1),NinjaScriptProperty]
		public int LowHighTriggerDistance
		{ get; set; }

		/// <summary>
		/// Must be at least 1, so a zero or negative tick count is rejected.
		/// </summary>
		[Display(Name = "InvalidateFromLowHighResetTicks", Order = 20, GroupName = "Parameters")]
		[Range(1, int.MaxValue),NinjaScriptProperty]
		public int InvalidateFromLowHighResetTicks
		{ get; set; }

		/// <summary>
		/// Zero is allowed, unlike the target and stop inputs, which must be at least 1.
		/// </summary>
		[Display(Name = "MinimumBarsSinceExitExecution", Order = 25, GroupName = "Parameters")]
		[Range(0, int.MaxValue),NinjaScriptProperty]
		public int MinimumBarsSinceExitExecution
		{ get; set; }

		/// <summary>
		/// Attribute order on a property does not matter, so this form is equivalent to the
		/// combined attribute lists used elsewhere in this class.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "Trade1Target", Order = 30, GroupName = "Parameters")]
		[Range(1, int.MaxValue)]
		public int Trade1Target
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Trade1Stop", Order = 40, GroupName = "Parameters")]
		[Range(1, int.MaxValue)]
		public int Trade1Stop
		{ get; set; }
		
		/// <summary>
		/// Order 41 places this input directly after Trade1Stop (40) and before Trade1BREAKEVEN
		/// (50). Zero is an accepted value.
		/// </summary>
		[Display(Name = "DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose", Order = 41, GroupName = "Parameters")]
		[Range(0, int.MaxValue),NinjaScriptProperty]
		public int DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose
		{ get; set; }			
		
		/// <summary>
		/// Unlike the target and stop, zero passes the Range check here.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "Trade1BREAKEVEN", Description = "Trade1BREAKEVEN", Order = 50, GroupName = "Parameters")]
		[Range(0, int.MaxValue)]
		public int Trade1BREAKEVEN
		{ get; set; }

		/// <summary>
		/// The boolean inputs carry no Range attribute, so only their Display order and
		/// registration are set.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "UseMITOrders", Description = "UseMITOrders", Order = 55, GroupName = "Parameters")]
		public bool UseMITOrders
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "UseSIMULATEDStop", Description = "UseSIMULATEDStop", Order = 56, GroupName = "Parameters")]
		public bool UseSIMULATEDStop
		{ get; set; }

		/// <summary>
		/// A free-text parameter with no validation, so an empty or null string is not rejected
		/// here.
		/// </summary>
		[Display(Name = "OutputandTradeID", Order = 60, GroupName = "Parameters")]
		[NinjaScriptProperty]
		public string OutputandTradeID
		{ get; set; }

		/// <summary>
		/// Both bar-size inputs require at least 1 minute.
		/// </summary>
		[NinjaScriptProperty]
		[Range(1, int.MaxValue)]
		[Display(Name = "ThreeBarIndicatorBarSizeMinutes", Description = "ThreeBarIndicatorBarSizeMinutes", Order = 70, GroupName = "Parameters")]
		public int ThreeBarIndicatorBarSizeMinutes
		{ get; set; }

		[NinjaScriptProperty]
		[Range(1, int.MaxValue)]
		[Display(Name = "SecondThreeBarIndicatorBarSizeMinutes", Description = "SecondThreeBarIndicatorBarSizeMinutes", Order = 80, GroupName = "Parameters")]
		public int SecondThreeBarIndicatorBarSizeMinutes
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "InThreeBarUptrendToStart", Description = "InThreeBarUptrendToStart", Order = 90, GroupName = "Parameters")]
		public bool InThreeBarUptrendToStart
		{ get; set; }

		[Display(Name = "SecondInThreeBarUptrendToStart", Description = "SecondInThreeBarUptrendToStart", Order = 120, GroupName = "Parameters")]
		[NinjaScriptProperty]
		public bool SecondInThreeBarUptrendToStart
		{ get; set; }

		/// <summary>
		/// Order 122 sits between SecondInThreeBarUptrendToStart (120) and
		/// SecondThreeBarMUSTBEINSIDEThreeBar (124), so these three appear together in the grid.
		/// </summary>
		[Display(Name = "RequireFirstAndSecondTrendMatch", Description = "RequireFirstAndSecondTrendMatch", Order = 122, GroupName = "Parameters")]
		[NinjaScriptProperty]
		public bool RequireFirstAndSecondTrendMatch
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "SecondThreeBarMUSTBEINSIDEThreeBar", Description = "SecondThreeBarMUSTBEINSIDEThreeBar", Order = 124, GroupName = "Parameters")]
		public bool SecondThreeBarMUSTBEINSIDEThreeBar
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "LongsOnlyIgnoreThreeBarTrend", Description = "LongsOnlyIgnoreThreeBarTrend", Order = 150, GroupName = "Parameters")]
		public bool LongsOnlyIgnoreThreeBarTrend
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "ShortsOnlyIgnoreThreeBarTrend", Description = "ShortsOnlyIgnoreThreeBarTrend", Order = 152, GroupName = "Parameters")]
		public bool ShortsOnlyIgnoreThreeBarTrend
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "LongsOnlyWHENINThreeBarTrend", Description = "LongsOnlyWHENINThreeBarTrend", Order = 154, GroupName = "Parameters")]
		public bool LongsOnlyWHENINThreeBarTrend
		{ get; set; }	

		[NinjaScriptProperty]
		[Display(Name = "ShortsOnlyWHENINThreeBarTrend", Description = "ShortsOnlyWHENINThreeBarTrend", Order = 155, GroupName = "Parameters")]
		public bool ShortsOnlyWHENINThreeBarTrend
		{ get; set; }
		
		// when in 3 BAR DOWN
		[Display(Name = "LongsOnlyWHENINThreeBarDOWNTrend", Description = "LongsOnlyWHENINThreeBarDOWNTrend", Order = 156, GroupName = "Parameters")]
		[NinjaScriptProperty]
		public bool LongsOnlyWHENINThreeBarDOWNTrend
		{ get; set; }

		// when in 3 BAR UPTREND 
		[NinjaScriptProperty]
		[Display(Name = "ShortsOnlyWHENINThreeBarUPTrend", Description = "ShortsOnlyWHENINThreeBarUPTrend", Order = 157, GroupName = "Parameters")]
		public bool ShortsOnlyWHENINThreeBarUPTrend
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "LongOrShortDisregardTrend", Description = "LongOrShortDisregardTrend", Order = 158, GroupName = "Parameters")]
		public bool LongOrShortDisregardTrend
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "ADDAdvancedBarStop", Description = "ADDAdvancedBarStop", Order = 159, GroupName = "Parameters")]
		public bool ADDAdvancedBarStop
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "StopOnThreeBarTrendChanges", Description = "StopOnThreeBarTrendChanges", Order = 160, GroupName = "Parameters")]
		public bool StopOnThreeBarTrendChanges
		{ get; set; }

        /// <summary>
        /// Zero is within range, and the upper bound is int.MaxValue.
        /// </summary>
        [Range(0, int.MaxValue),NinjaScriptProperty]
		[Display(Name="StopAfterNumberOfDays", Description="StopAfterNumberOfDays", Order=190, GroupName="Parameters")]
		public int  StopAfterNumberOfDays
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "StopOnInvalidation", Description = "StopOnInvalidation", Order = 191, GroupName = "Parameters")]
		public bool StopOnInvalidation
		{ get; set; }


		[NinjaScriptProperty]
		[Display(Name = "WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly", Description = "WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly", Order = 192, GroupName = "Parameters")]
		public bool WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly
		{ get; set; }

		/// <summary>
		/// This property and the next three are declared private while still carrying Display and
		/// NinjaScriptProperty attributes.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "TurnAlertsOn", Description = "TurnAlertsOn", Order = 200, GroupName = "Parameters")]
		private bool TurnAlertsOn
		{ get; set; }

		[Display(Name = "NoLongUnlessAboveNumberOverCurrDayLow", Description = "NoLongUnlessAboveNumberOverCurrDayLow", Order = 210, GroupName = "Parameters")]
		[Range(0, int.MaxValue),NinjaScriptProperty]
		private int NoLongUnlessAboveNumberOverCurrDayLow
		{ get; set; }

		[Display(Name = "NoLongUnlessBelowNumberUnderPrevDayHigh", Description = "NoLongUnlessBelowNumberUnderPrevDayHigh", Order = 220, GroupName = "Parameters")]
		[NinjaScriptProperty]
		private bool NoLongUnlessBelowNumberUnderPrevDayHigh
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "TradeOPPOSITEOfWhatsPrescribed", Description = "TradeOPPOSITEOfWhatsPrescribed", Order = 230, GroupName = "Parameters")]
		private bool TradeOPPOSITEOfWhatsPrescribed
		{ get; set; }
		
		/// <summary>
		/// Order 1000 is the highest in the group, so this input is listed last.
		/// </summary>
		[Display(Name = "SwitchMinimumBarsSinceExitExecutionFrom930to10AM", Order = 1000, GroupName = "Parameters")]
		[Range(0, int.MaxValue),NinjaScriptProperty]
		public int SwitchMinimumBarsSinceExitExecutionFrom930to10AM
		{ get; set; }
		
		/// <summary>
		/// Detaches the upper and lower button grids and their added rows from the chart trader
		/// grids. The work is guarded by the panelActive flag.
		/// </summary>
		protected void RemoveWPFControls()
		{
			// If the panel is not marked active, nothing is detached, so calling this twice in a
			// row is a no-op the second time.
			if(!panelActive)
				return;
			
			// The upper grid and its row definition addedRow1 are removed from
			// chartTraderButtonsGrid.
			if (this.chartTraderButtonsGrid != null || this.upperButtonsGrid != null)
			{				
				this.chartTraderButtonsGrid.Children.Remove(upperButtonsGrid);
			    this.chartTraderButtonsGrid.RowDefinitions.Remove(addedRow1);
			}
			
			// The lower grid and addedRow2 are removed from chartTraderGrid, not
			// chartTraderButtonsGrid.
			if (this.chartTraderButtonsGrid != null || this.lowerButtonsGrid != null)
			{				
				this.chartTraderGrid.Children.Remove(lowerButtonsGrid);
			    this.chartTraderGrid.RowDefinitions.Remove(addedRow2);
			}
			
			// The flag is reset only after both removal blocks have run.
			panelActive = false;
		}

		/// <summary>
		/// Returns true when the tab hosting this strategy's ChartControl is the window's selected
		/// tab.
		/// </summary>
		private bool TabSelected()
		{
			bool selected = false;
			// Every tab is scanned with no early exit, so the result is true if any tab matches
			// both conditions.
			foreach (TabItem tab in chartWindow.MainTabControl.Items)
			{
				ChartTab cT = tab.Content as ChartTab;
				// A match requires both that the ChartTab's ChartControl is this strategy's
				// ChartControl and that the tab is the control's current SelectedItem.
				if (cT.ChartControl == this.ChartControl && tab == chartWindow.MainTabControl.SelectedItem)
					selected = true;
			}
			return selected;
		}
		
		/// <summary>
		/// Handles a selection change on the chart window's tab control.
		/// </summary>
		private void TabChangedHandler(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{		
			// The handler bails out early in three cases: when the change adds no item, when the
			// first added item is not a TabItem, or when the tab's content is not a ChartTab. The
			// tabItem and chartTab fields are overwritten along the way.
			if (e.AddedItems.Count <= 0)
				return;
			
			tabItem = e.AddedItems[0] as TabItem;
			
			if (tabItem == null)
				return;
			
			chartTab = tabItem.Content as ChartTab;
			
			if (chartTab == null)
				return;
			
			// The insert-or-remove decision comes from TabSelected's fresh scan of all tabs, not
			// from the tabItem captured above.
			if (TabSelected())
				InsertWPFControls();
			else
				RemoveWPFControls();
		}
		
		/// <summary>
		/// Returns false only for Forex instruments and true for every other InstrumentType.
		/// </summary>
		private bool IsNotForex()
		{
			if (Instrument.MasterInstrument.InstrumentType == InstrumentType.Forex)
				return false;
			return true;
		}
		
		/// <summary>
		/// Forwards directly to CreateWPFControls with no checks of its own.
		/// </summary>
		private void insertWPF()
		{
			CreateWPFControls();
		}
		
		/// <summary>
		/// Forwards directly to DisposeWPFControls.
		/// </summary>
		private void deconstructPanel()
		{
			DisposeWPFControls();
		}

	}
}
