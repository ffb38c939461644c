using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HRV_alpha;
using Xunit;

static class Ecg
{
    /// <summary>R-peak positions: first, first+step, ... below n-100.</summary>
    public static int[] Beats(int first, int step, int n)
    {
        return Enumerable.Range(0, n).Select(k => first + k * step).Where(b => b < n - 100).ToArray();
    }

    /// <summary>
    /// A synthetic 500 Hz ECG: each beat a Q, an R wave of height 1, an S and a T wave, all times
    /// sign (-1: inverted), on a baseline of offset plus a 0.1 Hz wander of the given height.
    /// </summary>
    public static double[] Make(int n, int[] beats, double sign, double offset, double wander)
    {
        double[] x = new double[n];
        for (int i = 0; i < n; i++) x[i] = offset + wander * Math.Sin(2 * Math.PI * 0.1 * i / 500);
        foreach (int b in beats)
            for (int i = Math.Max(0, b - 100); i < Math.Min(n, b + 300); i++)
                x[i] += sign * (-0.15 * G(i - b + 10, 3) + G(i - b, 4) - 0.25 * G(i - b - 10, 3) + 0.3 * G(i - b - 150, 25));
        return x;
    }

    static double G(double d, double s) { return Math.Exp(-d * d / (2 * s * s)); }

    /// <summary>RR series at 4 Hz in seconds: 0.8 s plus a sine of 0.05 s at f Hz.</summary>
    public static ArrayList Rr(int count, double f)
    {
        ArrayList list = new ArrayList();
        for (int i = 0; i < count; i++) list.Add(0.8 + 0.05 * Math.Sin(2 * Math.PI * f * i / 4));
        return list;
    }
}

/// <summary>The analysis jobs as the analysis window runs them: filter, R peaks, RR trend, spectrum.</summary>
[Collection("program")]
public class AnalysisCoreTests
{
    public AnalysisCoreTests() { ProgramFolder.Fresh(); }

    static Analysis Open(double[] ecg, bool butterworth, bool option1, bool option2, string interType = "Spline")
    {
        Form2 form = ProgramFolder.Made(new Form2());
        form.tspMenuButterworth = new ToolStripMenuItem { Checked = butterworth };
        form.option1 = new ToolStripMenuItem { Checked = option1 };
        form.option2 = new ToolStripMenuItem { Checked = option2 };
        form.strInterType = interType;
        Analysis a = new Analysis(1000, 600, false, form, new ToolStripStatusLabel(), new ToolStripStatusLabel());
        form.rrp = new RRPainter(1000, 300, false, form);
        form.rrp.init_ext(a);
        foreach (double v in ecg) a.info[0].list.Add(v);
        a.list_pointer = 1;
        return a;
    }

    [Fact]
    public void DoFilter_EachOption()
    {
        int n = 10000;
        int[] beats = Ecg.Beats(300, 400, n);
        double[] ecg = Ecg.Make(n, beats, 1, 2, 0.5);

        // Moving average over 7 values: 6 fewer.
        Analysis a = Open(ecg, false, true, false);
        a.doFilter();
        Assert.Equal(n - 6, a.filtered_list[0].Count);

        // Median baseline removal: n values, the R waves stand on a zero baseline.
        a = Open(ecg, false, false, true);
        a.doFilter();
        Assert.Equal(n, a.filtered_list[0].Count);
        foreach (int b in beats)
        {
            Assert.InRange((double)a.filtered_list[0][b], 0.9, 1.1);
            Assert.InRange((double)a.filtered_list[0][b + 320], -0.05, 0.05);
        }

        // Butterworth: the filter program replaces the ECG by its band-passed values.
        a = Open(ecg, true, false, false);
        a.doFilter();
        Assert.True(File.Exists(ProgramFolder.PathOf("test1_filter.txt")));
        ArrayList list = a.info[0].list;
        Assert.Equal(n, list.Count);
        foreach (int b in beats.Skip(2).Take(beats.Length - 4))
        {
            Assert.InRange((double)list[b], 0.7, 1.1);
            Assert.InRange((double)list[b + 320], -0.1, 0.1);
        }
    }

    [Fact]
    public void DoFindPeak_FindsEveryBeatOfKnownRate()
    {
        int n = 30 * 500;
        int[] beats = Ecg.Beats(300, 400, n);        // 75 per minute
        Analysis a = Open(Ecg.Make(n, beats, 1, 2, 0.5), false, false, true);
        a.doFilter();

        Assert.True(a.doFindPeak(true));

        Assert.Equal(beats.Length, a.rrList[0].Count);
        for (int k = 0; k < beats.Length; k++)
            Assert.InRange((int)a.rrList[0][k], beats[k] - 2, beats[k] + 2);
        Assert.Equal(beats[beats.Length - 1] / 125 + 1, a.parent.rrp.list.Count);   // the RR trend follows
    }

    [Theory]
    [InlineData("Spline")]
    [InlineData("Linear")]
    public void RefreshCurve_ResamplesRrInSecondsAt4Hz(string method)
    {
        // Intervals of 375 and 500 samples (0.75 s, 1 s); every peak falls on a 250 ms step.
        int[] rpos = { 500, 875, 1375, 1875, 2250, 2625, 3125 };
        Analysis a = Open(new double[4000], false, false, true, method);
        a.filtered_list[0].AddRange(new double[4000]);
        foreach (int p in rpos) a.rrList[0].Add(p);

        a.parent.rrp.refresh_curve();

        ArrayList list = a.parent.rrp.list;
        Assert.Equal(3125 / 125 + 1, list.Count);
        Assert.Equal(0.75, (double)list[0], 9);              // held before the first interval
        for (int k = 1; k < rpos.Length; k++)
            Assert.Equal((rpos[k] - rpos[k - 1]) / 500.0, (double)list[rpos[k] / 125], 9);
        double mid = (double)list[9];                        // 2.25 s, between 0.75 s at 1.75 s and 1 s at 2.75 s
        if (method == "Linear") Assert.Equal(0.875, mid, 9);
        else Assert.InRange(mid, 0.88, 1.0);                 // the spline bends towards the 1 s that follows
    }

    [Fact]
    public void Spectrum_SineInLfBand_BandsAddUpToVariance()
    {
        Form2 form = ProgramFolder.Made(new Form2());
        form.rrp.list = Ecg.Rr(1200, 0.1);                   // 5 minutes, 0.1 Hz
        PSD psd = Reach.Get<PSD>(form, "psd");

        Reach.Call(psd, "btn_Click", null, EventArgs.Empty);
        psd.cal_power();

        int peak = psd.psList.IndexOf(psd.psList.Cast<double>().Max());
        Assert.InRange(peak, psd.vlfIndex, psd.lfIndex - 1);
        Assert.InRange((double)psd.tsList[peak], 0.09, 0.11);
        Assert.True(psd.lf_power > 0.95 * psd.total_power);
        Assert.InRange(psd.total_power, 0.95 * 1250, 1.05 * 1250);   // variance of 50 ms · sin
    }
}

/// <summary>The rules under the analysis jobs, computed directly.</summary>
public class AnalysisCoreRuleTests
{
    readonly RRInterval.RRInterval rr = new RRInterval.RRInterval();

    [Fact]
    public void MedianFilter_RemovesBaselineAndStep_KeepsRWaves()
    {
        int n = 10000;
        int[] beats = Ecg.Beats(300, 400, n);
        double[] ecg = Ecg.Make(n, beats, 1, 2, 0.5);
        for (int i = 4900; i < n; i++) ecg[i] += 1;         // the baseline jumps between two beats
        double[] result = new double[n];

        rr.MedianFilter(ecg, n, 171, ref result);

        foreach (int b in beats)
        {
            Assert.InRange(result[b], 0.95, 1.05);
            Assert.InRange(result[b + 320], -0.05, 0.05);
        }
    }

    [Fact]
    public void IniRWidth_BflagSelectsPolarity()
    {
        int n = 20 * 500;
        int[] beats = Ecg.Beats(300, 400, n);
        double[] inverted = Ecg.Make(n, beats, -1, 0, 0);
        int[] rtime = new int[n], hpoints = new int[n];
        double[] rate = new double[n];
        int count = 0;

        rr.IniRWidth(inverted, n, ref rtime, ref hpoints, ref rate, ref count, false);
        Assert.Equal(beats, rtime.Take(count));
        Assert.Equal(300, hpoints[0]);
        Assert.All(hpoints.Skip(1).Take(count - 1), h => Assert.Equal(400, h));
        Assert.Equal(75, rate[1], 9);

        rr.IniRWidth(inverted, n, ref rtime, ref hpoints, ref rate, ref count, true);
        Assert.Equal(beats.Length, count);
        Assert.All(Enumerable.Range(0, count), k => Assert.True(Math.Abs(rtime[k] - beats[k]) >= 5));
    }

    static double[] Sine(int n, double f, double unit)
    {
        return Enumerable.Range(0, n).Select(i => 0.05 * Math.Sin(2 * Math.PI * f * i * unit / 1000)).ToArray();
    }

    [Fact]
    public void Psd_WindowTypes_SameVarianceDifferentLeakage()
    {
        double[] x = Sine(2048, 0.1, 125);                  // 0.1 Hz: bin 3.2 of 256 points at 8 Hz
        double[] far = new double[5];
        for (int type = 1; type <= 4; type++)
        {
            double[] ps = new double[2048], ts = new double[2048];
            int count = 0;
            rr.PSD(x, 125, 256, type, ref ps, ref ts, ref count);

            Assert.Equal(129, count);
            Assert.Equal(0.03125, ts[1], 9);
            Assert.Equal(4.0, ts[count - 1], 9);
            Assert.Equal(3, Array.IndexOf(ps, ps.Take(count).Max()));
            Assert.InRange(ps.Take(count).Sum(), 0.95 * 1250, 1.05 * 1250);
            far[type] = ps.Skip(12).Take(count - 12).Sum();
        }
        Assert.True(far[1] > 10 * far[2] && far[1] > 10 * far[3], "rectangular leaks most");
        Assert.True(far[4] < far[2] && far[4] < far[3], "Blackman leaks least");
    }

    [Fact]
    public void Psd_SeriesShorterThanWindow_OneSegmentOfAll()
    {
        double[] x = Sine(100, 0.32, 125);                  // 100 points at 8 Hz; 4 whole cycles
        double[] ps = new double[200], ts = new double[200];
        int count = 0;

        rr.PSD(x, 125, 256, 1, ref ps, ref ts, ref count);

        Assert.Equal(51, count);
        Assert.Equal(0.08, ts[1], 9);
        Assert.Equal(1250, ps[4], 6);
        Assert.Equal(1250, ps.Sum(), 6);
    }
}
