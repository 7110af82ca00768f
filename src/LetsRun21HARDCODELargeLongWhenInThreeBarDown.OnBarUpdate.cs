/*
 * Runs on every primary-series bar and drives a bar-pattern strategy from shared fields. A
 * three-bar range tracker on series 1, and a copy on series 2, each find a range high and low from
 * recent bars, paint the range, and flip a trend flag when a close leaves it; series-1 flips also
 * cancel orders and arm trend-change exits. A run counter on the primary series measures how far
 * closes have moved from a low or high. Entries fire when the run, both trends, position, cooldown
 * and filter flags agree, and later blocks handle trailing, break-even, exits and stop placement,
 * so block order matters.
 */
using System;
using System.Windows.Media;
using NinjaTrader.Cbi;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.NinjaScript.Strategies.TELSAVEL
{
    public partial class LetsRun21HARDCODELargeLongWhenInThreeBarDown : Strategy

    {
        #region OnBarUpdate

       
        /// <summary>
        /// Does all its work on primary-series calls; series 1, 2 and 4 are only read through
        /// Highs, Lows and Closes. Every region below runs in sequence on each call. Several of
        /// them change fields that a later region reads in the same call, such as the trend flags
        /// set by the flip checks and read by the entry gates, so moving a region changes
        /// behaviour.
        /// </summary>
        protected override void OnBarUpdate()
        {
            #region need check

            // Calls for the other added series stop here, so each primary bar is processed once,
            // and the extra series are read at whatever bar they have reached when the primary bar
            // updates.
            if (BarsInProgress != 0)
            {
                return;
            }

            // The trackers read up to 24 bars back on series 1 and 2 (for example Lows[1][24] and
            // Highs[2][24]), and the primary blocks read Close[1] and High[1]. Because CurrentBars
            // is a zero-based index, this waits for 25 bars on series 1 and 2 and 3 bars on the
            // primary series, which makes every fixed index below valid.
            if (CurrentBars[0] < 2 || CurrentBars[1] < 24 || CurrentBars[2] < 24)
            {
                return;
            }

            #endregion
            
            #region Trade Strategy Core Begins 1stThreeBar
            // Three Bar Up Trend ----------------------------------------------------------------

            if (InThreeBarUptrendToStart && STEPSThreeBarUPTREND == 0)
            {
                // Only on the first pass, while the step is 0, is the starting trend taken from
                // InThreeBarUptrendToStart. After that, this method changes the flag only in the
                // trend-flip region.
                InThreeBarUptrend = true;
                // Step 1 means waiting for a new A bar. Moving off 0 keeps this start block from
                // running again, since no block in this method sets the step back to 0.
                STEPSThreeBarUPTREND = 1;
            }


            // Stage A of the up tracker: the last completed series-1 bar becomes bar A only if its
            // high beats the stored A high, so the range top ratchets upward while the trend
            // lasts. The test is > 0 rather than == 1, so a fresh higher high also restarts a
            // search that stalled in step 2. An up-to-down flip zeroes these fields, and they stay
            // 0 while down, so the first high after flipping back up qualifies.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND > 0 && Highs[1][1] > UpbarAhigh)
            {
                UpbarAhigh = Highs[1][1];
                UpbarAlow = Lows[1][1];
                // A's high is the painted range top. The bottom is settled by the B and C scans
                // below, which may run in this same call.
                ThreeUpbarHigh = Highs[1][1];

                STEPSThreeBarUPTREND = 2;
            }



            // Stage B: scan back from two bars ago for the nearest bar whose low undercuts A's
            // low; that bar becomes B. Each block re-tests step == 2, so once one block moves to
            // step 3 the older-bar blocks are skipped and the most recent qualifying bar wins.
            // Example: with A low 102, bar 2 low 103 and bar 3 low 101, B is bar 3 with low 101,
            // and bars 4 to 23 are not examined.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][2] < UpbarAlow && CurrentBars[1] > 1)
            {
                // B keeps both its low, which the C stage compares against, and its high. Nothing
                // below reads UpbarBhigh apart from the reset to 0 on a flip.
                UpbarBlow = Lows[1][2];
                UpbarBhigh = Highs[1][2];
                STEPSThreeBarUPTREND = 3;
            }



            // This block can pick bar 3 only when bar 2's low was at or above A's low, because
            // otherwise the step would already be 3. Each later block carries the same rule for
            // all newer bars.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][3] < UpbarAlow && CurrentBars[1] > 2)
            {
                UpbarBlow = Lows[1][3];
                UpbarBhigh = Highs[1][3];
                STEPSThreeBarUPTREND = 3;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][4] < UpbarAlow && CurrentBars[1] > 3)
            {
                UpbarBlow = Lows[1][4];
                UpbarBhigh = Highs[1][4];
                STEPSThreeBarUPTREND = 3;
            }



            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][5] < UpbarAlow && CurrentBars[1] > 4)
            {
                UpbarBlow = Lows[1][5];
                UpbarBhigh = Highs[1][5];
                STEPSThreeBarUPTREND = 3;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][6] < UpbarAlow && CurrentBars[1] > 5)
            {
                UpbarBlow = Lows[1][6];
                UpbarBhigh = Highs[1][6];
                STEPSThreeBarUPTREND = 3;
            }



            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][7] < UpbarAlow && CurrentBars[1] > 6)
            {
                UpbarBlow = Lows[1][7];
                UpbarBhigh = Highs[1][7];
                STEPSThreeBarUPTREND = 3;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][8] < UpbarAlow && CurrentBars[1] > 7)
            {
                UpbarBlow = Lows[1][8];
                UpbarBhigh = Highs[1][8];
                STEPSThreeBarUPTREND = 3;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][9] < UpbarAlow && CurrentBars[1] > 8)
            {
                UpbarBlow = Lows[1][9];
                UpbarBhigh = Highs[1][9];
                STEPSThreeBarUPTREND = 3;
            }


            // By bar 10, every bar from 2 to 9 has failed to undercut A's low. The chosen B is
            // therefore the first break below A counting backwards.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][10] < UpbarAlow && CurrentBars[1] > 9)
            {
                UpbarBlow = Lows[1][10];
                UpbarBhigh = Highs[1][10];
                STEPSThreeBarUPTREND = 3;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][11] < UpbarAlow && CurrentBars[1] > 10)
            {
                UpbarBlow = Lows[1][11];
                UpbarBhigh = Highs[1][11];
                STEPSThreeBarUPTREND = 3;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][12] < UpbarAlow && CurrentBars[1] > 11)
            {
                UpbarBlow = Lows[1][12];
                UpbarBhigh = Highs[1][12];
                STEPSThreeBarUPTREND = 3;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][13] < UpbarAlow && CurrentBars[1] > 12)
            {
                UpbarBlow = Lows[1][13];
                UpbarBhigh = Highs[1][13];
                STEPSThreeBarUPTREND = 3;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][14] < UpbarAlow && CurrentBars[1] > 13)
            {
                UpbarBlow = Lows[1][14];
                UpbarBhigh = Highs[1][14];
                STEPSThreeBarUPTREND = 3;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][15] < UpbarAlow && CurrentBars[1] > 14)
            {
                UpbarBlow = Lows[1][15];
                UpbarBhigh = Highs[1][15];
                STEPSThreeBarUPTREND = 3;
            }


            // CurrentBars[1] > 15 always holds after the early return at the top, so the scan
            // depth is set only by the fixed indexes, not by how much history has loaded.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][16] < UpbarAlow && CurrentBars[1] > 15)
            {
                UpbarBlow = Lows[1][16];
                UpbarBhigh = Highs[1][16];
                STEPSThreeBarUPTREND = 3;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][17] < UpbarAlow && CurrentBars[1] > 16)
            {
                UpbarBlow = Lows[1][17];
                UpbarBhigh = Highs[1][17];
                STEPSThreeBarUPTREND = 3;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][18] < UpbarAlow && CurrentBars[1] > 17)
            {
                UpbarBlow = Lows[1][18];
                UpbarBhigh = Highs[1][18];
                STEPSThreeBarUPTREND = 3;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][19] < UpbarAlow && CurrentBars[1] > 18)
            {
                UpbarBlow = Lows[1][19];
                UpbarBhigh = Highs[1][19];
                STEPSThreeBarUPTREND = 3;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][20] < UpbarAlow && CurrentBars[1] > 19)
            {
                UpbarBlow = Lows[1][20];
                UpbarBhigh = Highs[1][20];
                STEPSThreeBarUPTREND = 3;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][21] < UpbarAlow && CurrentBars[1] > 20)
            {
                UpbarBlow = Lows[1][21];
                UpbarBhigh = Highs[1][21];
                STEPSThreeBarUPTREND = 3;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][22] < UpbarAlow && CurrentBars[1] > 21)
            {
                UpbarBlow = Lows[1][22];
                UpbarBhigh = Highs[1][22];
                STEPSThreeBarUPTREND = 3;
            }


            // Last B candidate, 23 bars back. An undercut of A's low that lies further back is not
            // found, and the fallback below takes over.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][23] < UpbarAlow && CurrentBars[1] > 22)
            {
                UpbarBlow = Lows[1][23];
                UpbarBhigh = Highs[1][23];
                STEPSThreeBarUPTREND = 3;
            }

            // Fallback when no bar from 2 to 23 undercut A's low; step still being 2 already
            // implies the Lows[1][23] test. The range bottom becomes A's own low, painted with a
            // DarkViolet outline instead of LawnGreen. The close test reads the range bottom
            // stored before this assignment, so if the last close is under it the step stays 2 and
            // the search repeats on the next bar.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 2 && Lows[1][23] >= UpbarAlow && CurrentBars[1] > 22 && Closes[1][1] >= ThreeUpbarLow)
            {
                // A one-bar range: top and bottom both come from bar A. Example: A 105/102 gives a
                // painted range from 102 to 105.
                ThreeUpbarLow = UpbarAlow;

                // Drawing again with the tag UpRangePaint replaces the previous range instead of
                // adding one. The arguments are the outline brush, the fill brush and a fill
                // opacity of 15 percent.
                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.DarkViolet, Brushes.Aquamarine, 15);


                STEPSThreeBarUPTREND = 1;
            }

            // Stage C runs in the same call right after B is found. It looks from three bars back
            // for the nearest bar whose low undercuts B's low, and that low becomes the range
            // bottom. Bars newer than B had lows at or above A's low, which is above B's low, so
            // the C bar is always older than B. Example: A 105/102 and B low 101 at bar 3: bar 3
            // fails (101 is not below 101), bar 4 with low 99 becomes C, and 99 to 105 is painted.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][3] < UpbarBlow && CurrentBars[1] > 2)
            {
                // C's high is stored but is not read by the entry gates. Only ThreeUpbarLow, set
                // next, takes part in the flip check.
                UpbarClow = Lows[1][3];
                UpbarChigh = Highs[1][3];
                // The range bottom used by the up-to-down flip: a series-1 close below this level
                // ends the up trend.
                ThreeUpbarLow = Lows[1][3];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                // Back to step 1. The range stays as painted until a newer higher high starts
                // stage A again.
                STEPSThreeBarUPTREND = 1;
            }



            // Bar 4 can be C only if bar 3's low was not below B's low. The first-match rule from
            // stage B holds here as well.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][4] < UpbarBlow && CurrentBars[1] > 3)
            {
                UpbarClow = Lows[1][4];
                UpbarChigh = Highs[1][4];
                ThreeUpbarLow = Lows[1][4];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][5] < UpbarBlow && CurrentBars[1] > 4)
            {
                UpbarClow = Lows[1][5];
                UpbarChigh = Highs[1][5];
                ThreeUpbarLow = Lows[1][5];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }



            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][6] < UpbarBlow && CurrentBars[1] > 5)
            {
                UpbarClow = Lows[1][6];
                UpbarChigh = Highs[1][6];
                ThreeUpbarLow = Lows[1][6];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][7] < UpbarBlow && CurrentBars[1] > 6)
            {
                UpbarClow = Lows[1][7];
                UpbarChigh = Highs[1][7];
                ThreeUpbarLow = Lows[1][7];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][8] < UpbarBlow && CurrentBars[1] > 7)
            {
                UpbarClow = Lows[1][8];
                UpbarChigh = Highs[1][8];
                ThreeUpbarLow = Lows[1][8];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][9] < UpbarBlow && CurrentBars[1] > 8)
            {
                UpbarClow = Lows[1][9];
                UpbarChigh = Highs[1][9];
                ThreeUpbarLow = Lows[1][9];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][10] < UpbarBlow && CurrentBars[1] > 9)
            {
                // Deep C candidates let the range bottom reach a swing low made well before bar A,
                // as long as it is the nearest one that undercuts B.
                UpbarClow = Lows[1][10];
                UpbarChigh = Highs[1][10];
                ThreeUpbarLow = Lows[1][10];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }



            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][11] < UpbarBlow && CurrentBars[1] > 10)
            {
                UpbarClow = Lows[1][11];
                UpbarChigh = Highs[1][11];
                ThreeUpbarLow = Lows[1][11];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][12] < UpbarBlow && CurrentBars[1] > 11)
            {
                UpbarClow = Lows[1][12];
                UpbarChigh = Highs[1][12];
                ThreeUpbarLow = Lows[1][12];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][13] < UpbarBlow && CurrentBars[1] > 12)
            {
                UpbarClow = Lows[1][13];
                UpbarChigh = Highs[1][13];
                ThreeUpbarLow = Lows[1][13];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][14] < UpbarBlow && CurrentBars[1] > 13)
            {
                UpbarClow = Lows[1][14];
                UpbarChigh = Highs[1][14];
                ThreeUpbarLow = Lows[1][14];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][15] < UpbarBlow && CurrentBars[1] > 14)
            {
                UpbarClow = Lows[1][15];
                UpbarChigh = Highs[1][15];
                ThreeUpbarLow = Lows[1][15];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][16] < UpbarBlow && CurrentBars[1] > 15)
            {
                UpbarClow = Lows[1][16];
                UpbarChigh = Highs[1][16];
                ThreeUpbarLow = Lows[1][16];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }


            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][17] < UpbarBlow && CurrentBars[1] > 16)
            {
                UpbarClow = Lows[1][17];
                UpbarChigh = Highs[1][17];
                ThreeUpbarLow = Lows[1][17];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][18] < UpbarBlow && CurrentBars[1] > 17)
            {
                UpbarClow = Lows[1][18];
                UpbarChigh = Highs[1][18];
                ThreeUpbarLow = Lows[1][18];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }



            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][19] < UpbarBlow && CurrentBars[1] > 18)
            {
                UpbarClow = Lows[1][19];
                UpbarChigh = Highs[1][19];
                ThreeUpbarLow = Lows[1][19];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][20] < UpbarBlow && CurrentBars[1] > 19)
            {
                UpbarClow = Lows[1][20];
                UpbarChigh = Highs[1][20];
                ThreeUpbarLow = Lows[1][20];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][21] < UpbarBlow && CurrentBars[1] > 20)
            {
                UpbarClow = Lows[1][21];
                UpbarChigh = Highs[1][21];
                ThreeUpbarLow = Lows[1][21];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][22] < UpbarBlow && CurrentBars[1] > 21)
            {
                UpbarClow = Lows[1][22];
                UpbarChigh = Highs[1][22];
                ThreeUpbarLow = Lows[1][22];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][23] < UpbarBlow && CurrentBars[1] > 22)
            {
                UpbarClow = Lows[1][23];
                UpbarChigh = Highs[1][23];
                ThreeUpbarLow = Lows[1][23];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            // Deepest C candidate, 24 bars back; the early return guarantees that series 1 has
            // this bar.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][24] < UpbarBlow && CurrentBars[1] > 23)
            {
                UpbarClow = Lows[1][24];
                UpbarChigh = Highs[1][24];
                ThreeUpbarLow = Lows[1][24];

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }

            // Fallback when no bar from 3 to 24 undercut B's low; step still being 3 already
            // implies the Lows[1][24] test. B's low becomes the range bottom. Unlike the step-2
            // fallback there is no close test, so step 3 always resolves to 1 on the call that
            // reached it.
            if (InThreeBarUptrend && STEPSThreeBarUPTREND == 3 && Lows[1][24] >= UpbarBlow && CurrentBars[1] > 23)
            {
                // Example: A 105/102, B low 101 and no older bar below 101 gives a painted range
                // of 101 to 105.
                ThreeUpbarLow = UpbarBlow;

                Draw.RegionHighlightY(this, "UpRangePaint", false, ThreeUpbarLow, ThreeUpbarHigh, Brushes.LawnGreen, Brushes.Aquamarine, 15);

                STEPSThreeBarUPTREND = 1;
            }


            // 1st three bar down trend
            if (!InThreeBarUptrendToStart && STEPSThreeBarDOWNTREND == 0)

            {
                // Starting in a down trend sets the trend flag false and begins the down tracker
                // at step 1.
                InThreeBarUptrend = false;
                STEPSThreeBarDOWNTREND = 1;
                // It also arms the watch for the lowest-bar freeze, so the long freeze near the
                // end of the method can engage before any trend flip has happened.
                LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly = true;

            }



            // Stage A of the down tracker mirrors the up one: the last series-1 bar becomes A only
            // if its low is below the stored A low, so the range bottom ratchets down while the
            // trend lasts. An up-to-down flip does not touch these fields, which hold 1000000 from
            // the last down-to-up reset. The first low seen after flipping down therefore
            // qualifies.
            if (!InThreeBarUptrend && Lows[1][1] < DownbarAlow && STEPSThreeBarDOWNTREND > 0)
            {
                // A's high is kept because stage B compares against it, and the lowest-bar freeze
                // near the end of the method also reads it.
                DownbarAhigh = Highs[1][1];
                DownbarAlow = Lows[1][1];
                // ThreeDownbarLow is the range bottom. The range top comes from the B and C scans.
                ThreeDownbarLow = Lows[1][1];


                STEPSThreeBarDOWNTREND = 2;
            }


            // Stage B of the down tracker: find the nearest bar from two back whose high exceeds
            // A's high. The first match sets step 3 and skips the older-bar blocks. Example: with
            // A high 98, bar 2 high 97 and bar 3 high 99, B is bar 3 with high 99.
            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][2] > DownbarAhigh && CurrentBars[1] > 1)
            {

                // B's high is what stage C has to beat. B's low is stored for symmetry and is read
                // nowhere else in this method.
                DownbarBlow = Lows[1][2];
                DownbarBhigh = Highs[1][2];
                STEPSThreeBarDOWNTREND = 3;

            }


            // Bar 3 is tested only when bar 2 did not top A's high, because a match at bar 2 would
            // already have moved the step to 3.
            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][3] > DownbarAhigh && CurrentBars[1] > 2)
            {

                DownbarBlow = Lows[1][3];
                DownbarBhigh = Highs[1][3];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][4] > DownbarAhigh && CurrentBars[1] > 3)
            {

                DownbarBlow = Lows[1][4];
                DownbarBhigh = Highs[1][4];
                STEPSThreeBarDOWNTREND = 3;

            }



            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][5] > DownbarAhigh && CurrentBars[1] > 4)
            {

                DownbarBlow = Lows[1][5];
                DownbarBhigh = Highs[1][5];
                STEPSThreeBarDOWNTREND = 3;

            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][6] > DownbarAhigh && CurrentBars[1] > 5)
            {

                DownbarBlow = Lows[1][6];
                DownbarBhigh = Highs[1][6];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][7] > DownbarAhigh && CurrentBars[1] > 6)
            {

                DownbarBlow = Lows[1][7];
                DownbarBhigh = Highs[1][7];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][8] > DownbarAhigh && CurrentBars[1] > 7)
            {

                DownbarBlow = Lows[1][8];
                DownbarBhigh = Highs[1][8];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][9] > DownbarAhigh && CurrentBars[1] > 8)
            {

                DownbarBlow = Lows[1][9];
                DownbarBhigh = Highs[1][9];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][10] > DownbarAhigh && CurrentBars[1] > 9)
            {

                DownbarBlow = Lows[1][10];
                DownbarBhigh = Highs[1][10];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][11] > DownbarAhigh && CurrentBars[1] > 10)
            {

                DownbarBlow = Lows[1][11];
                DownbarBhigh = Highs[1][11];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][12] > DownbarAhigh && CurrentBars[1] > 11)
            {

                DownbarBlow = Lows[1][12];
                DownbarBhigh = Highs[1][12];
                STEPSThreeBarDOWNTREND = 3;

            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][13] > DownbarAhigh && CurrentBars[1] > 12)
            {

                DownbarBlow = Lows[1][13];
                DownbarBhigh = Highs[1][13];
                STEPSThreeBarDOWNTREND = 3;

            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][14] > DownbarAhigh && CurrentBars[1] > 13)
            {

                DownbarBlow = Lows[1][14];
                DownbarBhigh = Highs[1][14];
                STEPSThreeBarDOWNTREND = 3;

            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][15] > DownbarAhigh && CurrentBars[1] > 14)
            {

                DownbarBlow = Lows[1][15];
                DownbarBhigh = Highs[1][15];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][16] > DownbarAhigh && CurrentBars[1] > 15)
            {

                DownbarBlow = Lows[1][16];
                DownbarBhigh = Highs[1][16];
                STEPSThreeBarDOWNTREND = 3;

            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][17] > DownbarAhigh && CurrentBars[1] > 16)
            {

                DownbarBlow = Lows[1][17];
                DownbarBhigh = Highs[1][17];
                STEPSThreeBarDOWNTREND = 3;

            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][18] > DownbarAhigh && CurrentBars[1] > 17)
            {

                DownbarBlow = Lows[1][18];
                DownbarBhigh = Highs[1][18];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][19] > DownbarAhigh && CurrentBars[1] > 18)
            {

                DownbarBlow = Lows[1][19];
                DownbarBhigh = Highs[1][19];
                STEPSThreeBarDOWNTREND = 3;

            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][20] > DownbarAhigh && CurrentBars[1] > 19)
            {

                DownbarBlow = Lows[1][20];
                DownbarBhigh = Highs[1][20];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][21] > DownbarAhigh && CurrentBars[1] > 20)
            {

                DownbarBlow = Lows[1][21];
                DownbarBhigh = Highs[1][21];
                STEPSThreeBarDOWNTREND = 3;

            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][22] > DownbarAhigh && CurrentBars[1] > 21)
            {

                DownbarBlow = Lows[1][22];
                DownbarBhigh = Highs[1][22];
                STEPSThreeBarDOWNTREND = 3;

            }


            // Last B candidate for the down tracker, 23 bars back. Any higher high further back is
            // left to the fallback below.
            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][23] > DownbarAhigh && CurrentBars[1] > 22)
            {

                DownbarBlow = Lows[1][23];
                DownbarBhigh = Highs[1][23];
                STEPSThreeBarDOWNTREND = 3;

            }

            // Fallback when no bar from 2 to 23 topped A's high: A's own high becomes the range
            // top, painted with a DarkViolet outline. The close test reads ThreeDownbarHigh before
            // the assignment below. After a fresh down flip that value is 1000000 from the last
            // reset, so the test passes on the first pass.
            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 2 && Highs[1][23] <= DownbarAhigh && CurrentBars[1] > 22 && Closes[1][1] <= ThreeDownbarHigh)
            {
                // One-bar range for the down side. Example: A 98/95 gives a painted range of 95 to
                // 98.
                ThreeDownbarHigh = DownbarAhigh;

                // The tag DownRangePaint is distinct from the up tag, so the down range and a
                // leftover up range can both be on the chart until a flip removes one.
                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.DarkViolet, Brushes.LightCoral, 15);


                STEPSThreeBarDOWNTREND = 1;
            }

            // Stage C down: the nearest bar from three back whose high beats B's high sets the
            // range top. Bars newer than B had highs at or below A's high, so they cannot qualify
            // and the C bar is older than B. Example: A 98/95 and B high 99 at bar 3: bar 3 fails,
            // bar 4 high 98.5 fails, and bar 5 high 101 makes the range 95 to 101.
            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][3] > DownbarBhigh && CurrentBars[1] > 2)
            {
                DownbarClow = Lows[1][3];
                DownbarChigh = Highs[1][3];
                // The range top used by the down-to-up flip: a series-1 close above it ends the
                // down trend.
                ThreeDownbarHigh = Highs[1][3];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                // Back to step 1; a new lower low is needed before the range is rebuilt.
                STEPSThreeBarDOWNTREND = 1;
            }



            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][4] > DownbarBhigh && CurrentBars[1] > 3)
            {
                DownbarClow = Lows[1][4];
                DownbarChigh = Highs[1][4];
                ThreeDownbarHigh = Highs[1][4];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][5] > DownbarBhigh && CurrentBars[1] > 4)
            {
                DownbarClow = Lows[1][5];
                DownbarChigh = Highs[1][5];
                ThreeDownbarHigh = Highs[1][5];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }



            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][6] > DownbarBhigh && CurrentBars[1] > 5)
            {
                DownbarClow = Lows[1][6];
                DownbarChigh = Highs[1][6];
                ThreeDownbarHigh = Highs[1][6];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }



            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][7] > DownbarBhigh && CurrentBars[1] > 6)
            {
                DownbarClow = Lows[1][7];
                DownbarChigh = Highs[1][7];
                ThreeDownbarHigh = Highs[1][7];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][8] > DownbarBhigh && CurrentBars[1] > 7)
            {
                DownbarClow = Lows[1][8];
                DownbarChigh = Highs[1][8];
                ThreeDownbarHigh = Highs[1][8];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }



            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][9] > DownbarBhigh && CurrentBars[1] > 8)
            {
                DownbarClow = Lows[1][9];
                DownbarChigh = Highs[1][9];
                ThreeDownbarHigh = Highs[1][9];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][10] > DownbarBhigh && CurrentBars[1] > 9)
            {
                DownbarClow = Lows[1][10];
                DownbarChigh = Highs[1][10];
                ThreeDownbarHigh = Highs[1][10];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }



            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][11] > DownbarBhigh && CurrentBars[1] > 10)
            {
                DownbarClow = Lows[1][11];
                DownbarChigh = Highs[1][11];
                ThreeDownbarHigh = Highs[1][11];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][12] > DownbarBhigh && CurrentBars[1] > 11)
            {
                DownbarClow = Lows[1][12];
                DownbarChigh = Highs[1][12];
                ThreeDownbarHigh = Highs[1][12];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][13] > DownbarBhigh && CurrentBars[1] > 12)
            {
                DownbarClow = Lows[1][13];
                DownbarChigh = Highs[1][13];
                ThreeDownbarHigh = Highs[1][13];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][14] > DownbarBhigh && CurrentBars[1] > 13)
            {
                DownbarClow = Lows[1][14];
                DownbarChigh = Highs[1][14];
                ThreeDownbarHigh = Highs[1][14];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][15] > DownbarBhigh && CurrentBars[1] > 14)
            {
                DownbarClow = Lows[1][15];
                DownbarChigh = Highs[1][15];
                ThreeDownbarHigh = Highs[1][15];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }

            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][16] > DownbarBhigh && CurrentBars[1] > 15)
            {
                DownbarClow = Lows[1][16];
                DownbarChigh = Highs[1][16];
                ThreeDownbarHigh = Highs[1][16];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][17] > DownbarBhigh && CurrentBars[1] > 16)
            {
                DownbarClow = Lows[1][17];
                DownbarChigh = Highs[1][17];
                ThreeDownbarHigh = Highs[1][17];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][18] > DownbarBhigh && CurrentBars[1] > 17)
            {
                DownbarClow = Lows[1][18];
                DownbarChigh = Highs[1][18];
                ThreeDownbarHigh = Highs[1][18];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][19] > DownbarBhigh && CurrentBars[1] > 18)
            {
                DownbarClow = Lows[1][19];
                DownbarChigh = Highs[1][19];
                ThreeDownbarHigh = Highs[1][19];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][20] > DownbarBhigh && CurrentBars[1] > 19)
            {
                DownbarClow = Lows[1][20];
                DownbarChigh = Highs[1][20];
                ThreeDownbarHigh = Highs[1][20];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][21] > DownbarBhigh && CurrentBars[1] > 20)
            {
                DownbarClow = Lows[1][21];
                DownbarChigh = Highs[1][21];
                ThreeDownbarHigh = Highs[1][21];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][22] > DownbarBhigh && CurrentBars[1] > 21)
            {
                DownbarClow = Lows[1][22];
                DownbarChigh = Highs[1][22];
                ThreeDownbarHigh = Highs[1][22];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][23] > DownbarBhigh && CurrentBars[1] > 22)
            {
                DownbarClow = Lows[1][23];
                DownbarChigh = Highs[1][23];
                ThreeDownbarHigh = Highs[1][23];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }

            // Deepest C candidate on the down side, 24 bars back, which the early return
            // guarantees exists.
            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][24] > DownbarBhigh && CurrentBars[1] > 23)
            {
                DownbarClow = Lows[1][24];
                DownbarChigh = Highs[1][24];
                ThreeDownbarHigh = Highs[1][24];

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }




            // Fallback when no bar from 3 to 24 beat B's high; step 3 still being set already
            // implies the Highs[1][24] test. B's high becomes the range top. There is no close
            // test here, so the step always returns to 1.
            if (!InThreeBarUptrend && STEPSThreeBarDOWNTREND == 3 && Highs[1][24] <= DownbarBhigh && CurrentBars[1] > 23)
            {
                // Example: A 98/95 and B high 99 with nothing higher behind it gives a range of 95
                // to 99.
                ThreeDownbarHigh = DownbarBhigh;

                Draw.RegionHighlightY(this, "DownRangePaint", false, ThreeDownbarLow, ThreeDownbarHigh, Brushes.LightSalmon, Brushes.LightCoral, 15);

                STEPSThreeBarDOWNTREND = 1;
            }


            #endregion

            #region Trend change Detection

            // Flip up to down: the last series-1 close fell under the range bottom. Three variants
            // follow, chosen by HalfHourDivertRestrict and HalfHourDivertLock. Each sets
            // InThreeBarUptrend false first, so once one fires the later ones skip. This variant
            // handles the restriction off. Example: with a range of 99 to 105, a close of 98.75
            // flips the trend to down.
            if (InThreeBarUptrend && Closes[1][1] < ThreeUpbarLow && !HalfHourDivertRestrict)
            {

                InThreeBarUptrend = false;
                // Zeroing the up fields lets any positive high become the new A after the next
                // flip back up. A range bottom of 0 cannot trigger this flip again before a new
                // range is built.
                UpbarAhigh = 0;
                UpbarAlow = 0;
                UpbarBhigh = 0;
                UpbarBlow = 0;
                UpbarChigh = 0;
                UpbarClow = 0;
                ThreeUpbarHigh = 0;
                ThreeUpbarLow = 0;
                // The up tracker rests at step 1. Because its blocks all require
                // InThreeBarUptrend, it does nothing until a flip back up.
                STEPSThreeBarUPTREND = 1;

                // Removes the up range painting. The down range is painted by the down tracker on
                // later calls.
                RemoveDrawObject("UpRangePaint");

                // All three up-to-down variants and all three down-to-up variants write to
                // statustopright, so it shows whichever flip happened last.
                Draw.TextFixed(this, "statustopright", "Set14.0: Bar Closed Below ThreeUpBarLow and Trend is Now DOWN ", TextPosition.TopRight);

                // Step 1 lets the down tracker take a new A bar on the next call. It does not run
                // again in this call because it sits above this region.
                STEPSThreeBarDOWNTREND = 1;

                // Cancels the two long order handles. The tracking fields that follow go back to
                // either 0 or 1000000, the same pair of extremes this method uses for the tracker
                // fields.
                CancelOrder(Long1ordervar);
                CancelOrder(Long2ordervar);
                CurrentHighestBarCloseWhenFlat = 0;
                CurrentLowestBarCloseWhenFlat = 1000000;
                CurrTakeTradeSHORTLocation = 1000000;
                CurrTakeTrade2NDSHORTLocation = 1000000;
                PendingLiveLong1Order = false;

                // Removes the skip-level line by its tag and resets the long skip levels, with 0
                // for the location and stop and 1000000 for the target.
                RemoveDrawObject("TestPullbackStrategycopy5 Horizontal Line_2");
                SkippingLong1Location = 0;
                SkippingLong1TargetLocation = 1000000;
                SkippingLong1StopLocation = 0;

                // Clears the count of pending first long orders as part of the same reset.
                Set1stPendingLongOrderCount = 0;

                // Arms the trend-change exit region further down, which closes an open long now
                // that the trend is down. Only the unrestricted variants, Set14.0 and Set15.0, arm
                // it.
                StopOnThreeBarTrendChangeTrigger = true;

                // Re-arms the watch for the lowest-bar long freeze for the new down trend.
                LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly = true;

            }




            // Variant for HalfHourDivertRestrict on and HalfHourDivertLock off. It does the same
            // tracker reset, but it clears the diverted long order flag and its target, stop and
            // trail drawings. It does not arm the trend-change exit or the freeze watch.
            if (InThreeBarUptrend && Closes[1][1] < ThreeUpbarLow && HalfHourDivertRestrict && HalfHourDivertLock == false)
            {

                InThreeBarUptrend = false;
                UpbarAhigh = 0;
                UpbarAlow = 0;
                UpbarBhigh = 0;
                UpbarBlow = 0;
                UpbarChigh = 0;
                UpbarClow = 0;
                ThreeUpbarHigh = 0;
                ThreeUpbarLow = 0;
                STEPSThreeBarUPTREND = 1;

                RemoveDrawObject("UpRangePaint");

                Draw.TextFixed(this, "statustopright", "Set14.1: Bar Closed Below ThreeUpBarLow and Trend is Now DOWN ", TextPosition.TopRight);

                STEPSThreeBarDOWNTREND = 1;


                CancelOrder(Long1ordervar);
                CancelOrder(Long2ordervar);
                CurrentHighestBarCloseWhenFlat = 0;
                CurrentLowestBarCloseWhenFlat = 1000000;
                Set1stPendingLongOrderCount = 0;
                // Clears the diverted-order flag rather than PendingLiveLong1Order, which this
                // variant leaves as it was.
                PendingDivertedLong1Order = false;

                RemoveDrawObject("TestPullbackStrategycopy5 Horizontal Line_2");
                RemoveDrawObject("diversionLong1target");
                RemoveDrawObject("diversionLong1stop");
                RemoveDrawObject("diversionLong1hourlytrailstop");
                SkippingLong1Location = 0;
                SkippingLong1TargetLocation = 1000000;
                SkippingLong1StopLocation = 0;


            }



            // Variant for HalfHourDivertLock on. With the restriction off the first variant has
            // already fired, so in practice this runs when the restriction and the lock are both
            // on. It cancels orders and clears the diverted flag but keeps the skip levels and the
            // pending-order count.
            if (InThreeBarUptrend && Closes[1][1] < ThreeUpbarLow && HalfHourDivertLock == true)
            {

                InThreeBarUptrend = false;
                UpbarAhigh = 0;
                UpbarAlow = 0;
                UpbarBhigh = 0;
                UpbarBlow = 0;
                UpbarChigh = 0;
                UpbarClow = 0;
                ThreeUpbarHigh = 0;
                ThreeUpbarLow = 0;
                STEPSThreeBarUPTREND = 1;

                RemoveDrawObject("UpRangePaint");

                Draw.TextFixed(this, "statustopright", "Set14.2: Bar Closed Below ThreeUpBarLow and Trend is Now DOWN ", TextPosition.TopRight);

                STEPSThreeBarDOWNTREND = 1;


                CancelOrder(Long1ordervar);
                CancelOrder(Long2ordervar);
                CurrentHighestBarCloseWhenFlat = 0;
                CurrentLowestBarCloseWhenFlat = 1000000;
                CurrTakeTradeSHORTLocation = 1000000;
                CurrTakeTrade2NDSHORTLocation = 1000000;
                PendingDivertedLong1Order = false;

            }



            // Flip down to up: the last series-1 close rose above the range top. When the down
            // fields still hold 1000000 from an earlier reset, a close cannot exceed that value,
            // so a trend that has only just flipped down does not flip back in the same call.
            if (!InThreeBarUptrend && Closes[1][1] > ThreeDownbarHigh && !HalfHourDivertRestrict)
            {

                InThreeBarUptrend = true;
                // 1000000 acts as a ceiling for the down tracker. Any real low is below it, so the
                // next stage A accepts the first bar, and no close can exceed it to flip the trend
                // early.
                DownbarAhigh = 1000000;
                DownbarAlow = 1000000;
                DownbarBhigh = 1000000;
                DownbarBlow = 1000000;
                DownbarChigh = 1000000;
                DownbarClow = 1000000;
                ThreeDownbarHigh = 1000000;
                ThreeDownbarLow = 1000000;
                STEPSThreeBarDOWNTREND = 1;

                // Removes the down range painting. The up tracker paints a new range once its
                // stages complete.
                RemoveDrawObject("DownRangePaint");

                Draw.TextFixed(this, "statustopright", "Set15.0: Bar Closed Above ThreeUpBarHigh and Trend is Now UP ", TextPosition.TopRight);

                STEPSThreeBarUPTREND = 1;


                // Cancels both short order handles, then resets the run trackers and long
                // take-trade levels to their extremes.
                CancelOrder(Short1ordervar);
                CancelOrder(Short2ordervar);
                CurrentLowestBarCloseWhenFlat = 1000000;
                CurrentHighestBarCloseWhenFlat = 0;
                CurrTakeTradeLONGLocation = 0;
                CurrTakeTrade2NDLONGLocation = 0;
                PendingLiveShort1Order = false;

                RemoveDrawObject("TestPullbackStrategycopy5 Horizontal Line_2");
                // Short skip levels are mirrored: 1000000 for the location and stop, and 0 for the
                // target.
                SkippingShort1Location = 1000000;
                SkippingShort1TargetLocation = 0;
                SkippingShort1StopLocation = 1000000;

                Set1stPendingShortOrderCount = 0;



                // Arms the trend-change exit, which here closes an open short.
                StopOnThreeBarTrendChangeTrigger = true;

                // Leaving the down trend turns off both the freeze watch and the freeze itself, so
                // the lowest-bar rule no longer holds back long entries.
                LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly = false;
                FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly = false;


            }



            // Restricted, unlocked variant of the down-to-up flip. It clears diverted short state
            // and drawings and does not arm the trend-change exit or touch the freeze flags.
            if (!InThreeBarUptrend && Closes[1][1] > ThreeDownbarHigh && HalfHourDivertRestrict && HalfHourDivertLock == false)
            {

                InThreeBarUptrend = true;
                DownbarAhigh = 1000000;
                DownbarAlow = 1000000;
                DownbarBhigh = 1000000;
                DownbarBlow = 1000000;
                DownbarChigh = 1000000;
                DownbarClow = 1000000;
                ThreeDownbarHigh = 1000000;
                ThreeDownbarLow = 1000000;
                STEPSThreeBarDOWNTREND = 1;

                RemoveDrawObject("DownRangePaint");

                Draw.TextFixed(this, "statustopright", "Set15.1: Bar Closed Above ThreeUpBarHigh and Trend is Now UP ", TextPosition.TopRight);

                STEPSThreeBarUPTREND = 1;


                CancelOrder(Short1ordervar);
                CancelOrder(Short2ordervar);
                CurrentLowestBarCloseWhenFlat = 1000000;
                CurrentHighestBarCloseWhenFlat = 0;
                Set1stPendingShortOrderCount = 0;

                PendingDivertedShort1Order = false;

                RemoveDrawObject("TestPullbackStrategycopy5 Horizontal Line_2");
                RemoveDrawObject("diversionShort1target");
                RemoveDrawObject("diversionShort1stop");
                RemoveDrawObject("diversionShort1hourlytrailstop");

                SkippingShort1Location = 1000000;
                SkippingShort1TargetLocation = 0;
                SkippingShort1StopLocation = 1000000;


            }



            // Locked variant of the down-to-up flip. It is reached only when the restriction is
            // also on, because the unrestricted variant above fires first otherwise.
            if (!InThreeBarUptrend && Closes[1][1] > ThreeDownbarHigh && HalfHourDivertLock == true)
            {

                InThreeBarUptrend = true;
                DownbarAhigh = 1000000;
                DownbarAlow = 1000000;
                DownbarBhigh = 1000000;
                DownbarBlow = 1000000;
                DownbarChigh = 1000000;
                DownbarClow = 1000000;
                ThreeDownbarHigh = 1000000;
                ThreeDownbarLow = 1000000;
                STEPSThreeBarDOWNTREND = 1;

                RemoveDrawObject("DownRangePaint");

                Draw.TextFixed(this, "statustopright", "Set15.2: Bar Closed Above ThreeUpBarHigh and Trend is Now UP ", TextPosition.TopRight);

                STEPSThreeBarUPTREND = 1;


                CancelOrder(Short1ordervar);
                CancelOrder(Short2ordervar);
                CurrentLowestBarCloseWhenFlat = 1000000;
                CurrentHighestBarCloseWhenFlat = 0;
                CurrTakeTradeLONGLocation = 0;
                CurrTakeTrade2NDLONGLocation = 0;
                PendingDivertedShort1Order = false;
            }


            #endregion

            #region User Display

            // One-shot banner: the flag is cleared right after drawing, so the centre text is
            // drawn once.
            if (OnStartTradingSuspendedNotice)
            {
                Draw.TextFixed(this, "infobox", "-Use on NQ or MNQ 240 Minute Chart- Trading Suspended 2 Start", TextPosition.Center, Brushes.Green, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);

                OnStartTradingSuspendedNotice = false;

            }


            #region Manual ResetCurrentLowHigh

            // Manual reset, step 1, captures a fresh long run and a fresh short run. The long run
            // has its high at this close and its low at the lowest low of the last 10 primary
            // bars. The short run has its high at the highest of the last 10 highs and its low at
            // this close.
            if (Button3TwoStepCommence == 1)
            {
                Button3ResetHighPointLong = Close[0];
                Button3ResetLowPointLong = MIN(Lows[0], 10)[0];
                Button3ResetHighPointShort = MAX(Highs[0], 10)[0];
                Button3ResetLowPointShort = Close[0];
                Button3TwoStepCommence = 2;
            }

            // Step 2 runs in the same call, so a request value of 1 is fully applied within one
            // bar. Example with TickSize 0.25: a close of 15000 and a 10-bar low of 14950 gives a
            // long count of (15000 − 14950) / 0.25 = 200 ticks.
            if (Button3TwoStepCommence == 2)
            {

                // These overwrite the live run fields used by the entry gates, the pullback reset
                // and the invalidation exit.
                HighPointLong = Button3ResetHighPointLong;
                LowPointLong = Button3ResetLowPointLong;
                HighPointShort = Button3ResetHighPointShort;
                LowPointShort = Button3ResetLowPointShort;


                // The leading spaces are part of the text as drawn. Later run updates replace
                // infobox2 with a blank text.
                Draw.TextFixed(this, "infobox2", "                                    Reset Low High", TextPosition.Center, Brushes.DarkOrange, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);


                // The bottom-right and bottom-left texts share their tags with the live run
                // updates below, so the next run update overwrites this reset summary.
                Draw.TextFixed(this, "LetsRun Fixed text_long", "OnResetLowHigh LowPointLong is " + LowPointLong.ToString() + ".  HighPointLong is " + HighPointLong.ToString() + "= " + Convert.ToInt32((HighPointLong - LowPointLong) / TickSize).ToString() + ".  ", TextPosition.BottomRight);
                Draw.TextFixed(this, "LetsRun Fixed text_short", "OnResetLowHigh HighPointShort is " + HighPointShort.ToString() + ".  LowPointShort is " + LowPointShort.ToString() + "= " + Convert.ToInt32((HighPointShort - LowPointShort) / TickSize).ToString() + ".  ", TextPosition.BottomLeft);

                // Back to 0 so the reset is not repeated on the next bar.
                Button3TwoStepCommence = 0;

            }
            #endregion

            #region BarSequence
            // Run counter setup on the first processed bar. The long run starts with its high at
            // the previous close and its low at the lowest of the last 10 lows.
            if (BarSequenceLong == 0)
            {
                HighStartPointLong = Close[1];
                // CloseStartPointLong holds a low, not a close: the lowest low of the last 10
                // primary bars, including the current one.
                CloseStartPointLong = MIN(Lows[0], 10)[0];

                BarSequenceLong = 1;
            }

            // The short run mirrors the long one: its low is the previous close and its high is
            // the highest of the last 10 highs.
            if (BarSequenceShort == 0)
            {
                LowStartPointShort = Close[1];
                CloseStartPointShort = MAX(Highs[0], 10)[0];

                BarSequenceShort = 1;
            }

            // State 1 copies the start points into the live run fields and jumps to state 3 in the
            // same call, so state 3 is in force from the first processed bar.
            if (BarSequenceLong == 1)
            {
                HighPointLong = HighStartPointLong;
                LowPointLong = CloseStartPointLong;

                BarSequenceLong = 3;
            }

            if (BarSequenceShort == 1)
            {
                LowPointShort = LowStartPointShort;
                HighPointShort = CloseStartPointShort;

                BarSequenceShort = 3;
            }


            // In state 2, a higher primary high raises HighPointLong and the count is drawn above
            // the bar. Either this block or the next one moves to state 3.
            if (BarSequenceLong == 2 && High[0] > HighPointLong)
            {
                HighPointLong = High[0];

                Draw.TextFixed(this, "LetsRun Fixed text_long", "LowPointLong is " + LowPointLong.ToString() + ".  HighPointLong is " + HighPointLong.ToString() + "= " + Convert.ToInt32((HighPointLong - LowPointLong) / TickSize).ToString() + ".  ", TextPosition.BottomRight);

                BarSequenceLong = 3;
                // Count in ticks is (HighPointLong − LowPointLong) / TickSize, rounded by
                // Convert.ToInt32 to the nearest integer, with halves going to the even value.
                // Example: a 7.5-point run with TickSize 0.25 shows 30.
                Draw.Text(this, "TransitionLongCount", Convert.ToInt32((HighPointLong - LowPointLong) / TickSize).ToString(), 0, High[0] + 8 * TickSize, Brushes.Lavender);


            }
            // A high that does not exceed the run high leaves the run alone and just moves to
            // state 3.
            if (BarSequenceLong == 2 && High[0] <= HighPointLong)
            {

                BarSequenceLong = 3;
            }

            // Short mirror of state 2: a lower primary low extends the short run downward and
            // draws the count below the bar.
            if (BarSequenceShort == 2 && Low[0] < LowPointShort)
            {
                LowPointShort = Low[0];

                Draw.TextFixed(this, "LetsRun Fixed text_short", "HighPointShort is " + HighPointShort.ToString() + ".  LowPointShort is " + LowPointShort.ToString() + "= " + Convert.ToInt32((HighPointShort - LowPointShort) / TickSize).ToString() + ".  ", TextPosition.BottomLeft);

                BarSequenceShort = 3;
                Draw.Text(this, "TransitionShortCount", Convert.ToInt32((HighPointShort - LowPointShort) / TickSize).ToString(), 0, Low[0] - 8 * TickSize, Brushes.Lavender);

            }
            if (BarSequenceShort == 2 && Low[0] >= LowPointShort)
            {

                BarSequenceShort = 3;
            }

            // State 3, long run: a close above the run high extends it. HighPointLong follows
            // closes here, not highs. Re-using the tag LiveLongCount moves the count label to the
            // current bar.
            if (BarSequenceLong == 3 && Close[0] > HighPointLong)
            {
                HighPointLong = Close[0];

                Draw.TextFixed(this, "LetsRun Fixed text_long", "LowPointLong is " + LowPointLong.ToString() + ".  HighPointLong is " + HighPointLong.ToString() + "= " + Convert.ToInt32((HighPointLong - LowPointLong) / TickSize).ToString() + ".  ", TextPosition.BottomRight);

                Draw.Text(this, "LiveLongCount", Convert.ToInt32((HighPointLong - LowPointLong) / TickSize).ToString(), 0, High[0] + 8 * TickSize, Brushes.White);

                // Blanks the Reset Low High banner left by a manual reset.
                Draw.TextFixed(this, "infobox2", " ", TextPosition.Center, Brushes.CadetBlue, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);
            }


            // Short run: a close below the run low extends the short run downward, and the count
            // is the distance from the run high.
            if (BarSequenceShort == 3 && Close[0] < LowPointShort)
            {
                LowPointShort = Close[0];

                Draw.TextFixed(this, "LetsRun Fixed text_short", "HighPointShort is " + HighPointShort.ToString() + ".  LowPointShort is " + LowPointShort.ToString() + "= " + Convert.ToInt32((HighPointShort - LowPointShort) / TickSize).ToString() + ".  ", TextPosition.BottomLeft);

                Draw.Text(this, "LiveShortCount", Convert.ToInt32((HighPointShort - LowPointShort) / TickSize).ToString(), 0, Low[0] - 8 * TickSize, Brushes.White);

                Draw.TextFixed(this, "infobox2", " ", TextPosition.Center, Brushes.CadetBlue, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);
            }

            // A close under the run low moves the low down, which also makes the count larger.
            // After this block the current close is never below LowPointLong.
            if (BarSequenceLong == 3 && Close[0] < LowPointLong)
            {

                LowPointLong = Close[0];

                Draw.TextFixed(this, "LetsRun Fixed text_long", "LowPointLong is " + LowPointLong.ToString() + ".  HighPointLong is " + HighPointLong.ToString() + "= " + Convert.ToInt32((HighPointLong - LowPointLong) / TickSize).ToString() + ".  ", TextPosition.BottomRight);

                Draw.Text(this, "LiveLongCount", Convert.ToInt32((HighPointLong - LowPointLong) / TickSize).ToString(), 0, High[0] + 8 * TickSize, Brushes.White);

                Draw.TextFixed(this, "infobox2", " ", TextPosition.Center, Brushes.CadetBlue, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);
            }

            // A close above the short run high raises that high. After this block the current
            // close is never above HighPointShort.
            if (BarSequenceShort == 3 && Close[0] > HighPointShort)
            {
                HighPointShort = Close[0];

                Draw.TextFixed(this, "LetsRun Fixed text_short", "HighPointShort is " + HighPointShort.ToString() + ".  LowPointShort is " + LowPointShort.ToString() + "= " + Convert.ToInt32((HighPointShort - LowPointShort) / TickSize).ToString() + ".  ", TextPosition.BottomLeft);

                Draw.Text(this, "LiveShortCount", Convert.ToInt32((HighPointShort - LowPointShort) / TickSize).ToString(), 0, Low[0] - 8 * TickSize, Brushes.White);

                Draw.TextFixed(this, "infobox2", " ", TextPosition.Center, Brushes.CadetBlue, new NinjaTrader.Gui.Tools.SimpleFont("Arial", 25), Brushes.Transparent, Brushes.Transparent, 100);
            }


            //enter sharps and longs trades when low high bar criteria is reached.

            if (BarSequenceLong == 3 && !TradeOPPOSITEOfWhatsPrescribed && !Button12SuspendTrading)
            {
                // Long entry gate, trend part. Longs go with the series-1 up trend, or only with
                // the down trend when LongsOnlyWHENINThreeBarDOWNTrend is set, and either ignore
                // flag skips the test. The outer check requires run state 3, normal rather than
                // opposite mode, and trading not suspended by Button12SuspendTrading.
                if ((InThreeBarUptrend && !LongsOnlyWHENINThreeBarDOWNTrend) || (!InThreeBarUptrend && LongsOnlyWHENINThreeBarDOWNTrend) || LongsOnlyIgnoreThreeBarTrend || LongOrShortDisregardTrend)
                {
                    // Second-series agreement: when RequireFirstAndSecondTrendMatch is set, the
                    // series-2 tracker must also be in its up trend.
                    if ((RequireFirstAndSecondTrendMatch && SecondInThreeBarUptrend) || (!RequireFirstAndSecondTrendMatch))
                    {
                        // Inside test: with SecondThreeBarMUSTBEINSIDEThreeBar set, the series-2
                        // range top may not exceed the range top of whichever series-1 tracker is
                        // active. After a series-2 up-to-down flip, SecondThreeUpbarHigh is 0,
                        // which passes this test against any positive range top.
                        if ((SecondThreeBarMUSTBEINSIDEThreeBar && !InThreeBarUptrend && SecondThreeUpbarHigh <= ThreeDownbarHigh) || (SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend && SecondThreeUpbarHigh <= ThreeUpbarHigh) || !SecondThreeBarMUSTBEINSIDEThreeBar)
                        {

                            // Position and distance test. The position must be flat, no short-only
                            // setting may be active, and the close plus LowHighTriggerDistance
                            // ticks must be above the run low. Closes under the run low already
                            // lowered it above, so a positive distance always passes. With −30 and
                            // TickSize 0.25, the close must be more than 7.5 points above
                            // LowPointLong.
                            if (!ShortsOnlyWHENINThreeBarTrend && Position.MarketPosition != MarketPosition.Long && !ShortsOnlyWHENINThreeBarUPTrend && !ShortsOnlyIgnoreThreeBarTrend && Close[0] + LowHighTriggerDistance * TickSize > LowPointLong && Position.MarketPosition == MarketPosition.Flat)
                            {

                                // Cooldown: each named exit must be at least
                                // MinBarsSinceExitExecution primary bars old, or must not have
                                // happened yet, which BarsSinceExitExecution reports as −1. The
                                // time-of-day switch that sets the minimum runs later in this
                                // method, so its change applies from the next bar.
                                if (BarsSinceExitExecution(0, "Profit target", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Profit target", 0) == -1)
                                {
                                    if (BarsSinceExitExecution(0, "Stop loss", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Stop loss", 0) == -1)
                                    {
                                        if (BarsSinceExitExecution(0, "Buy to cover", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Buy to cover", 0) == -1)
                                        {
                                            if (BarsSinceExitExecution(0, "Sell", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Sell", 0) == -1)
                                            {

                                                // Last filters: the two day-level suspensions from
                                                // the NoTrade region and the lowest-bar freeze.
                                                // Those flags are updated further down, so this
                                                // bar's entry uses the values left by the previous
                                                // bar.
                                                if (!NoLongUnlessAboveNumberOverCurrDayLowSuspend && !NoLongUnlessBelowNumberUnderPrevDayHighSuspend && !FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly)
                                                {
                                                    // Market entry named "Long" plus OutputandTradeID.
                                                    // The trail, break-even, trend-change, holding-limit
                                                    // and stop code below all refer to the same name.
                                                    EnterLong(DefaultQuantity, "Long" + OutputandTradeID);

                                                    // Draws a target box from the prior bar to this one,
                                                    // from the close up by Trade1Target ticks. The tag
                                                    // includes CurrentBar, so each entry bar keeps its
                                                    // own box.
                                                    Draw.Rectangle(this, CurrentBar.ToString() + "Longrectangle", 1, Close[0], 0, Close[0] + Trade1Target * TickSize, Brushes.Green);
                                                    // The stored close is the reference for the bar
                                                    // trail and break-even blocks. It is the signal
                                                    // bar's close, not a fill price.
                                                    Long1EntryLocationForSettingStop = Close[0];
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


            // Opposite mode: the same long conditions instead place a short limit at the current
            // ask and store the close as the short reference. The lowest-bar freeze is not part of
            // this gate.
            if (BarSequenceLong == 3 && TradeOPPOSITEOfWhatsPrescribed && !Button12SuspendTrading)
            {
                if ((InThreeBarUptrend && !LongsOnlyWHENINThreeBarDOWNTrend) || (!InThreeBarUptrend && LongsOnlyWHENINThreeBarDOWNTrend) || LongsOnlyIgnoreThreeBarTrend || LongOrShortDisregardTrend)
                {
                    if ((RequireFirstAndSecondTrendMatch && SecondInThreeBarUptrend) || (!RequireFirstAndSecondTrendMatch))
                    {
                        if ((SecondThreeBarMUSTBEINSIDEThreeBar && !InThreeBarUptrend && SecondThreeUpbarHigh <= ThreeDownbarHigh) || (SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend && SecondThreeUpbarHigh <= ThreeUpbarHigh) || !SecondThreeBarMUSTBEINSIDEThreeBar)
                        {

                            if (!ShortsOnlyWHENINThreeBarTrend && Position.MarketPosition != MarketPosition.Long && !ShortsOnlyWHENINThreeBarUPTrend && !ShortsOnlyIgnoreThreeBarTrend && Close[0] + LowHighTriggerDistance * TickSize > LowPointLong && Position.MarketPosition == MarketPosition.Flat)
                            {

                                if (BarsSinceExitExecution(0, "Profit target", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Profit target", 0) == -1)
                                {
                                    if (BarsSinceExitExecution(0, "Stop loss", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Stop loss", 0) == -1)
                                    {
                                        if (BarsSinceExitExecution(0, "Buy to cover", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Buy to cover", 0) == -1)
                                        {
                                            if (BarsSinceExitExecution(0, "Sell", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Sell", 0) == -1)
                                            {

                                                // Only the two day-level suspensions are checked
                                                // before the reversed order.
                                                if (!NoLongUnlessAboveNumberOverCurrDayLowSuspend && !NoLongUnlessBelowNumberUnderPrevDayHighSuspend)
                                                {
                                                    EnterShortLimit(DefaultQuantity, GetCurrentAsk(), "Short" + OutputandTradeID);

                                                    Draw.Rectangle(this, CurrentBar.ToString() + "Longrectangle", 1, Close[0], 0, Close[0] + Trade1Target * TickSize, Brushes.Green);
                                                    Short1EntryLocationForSettingStop = Close[0];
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




            // Short entry gate, mirroring the long one. Shorts go with the series-1 down trend, or
            // only with the up trend when ShortsOnlyWHENINThreeBarUPTrend is set. When matching is
            // required the series-2 trend must be down, and when inside ranges are required the
            // series-2 range bottom must not be below the active series-1 range bottom.
            if (BarSequenceShort == 3 && !TradeOPPOSITEOfWhatsPrescribed && !Button12SuspendTrading)
            {
                if ((!InThreeBarUptrend && !ShortsOnlyWHENINThreeBarUPTrend) || (InThreeBarUptrend && ShortsOnlyWHENINThreeBarUPTrend) || ShortsOnlyIgnoreThreeBarTrend || LongOrShortDisregardTrend)
                {
                    if ((RequireFirstAndSecondTrendMatch && !SecondInThreeBarUptrend) || (!RequireFirstAndSecondTrendMatch))
                    {
                        if ((SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend && SecondThreeDownbarLow >= ThreeUpbarLow) || (SecondThreeBarMUSTBEINSIDEThreeBar && !InThreeBarUptrend && SecondThreeDownbarLow >= ThreeDownbarLow) || !SecondThreeBarMUSTBEINSIDEThreeBar)
                        {

                            // Distance test: the close minus LowHighTriggerDistance ticks must be
                            // below the run high. With −30 and TickSize 0.25, the close must be
                            // more than 7.5 points under HighPointShort. No day-level filter or
                            // freeze is checked on this side.
                            if (Position.MarketPosition != MarketPosition.Short && !LongsOnlyIgnoreThreeBarTrend && !LongsOnlyWHENINThreeBarTrend && !LongsOnlyWHENINThreeBarDOWNTrend && Close[0] - LowHighTriggerDistance * TickSize < HighPointShort && Position.MarketPosition == MarketPosition.Flat)
                            {

                                if (BarsSinceExitExecution(0, "Profit target", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Profit target", 0) == -1)
                                {
                                    if (BarsSinceExitExecution(0, "Stop loss", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Stop loss", 0) == -1)
                                    {
                                        if (BarsSinceExitExecution(0, "Buy to cover", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Buy to cover", 0) == -1)
                                        {
                                            if (BarsSinceExitExecution(0, "Sell", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Sell", 0) == -1)
                                            {

                                                // Market short named "Short" plus OutputandTradeID,
                                                // with the box drawn downward by Trade1Target ticks
                                                // from the close.
                                                EnterShort(DefaultQuantity, "Short" + OutputandTradeID);
                                                Draw.Rectangle(this, CurrentBar.ToString() + "Shortrectangle", 1, Close[0], 0, Close[0] - Trade1Target * TickSize, Brushes.Red);
                                                Short1EntryLocationForSettingStop = Close[0];
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }


            // Opposite mode for shorts: a long limit at the current bid replaces the short entry,
            // and the close becomes the long reference.
            if (BarSequenceShort == 3 && TradeOPPOSITEOfWhatsPrescribed && !Button12SuspendTrading)
            {
                if ((!InThreeBarUptrend && !ShortsOnlyWHENINThreeBarUPTrend) || (InThreeBarUptrend && ShortsOnlyWHENINThreeBarUPTrend) || ShortsOnlyIgnoreThreeBarTrend || LongOrShortDisregardTrend)
                {
                    if ((RequireFirstAndSecondTrendMatch && !SecondInThreeBarUptrend) || (!RequireFirstAndSecondTrendMatch))
                    {
                        if ((SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend && SecondThreeDownbarLow >= ThreeUpbarLow) || (SecondThreeBarMUSTBEINSIDEThreeBar && !InThreeBarUptrend && SecondThreeDownbarLow >= ThreeDownbarLow) || !SecondThreeBarMUSTBEINSIDEThreeBar)
                        {

                            if (Position.MarketPosition != MarketPosition.Short && !LongsOnlyIgnoreThreeBarTrend && !LongsOnlyWHENINThreeBarTrend && !LongsOnlyWHENINThreeBarDOWNTrend && Close[0] - LowHighTriggerDistance * TickSize < HighPointShort && Position.MarketPosition == MarketPosition.Flat)
                            {

                                if (BarsSinceExitExecution(0, "Profit target", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Profit target", 0) == -1)
                                {
                                    if (BarsSinceExitExecution(0, "Stop loss", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Stop loss", 0) == -1)
                                    {
                                        if (BarsSinceExitExecution(0, "Buy to cover", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Buy to cover", 0) == -1)
                                        {
                                            if (BarsSinceExitExecution(0, "Sell", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Sell", 0) == -1)
                                            {

                                                EnterLongLimit(DefaultQuantity, GetCurrentBid(), "Long" + OutputandTradeID);
                                                Draw.Rectangle(this, CurrentBar.ToString() + "Shortrectangle", 1, Close[0], 0, Close[0] - Trade1Target * TickSize, Brushes.Red);
                                                Long1EntryLocationForSettingStop = Close[0];
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }


            //Trail Hunt Low with higher Close valuees--Long Bar Sequence

            if (BarSequenceLong == 3 && Close[0] + InvalidateFromLowHighResetTicks * TickSize < HighPointLong)
            {
                // Pullback reset: a close more than InvalidateFromLowHighResetTicks below the run
                // high collapses both ends onto the close, and the count restarts at 0. It runs
                // after the entry gates, so an entry on this bar saw the count before the reset.
                // Example with high 15000, 20 ticks and TickSize 0.25: a close of 14994.75 resets,
                // and 14995 does not.
                HighPointLong = Close[0];
                LowPointLong = Close[0];

                Draw.TextFixed(this, "LetsRun Fixed text_long", "LowPointLong is " + LowPointLong.ToString() + ".  HighPointLong is " + HighPointLong.ToString() + "= " + Convert.ToInt32((HighPointLong - LowPointLong) / TickSize).ToString() + ".  ", TextPosition.BottomRight);

                // The count label now reads 0 at the current bar, which is the value the
                // invalidation exit further down tests for.
                Draw.Text(this, "LiveLongCount", Convert.ToInt32((HighPointLong - LowPointLong) / TickSize).ToString(), 0, High[0] + 8 * TickSize, Brushes.White);

            }


            if (BarSequenceShort == 3 && Close[0] - InvalidateFromLowHighResetTicks * TickSize > LowPointShort)
            {
                // Short mirror: a close more than the reset distance above the run low collapses
                // the short run onto the close.
                HighPointShort = Close[0];
                LowPointShort = Close[0];

                Draw.TextFixed(this, "LetsRun Fixed text_short", "HighPointShort is " + HighPointShort.ToString() + ".  LowPointShort is " + LowPointShort.ToString() + "= " + Convert.ToInt32((HighPointShort - LowPointShort) / TickSize).ToString() + ".  ", TextPosition.BottomLeft);

                Draw.Text(this, "LiveShortCount", Convert.ToInt32((HighPointShort - LowPointShort) / TickSize).ToString(), 0, Low[0] - 8 * TickSize, Brushes.White);

            }
            #endregion

            #region Alert
            // Alert for a near-ready long, checked only while Historicalstatus is false and
            // TurnAlertsOn is set. It uses the same second-series, inside and cooldown gates as
            // the entry. The trend part ignores LongsOnlyWHENINThreeBarDOWNTrend, so in a down
            // trend it fires only through an ignore flag.
            if (BarSequenceLong == 3 && TurnAlertsOn && !Historicalstatus)
            {
                if (InThreeBarUptrend || LongsOnlyIgnoreThreeBarTrend || LongOrShortDisregardTrend)
                {
                    if ((RequireFirstAndSecondTrendMatch && SecondInThreeBarUptrend) || (!RequireFirstAndSecondTrendMatch))
                    {
                        if ((SecondThreeBarMUSTBEINSIDEThreeBar && !InThreeBarUptrend && SecondThreeUpbarHigh <= ThreeDownbarHigh) || (SecondThreeBarMUSTBEINSIDEThreeBar && InThreeBarUptrend && SecondThreeUpbarHigh <= ThreeUpbarHigh) || !SecondThreeBarMUSTBEINSIDEThreeBar)
                        {

                            // The distance is widened by 3 ticks, so the alert comes just before
                            // the entry threshold. With −30, a close more than 27 ticks above the
                            // run low is enough.
                            if (!ShortsOnlyWHENINThreeBarTrend && Position.MarketPosition != MarketPosition.Long && !ShortsOnlyIgnoreThreeBarTrend && Close[0] + (LowHighTriggerDistance + 3) * TickSize > LowPointLong && Position.MarketPosition == MarketPosition.Flat)
                            {
                                if (BarsSinceExitExecution(0, "Profit target", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Profit target", 0) == -1)
                                {
                                    if (BarsSinceExitExecution(0, "Stop loss", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Stop loss", 0) == -1)
                                    {
                                        if (BarsSinceExitExecution(0, "Buy to cover", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Buy to cover", 0) == -1)
                                        {
                                            if (BarsSinceExitExecution(0, "Sell", 0) >= MinBarsSinceExitExecution || BarsSinceExitExecution(0, "Sell", 0) == -1)
                                            {

                                                // Uses the alert id Alert1 with a rearm time of 60
                                                // seconds, so repeated triggers from later calls
                                                // stay silent within that window.
                                                Alert("Alert1", Priority.Medium, "30ticks hit!", @"C:\Users\jdoe\Documents\NinjaTrader 8\bin\Custom\xtrasounds\thirty.wav", 60, Brushes.Yellow, Brushes.Black);

                                            }
                                        }
                                    }
                                }





                            }
                        }

                    }
                }
            }
            #endregion


            #endregion

            #region  NoTrade Filter

            // Day-low filter, engage: when the previous primary close is within
            // NoLongUnlessAboveNumberOverCurrDayLow ticks of series 4's current low, longs are
            // suspended and a red diamond is drawn one bar back. Example with a series-4 low of
            // 14900, a setting of 40 and TickSize 0.25: a close at or under 14910 suspends longs.
            if (NoLongUnlessAboveNumberOverCurrDayLow > 0 && Close[1] <= Lows[4][0] + NoLongUnlessAboveNumberOverCurrDayLow * TickSize)
            {
                NoLongUnlessAboveNumberOverCurrDayLowSuspend = true;


                Draw.Diamond(this, CurrentBar.ToString() + "TrihgerFilter", true, 1, High[1] + 10 * TickSize, Brushes.Red);
            }

            // Release needs both the previous and current close above that level and a long count
            // at or under −LowHighTriggerDistance ticks. With −30, a count of 31 keeps the
            // suspension and a count of 30 allows release.
            if (NoLongUnlessAboveNumberOverCurrDayLow > 0 && Close[1] > Lows[4][0] + NoLongUnlessAboveNumberOverCurrDayLow * TickSize && Close[0] > Lows[4][0] + NoLongUnlessAboveNumberOverCurrDayLow * TickSize && (HighPointLong - LowPointLong) / TickSize <= -1 * LowHighTriggerDistance)
            {
                NoLongUnlessAboveNumberOverCurrDayLowSuspend = false;


            }

            // Prior-high filter: a close at or above series 4's high one bar back suspends longs
            // and draws an orange diamond. The setting is a plain on/off flag with no tick offset.
            if (NoLongUnlessBelowNumberUnderPrevDayHigh && Close[0] >= Highs[4][1])
            {
                NoLongUnlessBelowNumberUnderPrevDayHighSuspend = true;


                Draw.Diamond(this, CurrentBar.ToString() + "TrihgerFilter", true, 1, High[1] + 10 * TickSize, Brushes.Orange);
            }

            // Release needs a close back under that high and the same count limit as the day-low
            // release.
            if (NoLongUnlessBelowNumberUnderPrevDayHigh && Close[0] < Highs[4][1] && (HighPointLong - LowPointLong) / TickSize <= -1 * LowHighTriggerDistance)
            {
                NoLongUnlessBelowNumberUnderPrevDayHighSuspend = false;


            }




            #endregion

            #region Advanced Trailing
            //Bar Trailing------------------------------------

            if (ADDAdvancedBarStop && Position.MarketPosition == MarketPosition.Long && High[1] > Long1EntryLocationForSettingStop && Low[1] > Long1EntryLocationForSettingStop && Close[1] > Open[1] && BarsSinceEntryExecution(0, "Long" + OutputandTradeID, 0) > 0 && BarTrailTrade1StopCount == 0)
            {
                // Bar trail arming for a long. The previous bar must sit wholly above the entry
                // reference and close above its open, at least one bar after the entry fill, with
                // no trail armed. The stop goes one tick under that bar's low and stays put.
                // Example: reference 100, prior bar low 101 with a close of 103 over an open of
                // 101.5, and TickSize 0.25 give a stop of 100.75.
                LONG1BarTrailStopLocation = Low[1] - 1 * TickSize;
                BarTrailTrade1StopCount = 1;

                // The pending label shares the tag "barstop pend" with the short side and is
                // removed on exit or when the position is flat.
                Draw.Text(this, "barstop pend", "AdvancedBarStopPending", 0, High[0] + 16 * TickSize, Brushes.Red);
            }


            if (ADDAdvancedBarStop && Position.MarketPosition == MarketPosition.Short && Low[1] < Short1EntryLocationForSettingStop && High[1] < Short1EntryLocationForSettingStop && Close[1] < Open[1] && BarsSinceEntryExecution(0, "Short" + OutputandTradeID, 0) > 0 && BarTrailTrade1StopCount == 0)
            {
                // Short mirror: the prior bar must sit wholly below the reference and close under
                // its open, and the stop goes one tick above that bar's high.
                SHORT1BarTrailStopLocation = High[1] + 1 * TickSize;
                BarTrailTrade1StopCount = 1;

                Draw.Text(this, "barstop pend", "AdvancedBarStopPending", 0, Low[0] - 16 * TickSize, Brushes.Red);
            }





            if (ADDAdvancedBarStop && Position.MarketPosition == MarketPosition.Long)
            {
                // Triggers when either this bar's close or its low touches the stop, so an
                // intrabar low is enough.
                if (Close[0] <= LONG1BarTrailStopLocation || Low[0] <= LONG1BarTrailStopLocation)
                {
                    // The count check keeps a stop that was never armed from causing an exit.
                    if (BarTrailTrade1StopCount == 1)
                    {
                        // Exits the named long entry. Returning the count to 0 lets a later bar
                        // arm a new trail while the position is still reported open.
                        ExitLong("Long" + OutputandTradeID);

                        BarTrailTrade1StopCount = 0;
                        RemoveDrawObject("barstop pend");
                    }
                }
            }


            if (ADDAdvancedBarStop && Position.MarketPosition == MarketPosition.Short)
            {
                // Short trigger: this bar's close or high at or above the stop.
                if (Close[0] >= SHORT1BarTrailStopLocation || High[0] >= SHORT1BarTrailStopLocation)
                {
                    if (BarTrailTrade1StopCount == 1)
                    {
                        ExitShort("Short" + OutputandTradeID);

                        BarTrailTrade1StopCount = 0;
                        RemoveDrawObject("barstop pend");
                    }
                }
            }


            // Edge-triggered cleanup that runs once when the position becomes flat.
            // EnsureTrailingResetWhenFlat then stays 1 until a position opens again.
            if (EnsureTrailingResetWhenFlat == 0 && Position.MarketPosition == MarketPosition.Flat)
            {
                EnsureTrailingResetWhenFlat = 1;

                // Resets both trail counts and sets the entry references to 0 for longs and
                // 1000000 for shorts, with the trail stops reset the same way.
                BarTrailTrade1StopCount = 0;
                BarTrailTrade2StopCount = 0;
                Short1EntryLocationForSettingStop = 1000000;
                SHORT1BarTrailStopLocation = 1000000;
                Long1EntryLocationForSettingStop = 0;
                LONG1BarTrailStopLocation = 0;
                RemoveDrawObject("barstop pend");
            }

            // Re-arms the cleanup as soon as any position exists, so the next transition to flat
            // runs it again.
            if (EnsureTrailingResetWhenFlat == 1 && Position.MarketPosition != MarketPosition.Flat)
            {
                EnsureTrailingResetWhenFlat = 0;
            }


            #endregion

            #region Break Even

            // Break-even arming for a long: once a close is Trade1BREAKEVEN ticks above the entry
            // reference, the stop is pending. Example with reference 100, a setting of 8 and
            // TickSize 0.25: a close of 102 arms it.
            if (Trade1BREAKEVEN > 0 && Position.MarketPosition == MarketPosition.Long && Close[0] >= Long1EntryLocationForSettingStop + Trade1BREAKEVEN * TickSize && !BreakEvenActivate)
            {
                BreakEvenActivate = true;

                Draw.Text(this, "breake pend", "BreakEvenStopPending", 0, High[0] + 16 * TickSize, Brushes.Red);
            }


            // After arming, a close at or below the reference exits. Only closes are tested, so an
            // intrabar dip under the reference does not trigger it.
            if (Trade1BREAKEVEN > 0 && Position.MarketPosition == MarketPosition.Long && BreakEvenActivate && Close[0] <= Long1EntryLocationForSettingStop)
            {
                ExitLong("Long" + OutputandTradeID);

                BreakEvenActivate = false;
                Draw.Text(this, CurrentBar.ToString() + "breake trigger", "Break Even Stop TRIGGERED!", 0, High[0] + 23 * TickSize, Brushes.Red);

                RemoveDrawObject("breake pend");
            }


            // Going flat through any other exit clears the pending break-even, so it does not
            // carry into the next trade.
            if (Trade1BREAKEVEN > 0 && Position.MarketPosition == MarketPosition.Flat && BreakEvenActivate)
            {
                BreakEvenActivate = false;
                RemoveDrawObject("breake pend");
            }



            // Short arming: a close Trade1BREAKEVEN ticks below the short reference.
            // BreakEvenActivate is shared with the long side, which works because only one side is
            // held at a time.
            if (Trade1BREAKEVEN > 0 && Position.MarketPosition == MarketPosition.Short && Close[0] <= Short1EntryLocationForSettingStop - Trade1BREAKEVEN * TickSize && !BreakEvenActivate)
            {
                BreakEvenActivate = true;

                Draw.Text(this, "breake pend", "BreakEvenStopPending", 0, Low[0] - 16 * TickSize, Brushes.Red);
            }

            // A close back at or above the short reference exits the short.
            if (Trade1BREAKEVEN > 0 && Position.MarketPosition == MarketPosition.Short && BreakEvenActivate && Close[0] >= Short1EntryLocationForSettingStop)
            {
                ExitShort("Short" + OutputandTradeID);

                BreakEvenActivate = false;
                Draw.Text(this, CurrentBar.ToString() + "breake trigger", "Break Even Stop TRIGGERED!", 0, Low[0] - 23 * TickSize, Brushes.Red);

                RemoveDrawObject("breake pend");
            }
            #endregion

            #region Stop On ThreeBar Trend Change
            // Trend-change exit for shorts. It runs when the series-1 trend is against shorts: up,
            // or down when ShortsOnlyWHENINThreeBarUPTrend reverses the meaning. It needs the
            // trigger armed by an unrestricted flip and the StopOnThreeBarTrendChanges setting.
            if ((InThreeBarUptrend && !ShortsOnlyWHENINThreeBarUPTrend) || (!InThreeBarUptrend && ShortsOnlyWHENINThreeBarUPTrend))
            {
                if (StopOnThreeBarTrendChangeTrigger && StopOnThreeBarTrendChanges && Position.MarketPosition == MarketPosition.Short)
                {
                    ExitShort("Short" + OutputandTradeID);

                    // Disarms after one exit, so the next flip must re-arm it.
                    StopOnThreeBarTrendChangeTrigger = false;


                    Draw.Text(this, CurrentBar.ToString() + "stoponthreebartrendchange trigger", "StopOnThreeBarTrendChange!", 0, Low[0] - 16 * TickSize, Brushes.Red);

                    Draw.Text(this, CurrentBar.ToString() + "stoponthreebartrendchange trigger", "StopOnThreeBarTrendChange!", 0, Low[0] - 40 * TickSize, Brushes.Red);

                }
            }

            // A trigger armed while flat is dropped on the same bar unless HalfHourDivertLock is
            // on, so it only acts on a position that is open when the flip happens. This sits
            // between the short and long exits, and neither of those runs when flat.
            if (StopOnThreeBarTrendChangeTrigger && StopOnThreeBarTrendChanges && Position.MarketPosition == MarketPosition.Flat && !HalfHourDivertLock)
            {
                StopOnThreeBarTrendChangeTrigger = false;

            }



            // Long mirror: it runs when the trend is down, or up when
            // LongsOnlyWHENINThreeBarDOWNTrend reverses the meaning, and exits the named long.
            if ((!InThreeBarUptrend && !LongsOnlyWHENINThreeBarDOWNTrend) || (InThreeBarUptrend && LongsOnlyWHENINThreeBarDOWNTrend))
            {
                if (StopOnThreeBarTrendChangeTrigger && StopOnThreeBarTrendChanges && Position.MarketPosition == MarketPosition.Long)
                {
                    ExitLong("Long" + OutputandTradeID);

                    StopOnThreeBarTrendChangeTrigger = false;


                    Draw.Text(this, CurrentBar.ToString() + "stoponthreebartrendchange trigger", "StopOnThreeBarTrendChange!", 0, High[0] + 16 * TickSize, Brushes.Red);

                    Draw.Text(this, CurrentBar.ToString() + "stoponthreebartrendchange trigger", "StopOnThreeBarTrendChange!", 0, High[0] + 40 * TickSize, Brushes.Red);
                }
            }

            // Lowest-bar freeze: while watching, a primary close above the down tracker's A high
            // turns the freeze on, which blocks normal long entries. When the down fields are at
            // 1000000 after an up flip, no close can reach that level.
            if (WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly && LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly && Close[0] > DownbarAhigh && !FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly)
            {
                FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly = true;

            }

            // A close back below the A low lifts the freeze, and longs stay allowed until the next
            // close above the A high. Example with an A bar of 95 to 98: a close of 98.25 freezes,
            // and longs stay frozen until a close under 95.
            if (WhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly && LookForFreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly && Close[0] < DownbarAlow && FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly)
            {
                FreezeOnWhenInThreeBarDownAllowLongsInRangeOfLowestBarOfThreeBarOnly = false;

            }

            #endregion
            #region Switch MinimumBarsSinceExitExecution From 930to10 AM

            // Without a window value, the cooldown is always MinimumBarsSinceExitExecution.
            if (SwitchMinimumBarsSinceExitExecutionFrom930to10AM <= 0 && MinBarsSinceExitExecution != MinimumBarsSinceExitExecution)
            {
                MinBarsSinceExitExecution = MinimumBarsSinceExitExecution;
            }



            // ToTime gives HHmmss as an integer. C# has no octal literals, so 093000 is 93000 and
            // the window covers 9:30:00 to 9:59:59 of the primary bar's time stamp. Example with a
            // window value of 5 and a minimum of 2: a bar stamped 9:45 uses 5, and one stamped
            // 10:00 uses 2.
            if (SwitchMinimumBarsSinceExitExecutionFrom930to10AM > 0 && ToTime(Time[0]) >= 093000 && ToTime(Time[0]) <= 095959 && MinBarsSinceExitExecution != SwitchMinimumBarsSinceExitExecutionFrom930to10AM)
            {
                MinBarsSinceExitExecution = SwitchMinimumBarsSinceExitExecutionFrom930to10AM;


            }

            if (SwitchMinimumBarsSinceExitExecutionFrom930to10AM > 0)
            {
                // These two ranges cover every other time of day, so outside the window the
                // minimum is restored.
                if (((ToTime(Time[0]) >= 100000 && ToTime(Time[0]) <= 235959) || (ToTime(Time[0]) >= 000000 && ToTime(Time[0]) <= 092959)))
                {

                    if (MinBarsSinceExitExecution != MinimumBarsSinceExitExecution)
                    {
                        MinBarsSinceExitExecution = MinimumBarsSinceExitExecution;


                    }

                }
            }


            #endregion

            #region 2nd Three Bar Up anddown Trend SET # 282827

            // The second tracker on series 2 runs the same stages and fallbacks as the series-1
            // tracker, with Second-prefixed fields and Azure outlines. It places and cancels no
            // orders. Its trend and range bounds feed the entry and alert gates.
            if (SecondInThreeBarUptrendToStart && SecondSTEPSThreeBarUPTREND == 0)
            {
                SecondInThreeBarUptrend = true;
                SecondSTEPSThreeBarUPTREND = 1;
            }


            // Stage A on series 2: a previous-bar high above the stored A high starts a new range,
            // and a high above 0 is enough after a series-2 down flip.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND > 0 && Highs[2][1] > SecondUpbarAhigh)
            {
                SecondUpbarAhigh = Highs[2][1];
                SecondUpbarAlow = Lows[2][1];
                SecondThreeUpbarHigh = Highs[2][1];

                SecondSTEPSThreeBarUPTREND = 2;
            }



            // Stage B on series 2: the nearest bar from two back whose low undercuts A's low. The
            // first match moves to step 3 and skips the older blocks.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][2] < SecondUpbarAlow && CurrentBars[2] > 1)
            {
                SecondUpbarBlow = Lows[2][2];
                SecondUpbarBhigh = Highs[2][2];
                SecondSTEPSThreeBarUPTREND = 3;
            }



            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][3] < SecondUpbarAlow && CurrentBars[2] > 2)
            {
                SecondUpbarBlow = Lows[2][3];
                SecondUpbarBhigh = Highs[2][3];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][4] < SecondUpbarAlow && CurrentBars[2] > 3)
            {
                SecondUpbarBlow = Lows[2][4];
                SecondUpbarBhigh = Highs[2][4];
                SecondSTEPSThreeBarUPTREND = 3;
            }



            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][5] < SecondUpbarAlow && CurrentBars[2] > 4)
            {
                SecondUpbarBlow = Lows[2][5];
                SecondUpbarBhigh = Highs[2][5];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][6] < SecondUpbarAlow && CurrentBars[2] > 5)
            {
                SecondUpbarBlow = Lows[2][6];
                SecondUpbarBhigh = Highs[2][6];
                SecondSTEPSThreeBarUPTREND = 3;
            }



            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][7] < SecondUpbarAlow && CurrentBars[2] > 6)
            {
                SecondUpbarBlow = Lows[2][7];
                SecondUpbarBhigh = Highs[2][7];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][8] < SecondUpbarAlow && CurrentBars[2] > 7)
            {
                SecondUpbarBlow = Lows[2][8];
                SecondUpbarBhigh = Highs[2][8];
                SecondSTEPSThreeBarUPTREND = 3;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][9] < SecondUpbarAlow && CurrentBars[2] > 8)
            {
                SecondUpbarBlow = Lows[2][9];
                SecondUpbarBhigh = Highs[2][9];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][10] < SecondUpbarAlow && CurrentBars[2] > 9)
            {
                SecondUpbarBlow = Lows[2][10];
                SecondUpbarBhigh = Highs[2][10];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][11] < SecondUpbarAlow && CurrentBars[2] > 10)
            {
                SecondUpbarBlow = Lows[2][11];
                SecondUpbarBhigh = Highs[2][11];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][12] < SecondUpbarAlow && CurrentBars[2] > 11)
            {
                SecondUpbarBlow = Lows[2][12];
                SecondUpbarBhigh = Highs[2][12];
                SecondSTEPSThreeBarUPTREND = 3;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][13] < SecondUpbarAlow && CurrentBars[2] > 12)
            {
                SecondUpbarBlow = Lows[2][13];
                SecondUpbarBhigh = Highs[2][13];
                SecondSTEPSThreeBarUPTREND = 3;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][14] < SecondUpbarAlow && CurrentBars[2] > 13)
            {
                SecondUpbarBlow = Lows[2][14];
                SecondUpbarBhigh = Highs[2][14];
                SecondSTEPSThreeBarUPTREND = 3;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][15] < SecondUpbarAlow && CurrentBars[2] > 14)
            {
                SecondUpbarBlow = Lows[2][15];
                SecondUpbarBhigh = Highs[2][15];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][16] < SecondUpbarAlow && CurrentBars[2] > 15)
            {
                SecondUpbarBlow = Lows[2][16];
                SecondUpbarBhigh = Highs[2][16];
                SecondSTEPSThreeBarUPTREND = 3;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][17] < SecondUpbarAlow && CurrentBars[2] > 16)
            {
                SecondUpbarBlow = Lows[2][17];
                SecondUpbarBhigh = Highs[2][17];
                SecondSTEPSThreeBarUPTREND = 3;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][18] < SecondUpbarAlow && CurrentBars[2] > 17)
            {
                SecondUpbarBlow = Lows[2][18];
                SecondUpbarBhigh = Highs[2][18];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][19] < SecondUpbarAlow && CurrentBars[2] > 18)
            {
                SecondUpbarBlow = Lows[2][19];
                SecondUpbarBhigh = Highs[2][19];
                SecondSTEPSThreeBarUPTREND = 3;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][20] < SecondUpbarAlow && CurrentBars[2] > 19)
            {
                SecondUpbarBlow = Lows[2][20];
                SecondUpbarBhigh = Highs[2][20];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][21] < SecondUpbarAlow && CurrentBars[2] > 20)
            {
                SecondUpbarBlow = Lows[2][21];
                SecondUpbarBhigh = Highs[2][21];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][22] < SecondUpbarAlow && CurrentBars[2] > 21)
            {
                SecondUpbarBlow = Lows[2][22];
                SecondUpbarBhigh = Highs[2][22];
                SecondSTEPSThreeBarUPTREND = 3;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][23] < SecondUpbarAlow && CurrentBars[2] > 22)
            {
                SecondUpbarBlow = Lows[2][23];
                SecondUpbarBhigh = Highs[2][23];
                SecondSTEPSThreeBarUPTREND = 3;
            }

            // Series-2 fallback when no bar from 2 to 23 undercut A: the range bottom becomes A's
            // low, provided the last series-2 close is not under the old bottom.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 2 && Lows[2][23] >= SecondUpbarAlow && CurrentBars[2] > 22 && Closes[2][1] >= SecondThreeUpbarLow)
            {
                SecondThreeUpbarLow = SecondUpbarAlow;

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.DarkViolet, Brushes.Aquamarine, 15);


                SecondSTEPSThreeBarUPTREND = 1;
            }

            // Stage C on series 2 runs in the same call as B. The nearest bar from three back with
            // a low below B's low sets the bottom, and that bar is always older than B.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][3] < SecondUpbarBlow && CurrentBars[2] > 2)
            {
                SecondUpbarClow = Lows[2][3];
                SecondUpbarChigh = Highs[2][3];
                SecondThreeUpbarLow = Lows[2][3];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }



            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][4] < SecondUpbarBlow && CurrentBars[2] > 3)
            {
                SecondUpbarClow = Lows[2][4];
                SecondUpbarChigh = Highs[2][4];
                SecondThreeUpbarLow = Lows[2][4];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][5] < SecondUpbarBlow && CurrentBars[2] > 4)
            {
                SecondUpbarClow = Lows[2][5];
                SecondUpbarChigh = Highs[2][5];
                SecondThreeUpbarLow = Lows[2][5];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }



            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][6] < SecondUpbarBlow && CurrentBars[2] > 5)
            {
                SecondUpbarClow = Lows[2][6];
                SecondUpbarChigh = Highs[2][6];
                SecondThreeUpbarLow = Lows[2][6];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][7] < SecondUpbarBlow && CurrentBars[2] > 6)
            {
                SecondUpbarClow = Lows[2][7];
                SecondUpbarChigh = Highs[2][7];
                SecondThreeUpbarLow = Lows[2][7];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][8] < SecondUpbarBlow && CurrentBars[2] > 7)
            {
                SecondUpbarClow = Lows[2][8];
                SecondUpbarChigh = Highs[2][8];
                SecondThreeUpbarLow = Lows[2][8];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][9] < SecondUpbarBlow && CurrentBars[2] > 8)
            {
                SecondUpbarClow = Lows[2][9];
                SecondUpbarChigh = Highs[2][9];
                SecondThreeUpbarLow = Lows[2][9];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][10] < SecondUpbarBlow && CurrentBars[2] > 9)
            {
                SecondUpbarClow = Lows[2][10];
                SecondUpbarChigh = Highs[2][10];
                SecondThreeUpbarLow = Lows[2][10];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }



            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][11] < SecondUpbarBlow && CurrentBars[2] > 10)
            {
                SecondUpbarClow = Lows[2][11];
                SecondUpbarChigh = Highs[2][11];
                SecondThreeUpbarLow = Lows[2][11];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][12] < SecondUpbarBlow && CurrentBars[2] > 11)
            {
                SecondUpbarClow = Lows[2][12];
                SecondUpbarChigh = Highs[2][12];
                SecondThreeUpbarLow = Lows[2][12];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][13] < SecondUpbarBlow && CurrentBars[2] > 12)
            {
                SecondUpbarClow = Lows[2][13];
                SecondUpbarChigh = Highs[2][13];
                SecondThreeUpbarLow = Lows[2][13];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][14] < SecondUpbarBlow && CurrentBars[2] > 13)
            {
                SecondUpbarClow = Lows[2][14];
                SecondUpbarChigh = Highs[2][14];
                SecondThreeUpbarLow = Lows[2][14];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][15] < SecondUpbarBlow && CurrentBars[2] > 14)
            {
                SecondUpbarClow = Lows[2][15];
                SecondUpbarChigh = Highs[2][15];
                SecondThreeUpbarLow = Lows[2][15];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][16] < SecondUpbarBlow && CurrentBars[2] > 15)
            {
                SecondUpbarClow = Lows[2][16];
                SecondUpbarChigh = Highs[2][16];
                SecondThreeUpbarLow = Lows[2][16];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }


            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][17] < SecondUpbarBlow && CurrentBars[2] > 16)
            {
                SecondUpbarClow = Lows[2][17];
                SecondUpbarChigh = Highs[2][17];
                SecondThreeUpbarLow = Lows[2][17];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][18] < SecondUpbarBlow && CurrentBars[2] > 17)
            {
                SecondUpbarClow = Lows[2][18];
                SecondUpbarChigh = Highs[2][18];
                SecondThreeUpbarLow = Lows[2][18];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }



            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][19] < SecondUpbarBlow && CurrentBars[2] > 18)
            {
                SecondUpbarClow = Lows[2][19];
                SecondUpbarChigh = Highs[2][19];
                SecondThreeUpbarLow = Lows[2][19];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][20] < SecondUpbarBlow && CurrentBars[2] > 19)
            {
                SecondUpbarClow = Lows[2][20];
                SecondUpbarChigh = Highs[2][20];
                SecondThreeUpbarLow = Lows[2][20];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][21] < SecondUpbarBlow && CurrentBars[2] > 20)
            {
                SecondUpbarClow = Lows[2][21];
                SecondUpbarChigh = Highs[2][21];
                SecondThreeUpbarLow = Lows[2][21];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][22] < SecondUpbarBlow && CurrentBars[2] > 21)
            {
                SecondUpbarClow = Lows[2][22];
                SecondUpbarChigh = Highs[2][22];
                SecondThreeUpbarLow = Lows[2][22];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][23] < SecondUpbarBlow && CurrentBars[2] > 22)
            {
                SecondUpbarClow = Lows[2][23];
                SecondUpbarChigh = Highs[2][23];
                SecondThreeUpbarLow = Lows[2][23];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][24] < SecondUpbarBlow && CurrentBars[2] > 23)
            {
                SecondUpbarClow = Lows[2][24];
                SecondUpbarChigh = Highs[2][24];
                SecondThreeUpbarLow = Lows[2][24];

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }

            // When no C bar is found, B's low becomes the series-2 range bottom and the step
            // returns to 1.
            if (SecondInThreeBarUptrend && SecondSTEPSThreeBarUPTREND == 3 && Lows[2][24] >= SecondUpbarBlow && CurrentBars[2] > 23)
            {
                SecondThreeUpbarLow = SecondUpbarBlow;

                Draw.RegionHighlightY(this, "SecondUpRangePaint", false, SecondThreeUpbarLow, SecondThreeUpbarHigh, Brushes.Azure, Brushes.Aquamarine, 15);

                SecondSTEPSThreeBarUPTREND = 1;
            }


            // 2nd three bar down trend SET
            if (!SecondInThreeBarUptrendToStart && SecondSTEPSThreeBarDOWNTREND == 0)

            {
                // Unlike the series-1 start, starting down here does not arm the freeze watch.
                SecondInThreeBarUptrend = false;
                SecondSTEPSThreeBarDOWNTREND = 1;

            }



            // Down stage A on series 2: a new lower previous-bar low restarts the range. The
            // 1000000 left by a series-2 up flip makes the first low qualify.
            if (!SecondInThreeBarUptrend && Lows[2][1] < SecondDownbarAlow && SecondSTEPSThreeBarDOWNTREND > 0)
            {
                SecondDownbarAhigh = Highs[2][1];
                SecondDownbarAlow = Lows[2][1];
                SecondThreeDownbarLow = Lows[2][1];


                SecondSTEPSThreeBarDOWNTREND = 2;
            }


            // Down stage B on series 2: the nearest bar from two back whose high tops A's high.
            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][2] > SecondDownbarAhigh && CurrentBars[2] > 1)
            {

                SecondDownbarBlow = Lows[2][2];
                SecondDownbarBhigh = Highs[2][2];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][3] > SecondDownbarAhigh && CurrentBars[2] > 2)
            {

                SecondDownbarBlow = Lows[2][3];
                SecondDownbarBhigh = Highs[2][3];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][4] > SecondDownbarAhigh && CurrentBars[2] > 3)
            {

                SecondDownbarBlow = Lows[2][4];
                SecondDownbarBhigh = Highs[2][4];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }



            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][5] > SecondDownbarAhigh && CurrentBars[2] > 4)
            {

                SecondDownbarBlow = Lows[2][5];
                SecondDownbarBhigh = Highs[2][5];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][6] > SecondDownbarAhigh && CurrentBars[2] > 5)
            {

                SecondDownbarBlow = Lows[2][6];
                SecondDownbarBhigh = Highs[2][6];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][7] > SecondDownbarAhigh && CurrentBars[2] > 6)
            {

                SecondDownbarBlow = Lows[2][7];
                SecondDownbarBhigh = Highs[2][7];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][8] > SecondDownbarAhigh && CurrentBars[2] > 7)
            {

                SecondDownbarBlow = Lows[2][8];
                SecondDownbarBhigh = Highs[2][8];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][9] > SecondDownbarAhigh && CurrentBars[2] > 8)
            {

                SecondDownbarBlow = Lows[2][9];
                SecondDownbarBhigh = Highs[2][9];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][10] > SecondDownbarAhigh && CurrentBars[2] > 9)
            {

                SecondDownbarBlow = Lows[2][10];
                SecondDownbarBhigh = Highs[2][10];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][11] > SecondDownbarAhigh && CurrentBars[2] > 10)
            {

                SecondDownbarBlow = Lows[2][11];
                SecondDownbarBhigh = Highs[2][11];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][12] > SecondDownbarAhigh && CurrentBars[2] > 11)
            {

                SecondDownbarBlow = Lows[2][12];
                SecondDownbarBhigh = Highs[2][12];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][13] > SecondDownbarAhigh && CurrentBars[2] > 12)
            {

                SecondDownbarBlow = Lows[2][13];
                SecondDownbarBhigh = Highs[2][13];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][14] > SecondDownbarAhigh && CurrentBars[2] > 13)
            {

                SecondDownbarBlow = Lows[2][14];
                SecondDownbarBhigh = Highs[2][14];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][15] > SecondDownbarAhigh && CurrentBars[2] > 14)
            {

                SecondDownbarBlow = Lows[2][15];
                SecondDownbarBhigh = Highs[2][15];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][16] > SecondDownbarAhigh && CurrentBars[2] > 15)
            {

                SecondDownbarBlow = Lows[2][16];
                SecondDownbarBhigh = Highs[2][16];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][17] > SecondDownbarAhigh && CurrentBars[2] > 16)
            {

                SecondDownbarBlow = Lows[2][17];
                SecondDownbarBhigh = Highs[2][17];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][18] > SecondDownbarAhigh && CurrentBars[2] > 17)
            {

                SecondDownbarBlow = Lows[2][18];
                SecondDownbarBhigh = Highs[2][18];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][19] > SecondDownbarAhigh && CurrentBars[2] > 18)
            {

                SecondDownbarBlow = Lows[2][19];
                SecondDownbarBhigh = Highs[2][19];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][20] > SecondDownbarAhigh && CurrentBars[2] > 19)
            {

                SecondDownbarBlow = Lows[2][20];
                SecondDownbarBhigh = Highs[2][20];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][21] > SecondDownbarAhigh && CurrentBars[2] > 20)
            {

                SecondDownbarBlow = Lows[2][21];
                SecondDownbarBhigh = Highs[2][21];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][22] > SecondDownbarAhigh && CurrentBars[2] > 21)
            {

                SecondDownbarBlow = Lows[2][22];
                SecondDownbarBhigh = Highs[2][22];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][23] > SecondDownbarAhigh && CurrentBars[2] > 22)
            {

                SecondDownbarBlow = Lows[2][23];
                SecondDownbarBhigh = Highs[2][23];
                SecondSTEPSThreeBarDOWNTREND = 3;

            }

            // Series-2 down fallback: A's high becomes the range top when no bar from 2 to 23 beat
            // it, provided the last close is not above the old top.
            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 2 && Highs[2][23] <= SecondDownbarAhigh && CurrentBars[2] > 22 && Closes[2][1] <= SecondThreeDownbarHigh)
            {
                SecondThreeDownbarHigh = SecondDownbarAhigh;

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.DarkViolet, Brushes.LightCoral, 15);


                SecondSTEPSThreeBarDOWNTREND = 1;
            }

            // Down stage C on series 2: the nearest bar from three back with a high above B's high
            // sets the range top.
            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][3] > SecondDownbarBhigh && CurrentBars[2] > 2)
            {
                SecondDownbarClow = Lows[2][3];
                SecondDownbarChigh = Highs[2][3];
                SecondThreeDownbarHigh = Highs[2][3];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }



            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][4] > SecondDownbarBhigh && CurrentBars[2] > 3)
            {
                SecondDownbarClow = Lows[2][4];
                SecondDownbarChigh = Highs[2][4];
                SecondThreeDownbarHigh = Highs[2][4];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][5] > SecondDownbarBhigh && CurrentBars[2] > 4)
            {
                SecondDownbarClow = Lows[2][5];
                SecondDownbarChigh = Highs[2][5];
                SecondThreeDownbarHigh = Highs[2][5];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }



            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][6] > SecondDownbarBhigh && CurrentBars[2] > 5)
            {
                SecondDownbarClow = Lows[2][6];
                SecondDownbarChigh = Highs[2][6];
                SecondThreeDownbarHigh = Highs[2][6];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }



            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][7] > SecondDownbarBhigh && CurrentBars[2] > 6)
            {
                SecondDownbarClow = Lows[2][7];
                SecondDownbarChigh = Highs[2][7];
                SecondThreeDownbarHigh = Highs[2][7];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][8] > SecondDownbarBhigh && CurrentBars[2] > 7)
            {
                SecondDownbarClow = Lows[2][8];
                SecondDownbarChigh = Highs[2][8];
                SecondThreeDownbarHigh = Highs[2][8];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][9] > SecondDownbarBhigh && CurrentBars[2] > 8)
            {
                SecondDownbarClow = Lows[2][9];
                SecondDownbarChigh = Highs[2][9];
                SecondThreeDownbarHigh = Highs[2][9];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }



            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][10] > SecondDownbarBhigh && CurrentBars[2] > 9)
            {
                SecondDownbarClow = Lows[2][10];
                SecondDownbarChigh = Highs[2][10];
                SecondThreeDownbarHigh = Highs[2][10];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }



            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][11] > SecondDownbarBhigh && CurrentBars[2] > 10)
            {
                SecondDownbarClow = Lows[2][11];
                SecondDownbarChigh = Highs[2][11];
                SecondThreeDownbarHigh = Highs[2][11];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][12] > SecondDownbarBhigh && CurrentBars[2] > 11)
            {
                SecondDownbarClow = Lows[2][12];
                SecondDownbarChigh = Highs[2][12];
                SecondThreeDownbarHigh = Highs[2][12];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][13] > SecondDownbarBhigh && CurrentBars[2] > 12)
            {
                SecondDownbarClow = Lows[2][13];
                SecondDownbarChigh = Highs[2][13];
                SecondThreeDownbarHigh = Highs[2][13];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][14] > SecondDownbarBhigh && CurrentBars[2] > 13)
            {
                SecondDownbarClow = Lows[2][14];
                SecondDownbarChigh = Highs[2][14];
                SecondThreeDownbarHigh = Highs[2][14];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][15] > SecondDownbarBhigh && CurrentBars[2] > 14)
            {
                SecondDownbarClow = Lows[2][15];
                SecondDownbarChigh = Highs[2][15];
                SecondThreeDownbarHigh = Highs[2][15];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][16] > SecondDownbarBhigh && CurrentBars[2] > 15)
            {
                SecondDownbarClow = Lows[2][16];
                SecondDownbarChigh = Highs[2][16];
                SecondThreeDownbarHigh = Highs[2][16];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][17] > SecondDownbarBhigh && CurrentBars[2] > 16)
            {
                SecondDownbarClow = Lows[2][17];
                SecondDownbarChigh = Highs[2][17];
                SecondThreeDownbarHigh = Highs[2][17];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][18] > SecondDownbarBhigh && CurrentBars[2] > 17)
            {
                SecondDownbarClow = Lows[2][18];
                SecondDownbarChigh = Highs[2][18];
                SecondThreeDownbarHigh = Highs[2][18];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][19] > SecondDownbarBhigh && CurrentBars[2] > 18)
            {
                SecondDownbarClow = Lows[2][19];
                SecondDownbarChigh = Highs[2][19];
                SecondThreeDownbarHigh = Highs[2][19];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][20] > SecondDownbarBhigh && CurrentBars[2] > 19)
            {
                SecondDownbarClow = Lows[2][20];
                SecondDownbarChigh = Highs[2][20];
                SecondThreeDownbarHigh = Highs[2][20];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][21] > SecondDownbarBhigh && CurrentBars[2] > 20)
            {
                SecondDownbarClow = Lows[2][21];
                SecondDownbarChigh = Highs[2][21];
                SecondThreeDownbarHigh = Highs[2][21];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][22] > SecondDownbarBhigh && CurrentBars[2] > 21)
            {
                SecondDownbarClow = Lows[2][22];
                SecondDownbarChigh = Highs[2][22];
                SecondThreeDownbarHigh = Highs[2][22];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][23] > SecondDownbarBhigh && CurrentBars[2] > 22)
            {
                SecondDownbarClow = Lows[2][23];
                SecondDownbarChigh = Highs[2][23];
                SecondThreeDownbarHigh = Highs[2][23];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }

            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][24] > SecondDownbarBhigh && CurrentBars[2] > 23)
            {
                SecondDownbarClow = Lows[2][24];
                SecondDownbarChigh = Highs[2][24];
                SecondThreeDownbarHigh = Highs[2][24];

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }




            // When no C bar is found, B's high becomes the series-2 range top.
            if (!SecondInThreeBarUptrend && SecondSTEPSThreeBarDOWNTREND == 3 && Highs[2][24] <= SecondDownbarBhigh && CurrentBars[2] > 23)
            {
                SecondThreeDownbarHigh = SecondDownbarBhigh;

                Draw.RegionHighlightY(this, "SecondDownRangePaint", false, SecondThreeDownbarLow, SecondThreeDownbarHigh, Brushes.Azure, Brushes.LightCoral, 15);

                SecondSTEPSThreeBarDOWNTREND = 1;
            }


            #endregion

            #region Trend change Detection SET # 0282827

            // Series-2 flips have only the unrestricted variant, so while HalfHourDivertRestrict
            // is set this method leaves SecondInThreeBarUptrend as it is. A flip resets only the
            // series-2 fields, drawing and status text; it cancels no orders and arms no exits.
            if (SecondInThreeBarUptrend && Closes[2][1] < SecondThreeUpbarLow && !HalfHourDivertRestrict)
            {

                SecondInThreeBarUptrend = false;
                // Zeroing SecondThreeUpbarHigh makes the long inside test pass against any
                // positive series-1 range top until series 2 flips up again.
                SecondUpbarAhigh = 0;
                SecondUpbarAlow = 0;
                SecondUpbarBhigh = 0;
                SecondUpbarBlow = 0;
                SecondUpbarChigh = 0;
                SecondUpbarClow = 0;
                SecondThreeUpbarHigh = 0;
                SecondThreeUpbarLow = 0;
                SecondSTEPSThreeBarUPTREND = 1;

                RemoveDrawObject("SecondUpRangePaint");

                // The second tracker reports through statustopleft, kept apart from the series-1
                // text at top right.
                Draw.TextFixed(this, "statustopleft", "Set14.0: Bar Closed Below SecondThreeUpbarLow and Trend is Now DOWN ", TextPosition.TopLeft);

                SecondSTEPSThreeBarDOWNTREND = 1;

            }



            // Series-2 down-to-up flip: a close above the series-2 range top. The down fields go
            // to 1000000 so the next down stage A accepts any low.
            if (!SecondInThreeBarUptrend && Closes[2][1] > SecondThreeDownbarHigh && !HalfHourDivertRestrict)
            {

                SecondInThreeBarUptrend = true;
                SecondDownbarAhigh = 1000000;
                SecondDownbarAlow = 1000000;
                SecondDownbarBhigh = 1000000;
                SecondDownbarBlow = 1000000;
                SecondDownbarChigh = 1000000;
                SecondDownbarClow = 1000000;
                SecondThreeDownbarHigh = 1000000;
                SecondThreeDownbarLow = 1000000;
                SecondSTEPSThreeBarDOWNTREND = 1;

                RemoveDrawObject("SecondDownRangePaint");

                Draw.TextFixed(this, "statustopleft", "Set15.0: Bar Closed Above SecondThreeUpbarHigh and Trend is Now UP ", TextPosition.TopLeft);

                SecondSTEPSThreeBarUPTREND = 1;

            }
            #endregion










            #region Close All Positions at end of certain days
            // Holding limit: closes the named long once BarsSinceEntryExecution reaches 276
            // primary bars for each unit of StopAfterNumberOfDays. For example, a setting of 2
            // needs 552 bars. Only a long position is tested here.
            if (StopAfterNumberOfDays > 0 && Position.MarketPosition == MarketPosition.Long && BarsSinceEntryExecution(0, "Long" + OutputandTradeID, 0) >= 276 * StopAfterNumberOfDays)
            {
                ExitLong("Long" + OutputandTradeID);


            }
            #endregion




            #region Stop On Invalidation
            // Invalidation exit: once a pullback reset collapses the run onto the close, the
            // rounded count is 0 and the position is exited on that bar. A gap of less than half a
            // tick also rounds to 0.
            if (StopOnInvalidation && Position.MarketPosition == MarketPosition.Long && Convert.ToInt32((HighPointLong - LowPointLong) / TickSize) == 0)
            {
                ExitLong("Long" + OutputandTradeID);

            }
            // Short mirror: a short run collapsed to a zero count exits the named short.
            if (StopOnInvalidation && Position.MarketPosition == MarketPosition.Short && Convert.ToInt32((HighPointShort - LowPointShort) / TickSize) == 0)
            {
                ExitShort("Short" + OutputandTradeID);

            }




            #endregion



            #region SetStopPlacement

            // After any named exit on this bar, the stop for both entry names goes back to
            // Trade1Stop ticks, so the next entry starts from a fixed-tick stop rather than the
            // last bar-based price. DynamicStopIsSet makes this happen once per exit.
            if (DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose > 0 && (BarsSinceExitExecution(0, "Profit target", 0) == 0 || BarsSinceExitExecution(0, "Stop loss", 0) == 0 || BarsSinceExitExecution(0, "Buy to cover", 0) == 0 || BarsSinceExitExecution(0, "Sell", 0) == 0) && DynamicStopIsSet == true)
            {
                DynamicStopIsSet = false;

                // The last SetStopLoss argument chooses between a simulated stop (true), which is
                // held locally and sent as a market order when hit, and a stop order sent to the
                // broker (false).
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



            // One bar after an entry fills, the stop moves to X ticks beyond the entry bar: Low[1]
            // − X ticks for longs and High[1] + X ticks for shorts. Both names are set, and each
            // stop applies to orders with its own entry name. Example with an entry-bar low of
            // 14990, X of 4 and TickSize 0.25: the long stop is 14989.
            if (DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose > 0 && (BarsSinceEntryExecution(0, "Long" + OutputandTradeID, 0) == 1 || BarsSinceEntryExecution(0, "Short" + OutputandTradeID, 0) == 1) && Position.MarketPosition != MarketPosition.Flat && DynamicStopIsSet == false)
            {
                // Marks the bar-based stop as placed, so it is set once per trade and the reset
                // above can restore the tick stop after the exit.
                DynamicStopIsSet = true;

                if (UseSIMULATEDStop == true)
                {
                    SetStopLoss("Long" + OutputandTradeID, CalculationMode.Price, Low[1] - DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose * TickSize, true);

                    SetStopLoss("Short" + OutputandTradeID, CalculationMode.Price, High[1] + DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose * TickSize, true);


                }
                if (UseSIMULATEDStop == false)
                {
                    SetStopLoss("Long" + OutputandTradeID, CalculationMode.Price, Low[1] - DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose * TickSize, false);

                    SetStopLoss("Short" + OutputandTradeID, CalculationMode.Price, High[1] + DynamicallyAdjustStopToXTicksBehindEntryBarOnBarClose * TickSize, false);

                }

            }


            #endregion







        }


        #endregion

    }
}
