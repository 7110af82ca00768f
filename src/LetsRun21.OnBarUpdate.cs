/*
 * Runs the strategy's per-bar logic each time the primary series updates. It keeps a three-bar
 * swing range on series 1 (the first trend) and on series 2 (the second trend), and flips each
 * trend when that series closes outside its range. It also keeps a long and a short low/high tick
 * count, then places, filters and exits trades from those values. All state lives in class fields,
 * so block order matters: ranges update before flips, counts before entries, and entry filters
 * after entries, so a filter set here gates only later bars. Reusing a drawing tag replaces the
 * earlier object.
 */
#region Using declarations
using System;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

// This namespace holds Strategies in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.Strategies.TELSAVEL
{
    public partial class LetsRun21 : Strategy
    {
        /// <summary>
        /// NinjaTrader calls this for every update of every added series. The guard below lets only
        /// the primary series run the body; series 1, 2 and 4 are read through Highs[n], Lows[n]
        /// and Closes[n]. Index k on those series means k bars before that series' current bar, and
        /// the range scans reach index 24.
        /// </summary>
        protected override void OnBarUpdate()
        {
           
            // Updates from the other series return here, so each trend, filter and order step
            // below runs once per primary update and reads the other series as they stand at that
            // moment.
            if (BarsInProgress != 0) 
                return;
            
            //**********************************************************************************************************************
            //BARS REQUIRED TO RUN
            if (CurrentBars[0] < 2 || CurrentBars[1] < 24 || CurrentBars[2] < 24)
                {
                // Series 1 and 2 need 25 bars (indices 0 to 24) because the scans read
                // Highs[n][24] and Lows[n][24]. The primary needs 3 bars for Close[1], High[1] and
                // Open[1]. Past this guard, every CurrentBars[1] > k and CurrentBars[2] > k test
                // below with k up to 23 already holds.
                return;
                }
  	 
           
            //BEGIN TREND CALCULATION*****************************************************************************************************************
            //TREND DETERMINATION "UP" - ************************************
            
            if (InThreeBarUptrendToStart && STEPSThreeBarUPTREND==0)
                {
                // With InThreeBarUptrendToStart set, the first bar past warm-up starts the first
                // trend as up. The step counter leaves 0 here, and no block in this method sets it
                // back to 0, so this runs once.
                InThreeBarUptrend=true;//STEP 0
                STEPSThreeBarUPTREND=1;
                }
            
            // A new bar A is taken whenever the previous series-1 bar has a higher high than the
            // stored A. After an up-to-down flip UpbarAhigh is 0, so any positive high starts a
            // fresh A. ThreeUpbarHigh, the range top, moves only here. The following blocks are
            // plain ifs, so the counter can go 2, 3 and back to 1 within this same call.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND>0 && Highs[1][1] > UpbarAhigh)//STEP 0
                {
                UpbarAhigh = Highs[1][1];
                UpbarAlow = Lows[1][1];
                ThreeUpbarHigh = Highs[1][1];
                STEPSThreeBarUPTREND = 2;//STEP 1
                }
            
            
            // With the step at 2, this ladder looks back from index 2 to 23 for bar B: the nearest
            // earlier bar whose low is strictly below A's low. The first match sets the step to 3,
            // so every later block fails its step test and the nearest bar wins. Example: lows of
            // 4500.50 at index 2 and 4499.75 at index 3 against A's low of 4500.00 make the bar 3
            // back B.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][2] < UpbarAlow&& CurrentBars[1] > 1) //STEP 1
                {
                UpbarBhigh = Highs[1][2];
                UpbarBlow = Lows[1][2];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][3] < UpbarAlow&& CurrentBars[1] > 2) //STEP 1
                {
                UpbarBhigh = Highs[1][3];
                UpbarBlow = Lows[1][3];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            // Index 4 is reached with the step still 2 only if indices 2 and 3 both kept lows at
            // or above UpbarAlow. A tie does not count: a low equal to A's low fails the strict
            // comparison.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][4] < UpbarAlow&& CurrentBars[1] > 3) //STEP 1
                {
                UpbarBhigh = Highs[1][4];
                UpbarBlow = Lows[1][4];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][5] < UpbarAlow&& CurrentBars[1] > 4) //STEP 1
                {
                UpbarBhigh = Highs[1][5];
                UpbarBlow = Lows[1][5];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][6] < UpbarAlow&& CurrentBars[1] > 5) //STEP 1
                {
                UpbarBhigh = Highs[1][6];
                UpbarBlow = Lows[1][6];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            // Index 7 is tested only when indices 2 to 6 all failed. Whichever block matches
            // copies that bar's high and low into UpbarBhigh and UpbarBlow, and those become the
            // reference for the C search.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][7] < UpbarAlow&& CurrentBars[1] > 6) //STEP 1
                {
                UpbarBhigh = Highs[1][7];
                UpbarBlow = Lows[1][7];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][8] < UpbarAlow&& CurrentBars[1] > 7) //STEP 1
                {
                UpbarBhigh = Highs[1][8];
                UpbarBlow = Lows[1][8];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][9] < UpbarAlow&& CurrentBars[1] > 8) //STEP 1
                {
                UpbarBhigh = Highs[1][9];
                UpbarBlow = Lows[1][9];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            // Example for index 10: A's low 4500.00 and lows at indices 2 to 9 all between 4500.00
            // and 4503.00, with 4498.50 at index 10. B becomes the bar 10 back and UpbarBlow is
            // 4498.50.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][10] < UpbarAlow&& CurrentBars[1] > 9) //STEP 1
                {
                UpbarBhigh = Highs[1][10];
                UpbarBlow = Lows[1][10];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][11] < UpbarAlow&& CurrentBars[1] > 10) //STEP 1
                {
                UpbarBhigh = Highs[1][11];
                UpbarBlow = Lows[1][11];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][12] < UpbarAlow&& CurrentBars[1] > 11) //STEP 1
                {
                UpbarBhigh = Highs[1][12];
                UpbarBlow = Lows[1][12];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            // Index 13 behaves like the blocks above. The CurrentBars[1] > 12 guard always holds
            // here because of the warm-up return at the top.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][13] < UpbarAlow&& CurrentBars[1] > 12) //STEP 1
                {
                UpbarBhigh = Highs[1][13];
                UpbarBlow = Lows[1][13];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][14] < UpbarAlow&& CurrentBars[1] > 13) //STEP 1
                {
                UpbarBhigh = Highs[1][14];
                UpbarBlow = Lows[1][14];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][15] < UpbarAlow&& CurrentBars[1] > 14) //STEP 1
                {
                UpbarBhigh = Highs[1][15];
                UpbarBlow = Lows[1][15];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              // Index 16: the search keeps going back one bar at a time. Each further block is
              // reached only if every nearer bar's low was at or above A's low.
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][16] < UpbarAlow&& CurrentBars[1] > 15) //STEP 1
                {
                UpbarBhigh = Highs[1][16];
                UpbarBlow = Lows[1][16];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][17] < UpbarAlow&& CurrentBars[1] > 16) //STEP 1
                {
                UpbarBhigh = Highs[1][17];
                UpbarBlow = Lows[1][17];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][18] < UpbarAlow&& CurrentBars[1] > 17) //STEP 1
                {
                UpbarBhigh = Highs[1][18];
                UpbarBlow = Lows[1][18];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              // Index 19: A is the most recent higher high, so a bar this far back becomes B only
              // if the nineteen series-1 bars before it all stayed at or above A's low, apart from
              // A itself.
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][19] < UpbarAlow&& CurrentBars[1] > 18) //STEP 1
                {
                UpbarBhigh = Highs[1][19];
                UpbarBlow = Lows[1][19];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][20] < UpbarAlow&& CurrentBars[1] > 19) //STEP 1
                {
                UpbarBhigh = Highs[1][20];
                UpbarBlow = Lows[1][20];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][21] < UpbarAlow&& CurrentBars[1] > 20) //STEP 1
                {
                UpbarBhigh = Highs[1][21];
                UpbarBlow = Lows[1][21];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              // Index 22 is the second-to-last B candidate. If neither this nor index 23 matches,
              // the step stays 2 and the fall-through block below decides the range.
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][22] < UpbarAlow&& CurrentBars[1] > 21) //STEP 1
                {
                UpbarBhigh = Highs[1][22];
                UpbarBlow = Lows[1][22];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              // Index 23 is the deepest B candidate. A lower low further back is never compared
              // with A, so the range can end up spanning A alone.
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][23] < UpbarAlow&& CurrentBars[1] > 22) //STEP 1
                {
                UpbarBhigh = Highs[1][23];
                UpbarBlow = Lows[1][23];
                STEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            // Reached with the step still 2 only when no index from 2 to 23 undercut A's low,
            // which also makes the Lows[1][23] test true. The range then spans A alone: its low
            // becomes the floor and the region gets a DarkViolet border. If the last series-1
            // close is under the old floor, the step stays 2, and the up-to-down flip below fires
            // on the same close test. A floor of 0 after a reset passes for positive prices.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==2 && Lows[1][23]>=UpbarAlow && CurrentBars[1] > 22&& Closes[1][1]>=ThreeUpbarLow) //STEP 1 & 2 - Trend DOESNT get continued. 
                {
                ThreeUpbarLow=UpbarAlow;
                // The fixed tag UpRangePaint makes each call replace the previous up region.
                // Arguments are: no auto-scale, floor, ceiling, border brush, fill brush, then
                // fill opacity 15.
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.DarkViolet, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
          
            // With B found, this ladder looks for bar C, the nearest bar beyond B whose low is
            // below B's low, scanning indices 3 to 24. Starting at 3 cannot pick a bar between A
            // and B: those bars kept lows at or above A's low, which is above B's low, and B
            // itself ties. C's low becomes the range floor, the region turns LawnGreen and the
            // step returns to 1.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][3] < UpbarBlow&& CurrentBars[1] > 2) //STEP 2
                {
                UpbarChigh = Highs[1][3];
                UpbarClow = Lows[1][3];
                ThreeUpbarLow=Lows[1][3];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][4] < UpbarBlow&& CurrentBars[1] > 3) //STEP 2
                {
                UpbarChigh = Highs[1][4];
                UpbarClow = Lows[1][4];
                ThreeUpbarLow=Lows[1][4];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][5] < UpbarBlow&& CurrentBars[1] > 4) //STEP 2
                {
                UpbarChigh = Highs[1][5];
                UpbarClow = Lows[1][5];
                ThreeUpbarLow=Lows[1][5];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            // Index 6: reached only if indices 3 to 5 did not undercut B's low. Example: B's low
            // 4496.00 and index 6 low 4495.75 put the floor at 4495.75, and the remaining C blocks
            // and the fall-through see the step at 1.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][6] < UpbarBlow&& CurrentBars[1] > 5) //STEP 2
                {
                UpbarChigh = Highs[1][6];
                UpbarClow = Lows[1][6];
                ThreeUpbarLow=Lows[1][6];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][7] < UpbarBlow&& CurrentBars[1] > 6) //STEP 2
                {
                UpbarChigh = Highs[1][7];
                UpbarClow = Lows[1][7];
                ThreeUpbarLow=Lows[1][7];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][8] < UpbarBlow&& CurrentBars[1] > 7) //STEP 2
                {
                UpbarChigh = Highs[1][8];
                UpbarClow = Lows[1][8];
                ThreeUpbarLow=Lows[1][8];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            // Index 9: C's high and low are stored, but only the low feeds ThreeUpbarLow. The
            // ceiling stays at A's high, set earlier in this call or on an earlier bar.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][9] < UpbarBlow&& CurrentBars[1] > 8) //STEP 2
                {
                UpbarChigh = Highs[1][9];
                UpbarClow = Lows[1][9];
                ThreeUpbarLow=Lows[1][9];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][10] < UpbarBlow&& CurrentBars[1] > 9) //STEP 2
                {
                UpbarChigh = Highs[1][10];
                UpbarClow = Lows[1][10];
                ThreeUpbarLow=Lows[1][10];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][11] < UpbarBlow&& CurrentBars[1] > 10) //STEP 2
                {
                UpbarChigh = Highs[1][11];
                UpbarClow = Lows[1][11];
                ThreeUpbarLow=Lows[1][11];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            // Index 12: the up region is redrawn under the same tag with the new floor. The chart
            // always shows the latest floor to ceiling for the first up trend.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][12] < UpbarBlow&& CurrentBars[1] > 11) //STEP 2
                {
                UpbarChigh = Highs[1][12];
                UpbarClow = Lows[1][12];
                ThreeUpbarLow=Lows[1][12];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][13] < UpbarBlow&& CurrentBars[1] > 12) //STEP 2
                {
                UpbarChigh = Highs[1][13];
                UpbarClow = Lows[1][13];
                ThreeUpbarLow=Lows[1][13];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][14] < UpbarBlow&& CurrentBars[1] > 13) //STEP 2
                {
                UpbarChigh = Highs[1][14];
                UpbarClow = Lows[1][14];
                ThreeUpbarLow=Lows[1][14];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              // Index 15: like every block in this ladder, it sets the step to 1. The next primary
              // bar starts again at the new-A test instead of resuming the search.
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][15] < UpbarBlow&& CurrentBars[1] > 14) //STEP 2
                {
                UpbarChigh = Highs[1][15];
                UpbarClow = Lows[1][15];
                ThreeUpbarLow=Lows[1][15];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][16] < UpbarBlow&& CurrentBars[1] > 15) //STEP 2
                {
                UpbarChigh = Highs[1][16];
                UpbarClow = Lows[1][16];
                ThreeUpbarLow=Lows[1][16];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][17] < UpbarBlow&& CurrentBars[1] > 16) //STEP 2
                {
                UpbarChigh = Highs[1][17];
                UpbarClow = Lows[1][17];
                ThreeUpbarLow=Lows[1][17];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              // Index 18: a floor found this far back can sit well below the recent bars. The
              // up-to-down flip only fires when a series-1 close falls under it.
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][18] < UpbarBlow&& CurrentBars[1] > 17) //STEP 2
                {
                UpbarChigh = Highs[1][18];
                UpbarClow = Lows[1][18];
                ThreeUpbarLow=Lows[1][18];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][19] < UpbarBlow&& CurrentBars[1] > 18) //STEP 2
                {
                UpbarChigh = Highs[1][19];
                UpbarClow = Lows[1][19];
                ThreeUpbarLow=Lows[1][19];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][20] < UpbarBlow&& CurrentBars[1] > 19) //STEP 2
                {
                UpbarChigh = Highs[1][20];
                UpbarClow = Lows[1][20];
                ThreeUpbarLow=Lows[1][20];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              // Index 21: the guard CurrentBars[1] > 20 always holds past the warm-up check, so
              // this block depends only on the step and the low comparison.
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][21] < UpbarBlow&& CurrentBars[1] > 20) //STEP 2
                {
                UpbarChigh = Highs[1][21];
                UpbarClow = Lows[1][21];
                ThreeUpbarLow=Lows[1][21];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][22] < UpbarBlow&& CurrentBars[1] > 21) //STEP 2
                {
                UpbarChigh = Highs[1][22];
                UpbarClow = Lows[1][22];
                ThreeUpbarLow=Lows[1][22];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][23] < UpbarBlow&& CurrentBars[1] > 22) //STEP 2
                {
                UpbarChigh = Highs[1][23];
                UpbarClow = Lows[1][23];
                ThreeUpbarLow=Lows[1][23];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
              // Index 24 is the deepest lookback in the method. It is why series 1 must have at
              // least 25 bars before anything here runs.
              if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][24] < UpbarBlow&& CurrentBars[1] > 23) //STEP 2
                {
                UpbarChigh = Highs[1][24];
                UpbarClow = Lows[1][24];
                ThreeUpbarLow=Lows[1][24];
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
            
            // Reached when no bar from index 3 to 24 undercut B's low, so the floor becomes B's
            // low itself. Unlike the A-only case there is no close test here, and the step always
            // returns to 1.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND==3 && Lows[1][24]>=UpbarBlow && CurrentBars[1] > 23) //STEP 2  //Trend DOESNT get continued. 
                {
                ThreeUpbarLow=UpbarBlow;
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);
                STEPSThreeBarUPTREND=1;
                }
           
            //END TREND CALCULATION "UP"*******************************************************************************
            //BEGIN TREND CALCULATION "DOWN"****************************************************************************
            
            if (InThreeBarUptrendToStart==false &&STEPSThreeBarDOWNTREND==0)
                {
                // When the strategy starts without InThreeBarUptrendToStart, the first trend
                // begins down. The long-freeze watch near the end of the method is armed at the
                // same time.
                InThreeBarUptrend=false;//STEP 0
                STEPSThreeBarDOWNTREND=1;
                LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly=true;
                }
            
            // A new down bar A is taken whenever the previous series-1 bar has a lower low than
            // the stored one. A down-to-up flip leaves these values at 1000000, so when the trend
            // next turns down the first real low qualifies. ThreeDownbarLow, the range bottom,
            // changes only here.
            if (InThreeBarUptrend==false && Lows[1][1] < DownbarAlow && STEPSThreeBarDOWNTREND>0)//STEP 0             
                {
                DownbarAhigh = Highs[1][1];
                DownbarAlow = Lows[1][1];
                ThreeDownbarLow = Lows[1][1];
                STEPSThreeBarDOWNTREND=2;//STEP 1
                }
            
            // With the down step at 2, this ladder looks back from index 2 to 23 for bar B: the
            // nearest earlier bar whose high is strictly above A's high. The first match sets the
            // step to 3, so the nearest qualifying bar wins. Example: A's high 4510.00, index 2
            // high 4509.75, index 3 high 4510.25 makes the bar 3 back B.
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][2] > DownbarAhigh && CurrentBars[1] > 1) //STEP 1
                {
                DownbarBlow = Lows[1][2];
                DownbarBhigh = Highs[1][2];
                STEPSThreeBarDOWNTREND=3;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][3] > DownbarAhigh && CurrentBars[1] > 2 )//STEP 1
                {
                DownbarBlow = Lows[1][3];
                DownbarBhigh = Highs[1][3];
                STEPSThreeBarDOWNTREND=3;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][4] > DownbarAhigh && CurrentBars[1] > 3 )//STEP 1
                {
                DownbarBlow = Lows[1][4];
                DownbarBhigh = Highs[1][4];
                STEPSThreeBarDOWNTREND=3;
                }
            
            // Index 5 is reached with the step still 2 only if indices 2 to 4 all had highs at or
            // below DownbarAhigh. An equal high fails the strict comparison.
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][5] > DownbarAhigh && CurrentBars[1] > 4 )//STEP 1
                {
                DownbarBlow = Lows[1][5];
                DownbarBhigh = Highs[1][5];
                STEPSThreeBarDOWNTREND=3;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][6] > DownbarAhigh && CurrentBars[1] > 5 )//STEP 1
                {
                DownbarBlow = Lows[1][6];
                DownbarBhigh = Highs[1][6];
                STEPSThreeBarDOWNTREND=3;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][7] > DownbarAhigh && CurrentBars[1] > 6 )//STEP 1
                {
                DownbarBlow = Lows[1][7];
                DownbarBhigh = Highs[1][7];
                STEPSThreeBarDOWNTREND=3;
                }
            
            // Index 8: the matching block copies that bar's low and high into DownbarBlow and
            // DownbarBhigh. DownbarBhigh is the reference for the C search below.
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][8] > DownbarAhigh && CurrentBars[1] > 7 )//STEP 1
                {
                DownbarBlow = Lows[1][8];
                DownbarBhigh = Highs[1][8];
                STEPSThreeBarDOWNTREND=3;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][9] > DownbarAhigh && CurrentBars[1] > 8 )//STEP 1
                {
                DownbarBlow = Lows[1][9];
                DownbarBhigh = Highs[1][9];
                STEPSThreeBarDOWNTREND=3;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][10] > DownbarAhigh && CurrentBars[1] > 9 )//STEP 1
                {
                DownbarBlow = Lows[1][10];
                DownbarBhigh = Highs[1][10];
                STEPSThreeBarDOWNTREND=3;
                }
            
            // Index 11: the CurrentBars[1] > 10 guard is always true after the warm-up return, so
            // only the step and the high comparison decide.
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][11] > DownbarAhigh && CurrentBars[1] > 10 )//STEP 1
                {
                DownbarBlow = Lows[1][11];
                DownbarBhigh = Highs[1][11];
                STEPSThreeBarDOWNTREND=3;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][12] > DownbarAhigh && CurrentBars[1] > 11 )//STEP 1
                {
                DownbarBlow = Lows[1][12];
                DownbarBhigh = Highs[1][12];
                STEPSThreeBarDOWNTREND=3;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][13] > DownbarAhigh && CurrentBars[1] > 12 )//STEP 1
                {
                DownbarBlow = Lows[1][13];
                DownbarBhigh = Highs[1][13];
                STEPSThreeBarDOWNTREND=3;
                }
            
              // Index 14: each further block in this ladder is reached only when every nearer
              // bar's high stayed at or below A's high.
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][14] > DownbarAhigh && CurrentBars[1] > 13 )//STEP 1
                {
                DownbarBlow = Lows[1][14];
                DownbarBhigh = Highs[1][14];
                STEPSThreeBarDOWNTREND=3;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][15] > DownbarAhigh && CurrentBars[1] > 14 )//STEP 1
                {
                DownbarBlow = Lows[1][15];
                DownbarBhigh = Highs[1][15];
                STEPSThreeBarDOWNTREND=3;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][16] > DownbarAhigh && CurrentBars[1] > 15 )//STEP 1
                {
                DownbarBlow = Lows[1][16];
                DownbarBhigh = Highs[1][16];
                STEPSThreeBarDOWNTREND=3;
                }
            
              // Example for index 17: A's high 4510.00, all highs at indices 2 to 16 at or below
              // it, and 4512.50 at index 17. B becomes the bar 17 back with DownbarBhigh 4512.50.
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][17] > DownbarAhigh && CurrentBars[1] > 16 )//STEP 1
                {
                DownbarBlow = Lows[1][17];
                DownbarBhigh = Highs[1][17];
                STEPSThreeBarDOWNTREND=3;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][18] > DownbarAhigh && CurrentBars[1] > 17 )//STEP 1
                {
                DownbarBlow = Lows[1][18];
                DownbarBhigh = Highs[1][18];
                STEPSThreeBarDOWNTREND=3;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][19] > DownbarAhigh && CurrentBars[1] > 18 )//STEP 1
                {
                DownbarBlow = Lows[1][19];
                DownbarBhigh = Highs[1][19];
                STEPSThreeBarDOWNTREND=3;
                }
            
              // Index 20: a B this far back means twenty series-1 bars, A apart, never topped A's
              // high.
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][20] > DownbarAhigh && CurrentBars[1] > 19 )//STEP 1
                {
                DownbarBlow = Lows[1][20];
                DownbarBhigh = Highs[1][20];
                STEPSThreeBarDOWNTREND=3;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][21] > DownbarAhigh && CurrentBars[1] > 20 )//STEP 1
                {
                DownbarBlow = Lows[1][21];
                DownbarBhigh = Highs[1][21];
                STEPSThreeBarDOWNTREND=3;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][22] > DownbarAhigh && CurrentBars[1] > 21 )//STEP 1
                {
                DownbarBlow = Lows[1][22];
                DownbarBhigh = Highs[1][22];
                STEPSThreeBarDOWNTREND=3;
                }
            
              // Index 23 is the deepest B candidate for the down range. If it fails too, the
              // fall-through block below keeps A alone.
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][23] > DownbarAhigh && CurrentBars[1] > 22 )//STEP 1
                {
                DownbarBlow = Lows[1][23];
                DownbarBhigh = Highs[1][23];
                STEPSThreeBarDOWNTREND=3;
                }
            
            // Reached with the step still 2 only when no index from 2 to 23 topped A's high, which
            // also makes the Highs[1][23] test true. The ceiling becomes A's high and the region
            // gets a DarkViolet border. If the last close is above the old ceiling, the step stays
            // 2 and the down-to-up flip below fires on that same close. A ceiling of 1000000 after
            // a reset passes this test.
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==2 && Highs[1][23]<=DownbarAhigh && CurrentBars[1] > 22 && Closes[1][1]<=ThreeDownbarHigh)//STEP 1 & 2 //Trend DOESNT get continued. 
                {
                ThreeDownbarHigh=DownbarAhigh;
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.DarkViolet, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
         
            
            // With down B found, this ladder looks for bar C, the nearest bar beyond B whose high
            // is above B's high, scanning indices 3 to 24. Bars between A and B kept highs at or
            // below A's high, which is below B's high, so none can be chosen. C's high becomes the
            // ceiling, the region turns LightSalmon and the step returns to 1.
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][3] > DownbarBhigh && CurrentBars[1] > 2 )//STEP 2   
                {
                DownbarClow = Lows[1][3];
                DownbarChigh = Highs[1][3];
                ThreeDownbarHigh=Highs[1][3];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][4] > DownbarBhigh && CurrentBars[1] > 3 )//STEP 2   
                {
                DownbarClow = Lows[1][4];
                DownbarChigh = Highs[1][4];
                ThreeDownbarHigh=Highs[1][4];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][5] > DownbarBhigh && CurrentBars[1] > 4 )//STEP 2   
                {
                DownbarClow = Lows[1][5];
                DownbarChigh = Highs[1][5];
                ThreeDownbarHigh=Highs[1][5];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            // Index 6: reached only if indices 3 to 5 stayed at or below B's high. Example: B's
            // high 4514.00 and index 6 high 4514.25 set the ceiling to 4514.25.
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][6] > DownbarBhigh && CurrentBars[1] > 5 )//STEP 2   
                {
                DownbarClow = Lows[1][6];
                DownbarChigh = Highs[1][6];
                ThreeDownbarHigh=Highs[1][6];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][7] > DownbarBhigh && CurrentBars[1] > 6 )//STEP 2   
                {
                DownbarClow = Lows[1][7];
                DownbarChigh = Highs[1][7];
                ThreeDownbarHigh=Highs[1][7];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][8] > DownbarBhigh && CurrentBars[1] > 7 )//STEP 2   
                {
                DownbarClow = Lows[1][8];
                DownbarChigh = Highs[1][8];
                ThreeDownbarHigh=Highs[1][8];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            // Index 9: only C's high feeds ThreeDownbarHigh. The range bottom remains A's low from
            // the new-A step.
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][9] > DownbarBhigh && CurrentBars[1] > 8 )//STEP 2   
                {
                DownbarClow = Lows[1][9];
                DownbarChigh = Highs[1][9];
                ThreeDownbarHigh=Highs[1][9];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][10] > DownbarBhigh && CurrentBars[1] > 9 )//STEP 2   
                {
                DownbarClow = Lows[1][10];
                DownbarChigh = Highs[1][10];
                ThreeDownbarHigh=Highs[1][10];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][11] > DownbarBhigh && CurrentBars[1] > 10 )//STEP 2   
                {
                DownbarClow = Lows[1][11];
                DownbarChigh = Highs[1][11];
                ThreeDownbarHigh=Highs[1][11];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            // Index 12: the down region is redrawn under the tag DownRangePaint, so only the
            // latest ceiling and floor are shown.
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][12] > DownbarBhigh && CurrentBars[1] > 11 )//STEP 2   
                {
                DownbarClow = Lows[1][12];
                DownbarChigh = Highs[1][12];
                ThreeDownbarHigh=Highs[1][12];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][13] > DownbarBhigh && CurrentBars[1] > 12 )//STEP 2   
                {
                DownbarClow = Lows[1][13];
                DownbarChigh = Highs[1][13];
                ThreeDownbarHigh=Highs[1][13];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][14] > DownbarBhigh && CurrentBars[1] > 13 )//STEP 2   
                {
                DownbarClow = Lows[1][14];
                DownbarChigh = Highs[1][14];
                ThreeDownbarHigh=Highs[1][14];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              // Index 15: setting the step to 1 ends the search for this bar. The next primary bar
              // starts again with the new-low test.
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][15] > DownbarBhigh && CurrentBars[1] > 14 )//STEP 2   
                {
                DownbarClow = Lows[1][15];
                DownbarChigh = Highs[1][15];
                ThreeDownbarHigh=Highs[1][15];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][16] > DownbarBhigh && CurrentBars[1] > 15 )//STEP 2   
                {
                DownbarClow = Lows[1][16];
                DownbarChigh = Highs[1][16];
                ThreeDownbarHigh=Highs[1][16];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][17] > DownbarBhigh && CurrentBars[1] > 16 )//STEP 2   
                {
                DownbarClow = Lows[1][17];
                DownbarChigh = Highs[1][17];
                ThreeDownbarHigh=Highs[1][17];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              // Index 18: a ceiling found this far back can sit well above recent prices. The
              // down-to-up flip needs a series-1 close above it.
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][18] > DownbarBhigh && CurrentBars[1] > 17 )//STEP 2   
                {
                DownbarClow = Lows[1][18];
                DownbarChigh = Highs[1][18];
                ThreeDownbarHigh=Highs[1][18];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][19] > DownbarBhigh && CurrentBars[1] > 18 )//STEP 2   
                {
                DownbarClow = Lows[1][19];
                DownbarChigh = Highs[1][19];
                ThreeDownbarHigh=Highs[1][19];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][20] > DownbarBhigh && CurrentBars[1] > 19 )//STEP 2   
                {
                DownbarClow = Lows[1][20];
                DownbarChigh = Highs[1][20];
                ThreeDownbarHigh=Highs[1][20];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              // Index 21: as in the other ladders, the bar-count guard always holds here and only
              // the high comparison matters.
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][21] > DownbarBhigh && CurrentBars[1] > 20 )//STEP 2   
                {
                DownbarClow = Lows[1][21];
                DownbarChigh = Highs[1][21];
                ThreeDownbarHigh=Highs[1][21];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][22] > DownbarBhigh && CurrentBars[1] > 21 )//STEP 2   
                {
                DownbarClow = Lows[1][22];
                DownbarChigh = Highs[1][22];
                ThreeDownbarHigh=Highs[1][22];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][23] > DownbarBhigh && CurrentBars[1] > 22 )//STEP 2   
                {
                DownbarClow = Lows[1][23];
                DownbarChigh = Highs[1][23];
                ThreeDownbarHigh=Highs[1][23];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
              // Index 24 is the deepest lookback for the down range, matching the 25-bar warm-up
              // of series 1.
              if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][24] > DownbarBhigh && CurrentBars[1] > 23 )//STEP 2   
                {
                DownbarClow = Lows[1][24];
                DownbarChigh = Highs[1][24];
                ThreeDownbarHigh=Highs[1][24];
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            // Reached when no bar from index 3 to 24 topped B's high, so the ceiling becomes B's
            // high. There is no close test, and the step always returns to 1.
            if (InThreeBarUptrend==false && STEPSThreeBarDOWNTREND==3 && Highs[1][24]<=DownbarBhigh && CurrentBars[1] > 23 )//STEP 2  //Trend DOESNT get continued. 
                {
                ThreeDownbarHigh=DownbarBhigh;
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);
                STEPSThreeBarDOWNTREND=1;
                }
            
            //END TREND CALCULATION*********************************************************************************************************
            
            
            
            
            //BEGIN TREND CHANGE PROCESS*******************************************************************************************
            
            //TREND CHANGE from "UP" to "DOWN" PROCESS*************************
            if (InThreeBarUptrend && Closes[1][1] < ThreeUpbarLow&&HalfHourDivertRestrict==false) //triggers a trend change once the close of tradable bar is below the lowest bar of the 3 bar uptrend's range.
                {
                // Flips the first trend to down when the last series-1 close is below the range
                // floor and HalfHourDivertRestrict is off. Each of the three up-to-down blocks
                // sets InThreeBarUptrend false, so at most one runs per bar. The up values go to
                // 0, so the next up phase starts a fresh A.
                InThreeBarUptrend=false;
                UpbarAhigh=0;
                UpbarAlow=0;
                UpbarBhigh=0;
                UpbarBlow=0;
                UpbarChigh=0;
                UpbarClow=0;
                ThreeUpbarHigh=0;
                // A floor of 0 keeps the up-to-down test false for positive prices until a new
                // floor is set.
                ThreeUpbarLow=0;
                STEPSThreeBarUPTREND=1;
            
                RemoveDrawObject("UpRangePaint");
                // The status tag is shared by all six first-trend flip paths, so the top-right
                // text always names the latest one: 14.x for down, 15.x for up.
                Draw.TextFixed(this, "statustopright", "Set14.0: Bar Closed Below ThreeUpBarLow and Trend is Now DOWN ", TextPosition.TopRight);
                // Both step counters go to 1. The down machine near the top of the method resumes
                // on the next primary bar with whatever down values are stored.
                STEPSThreeBarDOWNTREND=1;
            
                // Working long orders held in the two order fields are cancelled because longs no
                // longer match the new trend on the default settings.
                CancelOrder(Long1ordervar);
                CancelOrder(Long2ordervar);
                // The flat high/low trackers go back to their starting sentinels, 0 for the
                // highest close and 1000000 for the lowest.
                CurrentHighestBarCloseWhenFlat=0;
            
                CurrentLowestBarCloseWhenFlat=1000000;
            
                // The short take-trade locations go back to 1000000 together with the long pending
                // flag and the long skipping values.
                CurrTakeTradeSHORTLocation=1000000;
                CurrTakeTrade2NDSHORTLocation=1000000;
                PendingLiveLong1Order=false;
                RemoveDrawObject("TestPullbackStrategycopy5 Horizontal Line_2");
                SkippingLong1Location=0;
            
                SkippingLong1TargetLocation=1000000;
                SkippingLong1StopLocation=0;
                Set1stPendingLongOrderCount=0;
                // Only this path and the Set15.0 path arm the trend-change exit further down. The
                // divert paths leave StopOnThreeBarTrendChangeTrigger as it was.
                StopOnThreeBarTrendChangeTrigger=true;
            
                // Arms the freeze watch near the end of the method, so longs on the non-inverted
                // path can be frozen while the trend is down.
                LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly=true;
                }
            
            if (InThreeBarUptrend && Closes[1][1] < ThreeUpbarLow&&HalfHourDivertRestrict &&HalfHourDivertLock==false)  //triggers a trend change once the close of tradable bar is below the lowest bar of the 3 bar uptrend's range
                {
                // Same flip while HalfHourDivertRestrict is on and HalfHourDivertLock is off. This
                // path also clears the diverted long order flag and removes the three diversion
                // drawings. It does not reset the CurrTakeTrade locations or
                // PendingLiveLong1Order, and it does not arm the trend-change exit.
                InThreeBarUptrend=false;
                UpbarAhigh=0;
                UpbarAlow=0;
                UpbarBhigh=0;
                UpbarBlow=0;
                UpbarChigh=0;
                UpbarClow=0;
                ThreeUpbarHigh=0;
                ThreeUpbarLow=0;
                STEPSThreeBarUPTREND=1;
                RemoveDrawObject("UpRangePaint");
                Draw.TextFixed(this, "statustopright", "Set14.1: Bar Closed Below ThreeUpBarLow and Trend is Now DOWN ", TextPosition.TopRight);
                STEPSThreeBarDOWNTREND=1;
            
                // Both long order fields are cancelled, as in the first path, before the diversion
                // state is cleared.
                CancelOrder(Long1ordervar);
                CancelOrder(Long2ordervar);
                CurrentHighestBarCloseWhenFlat=0;
                CurrentLowestBarCloseWhenFlat=1000000;
                Set1stPendingLongOrderCount=0;
                PendingDivertedLong1Order=false;
            
                // These removals cover the diversion target, stop and hourly trail drawings that
                // belong to a diverted long.
                RemoveDrawObject("TestPullbackStrategycopy5 Horizontal Line_2");
                RemoveDrawObject("diversionLong1target");
                RemoveDrawObject("diversionLong1stop");
                RemoveDrawObject("diversionLong1hourlytrailstop");
                SkippingLong1Location=0;
            
                SkippingLong1TargetLocation=1000000;
                SkippingLong1StopLocation=0;
            
                }
            
            if (InThreeBarUptrend && Closes[1][1] < ThreeUpbarLow&&HalfHourDivertLock) //triggers a trend change once the close of tradable bar is below the lowest bar of the 3 bar uptrend's range while divert locked
                {
                // Runs when HalfHourDivertLock is on and HalfHourDivertRestrict is on. With the
                // restrict flag off, the first path has already flipped the trend and this block
                // is skipped. It keeps the long skipping values and the pending-order count as
                // they were.
                InThreeBarUptrend=false;
                UpbarAhigh=0;
                UpbarAlow=0;
                UpbarBhigh=0;
                UpbarBlow=0;
                UpbarChigh=0;
                UpbarClow=0;
                ThreeUpbarHigh=0;
                ThreeUpbarLow=0;
            
                STEPSThreeBarUPTREND=1;
            
                RemoveDrawObject("UpRangePaint");
                Draw.TextFixed(this, "statustopright", "Set14.2: Bar Closed Below ThreeUpBarLow and Trend is Now DOWN ", TextPosition.TopRight);
                STEPSThreeBarDOWNTREND=1;
            
                // Long orders are cancelled on this path too, so no long stays working once the
                // trend is down.
                CancelOrder(Long1ordervar);
                CancelOrder(Long2ordervar);
            
                CurrentHighestBarCloseWhenFlat=0;
            
                CurrentLowestBarCloseWhenFlat=1000000;
            
                CurrTakeTradeSHORTLocation=1000000;
                CurrTakeTrade2NDSHORTLocation=1000000;
                // Only the diverted long flag is cleared here; the live long pending flag is left
                // as it is.
                PendingDivertedLong1Order=false;
                }
            
            
            
            //END TREND CHANGE from "UP" to "DOWN" PROCESS
            
            
            
            //BEGIN TREND CHANGE from "DOWN" to "UP" PROCESS
            
            if (InThreeBarUptrend==false &&Closes[1][1] > ThreeDownbarHigh&&HalfHourDivertRestrict==false) //triggers a trend change once the close of tradable bar is above the highest bar of the 3 bar downtrend's range.
                {
                // Flips the first trend to up when the last series-1 close is above the down
                // ceiling and HalfHourDivertRestrict is off. Each of the three down-to-up blocks
                // sets InThreeBarUptrend true, so at most one runs, and none can follow an
                // up-to-down flip on the same bar unless the stored ceiling is below that close.
                InThreeBarUptrend=true;
                DownbarAhigh=1000000;
                DownbarAlow=1000000;
                DownbarBhigh=1000000;
                DownbarBlow=1000000;
                DownbarChigh=1000000;
                DownbarClow=1000000;
                // Down values go to 1000000, so the first low of the next down phase replaces
                // them. A ceiling of 1000000 keeps this flip test false until a new ceiling is
                // set. Up values are left as they are.
                ThreeDownbarHigh=1000000;
                ThreeDownbarLow=1000000;
            
                STEPSThreeBarDOWNTREND=1;
                RemoveDrawObject("DownRangePaint");
                Draw.TextFixed(this, "statustopright", "Set15.0: Bar Closed Above ThreeUpBarHigh and Trend is Now UP ", TextPosition.TopRight);
            
                STEPSThreeBarUPTREND=1;
            
                // Working short orders are cancelled because the trend now favours longs on the
                // default settings.
                CancelOrder(Short1ordervar);
                CancelOrder(Short2ordervar);
            
                CurrentLowestBarCloseWhenFlat=1000000;
                CurrentHighestBarCloseWhenFlat=0;
            
            
                CurrTakeTradeLONGLocation=0;
                CurrTakeTrade2NDLONGLocation=0;
                PendingLiveShort1Order=false;
            
                RemoveDrawObject("TestPullbackStrategycopy5 Horizontal Line_2");
                // Short skipping values go back to their sentinels: 1000000 for the location and
                // stop, 0 for the target.
                SkippingShort1Location=1000000;
            
                SkippingShort1TargetLocation=0;
                SkippingShort1StopLocation=1000000;
                Set1stPendingShortOrderCount=0;
            
            
                // Arms the trend-change exit, which closes an open short further down in this same
                // call if the trend gate there allows it.
                StopOnThreeBarTrendChangeTrigger=true;
            
                // Turning off both the watch and the freeze lets longs through again on the
                // non-inverted path while the trend is up.
                LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly=false;
                FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly=false;
            
                }
            
            if (InThreeBarUptrend==false && Closes[1][1] > ThreeDownbarHigh&&HalfHourDivertRestrict &&HalfHourDivertLock==false)  //triggers a trend change once the close of tradable bar is above the highest bar of the 3 bar downtrend's range
                {
                // Same flip while HalfHourDivertRestrict is on and HalfHourDivertLock is off. It
                // also clears the diverted short flag and removes the diversion drawings. It does
                // not reset the long take-trade locations, PendingLiveShort1Order, the freeze
                // flags or the trend-change trigger.
                InThreeBarUptrend=true;
                DownbarAhigh=1000000;
                DownbarAlow=1000000;
                DownbarBhigh=1000000;
                DownbarBlow=1000000;
                DownbarChigh=1000000;
                DownbarClow=1000000;
                ThreeDownbarHigh=1000000;
                ThreeDownbarLow=1000000;
                STEPSThreeBarDOWNTREND=1;
                RemoveDrawObject("DownRangePaint");
                Draw.TextFixed(this, "statustopright", "Set15.1: Bar Closed Above ThreeUpBarHigh and Trend is Now UP ", TextPosition.TopRight);
                STEPSThreeBarUPTREND=1;
            
                CancelOrder(Short1ordervar);
                CancelOrder(Short2ordervar);
                CurrentLowestBarCloseWhenFlat=1000000;
                CurrentHighestBarCloseWhenFlat=0;
                Set1stPendingShortOrderCount=0;
                // Clears the diverted short state together with its three drawings below.
                PendingDivertedShort1Order=false;
            
                RemoveDrawObject("TestPullbackStrategycopy5 Horizontal Line_2");
                RemoveDrawObject("diversionShort1target");
                RemoveDrawObject("diversionShort1stop");
                RemoveDrawObject("diversionShort1hourlytrailstop");
                SkippingShort1Location=1000000;
            
                SkippingShort1TargetLocation=0;
                SkippingShort1StopLocation=1000000;
            
                }
            
            if (InThreeBarUptrend==false && Closes[1][1] > ThreeDownbarHigh&&HalfHourDivertLock) //triggers a trend change once the close of tradable bar is above the highest bar of the 3 bar downtrend's range while divert locked
                {
                // Lock path for the down-to-up flip. It keeps the short skipping values and the
                // pending short count, and it leaves the freeze flags unchanged.
                InThreeBarUptrend=true;
                DownbarAhigh=1000000;
                DownbarAlow=1000000;
                DownbarBhigh=1000000;
                DownbarBlow=1000000;
                DownbarChigh=1000000;
                DownbarClow=1000000;
                ThreeDownbarHigh=1000000;
                ThreeDownbarLow=1000000;
                STEPSThreeBarDOWNTREND=1;
                RemoveDrawObject("DownRangePaint");
                Draw.TextFixed(this, "statustopright", "Set15.2: Bar Closed Above ThreeUpBarHigh and Trend is Now UP ", TextPosition.TopRight);
                STEPSThreeBarUPTREND=1;
            
                CancelOrder(Short1ordervar);
                CancelOrder(Short2ordervar);
                CurrentLowestBarCloseWhenFlat=1000000;
                CurrentHighestBarCloseWhenFlat=0;
            
            
                // The long take-trade locations go to 0, which is what the Set15.0 path also does.
                CurrTakeTradeLONGLocation=0;
                CurrTakeTrade2NDLONGLocation=0;
                PendingDivertedShort1Order=false;
                }
            
            //END TREND CHANGE from "DOWN" to "UP" PROCESS
            //STARTUP TRADE SUSPENSION NOTICE ***************************************************************************************************
            
            if (OnStartTradingSuspendedNotice==true)
            {
                // Drawn once. Clearing the flag right after means later bars do not redraw the
                // centre notice, though it stays until another infobox text replaces it.
                Draw.TextFixed(this, "infobox", "Trading Suspended 2 Start", NinjaTrader.NinjaScript.DrawingTools.TextPosition.Center, Brushes.Green, new SimpleFont("Arial",25), Brushes.Transparent, Brushes.Transparent, 100);
                OnStartTradingSuspendedNotice=false;
            }
            
            //begin key reset high low points ************************************************************************************************
            
            if(Button3TwoStepCommence==1)  
                {
                // A Button3TwoStepCommence of 1 captures reset points. For longs the high becomes
                // the current close and the low becomes the lowest low of the last 10 primary
                // bars. For shorts it is mirrored with the highest high. Example: close 4510.00,
                // lowest low 4502.50, tick 0.25 gives a long count of 30 ticks once applied.
                Button3ResetHighPointLong=Close[0];
                // MIN over 10 bars includes the current bar, so this low can never be above
                // Close[0] and the long count cannot start negative.
                Button3ResetLowPointLong=MIN(Lows[0],10)[0];
            
                // MAX over 10 bars includes the current bar, so the short high is never below
                // Close[0].
                Button3ResetHighPointShort=MAX(Highs[0],10)[0];
                Button3ResetLowPointShort=Close[0];
            
                // Moving to 2 lets the next block apply the captured points in this same call.
                Button3TwoStepCommence=2;
                }
            
            if(Button3TwoStepCommence==2)  
                {
                // The live points are overwritten, but BarSequenceLong and BarSequenceShort keep
                // their states, so counting continues from the new points on this bar.
                HighPointLong=Button3ResetHighPointLong;
                LowPointLong=Button3ResetLowPointLong;
                HighPointShort=Button3ResetHighPointShort;
                LowPointShort=Button3ResetLowPointShort;
                // The leading spaces shift the centred notice so it does not sit exactly over the
                // startup notice drawn under a different tag.
                Draw.TextFixed(this, "infobox2", "                                    Reset Low High", NinjaTrader.NinjaScript.DrawingTools.TextPosition.Center, Brushes.DarkOrange, new SimpleFont("Arial",25), Brushes.Transparent, Brushes.Transparent, 100);
                // The tick count is (high − low) / TickSize passed through Convert.ToInt32, which
                // rounds to the nearest whole number. Floating error such as 29.9999 still shows
                // as 30.
                Draw.TextFixed(this, "LetsRun Fixed text_long", "OnResetLowHigh LowPointLong is " +LowPointLong.ToString() + ".  HighPointLong is "+HighPointLong +"= "+Convert.ToInt32((HighPointLong-LowPointLong)/TickSize).ToString()+".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomRight);
                Draw.TextFixed(this, "LetsRun Fixed text_short", "OnResetLowHigh HighPointShort is " +HighPointShort.ToString() + ".  LowPointShort is "+LowPointShort +"= "+Convert.ToInt32((HighPointShort-LowPointShort)/TickSize).ToString()+".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomLeft);
                // Returning to 0 makes the reset a one-shot until the value is set to 1 again.
                Button3TwoStepCommence=0;
                }
            
            //end key reset high low points *******************************************************************************************************
            
            //begin process Low High *************************************************************************************************************
            
            
            if (BarSequenceLong==0) 
                {
                // On the first bar past warm-up, the long high starts at the previous close and
                // the long low at the lowest low of the last 10 primary bars.
                HighStartPointLong=Close[1];
                // CloseStartPointLong holds a low, not a close; it is copied into LowPointLong in
                // state 1.
                CloseStartPointLong=MIN(Lows[0],10)[0];
                BarSequenceLong
                    =1;
                }
            
            if (BarSequenceShort==0) 
                {
                // The short low starts at the previous close and the short high at the highest
                // high of the last 10 primary bars, mirroring the long side.
                LowStartPointShort=Close[1];
                CloseStartPointShort=MAX(Highs[0],10)[0];
                BarSequenceShort=1;
                }
            
            if (BarSequenceLong==1) 
                {
                // State 1 copies the start points into the live points. States 0 and 1 are tested
                // in sequence, so the first bar moves 0 → 1 → 3 in a single call.
                HighPointLong=HighStartPointLong;
                LowPointLong=CloseStartPointLong;
                // State 3 is where both counts normally stay; the blocks that follow keep
                // extending or collapsing the points.
                BarSequenceLong=3;
                }
            
            if (BarSequenceShort==1) 
                {
                // Short side of the same hand-off: the live short points take the start values and
                // the state moves to 3.
                LowPointShort=LowStartPointShort;
                HighPointShort=CloseStartPointShort;
                BarSequenceShort=3;
                }
            
            if (BarSequenceLong==2&&  High[0]>HighPointLong) 
                {
            
                // State 2 extends the long high with the bar's High, not its close, then always
                // moves to 3 through this block or the next.
                HighPointLong=High[0];
            
            
                // The bottom-right text shares its tag with the Button3 reset text, so this update
                // replaces it.
                Draw.TextFixed(this, "LetsRun Fixed text_long", "LowPointLong is " +LowPointLong.ToString() + ".  HighPointLong is "+HighPointLong +"= "+Convert.ToInt32((HighPointLong-LowPointLong)/TickSize).ToString()+".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomRight);
                BarSequenceLong=3;
                // The Lavender count sits 8 ticks above the bar's high. It is separate from the
                // white LiveLongCount label used in state 3.
                Draw.Text(this, "TransitionLongCount", Convert.ToInt32((HighPointLong-LowPointLong)/TickSize).ToString(),0,(High[0]+(8*TickSize))  , Brushes.Lavender);
                }
            
            if (BarSequenceLong==2&&  High[0]<=HighPointLong)
                {  
                // No new high: the state still moves to 3, so state 2 lasts exactly one bar.
                BarSequenceLong=3;
                }
            
            
            
            
            if (BarSequenceShort==2&&  Low[0]<LowPointShort) 
                {
            
                // State 2 for shorts lowers the short low with the bar's Low and then moves to 3.
                LowPointShort=Low[0];
            
                Draw.TextFixed(this, "LetsRun Fixed text_short", "HighPointShort is " +HighPointShort.ToString() + ".  LowPointShort is "+LowPointShort +"= "+Convert.ToInt32((HighPointShort-LowPointShort)/TickSize).ToString()+".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomLeft);
                BarSequenceShort=3;
                // The Lavender short count sits 8 ticks below the bar's low.
                Draw.Text(this, "TransitionShortCount", Convert.ToInt32((HighPointShort-LowPointShort)/TickSize).ToString(),0,(Low[0]+((-8)*TickSize))  , Brushes.Lavender);
                }
            
            if (BarSequenceShort==2&&  Low[0]>=LowPointShort)
                { 
                // No new low: the short state moves to 3 without changing the points.
                BarSequenceShort=3;
                }
            
            
            
            
            if (BarSequenceLong==3&& Close[0]>HighPointLong) 
            {
                // In state 3 a close above the long high raises it. Example: low 4500.00, close
                // 4507.50, tick 0.25 gives a long count of 30.
                HighPointLong=Close[0];
                Draw.TextFixed(this, "LetsRun Fixed text_long", "LowPointLong is " +LowPointLong.ToString() + ".  HighPointLong is "+HighPointLong +"= "+Convert.ToInt32((HighPointLong-LowPointLong)/TickSize).ToString()+".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomRight);
                // LiveLongCount is one fixed tag, so the white number moves to the current bar
                // each time it is redrawn.
                Draw.Text(this, "LiveLongCount", Convert.ToInt32((HighPointLong-LowPointLong)/TickSize).ToString(),0,(High[0]+(8*TickSize))  , Brushes.White);
                // Writing a blank under infobox2 replaces any Reset Low High notice once the count
                // moves again.
                Draw.TextFixed(this, "infobox2", " ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.Center, Brushes.CadetBlue, new SimpleFont("Arial",25), Brushes.Transparent, Brushes.Transparent, 100);
            }
            
            if (BarSequenceShort==3&&  Close[0]<LowPointShort) 
            {
                // A close below the short low lowers it; the short count is HighPointShort minus
                // LowPointShort in ticks.
                LowPointShort=Close[0];
            
                Draw.TextFixed(this, "LetsRun Fixed text_short", "HighPointShort is " +HighPointShort.ToString() + ".  LowPointShort is "+LowPointShort +"= "+Convert.ToInt32((HighPointShort-LowPointShort)/TickSize).ToString()+".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomLeft);
                // LiveShortCount is a fixed tag, so only one white short number is shown, 8 ticks
                // under the current low.
                Draw.Text(this, "LiveShortCount", Convert.ToInt32((HighPointShort-LowPointShort)/TickSize).ToString(),0,(Low[0]+((-8)*TickSize))  , Brushes.White);
                Draw.TextFixed(this, "infobox2", " ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.Center, Brushes.CadetBlue, new SimpleFont("Arial",25), Brushes.Transparent, Brushes.Transparent, 100);
            }
            
            if (BarSequenceLong==3&&  Close[0]<LowPointLong) 
            {
                // A close under the long low drags the low down. After this block LowPointLong is
                // never above Close[0], and the entry trigger below relies on that.
                LowPointLong=Close[0];
                Draw.TextFixed(this, "LetsRun Fixed text_long", "LowPointLong is " +LowPointLong.ToString() + ".  HighPointLong is "+HighPointLong +"= "+Convert.ToInt32((HighPointLong-LowPointLong)/TickSize).ToString()+".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomRight);
                Draw.Text(this, "LiveLongCount", Convert.ToInt32((HighPointLong-LowPointLong)/TickSize).ToString(),0,(High[0]+(8*TickSize))  , Brushes.White);
                Draw.TextFixed(this, "infobox2", " ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.Center, Brushes.CadetBlue, new SimpleFont("Arial",25), Brushes.Transparent, Brushes.Transparent, 100);
            }
            
            if (BarSequenceShort==3&&  Close[0]>HighPointShort) 
            {
                // A close above the short high lifts it. After this block HighPointShort is never
                // below Close[0], and the short trigger relies on that.
                HighPointShort=Close[0];
            
                Draw.TextFixed(this, "LetsRun Fixed text_short", "HighPointShort is " +HighPointShort.ToString() + ".  LowPointShort is "+LowPointShort +"= "+Convert.ToInt32((HighPointShort-LowPointShort)/TickSize).ToString()+".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomLeft);
                Draw.Text(this, "LiveShortCount", Convert.ToInt32((HighPointShort-LowPointShort)/TickSize).ToString(),0,(Low[0]+((-8)*TickSize))  , Brushes.White);
                Draw.TextFixed(this, "infobox2", " ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.Center, Brushes.CadetBlue, new SimpleFont("Arial",25), Brushes.Transparent, Brushes.Transparent, 100);
            }
            
            
            // end process Low High*******************************************************************************************
            
            
            // begin Execute Trades - TRIGGERING PORTION*******************************************************************
            
            if (BarSequenceLong==3&&(TradeOPPOSITEOfWhatsPrescribed==false)&&   Button12SuspendTrading==false  ) 
                {
                // Non-inverted long path, run only in long state 3 with Button12SuspendTrading
                // off. This line is the trend gate. && binds tighter than ||, so it reads: (up and
                // not longs-only-in-down) or (down and longs-only-in-down) or either ignore flag.
                // Example: with LongsOnlyWHENINThreeBarDOWNTrend on, longs pass only while
                // InThreeBarUptrend is false. Nothing is remembered when a test fails; the checks
                // repeat every bar.
                if (  InThreeBarUptrend==true && LongsOnlyWHENINThreeBarDOWNTrend==false || InThreeBarUptrend==false && LongsOnlyWHENINThreeBarDOWNTrend==true ||  LongsOnlyIgnoreThreeBarTrend||LongOrShortDisregardTrend )  
                {    
                   // With RequireFirstAndSecondTrendMatch on, the series-2 trend must also be up.
                   // That trend was last updated on the previous call, since its code runs after
                   // this block.
                   if (RequireFirstAndSecondTrendMatch == true && SecondInThreeBarUptrend==true || RequireFirstAndSecondTrendMatch == false ) 
                       {
                       // With SecondThreeBarMUSTBEINSIDEThreeBar on, the series-2 up ceiling must
                       // not exceed the first trend's ceiling, which is the down or up one
                       // according to InThreeBarUptrend. After a series-2 flip to down,
                       // SecondThreeUpbarHigh is 0, which passes for any positive ceiling.
                       if  (SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend==false && (SecondThreeUpbarHigh <= ThreeDownbarHigh) || SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend==true && (SecondThreeUpbarHigh <= ThreeUpbarHigh)  || SecondThreeBarMUSTBEINSIDEThreeBar==false )
                           {
                               // Blocks the long when ShortsOnlyWHENINThreeBarTrend is set or a
                               // long is already open.
                               if (  (ShortsOnlyWHENINThreeBarTrend==false && (Position.MarketPosition !=  MarketPosition.Long))  )
                               {
                                   // Either shorts-only switch also closes the long path, whatever
                                   // the trend.
                                   if (!(ShortsOnlyWHENINThreeBarUPTrend==true) && !(ShortsOnlyIgnoreThreeBarTrend))
                                   {
                                       // Close[0] is at or above LowPointLong here, so with a
                                       // LowHighTriggerDistance of 1 or more this passes on every
                                       // flat bar. A negative value demands a minimum climb.
                                       // Example: distance −30, tick 0.25, low 4500.00 means the
                                       // close must be above 4507.50. Requiring flat also rules
                                       // out an open short.
                                       if (Close[0] + (LowHighTriggerDistance * TickSize) > LowPointLong && Position.MarketPosition ==  MarketPosition.Flat)  
                                        {
                                            // Cool-down: each exit kind must be at least
                                            // MinBarsSinceExitExecution primary bars old.
                                            // BarsSinceExitExecution returns −1 when no such exit
                                            // exists yet. Example: minimum 3 with a profit target
                                            // filled 2 bars ago blocks the entry.
                                            if (BarsSinceExitExecution(0, "Profit target", 0) >= MinBarsSinceExitExecution  || BarsSinceExitExecution(0, "Profit target", 0)==-1 )
                                            {
                                                // Same cool-down for the platform's default "Stop
                                                // loss" exit name, which SetStopLoss fills use.
                                                if (BarsSinceExitExecution(0, "Stop loss", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Stop loss", 0)==-1 )
                                                {
                                                    // "Buy to cover" is the default name of an
                                                    // ExitShort, so a short closed by the trend, trail
                                                    // or break-even exits also starts the cool-down.
                                                    if (BarsSinceExitExecution(0, "Buy to cover", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Buy to cover", 0)==-1  )
                                                    {
                                                        // "Sell" is the default name of an ExitLong,
                                                        // covering longs closed by this method's own exit
                                                        // blocks.
                                                        if (BarsSinceExitExecution(0, "Sell", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Sell", 0)==-1 )
                                                        {
                                                            // Both day-level suspend flags must be clear. They
                                                            // are computed further down in this method, so they
                                                            // reflect the previous call.
                                                            if (NoLongUnlessAboveNumberOverCurrDayLowSuspend==false && NoLongUnlessBelowNumberUnderPrevDayHighSuspend==false)
                                                            {
                                                                // The freeze flag, set by the watch near the end of
                                                                // the method, blocks longs only on this non-inverted
                                                                // path.
                                                                if (FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly==false)
                                                                {
                                                                // The signal name "Long"+OutputandTradeID is the one
                                                                // every exit and stop call below uses, which ties
                                                                // them to this entry.
                                                                EnterLong(DefaultQuantity, "Long"+OutputandTradeID);
                                                                // Green box from one bar back to the current bar,
                                                                // spanning from the close up Trade1Target ticks. The
                                                                // bar number in the tag keeps one box per bar.
                                                                Draw.Rectangle(this, CurrentBar.ToString()+"Longrectangle", 1, Close[0], 0, Close[0]+(Trade1Target * TickSize), Brushes.Green); 
                                                                // The close, not the fill price, is stored as the
                                                                // reference for the bar-trail stop and break-even
                                                                // checks.
                                                                Long1EntryLocationForSettingStop=Close[0];
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                   }
                               }
                           }
                       }
                }
                }
            
            // Inverted long path: when TradeOPPOSITEOfWhatsPrescribed is on, the same long
            // conditions lead to a short limit instead. This path has no freeze check.
            if (BarSequenceLong==3&&(TradeOPPOSITEOfWhatsPrescribed==true)&&   Button12SuspendTrading==false  ) 
                {
                // The trend gate is identical to the non-inverted long path; only the resulting
                // order differs.
                if (  InThreeBarUptrend==true && LongsOnlyWHENINThreeBarDOWNTrend==false || InThreeBarUptrend==false && LongsOnlyWHENINThreeBarDOWNTrend==true ||  LongsOnlyIgnoreThreeBarTrend||LongOrShortDisregardTrend )  
                {    
                   if (RequireFirstAndSecondTrendMatch == true && SecondInThreeBarUptrend==true || RequireFirstAndSecondTrendMatch == false ) 
                       {
                       if  (SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend==false && (SecondThreeUpbarHigh <= ThreeDownbarHigh) || SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend==true && (SecondThreeUpbarHigh <= ThreeUpbarHigh)  || SecondThreeBarMUSTBEINSIDEThreeBar==false )
                           {
                               if (  (ShortsOnlyWHENINThreeBarTrend==false && (Position.MarketPosition !=  MarketPosition.Long))  )
                               {
                                   if (!(ShortsOnlyWHENINThreeBarUPTrend==true) && !(ShortsOnlyIgnoreThreeBarTrend))
                                   {
                                       // The long count trigger applies unchanged, so a short is
                                       // placed when the long count would have signalled a long.
                                       if (Close[0] + (LowHighTriggerDistance * TickSize) > LowPointLong && Position.MarketPosition ==  MarketPosition.Flat)  
                                        {
                                            if (BarsSinceExitExecution(0, "Profit target", 0) >= MinBarsSinceExitExecution  || BarsSinceExitExecution(0, "Profit target", 0)==-1 )
                                            {
                                                if (BarsSinceExitExecution(0, "Stop loss", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Stop loss", 0)==-1 )
                                                {
                                                    if (BarsSinceExitExecution(0, "Buy to cover", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Buy to cover", 0)==-1  )
                                                    {
                                                        if (BarsSinceExitExecution(0, "Sell", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Sell", 0)==-1 )
                                                        {
                                                            // Both day-level long filters still apply, even
                                                            // though the order placed is a short.
                                                            if (NoLongUnlessAboveNumberOverCurrDayLowSuspend==false && NoLongUnlessBelowNumberUnderPrevDayHighSuspend==false)
                                                            {
                                                            // A short limit at the current ask is placed under
                                                            // the "Short" signal name, so the short-side exits
                                                            // and stops manage it.
                                                            EnterShortLimit(DefaultQuantity, GetCurrentAsk(0), "Short"+OutputandTradeID);
                                                            // The box uses the Longrectangle tag and is drawn
                                                            // above the close, matching the long setup rather
                                                            // than the short order.
                                                            Draw.Rectangle(this, CurrentBar.ToString()+"Longrectangle", 1, Close[0], 0, Close[0]+(Trade1Target * TickSize), Brushes.Green); 
                                                            // The close is stored as the short reference, so the
                                                            // short trail and break-even logic track this order
                                                            // once filled.
                                                            Short1EntryLocationForSettingStop=Close[0];
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                   }
                               }
                           }
                       }
                }
                }
            
            
            
            // Non-inverted short path, run in short state 3 with trading not suspended.
            if (BarSequenceShort==3&&(TradeOPPOSITEOfWhatsPrescribed==false)&&   Button12SuspendTrading==false  ) 
                {
                // Short trend gate: (down and not shorts-only-in-up) or (up and shorts-only-in-up)
                // or either ignore flag.
                if (  InThreeBarUptrend==false && ShortsOnlyWHENINThreeBarUPTrend==false || InThreeBarUptrend==true && ShortsOnlyWHENINThreeBarUPTrend==true ||  ShortsOnlyIgnoreThreeBarTrend  || LongOrShortDisregardTrend )  
                {       
                   // With RequireFirstAndSecondTrendMatch on, the series-2 trend must be down.
                   if (RequireFirstAndSecondTrendMatch == true && SecondInThreeBarUptrend==false  || RequireFirstAndSecondTrendMatch == false ) 
                       {    
                      // With SecondThreeBarMUSTBEINSIDEThreeBar on, the series-2 down floor must
                      // not be below the first trend's floor. After a series-2 flip to up,
                      // SecondThreeDownbarLow is 1000000, which passes.
                      if  (SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend==true && (SecondThreeDownbarLow >= ThreeUpbarLow) || SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend==false && (SecondThreeDownbarLow >= ThreeDownbarLow)  || SecondThreeBarMUSTBEINSIDEThreeBar==false )
                   {
                       // Any longs-only switch, or an open short, closes the short path.
                       if (Position.MarketPosition !=  MarketPosition.Short  &&  LongsOnlyIgnoreThreeBarTrend==false  && LongsOnlyWHENINThreeBarTrend==false && LongsOnlyWHENINThreeBarDOWNTrend==false ) 
                       {
                           // HighPointShort is never below Close[0] here, so a negative distance
                           // sets a minimum drop. Example: distance −30, tick 0.25, short high
                           // 4510.00 means the close must be below 4502.50.
                           if (Close[0]-(LowHighTriggerDistance * TickSize) < HighPointShort && Position.MarketPosition ==  MarketPosition.Flat )  
                            {
                                // The cool-down applies to shorts exactly as to longs, over all
                                // four exit names.
                                if (BarsSinceExitExecution(0, "Profit target", 0) >= MinBarsSinceExitExecution  || BarsSinceExitExecution(0, "Profit target", 0)==-1 )
                                {
                                    if (BarsSinceExitExecution(0, "Stop loss", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Stop loss", 0)==-1 )
                                    {
                                        if (BarsSinceExitExecution(0, "Buy to cover", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Buy to cover", 0)==-1  )
                                        {
                                            if (BarsSinceExitExecution(0, "Sell", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Sell", 0)==-1 )
                                            {
                                   // The short entry carries no day filter and no freeze check;
                                   // only the tests above gate it.
                                   EnterShort(DefaultQuantity, "Short"+OutputandTradeID);
                                   // Red box from the close down Trade1Target ticks, tagged with
                                   // the bar number.
                                   Draw.Rectangle(this, CurrentBar.ToString()+"Shortrectangle", 1, Close[0], 0, Close[0]-(Trade1Target * TickSize), Brushes.Red); 
                                   // Stored as the short reference for the trail and break-even
                                   // checks.
                                   Short1EntryLocationForSettingStop=Close[0];
                                            }
                                        }
                                    }
                                }
                            } 
                       }
                   }
                       }
                }
                }
            
            // Inverted short path: the short conditions produce a long limit order.
            if (BarSequenceShort==3&&(TradeOPPOSITEOfWhatsPrescribed==true)&&   Button12SuspendTrading==false  ) 
                { 
                if (  InThreeBarUptrend==false && ShortsOnlyWHENINThreeBarUPTrend==false || InThreeBarUptrend==true && ShortsOnlyWHENINThreeBarUPTrend==true ||  ShortsOnlyIgnoreThreeBarTrend  || LongOrShortDisregardTrend )  
                {       
                   if (RequireFirstAndSecondTrendMatch == true && SecondInThreeBarUptrend==false  || RequireFirstAndSecondTrendMatch == false ) 
                       {    
                     if  (SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend==true && (SecondThreeDownbarLow >= ThreeUpbarLow) || SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend==false && (SecondThreeDownbarLow >= ThreeDownbarLow)  || SecondThreeBarMUSTBEINSIDEThreeBar==false )
                   {
                       if (Position.MarketPosition !=  MarketPosition.Short  &&  LongsOnlyIgnoreThreeBarTrend==false  && LongsOnlyWHENINThreeBarTrend==false && LongsOnlyWHENINThreeBarDOWNTrend==false ) 
                       {
                           // The short count trigger applies unchanged.
                           if (Close[0]-(LowHighTriggerDistance * TickSize) < HighPointShort && Position.MarketPosition ==  MarketPosition.Flat )  
                            {
                                if (BarsSinceExitExecution(0, "Profit target", 0) >= MinBarsSinceExitExecution  || BarsSinceExitExecution(0, "Profit target", 0)==-1 )
                                {
                                    if (BarsSinceExitExecution(0, "Stop loss", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Stop loss", 0)==-1 )
                                    {
                                        if (BarsSinceExitExecution(0, "Buy to cover", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Buy to cover", 0)==-1  )
                                        {
                                            if (BarsSinceExitExecution(0, "Sell", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Sell", 0)==-1 )
                                            {
                                   // A long limit at the current bid under the "Long" signal name,
                                   // so the long-side exits and stops manage it.
                                   EnterLongLimit(DefaultQuantity, GetCurrentBid(0), "Long"+OutputandTradeID);
                                   // The Shortrectangle box is drawn below the close, matching the
                                   // short setup that triggered it.
                                   Draw.Rectangle(this, CurrentBar.ToString()+"Shortrectangle", 1, Close[0], 0, Close[0]-(Trade1Target * TickSize), Brushes.Red); 
                                   // The close becomes the long reference for the trail and
                                   // break-even checks.
                                   Long1EntryLocationForSettingStop=Close[0];
                                            }
                                        }
                                    }
                                }
                            } 
                       }
                   }
                       }
                }
                }
            
            
            
            
            
            // If the close falls more than InvalidateFromLowHighResetTicks below the long high,
            // both points collapse to the close and the count restarts at 0. Example: high
            // 4510.00, 8 ticks, tick 0.25 means a close under 4508.00 resets. This runs after the
            // entry checks, so an entry this bar used the old low.
            if (BarSequenceLong==3&& Close[0]+(InvalidateFromLowHighResetTicks*TickSize) < HighPointLong) 
            {
                HighPointLong=Close[0];
                LowPointLong=Close[0];
            
                Draw.TextFixed(this, "LetsRun Fixed text_long", "LowPointLong is " +LowPointLong.ToString() + ".  HighPointLong is "+HighPointLong +"= "+Convert.ToInt32((HighPointLong-LowPointLong)/TickSize).ToString()+".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomRight);
                Draw.Text(this, "LiveLongCount", Convert.ToInt32((HighPointLong-LowPointLong)/TickSize).ToString(),0,(High[0]+(8*TickSize))  , Brushes.White);
            }
            
            // Short mirror: a close more than that many ticks above the short low collapses both
            // short points to the close.
            if (BarSequenceShort==3&&  Close[0]-(InvalidateFromLowHighResetTicks*TickSize) > LowPointShort) 
            {
                HighPointShort=Close[0];
                LowPointShort=Close[0];
            
                Draw.TextFixed(this, "LetsRun Fixed text_short", "HighPointShort is " +HighPointShort.ToString() + ".  LowPointShort is "+LowPointShort +"= "+Convert.ToInt32((HighPointShort-LowPointShort)/TickSize).ToString()+".  ", NinjaTrader.NinjaScript.DrawingTools.TextPosition.BottomLeft);
                Draw.Text(this, "LiveShortCount", Convert.ToInt32((HighPointShort-LowPointShort)/TickSize).ToString(),0,(Low[0]+((-8)*TickSize))  , Brushes.White);
            }
            
            // Sounds an alert only outside historical processing when the long conditions nearly
            // line up. Its trend test is InThreeBarUptrend or an ignore flag, and it does not
            // consult the day filters or the freeze. The trigger distance is widened by 3 ticks.
            // Example: distance −30 becomes −27, so with a low of 4500.00 and tick 0.25 it fires
            // above 4506.75.
            if (BarSequenceLong==3&&TurnAlertsOn&&Historicalstatus==false&& (InThreeBarUptrend==true || LongsOnlyIgnoreThreeBarTrend||LongOrShortDisregardTrend) && ((RequireFirstAndSecondTrendMatch == true && SecondInThreeBarUptrend==true ) || RequireFirstAndSecondTrendMatch == false ) && ( (SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend==false && (SecondThreeUpbarHigh <= ThreeDownbarHigh)) || ( SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend==true && (SecondThreeUpbarHigh <= ThreeUpbarHigh))  || SecondThreeBarMUSTBEINSIDEThreeBar==false ) && (ShortsOnlyWHENINThreeBarTrend==false && (Position.MarketPosition !=  MarketPosition.Long))  && (ShortsOnlyIgnoreThreeBarTrend==false)  && (Close[0]+((LowHighTriggerDistance+3) * TickSize) > LowPointLong && (Position.MarketPosition ==  MarketPosition.Flat)) && (BarsSinceExitExecution(0, "Profit target", 0) >= MinBarsSinceExitExecution  || BarsSinceExitExecution(0, "Profit target", 0)==-1 ) && ( BarsSinceExitExecution(0, "Stop loss", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Stop loss", 0)==-1 )  && (BarsSinceExitExecution(0, "Buy to cover", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Buy to cover", 0)==-1 )  && (BarsSinceExitExecution(0, "Sell", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Sell", 0)==-1 ) )
                {
                // The 60 is the rearm time in seconds, so the Alert1 id cannot sound again within
                // a minute.
                Alert("Alert1", Priority.Low, "30ticks hit!", @"C:\Users\ExampleUser\Documents\NinjaTrader 8\bin\Custom\xtrasounds\thirty.wav", 60, Brushes.Yellow, Brushes.Black);
                }
            // end Execute Trades - TRIGGERING PORTION*******************************************************************
            //begin Bar Trigger filter 
            if (NoLongUnlessAboveNumberOverCurrDayLow> 0 && CurrentBars[4] >= 0 && Close[1] <= Lows[4][0] + (NoLongUnlessAboveNumberOverCurrDayLow  * TickSize) )
            {
                // Suspends longs when the previous primary close is at or below
                // NoLongUnlessAboveNumberOverCurrDayLow ticks over the current series-4 low.
                // Example: series-4 low 4490.00, 20 ticks, tick 0.25 means a previous close at or
                // under 4495.00 suspends. The entry blocks already ran, so this gates later bars.
                NoLongUnlessAboveNumberOverCurrDayLowSuspend=true;
                 // The diamond sits 10 ticks above the previous bar's high. Its per-bar tag is
                 // shared with the previous-high diamond below.
                 Draw.Diamond(this, CurrentBar.ToString()+"TrihgerFilter", true, 1, High[1]+(10*TickSize), Brushes.Red);
            }
                
            if (NoLongUnlessAboveNumberOverCurrDayLow> 0 && CurrentBars[4] >= 0 && Close[1] > Lows[4][0] + (NoLongUnlessAboveNumberOverCurrDayLow  * TickSize) && Close[0] > Lows[4][0] + (NoLongUnlessAboveNumberOverCurrDayLow  * TickSize))
            {
                // Clearing needs both closes above the band and a long count at or below
                // −LowHighTriggerDistance ticks. With a distance of −30 the count must be 30 or
                // less; with 0, only a collapsed count of 0 clears it.
                if ((HighPointLong-LowPointLong)/TickSize <= -1*(LowHighTriggerDistance))
                {
                NoLongUnlessAboveNumberOverCurrDayLowSuspend=false;
                }
            }
            
            // Needs two series-4 bars because Highs[4][1] is one bar back. Here the setting is a
            // bool, not a tick distance: a close at or above that high suspends longs.
            if (NoLongUnlessBelowNumberUnderPrevDayHigh == true && CurrentBars[4] > 0 && Close[0] >= Highs[4][1])
                {
                NoLongUnlessBelowNumberUnderPrevDayHighSuspend=true;
                // Uses the same tag as the red diamond above, so if both filters fire on one bar
                // the orange one replaces it.
                Draw.Diamond(this, CurrentBar.ToString()+"TrihgerFilter", true, 1, High[1]+(10*TickSize), Brushes.Orange);
                }
            
            if (NoLongUnlessBelowNumberUnderPrevDayHigh == true && CurrentBars[4] > 0 && Close[0] < Highs[4][1])
                {
                // Clearing follows the same count rule as the day-low filter above.
                if ((HighPointLong-LowPointLong)/TickSize <= -1*(LowHighTriggerDistance))
                {
                NoLongUnlessBelowNumberUnderPrevDayHighSuspend=false;
                }
                }
            
            //end Bar Trigger filter
            
            
            //begin ADD advanced bar stop trailing snippet *******************************************************
            // LONG POSITIONS
            
            if(ADDAdvancedBarStop ==true && Position.MarketPosition == MarketPosition.Long && High[1] > Long1EntryLocationForSettingStop  && Low[1] > Long1EntryLocationForSettingStop &&  Close[1] > Open[1] &&  BarsSinceEntryExecution(0, "Long"+OutputandTradeID, 0) > 0 && BarTrailTrade1StopCount == 0 )
                    {
                        // Long trail setup: the previous bar must sit wholly above the entry
                        // reference and close up, and at least one bar must have passed since
                        // entry. Example: reference 4500.00, previous low 4502.00, tick 0.25 puts
                        // the stop at 4501.75. A count of 1 stops it moving again during this
                        // trade.
                        LONG1BarTrailStopLocation=Low[1] +((-1)* TickSize);
                        BarTrailTrade1StopCount=1;
                        // The pending label goes 16 ticks above the bar and uses one fixed tag
                        // shared with the short label.
                        Draw.Text(this, "barstop pend", "AdvancedBarStopPending", 0, (High[0]+(16*TickSize)), Brushes.Red);
                    }
                  
            // SHORT POSITIONS
             if(ADDAdvancedBarStop ==true && Position.MarketPosition == MarketPosition.Short && Low[1] < Short1EntryLocationForSettingStop && High[1] < Short1EntryLocationForSettingStop &&  Close[1] < Open[1] &&  BarsSinceEntryExecution(0, "Short"+OutputandTradeID, 0) > 0 && BarTrailTrade1StopCount == 0 )
                    {
                        // Short mirror: the previous bar must sit wholly below the reference and
                        // close down. The stop goes 1 tick above its high.
                        SHORT1BarTrailStopLocation=High[1]+(1*TickSize);
                        BarTrailTrade1StopCount=1;
                        Draw.Text(this, "barstop pend", "AdvancedBarStopPending", 0, (Low[0]-(16*TickSize)), Brushes.Red);
                    }
                  
            
            // EXIT POSITIONS
            
            // LONG POSITIONS
             if(ADDAdvancedBarStop ==true && Position.MarketPosition == MarketPosition.Long)
                    {
                        // Exits when the current close or low reaches the trail stop. After the
                        // flat reset the stop is 0, which a positive low never reaches, and the
                        // count must also be 1.
                        if (Close[0] <= LONG1BarTrailStopLocation   || Low[0] <= LONG1BarTrailStopLocation )
                        {
                           if (BarTrailTrade1StopCount == 1)
                               {
                               // ExitLong names the entry signal. The count goes back to 0 and the
                               // pending label is removed.
                               ExitLong("Long"+OutputandTradeID);
                                BarTrailTrade1StopCount=0;
                                RemoveDrawObject("barstop pend");
                            }
                        }
                    }
                  
             // SHORT POSITIONS
             if(ADDAdvancedBarStop ==true && Position.MarketPosition == MarketPosition.Short)
                    {
                        // Short mirror: a close or high at or above the stop exits. The 1000000
                        // sentinel keeps this false until a real stop is set.
                        if (Close[0] >= SHORT1BarTrailStopLocation   || High[0] >= SHORT1BarTrailStopLocation )
                        {
                           if (BarTrailTrade1StopCount == 1)
                               {
                                // ExitShort names the short signal; the trail count and pending
                                // label are cleared as on the long side.
                                ExitShort("Short"+OutputandTradeID);
                                BarTrailTrade1StopCount=0;
                                RemoveDrawObject("barstop pend");
                            }
                        }
                    }
            
            //ADD advanced bar stop trailing snippet *******************************************************
            
                    //begin ensure resets to 0 for trailing and BE
            if (EnsureTrailingResetWhenFlat == 0 && Position.MarketPosition == MarketPosition.Flat )
                {
                    // Runs once on the first flat bar: the flag goes to 1 and returns to 0 only
                    // after a bar in a position. The references and trail stops go to sentinels, 0
                    // for longs and 1000000 for shorts, so both trail exit tests stay false until
                    // a new stop is computed.
                    EnsureTrailingResetWhenFlat=1;
                    BarTrailTrade1StopCount=0;
                    BarTrailTrade2StopCount=0;
                    Short1EntryLocationForSettingStop=1000000;
                    SHORT1BarTrailStopLocation=1000000;
                    Long1EntryLocationForSettingStop=0;
                    LONG1BarTrailStopLocation=0;
                    RemoveDrawObject("barstop pend");
                }
            
            // Re-arms the one-shot reset as soon as a position is open.
            if (EnsureTrailingResetWhenFlat ==1 && Position.MarketPosition != MarketPosition.Flat )
                {
                    EnsureTrailingResetWhenFlat=0;
                }
            
            
            
            //end ensure resets to 0 for trailing and BE
            
            // begin Break Even Snippet ***************************************************************************
            
            // LONG POSITIONS - Initiate BreakevenActivate
            if (Trade1BREAKEVEN> 0 && Position.MarketPosition == MarketPosition.Long && Close[0] >=Long1EntryLocationForSettingStop+(Trade1BREAKEVEN * TickSize) && BreakEvenActivate==false)
            {
            // Long break-even arms once the close reaches the reference plus Trade1BREAKEVEN
            // ticks. Example: 4500.00, 8 ticks, tick 0.25 arms at a close of 4502.00 or more.
            // BreakEvenActivate is shared by both sides.
            BreakEvenActivate=true;   
            Draw.Text(this, "breake pend", "BreakEvenStopPending", 0, (High[0]+(16*TickSize)), Brushes.Red);
            }
            
            // LONG POSITIONS TRIGGER BREAKEVEN
            if (Trade1BREAKEVEN> 0 && Position.MarketPosition == MarketPosition.Long && BreakEvenActivate==true && Close[0] <=Long1EntryLocationForSettingStop)    
            {
            // After arming, a close back at or below the reference exits. It uses the bar close,
            // not a resting order. This cannot fire on the arming bar, because that close was
            // above the reference.
            ExitLong("Long"+OutputandTradeID);
            BreakEvenActivate=false;   
            Draw.Text(this, CurrentBar.ToString()+"breake trigger", "Break Even Stop TRIGGERED!", 0, (High[0]+(23*TickSize)), Brushes.Red);
            RemoveDrawObject("breake pend");
            }
            
            // RESET BREAKEVEN WHEN FLAT
            if (Trade1BREAKEVEN> 0 && Position.MarketPosition == MarketPosition.Flat && BreakEvenActivate==true)    
            {
            // Clears an armed break-even left over when the position closed by other means.
            BreakEvenActivate=false;   
            RemoveDrawObject("breake pend");
            }
            
             //SHORT POSITIONS - Initiate BreakevenActivate
            if (Trade1BREAKEVEN> 0 && Position.MarketPosition == MarketPosition.Short && Close[0] <=Short1EntryLocationForSettingStop-(Trade1BREAKEVEN * TickSize) && BreakEvenActivate==false)
            {
            // Short mirror: with 8 ticks and reference 4500.00, a close at or below 4498.00 arms.
            BreakEvenActivate=true;   
            Draw.Text(this, "breake pend", "BreakEvenStopPending", 0, (Low[0]-(16*TickSize)), Brushes.Red);
            }
            
            // SHORT POSITIONS TRIGGER BREAKEVEN
            if (Trade1BREAKEVEN> 0 && Position.MarketPosition == MarketPosition.Short && BreakEvenActivate==true && Close[0] >=Short1EntryLocationForSettingStop)    
            {
            // A close back at or above the short reference exits the short.
            ExitShort("Short"+OutputandTradeID);
            BreakEvenActivate=false;   
            Draw.Text(this, CurrentBar.ToString()+"breake trigger", "Break Even Stop TRIGGERED!", 0, (Low[0]-(23*TickSize)), Brushes.Red);
            RemoveDrawObject("breake pend");
            }
            
            // end Break Even Snippet ***************************************************************************
            
            //begin stop trades on 3 bar trend change
            if (((InThreeBarUptrend==true && ShortsOnlyWHENINThreeBarUPTrend==false) || (InThreeBarUptrend==false && ShortsOnlyWHENINThreeBarUPTrend==true)) && StopOnThreeBarTrendChangeTrigger == true && StopOnThreeBarTrendChanges == true && Position.MarketPosition == MarketPosition.Short)    
                {
                    // The trigger armed by the Set14.0 or Set15.0 flips closes a short when the
                    // first trend now favours longs: up without shorts-only-in-up, or down with
                    // it. Both texts use one tag, so the second call moves the label to 40 ticks
                    // below the low.
                    ExitShort("Short"+OutputandTradeID);
                    StopOnThreeBarTrendChangeTrigger=false;   
                    Draw.Text(this, CurrentBar.ToString()+"stoponthreebartrendchange trigger", "StopOnThreeBarTrendChange!", 0, (Low[0]-(16*TickSize)), Brushes.Red);
                    Draw.Text(this, CurrentBar.ToString()+"stoponthreebartrendchange trigger", "StopOnThreeBarTrendChange!", 0, (Low[0]-(40*TickSize)), Brushes.Red);
                }
            
            // While flat, a pending trigger is dropped unless HalfHourDivertLock is on, so an
            // entry on a later bar is not closed by an old trend change.
            if (StopOnThreeBarTrendChangeTrigger == true && StopOnThreeBarTrendChanges == true && Position.MarketPosition == MarketPosition.Flat && HalfHourDivertLock==false)    
                {
                    StopOnThreeBarTrendChangeTrigger=false;   
                }
            
            if (((InThreeBarUptrend==false && LongsOnlyWHENINThreeBarDOWNTrend==false) || (InThreeBarUptrend==true && LongsOnlyWHENINThreeBarDOWNTrend==true)) && StopOnThreeBarTrendChangeTrigger == true && StopOnThreeBarTrendChanges == true && Position.MarketPosition == MarketPosition.Long)    
                {
                    // Long mirror: a long is closed when the first trend now favours shorts: down
                    // without longs-only-in-down, or up with it.
                    ExitLong("Long"+OutputandTradeID);
                    StopOnThreeBarTrendChangeTrigger=false;   
                    Draw.Text(this, CurrentBar.ToString()+"stoponthreebartrendchange trigger", "StopOnThreeBarTrendChange!", 0, (High[0]+(16*TickSize)), Brushes.Red);
                    Draw.Text(this, CurrentBar.ToString()+"stoponthreebartrendchange trigger", "StopOnThreeBarTrendChange!", 0, (High[0]+(40*TickSize)), Brushes.Red);
                }
            
            //end stop trades on 3 bar trend change
            
            //begin LOOK FOR freeze on when in down three bar trend allow longs in range of lowest bar of three bar only
            if (WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly==true && LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly == true && Close[0] > DownbarAhigh && FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly==false)
                {
                    // While the watch is armed (down start or the Set14.0 flip) and the switch is
                    // on, a close above the down bar A's high freezes longs on the non-inverted
                    // path. A later close below A's low releases them. Example: A spans 4495.00 to
                    // 4500.00: a close at 4500.25 freezes and a close at 4494.75 unfreezes.
                    FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly=true;
            
                }
            
            if (WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly==true && LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly == true && Close[0] < DownbarAlow && FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly==true)
                {
                    // Unfreezing needs the same watch; after a Set15.0 flip both flags are already
                    // off.
                    FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly=false;
            
                }
            //end LOOK FOR freeze on when in down three bar trend allow longs in range of lowest bar of three bar only
            
            //auto minimum exits switch
                   if (SwitchMinimumBarsSinceExitExecutionFrom930to10AM <=0 && MinBarsSinceExitExecution !=  MinimumBarsSinceExitExecution)
                    {
                        // With the morning switch at 0 or less, the cool-down is always
                        // MinimumBarsSinceExitExecution.
                        MinBarsSinceExitExecution=MinimumBarsSinceExitExecution;
                    }
            
                    // ToTime gives HHmmss as an integer. C# has no octal literals, so 093000 is
                    // 93000, which is 09:30:00, and the window ends at 09:59:59 inclusive.
                    // Example: switch 5 and minimum 2 give a 5-bar cool-down inside the window and
                    // 2 outside it.
                    if (SwitchMinimumBarsSinceExitExecutionFrom930to10AM > 0 && (ToTime(Time[0])  >= 093000  &&  ToTime(Time[0])  <= 095959  )   && MinBarsSinceExitExecution !=  SwitchMinimumBarsSinceExitExecutionFrom930to10AM  )
                    {
                        MinBarsSinceExitExecution=SwitchMinimumBarsSinceExitExecutionFrom930to10AM;
                    }
            
            if ( SwitchMinimumBarsSinceExitExecutionFrom930to10AM > 0)
            {
                    // The two ranges together cover every time outside the morning window, so the
                    // cool-down always returns to the minimum there.
                    if ((ToTime(Time[0])  >= 100000  &&  ToTime(Time[0])  <= 235959 ) || (ToTime(Time[0])  >= 000000  &&  ToTime(Time[0])  <= 092959  ) )
                    {
                        if (MinBarsSinceExitExecution != MinimumBarsSinceExitExecution)
                            {
                            MinBarsSinceExitExecution=MinimumBarsSinceExitExecution;
                            }
                    }
            }
            //end auto minimum exits switch
            
            if (SecondInThreeBarUptrendToStart && SecondSTEPSThreeBarUPTREND==0)
                {
                // Second trend, built on series 2 with the same state machine and "Second" fields.
                // This start makes it up when SecondInThreeBarUptrendToStart is set.
                SecondInThreeBarUptrend=true;//STEP 0
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            // New series-2 A on a higher high. SecondThreeUpbarHigh, the ceiling compared against
            // the first trend's ceiling in the entry filters, moves only here.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND>0 && Highs[2][1] > SecondUpbarAhigh)//STEP 0
                {
                SecondUpbarAhigh = Highs[2][1];
                SecondUpbarAlow = Lows[2][1];
                SecondThreeUpbarHigh = Highs[2][1];
                SecondSTEPSThreeBarUPTREND = 2;//STEP 1
                }
            
            
            // Series-2 B search from index 2 to 23 for the nearest lower low than A. The first
            // match moves the step to 3 and ends the search.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][2] < SecondUpbarAlow&& CurrentBars[2] > 1) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][2];
                SecondUpbarBlow = Lows[2][2];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][3] < SecondUpbarAlow&& CurrentBars[2] > 2) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][3];
                SecondUpbarBlow = Lows[2][3];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][4] < SecondUpbarAlow&& CurrentBars[2] > 3) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][4];
                SecondUpbarBlow = Lows[2][4];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][5] < SecondUpbarAlow&& CurrentBars[2] > 4) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][5];
                SecondUpbarBlow = Lows[2][5];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            // Index 6 on series 2 is tested only when indices 2 to 5 kept lows at or above
            // SecondUpbarAlow.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][6] < SecondUpbarAlow&& CurrentBars[2] > 5) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][6];
                SecondUpbarBlow = Lows[2][6];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][7] < SecondUpbarAlow&& CurrentBars[2] > 6) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][7];
                SecondUpbarBlow = Lows[2][7];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][8] < SecondUpbarAlow&& CurrentBars[2] > 7) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][8];
                SecondUpbarBlow = Lows[2][8];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][9] < SecondUpbarAlow&& CurrentBars[2] > 8) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][9];
                SecondUpbarBlow = Lows[2][9];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            // Index 10: the CurrentBars[2] > 9 guard always holds after the warm-up return.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][10] < SecondUpbarAlow&& CurrentBars[2] > 9) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][10];
                SecondUpbarBlow = Lows[2][10];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][11] < SecondUpbarAlow&& CurrentBars[2] > 10) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][11];
                SecondUpbarBlow = Lows[2][11];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][12] < SecondUpbarAlow&& CurrentBars[2] > 11) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][12];
                SecondUpbarBlow = Lows[2][12];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][13] < SecondUpbarAlow&& CurrentBars[2] > 12) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][13];
                SecondUpbarBlow = Lows[2][13];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              // Index 14: as on series 1, equal lows do not count; only a strictly lower low
              // becomes B.
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][14] < SecondUpbarAlow&& CurrentBars[2] > 13) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][14];
                SecondUpbarBlow = Lows[2][14];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][15] < SecondUpbarAlow&& CurrentBars[2] > 14) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][15];
                SecondUpbarBlow = Lows[2][15];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][16] < SecondUpbarAlow&& CurrentBars[2] > 15) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][16];
                SecondUpbarBlow = Lows[2][16];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][17] < SecondUpbarAlow&& CurrentBars[2] > 16) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][17];
                SecondUpbarBlow = Lows[2][17];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              // Index 18: a B this far back means no nearer series-2 bar undercut A's low.
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][18] < SecondUpbarAlow&& CurrentBars[2] > 17) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][18];
                SecondUpbarBlow = Lows[2][18];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][19] < SecondUpbarAlow&& CurrentBars[2] > 18) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][19];
                SecondUpbarBlow = Lows[2][19];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][20] < SecondUpbarAlow&& CurrentBars[2] > 19) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][20];
                SecondUpbarBlow = Lows[2][20];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][21] < SecondUpbarAlow&& CurrentBars[2] > 20) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][21];
                SecondUpbarBlow = Lows[2][21];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              // Index 22 is the second-to-last B candidate on series 2.
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][22] < SecondUpbarAlow&& CurrentBars[2] > 21) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][22];
                SecondUpbarBlow = Lows[2][22];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
              // Index 23 is the last B candidate; if it fails, the fall-through below keeps A
              // alone.
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][23] < SecondUpbarAlow&& CurrentBars[2] > 22) //STEP 1
                {
                SecondUpbarBhigh = Highs[2][23];
                SecondUpbarBlow = Lows[2][23];
                SecondSTEPSThreeBarUPTREND = 3;//STEP 2
                }
            
            // With no lower low found, the floor becomes A's low, unless the last series-2 close
            // is under the old floor. In that case the step stays 2 and the second-trend flip
            // below fires.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==2 && Lows[2][23]>=SecondUpbarAlow && CurrentBars[2] > 22&& Closes[2][1]>=SecondThreeUpbarLow) //STEP 1 & 2 - Trend DOESNT get continued. 
                {
                SecondThreeUpbarLow=SecondUpbarAlow;
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.DarkViolet, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
          
            // Series-2 C search from index 3 to 24 for the nearest low below B's low. The floor
            // moves there, the region gets an Azure border, and the step returns to 1.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][3] < SecondUpbarBlow&& CurrentBars[2] > 2) //STEP 2
                {
                SecondUpbarChigh = Highs[2][3];
                SecondUpbarClow = Lows[2][3];
                SecondThreeUpbarLow=Lows[2][3];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][4] < SecondUpbarBlow&& CurrentBars[2] > 3) //STEP 2
                {
                SecondUpbarChigh = Highs[2][4];
                SecondUpbarClow = Lows[2][4];
                SecondThreeUpbarLow=Lows[2][4];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][5] < SecondUpbarBlow&& CurrentBars[2] > 4) //STEP 2
                {
                SecondUpbarChigh = Highs[2][5];
                SecondUpbarClow = Lows[2][5];
                SecondThreeUpbarLow=Lows[2][5];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            // Index 6: example with B's low 4496.00 and index 6 low 4495.50 sets
            // SecondThreeUpbarLow to 4495.50.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][6] < SecondUpbarBlow&& CurrentBars[2] > 5) //STEP 2
                {
                SecondUpbarChigh = Highs[2][6];
                SecondUpbarClow = Lows[2][6];
                SecondThreeUpbarLow=Lows[2][6];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][7] < SecondUpbarBlow&& CurrentBars[2] > 6) //STEP 2
                {
                SecondUpbarChigh = Highs[2][7];
                SecondUpbarClow = Lows[2][7];
                SecondThreeUpbarLow=Lows[2][7];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][8] < SecondUpbarBlow&& CurrentBars[2] > 7) //STEP 2
                {
                SecondUpbarChigh = Highs[2][8];
                SecondUpbarClow = Lows[2][8];
                SecondThreeUpbarLow=Lows[2][8];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            // Index 9: the SecondUpRangePaint tag makes each redraw replace the previous
            // second-trend region.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][9] < SecondUpbarBlow&& CurrentBars[2] > 8) //STEP 2
                {
                SecondUpbarChigh = Highs[2][9];
                SecondUpbarClow = Lows[2][9];
                SecondThreeUpbarLow=Lows[2][9];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][10] < SecondUpbarBlow&& CurrentBars[2] > 9) //STEP 2
                {
                SecondUpbarChigh = Highs[2][10];
                SecondUpbarClow = Lows[2][10];
                SecondThreeUpbarLow=Lows[2][10];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][11] < SecondUpbarBlow&& CurrentBars[2] > 10) //STEP 2
                {
                SecondUpbarChigh = Highs[2][11];
                SecondUpbarClow = Lows[2][11];
                SecondThreeUpbarLow=Lows[2][11];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            // Index 12: reached only when indices 3 to 11 stayed at or above B's low.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][12] < SecondUpbarBlow&& CurrentBars[2] > 11) //STEP 2
                {
                SecondUpbarChigh = Highs[2][12];
                SecondUpbarClow = Lows[2][12];
                SecondThreeUpbarLow=Lows[2][12];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][13] < SecondUpbarBlow&& CurrentBars[2] > 12) //STEP 2
                {
                SecondUpbarChigh = Highs[2][13];
                SecondUpbarClow = Lows[2][13];
                SecondThreeUpbarLow=Lows[2][13];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][14] < SecondUpbarBlow&& CurrentBars[2] > 13) //STEP 2
                {
                SecondUpbarChigh = Highs[2][14];
                SecondUpbarClow = Lows[2][14];
                SecondThreeUpbarLow=Lows[2][14];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              // Index 15: setting the step to 1 ends the search until the next primary bar.
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][15] < SecondUpbarBlow&& CurrentBars[2] > 14) //STEP 2
                {
                SecondUpbarChigh = Highs[2][15];
                SecondUpbarClow = Lows[2][15];
                SecondThreeUpbarLow=Lows[2][15];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][16] < SecondUpbarBlow&& CurrentBars[2] > 15) //STEP 2
                {
                SecondUpbarChigh = Highs[2][16];
                SecondUpbarClow = Lows[2][16];
                SecondThreeUpbarLow=Lows[2][16];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][17] < SecondUpbarBlow&& CurrentBars[2] > 16) //STEP 2
                {
                SecondUpbarChigh = Highs[2][17];
                SecondUpbarClow = Lows[2][17];
                SecondThreeUpbarLow=Lows[2][17];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              // Index 18: the floor found here is the one the short entry filter compares
              // SecondThreeDownbarLow against only indirectly, through the first trend's floor.
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][18] < SecondUpbarBlow&& CurrentBars[2] > 17) //STEP 2
                {
                SecondUpbarChigh = Highs[2][18];
                SecondUpbarClow = Lows[2][18];
                SecondThreeUpbarLow=Lows[2][18];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][19] < SecondUpbarBlow&& CurrentBars[2] > 18) //STEP 2
                {
                SecondUpbarChigh = Highs[2][19];
                SecondUpbarClow = Lows[2][19];
                SecondThreeUpbarLow=Lows[2][19];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][20] < SecondUpbarBlow&& CurrentBars[2] > 19) //STEP 2
                {
                SecondUpbarChigh = Highs[2][20];
                SecondUpbarClow = Lows[2][20];
                SecondThreeUpbarLow=Lows[2][20];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              // Index 21: the bar-count guard is always true here after warm-up.
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][21] < SecondUpbarBlow&& CurrentBars[2] > 20) //STEP 2
                {
                SecondUpbarChigh = Highs[2][21];
                SecondUpbarClow = Lows[2][21];
                SecondThreeUpbarLow=Lows[2][21];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][22] < SecondUpbarBlow&& CurrentBars[2] > 21) //STEP 2
                {
                SecondUpbarChigh = Highs[2][22];
                SecondUpbarClow = Lows[2][22];
                SecondThreeUpbarLow=Lows[2][22];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][23] < SecondUpbarBlow&& CurrentBars[2] > 22) //STEP 2
                {
                SecondUpbarChigh = Highs[2][23];
                SecondUpbarClow = Lows[2][23];
                SecondThreeUpbarLow=Lows[2][23];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
              // Index 24 is the deepest series-2 lookback and is why series 2 also needs 25 bars.
              if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][24] < SecondUpbarBlow&& CurrentBars[2] > 23) //STEP 2
                {
                SecondUpbarChigh = Highs[2][24];
                SecondUpbarClow = Lows[2][24];
                SecondThreeUpbarLow=Lows[2][24];
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND==3 && Lows[2][24]>=SecondUpbarBlow && CurrentBars[2] > 23) //STEP 2  //Trend DOESNT get continued. 
                {
                SecondThreeUpbarLow=SecondUpbarBlow;
                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);
                SecondSTEPSThreeBarUPTREND=1;
                }
           
            //END TREND CALCULATION "UP"*******************************************************************************
            //BEGIN TREND CALCULATION "DOWN"****************************************************************************
            
            if (SecondInThreeBarUptrendToStart==false &&SecondSTEPSThreeBarDOWNTREND==0)
                {
                // Starts the second trend down when SecondInThreeBarUptrendToStart is off. Unlike
                // the first trend, no freeze watch is armed.
                SecondInThreeBarUptrend=false;//STEP 0
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            // New series-2 down A on a lower low. The 1000000 values left by a down-to-up flip let
            // the first real low qualify.
            if (SecondInThreeBarUptrend==false && Lows[2][1] < SecondDownbarAlow && SecondSTEPSThreeBarDOWNTREND>0)//STEP 0             
                {
                SecondDownbarAhigh = Highs[2][1];
                SecondDownbarAlow = Lows[2][1];
                SecondThreeDownbarLow = Lows[2][1];
                SecondSTEPSThreeBarDOWNTREND=2;//STEP 1
                }
            
            // Series-2 down B search from index 2 to 23 for the nearest higher high than A.
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][2] > SecondDownbarAhigh && CurrentBars[2] > 1) //STEP 1
                {
                SecondDownbarBlow = Lows[2][2];
                SecondDownbarBhigh = Highs[2][2];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][3] > SecondDownbarAhigh && CurrentBars[2] > 2 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][3];
                SecondDownbarBhigh = Highs[2][3];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][4] > SecondDownbarAhigh && CurrentBars[2] > 3 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][4];
                SecondDownbarBhigh = Highs[2][4];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][5] > SecondDownbarAhigh && CurrentBars[2] > 4 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][5];
                SecondDownbarBhigh = Highs[2][5];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            // Index 6 is tested only when indices 2 to 5 kept highs at or below
            // SecondDownbarAhigh.
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][6] > SecondDownbarAhigh && CurrentBars[2] > 5 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][6];
                SecondDownbarBhigh = Highs[2][6];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][7] > SecondDownbarAhigh && CurrentBars[2] > 6 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][7];
                SecondDownbarBhigh = Highs[2][7];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][8] > SecondDownbarAhigh && CurrentBars[2] > 7 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][8];
                SecondDownbarBhigh = Highs[2][8];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][9] > SecondDownbarAhigh && CurrentBars[2] > 8 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][9];
                SecondDownbarBhigh = Highs[2][9];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            // Index 10: the first qualifying bar sets the step to 3, so later indices are skipped.
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][10] > SecondDownbarAhigh && CurrentBars[2] > 9 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][10];
                SecondDownbarBhigh = Highs[2][10];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][11] > SecondDownbarAhigh && CurrentBars[2] > 10 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][11];
                SecondDownbarBhigh = Highs[2][11];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][12] > SecondDownbarAhigh && CurrentBars[2] > 11 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][12];
                SecondDownbarBhigh = Highs[2][12];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][13] > SecondDownbarAhigh && CurrentBars[2] > 12 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][13];
                SecondDownbarBhigh = Highs[2][13];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
              // Index 14: equal highs fail the strict comparison and the search continues.
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][14] > SecondDownbarAhigh && CurrentBars[2] > 13 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][14];
                SecondDownbarBhigh = Highs[2][14];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][15] > SecondDownbarAhigh && CurrentBars[2] > 14 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][15];
                SecondDownbarBhigh = Highs[2][15];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][16] > SecondDownbarAhigh && CurrentBars[2] > 15 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][16];
                SecondDownbarBhigh = Highs[2][16];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][17] > SecondDownbarAhigh && CurrentBars[2] > 16 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][17];
                SecondDownbarBhigh = Highs[2][17];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
              // Index 18: each block copies that bar's low and high into the second B fields.
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][18] > SecondDownbarAhigh && CurrentBars[2] > 17 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][18];
                SecondDownbarBhigh = Highs[2][18];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][19] > SecondDownbarAhigh && CurrentBars[2] > 18 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][19];
                SecondDownbarBhigh = Highs[2][19];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][20] > SecondDownbarAhigh && CurrentBars[2] > 19 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][20];
                SecondDownbarBhigh = Highs[2][20];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][21] > SecondDownbarAhigh && CurrentBars[2] > 20 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][21];
                SecondDownbarBhigh = Highs[2][21];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
              // Index 22 is the second-to-last down B candidate on series 2.
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][22] > SecondDownbarAhigh && CurrentBars[2] > 21 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][22];
                SecondDownbarBhigh = Highs[2][22];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
              // Index 23 is the last candidate; after it only the fall-through below can close the
              // range.
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][23] > SecondDownbarAhigh && CurrentBars[2] > 22 )//STEP 1
                {
                SecondDownbarBlow = Lows[2][23];
                SecondDownbarBhigh = Highs[2][23];
                SecondSTEPSThreeBarDOWNTREND=3;
                }
            
            // With no higher high found, the ceiling becomes A's high, unless the last series-2
            // close is above the old ceiling. In that case the step stays 2 and the flip below
            // fires.
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==2 && Highs[2][23]<=SecondDownbarAhigh && CurrentBars[2] > 22 && Closes[2][1]<=SecondThreeDownbarHigh)//STEP 1 & 2 //Trend DOESNT get continued. 
                {
                SecondThreeDownbarHigh=SecondDownbarAhigh;
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.DarkViolet, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
         
            
            // Series-2 down C search from index 3 to 24 for the nearest high above B's high. The
            // ceiling moves there, the region gets an Azure border, and the step returns to 1.
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][3] > SecondDownbarBhigh && CurrentBars[2] > 2 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][3];
                SecondDownbarChigh = Highs[2][3];
                SecondThreeDownbarHigh=Highs[2][3];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][4] > SecondDownbarBhigh && CurrentBars[2] > 3 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][4];
                SecondDownbarChigh = Highs[2][4];
                SecondThreeDownbarHigh=Highs[2][4];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][5] > SecondDownbarBhigh && CurrentBars[2] > 4 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][5];
                SecondDownbarChigh = Highs[2][5];
                SecondThreeDownbarHigh=Highs[2][5];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            // Index 6: example with B's high 4514.00 and index 6 high 4514.50 sets
            // SecondThreeDownbarHigh to 4514.50.
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][6] > SecondDownbarBhigh && CurrentBars[2] > 5 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][6];
                SecondDownbarChigh = Highs[2][6];
                SecondThreeDownbarHigh=Highs[2][6];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][7] > SecondDownbarBhigh && CurrentBars[2] > 6 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][7];
                SecondDownbarChigh = Highs[2][7];
                SecondThreeDownbarHigh=Highs[2][7];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][8] > SecondDownbarBhigh && CurrentBars[2] > 7 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][8];
                SecondDownbarChigh = Highs[2][8];
                SecondThreeDownbarHigh=Highs[2][8];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            // Index 9: only the high of C changes the ceiling; the floor stays at A's low.
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][9] > SecondDownbarBhigh && CurrentBars[2] > 8 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][9];
                SecondDownbarChigh = Highs[2][9];
                SecondThreeDownbarHigh=Highs[2][9];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][10] > SecondDownbarBhigh && CurrentBars[2] > 9 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][10];
                SecondDownbarChigh = Highs[2][10];
                SecondThreeDownbarHigh=Highs[2][10];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][11] > SecondDownbarBhigh && CurrentBars[2] > 10 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][11];
                SecondDownbarChigh = Highs[2][11];
                SecondThreeDownbarHigh=Highs[2][11];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            // Index 12: reached only when indices 3 to 11 stayed at or below B's high.
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][12] > SecondDownbarBhigh && CurrentBars[2] > 11 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][12];
                SecondDownbarChigh = Highs[2][12];
                SecondThreeDownbarHigh=Highs[2][12];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][13] > SecondDownbarBhigh && CurrentBars[2] > 12 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][13];
                SecondDownbarChigh = Highs[2][13];
                SecondThreeDownbarHigh=Highs[2][13];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][14] > SecondDownbarBhigh && CurrentBars[2] > 13 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][14];
                SecondDownbarChigh = Highs[2][14];
                SecondThreeDownbarHigh=Highs[2][14];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              // Index 15: the region tag SecondDownRangePaint replaces the previous down region on
              // each redraw.
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][15] > SecondDownbarBhigh && CurrentBars[2] > 14 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][15];
                SecondDownbarChigh = Highs[2][15];
                SecondThreeDownbarHigh=Highs[2][15];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][16] > SecondDownbarBhigh && CurrentBars[2] > 15 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][16];
                SecondDownbarChigh = Highs[2][16];
                SecondThreeDownbarHigh=Highs[2][16];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][17] > SecondDownbarBhigh && CurrentBars[2] > 16 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][17];
                SecondDownbarChigh = Highs[2][17];
                SecondThreeDownbarHigh=Highs[2][17];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              // Index 18: SecondThreeDownbarLow, not this ceiling, is what the short entry filter
              // reads from the second trend.
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][18] > SecondDownbarBhigh && CurrentBars[2] > 17 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][18];
                SecondDownbarChigh = Highs[2][18];
                SecondThreeDownbarHigh=Highs[2][18];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][19] > SecondDownbarBhigh && CurrentBars[2] > 18 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][19];
                SecondDownbarChigh = Highs[2][19];
                SecondThreeDownbarHigh=Highs[2][19];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][20] > SecondDownbarBhigh && CurrentBars[2] > 19 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][20];
                SecondDownbarChigh = Highs[2][20];
                SecondThreeDownbarHigh=Highs[2][20];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              // Index 21: the guard always holds after warm-up.
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][21] > SecondDownbarBhigh && CurrentBars[2] > 20 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][21];
                SecondDownbarChigh = Highs[2][21];
                SecondThreeDownbarHigh=Highs[2][21];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][22] > SecondDownbarBhigh && CurrentBars[2] > 21 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][22];
                SecondDownbarChigh = Highs[2][22];
                SecondThreeDownbarHigh=Highs[2][22];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][23] > SecondDownbarBhigh && CurrentBars[2] > 22 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][23];
                SecondDownbarChigh = Highs[2][23];
                SecondThreeDownbarHigh=Highs[2][23];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
              // Index 24 is the deepest lookback for the second down range.
              if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][24] > SecondDownbarBhigh && CurrentBars[2] > 23 )//STEP 2   
                {
                SecondDownbarClow = Lows[2][24];
                SecondDownbarChigh = Highs[2][24];
                SecondThreeDownbarHigh=Highs[2][24];
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            if (SecondInThreeBarUptrend==false && SecondSTEPSThreeBarDOWNTREND==3 && Highs[2][24]<=SecondDownbarBhigh && CurrentBars[2] > 23 )//STEP 2  //Trend DOESNT get continued. 
                {
                SecondThreeDownbarHigh=SecondDownbarBhigh;
                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            //END TREND CALCULATION*********************************************************************************************************
            
            
            
            
            //BEGIN TREND CHANGE PROCESS*******************************************************************************************
            
            //TREND CHANGE from "UP" to "DOWN" PROCESS*************************
            if (SecondInThreeBarUptrend && Closes[2][1] < SecondThreeUpbarLow&&HalfHourDivertRestrict==false) //triggers a trend change once the close of tradable bar is below the lowest bar of the 3 bar uptrend's range.
                {
                // Series 2 flips only when HalfHourDivertRestrict is off; with it on, the second
                // trend keeps its direction while its ranges still update. A flip here touches no
                // orders. It only feeds the second-trend entry filters, which read it on later
                // bars because the entry blocks have already run.
                SecondInThreeBarUptrend=false;
                SecondUpbarAhigh=0;
                SecondUpbarAlow=0;
                SecondUpbarBhigh=0;
                SecondUpbarBlow=0;
                SecondUpbarChigh=0;
                SecondUpbarClow=0;
                SecondThreeUpbarHigh=0;
                SecondThreeUpbarLow=0;
                SecondSTEPSThreeBarUPTREND=1;
                RemoveDrawObject("SecondUpRangePaint");
                // Second-trend status goes top-left, so its Set14.0 and Set15.0 labels do not
                // replace the first trend's top-right text.
                Draw.TextFixed(this, "statustopleft", "Set14.0: Bar Closed Below SecondThreeUpbarLow and Trend is Now DOWN ", TextPosition.TopLeft);
                SecondSTEPSThreeBarDOWNTREND=1;
                }
            
            
            if (SecondInThreeBarUptrend==false &&Closes[2][1] > SecondThreeDownbarHigh&&HalfHourDivertRestrict==false) //triggers a trend change once the close of tradable bar is above the highest bar of the 3 bar downtrend's range.
                {
                // Down-to-up flip for series 2. Down values go to 1000000, which also makes
                // SecondThreeDownbarLow pass the short inside-range filter until a new floor
                // forms.
                SecondInThreeBarUptrend=true;
                SecondDownbarAhigh=1000000;
                SecondDownbarAlow=1000000;
                SecondDownbarBhigh=1000000;
                SecondDownbarBlow=1000000;
                SecondDownbarChigh=1000000;
                SecondDownbarClow=1000000;
                SecondThreeDownbarHigh=1000000;
                SecondThreeDownbarLow=1000000;
            
                SecondSTEPSThreeBarDOWNTREND=1;
                RemoveDrawObject("SecondDownRangePaint");
                Draw.TextFixed(this, "statustopleft", "Set15.0: Bar Closed Above SecondThreeUpbarHigh and Trend is Now UP ", TextPosition.TopLeft);
                SecondSTEPSThreeBarUPTREND=1;
                }
            
            
            //END TREND CHANGE PROCESS
            
            //begin stop after number of days ***************************************************
            if (StopAfterNumberOfDays>0 && Position.MarketPosition ==  MarketPosition.Long && BarsSinceEntryExecution(0, "Long"+OutputandTradeID, 0) >= (1380/5*StopAfterNumberOfDays))
                {
                    // BarsSinceEntryExecution counts primary bars since the long fill. 1380/5 is
                    // integer arithmetic giving 276, so the limit is 276 bars per unit of
                    // StopAfterNumberOfDays. Example: 2 gives an exit at 552 bars. Only longs are
                    // checked.
                    ExitLong("Long"+OutputandTradeID);
                }
            
            //end stop after number of days *****************************************************
            //begin stop on invalidation ***************************************************
            if (StopOnInvalidation==true && Position.MarketPosition ==  MarketPosition.Long && (Convert.ToInt32((HighPointLong-LowPointLong)/TickSize))==0)
                {
                    // A long count that rounds to 0 ticks, as after the invalidation collapse
                    // above, closes the long. Example: high 4500.10 and low 4500.00 with tick 0.25
                    // is 0.4 ticks, which Convert.ToInt32 rounds to 0.
                    ExitLong("Long"+OutputandTradeID);
                }
            
            
            // Short mirror: a short count rounding to 0 closes the short.
            if (StopOnInvalidation==true && Position.MarketPosition ==  MarketPosition.Short && (Convert.ToInt32((HighPointShort-LowPointShort)/TickSize))==0)
                {
                    ExitShort("Short"+OutputandTradeID);
                }
            
            
            //end stop on invalidation ***************************************************
            
              // begin dynamically adjust stop to set in ticks behind entry bar on bar close***************
              
           
            // Reset on Trades being closed
                  
            if (DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose > 0 )
            {  
                    // Runs only when DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose is
                    // above 0. On the bar where any of the four exit kinds filled (0 bars since),
                    // and if a price stop was set, both signal names return to a Trade1Stop tick
                    // stop, so the next entry starts with it.
                    if ( (BarsSinceExitExecution(0, "Profit target", 0)==0 || BarsSinceExitExecution(0, "Stop loss", 0)==0 ||BarsSinceExitExecution(0, "Buy to cover", 0)==0 ||BarsSinceExitExecution(0, "Sell", 0)==0) && DynamicStopIsSet==true ) 
                    {
                    DynamicStopIsSet=false;
                                        
                    // The last SetStopLoss argument makes the stop simulated when UseSIMULATEDStop
                    // is on; the else-if covers the only other value.
                    if (UseSIMULATEDStop == true)
                    {
                        SetStopLoss("Long"+OutputandTradeID, CalculationMode.Ticks, Trade1Stop, true);
                        SetStopLoss("Short"+OutputandTradeID, CalculationMode.Ticks,Trade1Stop, true);
                    }
                    else if (UseSIMULATEDStop == false)
                    {
                        SetStopLoss("Long"+OutputandTradeID, CalculationMode.Ticks, Trade1Stop, false);
                        SetStopLoss("Short"+OutputandTradeID, CalculationMode.Ticks,Trade1Stop, false);
                    }
            }
                           
            //Adjust the stop on entries           
            
                    if (  (BarsSinceEntryExecution(0, "Long"+OutputandTradeID, 0)==1 || BarsSinceEntryExecution(0, "Short"+OutputandTradeID, 0)==1) &&  Position.MarketPosition != MarketPosition.Flat && DynamicStopIsSet==false ) 
                    {
                    // One bar after an entry fill, while in a position, the stop moves just beyond
                    // the previous bar, which at that point is the entry bar. Example: entry-bar
                    // low 4498.00, 4 ticks, tick 0.25 gives a long stop of 4497.00.
                    // DynamicStopIsSet prevents another move until the reset above.
                    DynamicStopIsSet=true;
                                        
                    if (UseSIMULATEDStop == true)
                    {
                        // Both names are set without checking which side is open; each stop
                        // applies only to orders from its own entry signal.
                        SetStopLoss("Long"+OutputandTradeID, CalculationMode.Price, (Low[1] - (DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose * TickSize)), true);
                        SetStopLoss("Short"+OutputandTradeID, CalculationMode.Price, (High[1] + (DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose * TickSize)), true);
                    }
                    else if (UseSIMULATEDStop == false)
                     {
                        // Same price stops as a live, non-simulated stop.
                        SetStopLoss("Long"+OutputandTradeID, CalculationMode.Price, (Low[1] - (DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose * TickSize)), false);
                        SetStopLoss("Short"+OutputandTradeID, CalculationMode.Price, (High[1] + (DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose * TickSize)), false);
                    }
                        
                    }
              
             
            }
           
            //end dynamically adjust stop to set in ticks behind entry bar on bar close ***********      
            
            
            }
           }
}
