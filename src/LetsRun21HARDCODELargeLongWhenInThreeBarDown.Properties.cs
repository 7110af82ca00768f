/*
 * Declares the strategy's user-settable parameters and a few chart helpers for this partial class.
 * Each parameter is an auto-property tagged NinjaScriptProperty. Display gives it a label and,
 * through Order, a place in the Parameters group, and Range bounds the numeric inputs. The helpers
 * manage WPF controls on the chart: TabChangedHandler reacts to a tab switch by asking TabSelected
 * whether this chart's tab is now shown, then calls InsertWPFControls or RemoveWPFControls, and
 * the panelActive flag records whether the controls are in place. insertWPF and deconstructPanel
 * forward to CreateWPFControls and DisposeWPFControls, and InstrumentIsNotFuture tests the
 * instrument type.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using NinjaTrader;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.Tools;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators;
using NinjaTrader.NinjaScript.DrawingTools;
using System.Xml.Serialization;
using NinjaTrader.NinjaScript.AddOns;
using System.Net.NetworkInformation;
#endregion

// This namespace holds Strategies in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.Strategies.TELSAVEL
{
	public partial class LetsRun21HARDCODELargeLongWhenInThreeBarDown : Strategy
	{

		/// <summary>
		/// Range limits this distance to negative values, from Int32.MinValue up to -1, so zero and
		/// any positive entry fall outside the accepted inputs.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name="LowHighTriggerDistance", Order=10, GroupName="Parameters")]
		[Range(Int32.MinValue, (-1))] 
		private int LowHighTriggerDistance
		{ get; set; } 
		
		/// <summary>
		/// Range starts at 1, so a reset distance of zero ticks is not an accepted input.
		/// </summary>
		[NinjaScriptProperty]
		[Range(1, Int32.MaxValue)]
		[Display(Name="InvalidateFromLowHighResetTicks", Order=20, GroupName="Parameters")]
		private int InvalidateFromLowHighResetTicks
		{ get; set; }
		
		
		/// <summary>
		/// Range starts at 0 here, so zero bars is accepted.
		/// </summary>
		[NinjaScriptProperty]
		[Range(0, Int32.MaxValue)]
		[Display(Name="MinimumBarsSinceExitExecution", Order=25, GroupName="Parameters")]
		private int MinimumBarsSinceExitExecution
		{ get; set; } 
		
		/// <summary>
		/// Must be at least 1 per its Range, so a zero-tick target is rejected.
		/// </summary>
		[NinjaScriptProperty]
		[Range(1, Int32.MaxValue)]
		[Display(Name="Trade1Target", Order=30, GroupName="Parameters")]
		private int Trade1Target
		{ get; set; } 
		
		/// <summary>
		/// Must be at least 1 per its Range, so a zero-tick stop is rejected.
		/// </summary>
		[NinjaScriptProperty]
		[Range(1, Int32.MaxValue)]
		[Display(Name="Trade1Stop", Order=40, GroupName="Parameters")]
		public int Trade1Stop
		{ get; set; } 
		
		
		
		/// <summary>
		/// Range starts at 0, so zero ticks is an accepted value.
		/// </summary>
		[NinjaScriptProperty]
		[Range(0, Int32.MaxValue)]
		[Display(Name="DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose", Order=41, GroupName="Parameters")]
		public int DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose
		{ get; set; } 
		
		
		/// <summary>
		/// Range starts at 0, so zero is an accepted value for this setting.
		/// </summary>
		[NinjaScriptProperty]
		[Range(0, Int32.MaxValue)]
		[Display(Name="Trade1BREAKEVEN", Description="Trade1BREAKEVEN", Order=50, GroupName="Parameters")]
		public int Trade1BREAKEVEN
		{ get; set; } 
		
		/// <summary>
		/// Boolean settings carry no Range attribute, so both true and false are accepted.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name="UseMITOrders", Description="UseMITOrders", Order=55, GroupName="Parameters")]
		public bool UseMITOrders
		{ get; set; } 
	
		[NinjaScriptProperty]
		[Display(Name="UseSIMULATEDStop", Description="UseSIMULATEDStop", Order=56, GroupName="Parameters")]
		public bool UseSIMULATEDStop
		{ get; set; } 
		
		
		/// <summary>
		/// A free-text setting whose attributes put no limit on its content.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name="OutputandTradeID", Order=60, GroupName="Parameters")]
		public string OutputandTradeID
		{ get; set; } 
		
		
		
		
		

		/// <summary>
		/// Range starts at 1, so a bar size of zero minutes is not an accepted input.
		/// </summary>
		[NinjaScriptProperty]
		[Range(1, Int32.MaxValue)]
		[Display(Name="ThreeBarIndicatorBarSizeMinutes", Description="ThreeBarIndicatorBarSizeMinutes", Order=70, GroupName="Parameters")]
		private int ThreeBarIndicatorBarSizeMinutes
		{ get; set; }
		
		/// <summary>
		/// Range starts at 1, matching the first bar-size setting above.
		/// </summary>
		[NinjaScriptProperty]
		[Range(1, Int32.MaxValue)]
		[Display(Name="SecondThreeBarIndicatorBarSizeMinutes", Description="SecondThreeBarIndicatorBarSizeMinutes", Order=80, GroupName="Parameters")]
		private int SecondThreeBarIndicatorBarSizeMinutes
		{ get; set; }
		
		
		
		
		[NinjaScriptProperty]
		[Display(Name="InThreeBarUptrendToStart", Description="InThreeBarUptrendToStart", Order=90, GroupName="Parameters")]
		private bool InThreeBarUptrendToStart
		{ get; set; }
		
		/// <summary>
		/// Order 120 places this after InThreeBarUptrendToStart (90) and ahead of
		/// RequireFirstAndSecondTrendMatch (122) and SecondThreeBarMUSTBEINSIDEThreeBar (124) in
		/// the group.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name="SecondInThreeBarUptrendToStart", Description="SecondInThreeBarUptrendToStart", Order=120, GroupName="Parameters")]
		private bool SecondInThreeBarUptrendToStart
		{ get; set; }
		
		[NinjaScriptProperty]
		[Display(Name="RequireFirstAndSecondTrendMatch", Description="RequireFirstAndSecondTrendMatch", Order=122, GroupName="Parameters")]
		private bool RequireFirstAndSecondTrendMatch
		{ get; set; }
		
		[NinjaScriptProperty]
		[Display(Name="SecondThreeBarMUSTBEINSIDEThreeBar", Description="SecondThreeBarMUSTBEINSIDEThreeBar", Order=124, GroupName="Parameters")]		
		private bool SecondThreeBarMUSTBEINSIDEThreeBar
		{ get; set; }
		
		
		/// <summary>
		/// The direction flags from here on use Orders 150 through 158, so they are listed together
		/// in the Parameters group, in that order.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name="LongsOnlyIgnoreThreeBarTrend", Description="LongsOnlyIgnoreThreeBarTrend", Order=150, GroupName="Parameters")]
		private bool LongsOnlyIgnoreThreeBarTrend
		{ get; set; }
		
		[NinjaScriptProperty]
		[Display(Name="ShortsOnlyIgnoreThreeBarTrend", Description="ShortsOnlyIgnoreThreeBarTrend", Order=152, GroupName="Parameters")]
		private bool ShortsOnlyIgnoreThreeBarTrend
		{ get; set; }
		
		
		[NinjaScriptProperty]
		[Display(Name="LongsOnlyWHENINThreeBarTrend", Description="LongsOnlyWHENINThreeBarTrend", Order=154, GroupName="Parameters")]
		private bool LongsOnlyWHENINThreeBarTrend
		{ get; set; }
		
		[NinjaScriptProperty]
		[Display(Name="ShortsOnlyWHENINThreeBarTrend", Description="ShortsOnlyWHENINThreeBarTrend", Order=155, GroupName="Parameters")]
		private bool ShortsOnlyWHENINThreeBarTrend
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name="LongsOnlyWHENINThreeBarDOWNTrend", Description="LongsOnlyWHENINThreeBarDOWNTrend", Order=156, GroupName="Parameters")]
		private bool LongsOnlyWHENINThreeBarDOWNTrend
		{ get; set; }
		
		[NinjaScriptProperty]
		[Display(Name="ShortsOnlyWHENINThreeBarUPTrend", Description="ShortsOnlyWHENINThreeBarUPTrend", Order=157, GroupName="Parameters")]
		private bool ShortsOnlyWHENINThreeBarUPTrend
		{ get; set; }
		
		[NinjaScriptProperty]
		[Display(Name="LongOrShortDisregardTrend", Description="LongOrShortDisregardTrend", Order=158, GroupName="Parameters")]
		private bool LongOrShortDisregardTrend
		{ get; set; }
		
		
		
		/// <summary>
		/// Order 159 lists this directly after the direction flags.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name="ADDAdvancedBarStop", Description="ADDAdvancedBarStop", Order=159, GroupName="Parameters")]
		private bool ADDAdvancedBarStop
		{ get; set; }
		
		
		
		
		
		
		
		[NinjaScriptProperty]
		[Display(Name="StopOnThreeBarTrendChanges", Description="StopOnThreeBarTrendChanges", Order=160, GroupName="Parameters")]
		private bool StopOnThreeBarTrendChanges
		{ get; set; }
		
		

		/// <summary>
		/// Range starts at 0, so a count of zero days is accepted.
		/// </summary>
		[NinjaScriptProperty]
		[Range(0, Int32.MaxValue)]
		[Display(Name="StopAfterNumberOfDays", Description="StopAfterNumberOfDays", Order=190, GroupName="Parameters")]
		private int StopAfterNumberOfDays
		{ get; set; }

		
		[NinjaScriptProperty]
		[Display(Name="StopOnInvalidation", Description="StopOnInvalidation", Order=191, GroupName="Parameters")]
		private bool StopOnInvalidation
		{ get; set; }
		
		[NinjaScriptProperty]
		[Display(Name="WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly", Description="WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly", Order=192, GroupName="Parameters")]
		private bool WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly
		{ get; set; }
		
		[NinjaScriptProperty]
		[Display(Name="TurnAlertsOn", Description="TurnAlertsOn", Order=200, GroupName="Parameters")]
		private bool TurnAlertsOn
		{ get; set; } 
		
		/// <summary>
		/// Range starts at 0, so zero is accepted.
		/// </summary>
		[NinjaScriptProperty]
		[Range(0, Int32.MaxValue)]
		[Display(Name="NoLongUnlessAboveNumberOverCurrDayLow", Description="NoLongUnlessAboveNumberOverCurrDayLow", Order=210, GroupName="Parameters")]
		private int NoLongUnlessAboveNumberOverCurrDayLow
		{ get; set; } 
		
		[NinjaScriptProperty]
		[Display(Name="NoLongUnlessBelowNumberUnderPrevDayHigh", Description="NoLongUnlessBelowNumberUnderPrevDayHigh", Order=220, GroupName="Parameters")]
		private bool NoLongUnlessBelowNumberUnderPrevDayHigh
		{ get; set; }
		

	
		[NinjaScriptProperty]
		[Display(Name="TradeOPPOSITEOfWhatsPrescribed", Description="TradeOPPOSITEOfWhatsPrescribed", Order=230, GroupName="Parameters")]
		private bool TradeOPPOSITEOfWhatsPrescribed
		{ get; set; } 

		
		
		
		
		
		
		/// <summary>
		/// Order 1000 is the highest in the group, so this setting is listed last among the
		/// Parameters.
		/// </summary>
		[NinjaScriptProperty]
		[Range(0, Int32.MaxValue)]
		[Display(Name="SwitchMinimumBarsSinceExitExecutionFrom930to10AM", Order=1000, GroupName="Parameters")]
		private int SwitchMinimumBarsSinceExitExecutionFrom930to10AM
		{ get; set; } 
		
	
		///////////////////////////////WPF START
		protected void RemoveWPFControls()
		{
			// Returns early when the controls are not marked active, so a repeated call does
			// nothing.
			if (!panelActive)
				return;
				
				
			if (chartTraderButtonsGrid != null || upperButtonsGrid != null)
			{
				// Takes the upper grid out of the chart trader button grid and drops the row it
				// occupied, addedRow1.
				chartTraderButtonsGrid.Children.Remove(upperButtonsGrid);
				chartTraderButtonsGrid.RowDefinitions.Remove(addedRow1);
			}
			
			
			
			if (chartTraderButtonsGrid != null || lowerButtonsGrid != null)
			{
				// Takes the lower grid out of chartTraderGrid and drops the row it occupied,
				// addedRow2.
				chartTraderGrid.Children.Remove(lowerButtonsGrid);
				chartTraderGrid.RowDefinitions.Remove(addedRow2);
			}
			
			
			// Clearing the flag makes the next call here return at the top until the flag is set
			// again.
			panelActive = false;
			
		}
		
		/// <summary>
		/// Walks every tab of the chart window and returns true only when a tab both holds this
		/// strategy's ChartControl and is the window's selected item. The loop does not stop at a
		/// match; it keeps checking the remaining tabs.
		/// </summary>
		private bool TabSelected()
		{
			bool isTabSelected = false;
			// we have to reference chartWindow here, as when the indicator is only loaded into the DataBox, the ChartControl may be null
			foreach (System.Windows.Controls.TabItem existingTab in chartWindow.MainTabControl.Items)
			{
				if ((existingTab.Content as NinjaTrader.Gui.Chart.ChartTab).ChartControl == ChartControl && existingTab == chartWindow.MainTabControl.SelectedItem)
				{ 
					isTabSelected = true;
				}
			}
			return isTabSelected;  
		}
		
		private void TabChangedHandler(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// A selection change with no added items carries no newly shown tab, so nothing is
			// done.
			if (e.AddedItems.Count <= 0)
				return;

			// The as cast yields null when the added item is not a TabItem, and the handler then
			// returns without changing the controls.
			tabItem = e.AddedItems[0] as System.Windows.Controls.TabItem;
			if (tabItem == null)
				return;	

			// The tab and its ChartTab are kept in the tabItem and chartTab fields; a tab whose
			// content is not a ChartTab ends the handler here.
			chartTab = tabItem.Content as NinjaTrader.Gui.Chart.ChartTab;
			if (chartTab == null)
				return;	
			
			// When the tab now shown holds this chart, the controls are put in; otherwise they are
			// taken out, so the panel appears only on its own tab.
			if (TabSelected())
			{
				InsertWPFControls();
			}
			else 
			{
				RemoveWPFControls();
			}
			

		}
		
	
		///////////////////////////////WPF END
		
		
		
		
		private bool InstrumentIsNotFuture()
		{
			
			// Only the Future type returns false; every other InstrumentType returns true.
			if (Instrument.MasterInstrument.InstrumentType == InstrumentType.Future)
				return false;
				
			 return true;	
		}
	
		
		
	
		
		
		
		/// <summary>
		/// Forwards to CreateWPFControls without any checks of its own.
		/// </summary>
		private void insertWPF()
		{
			CreateWPFControls();	
		}
		
		/// <summary>
		/// Forwards to DisposeWPFControls without any checks of its own.
		/// </summary>
		private void deconstructPanel()
		{
			DisposeWPFControls();				
		}

	}
}
