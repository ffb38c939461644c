using System;

namespace RRInterval
{
    /// <summary>
    /// The analysis core: baseline removal and R-peak search on the ECG (500 Hz, 2 ms a sample),
    /// resampling of the RR intervals into an even series, and its power spectrum.
    /// </summary>
    public class RRInterval
    {
        private const int SampleRate = 500;

        /// <summary>
        /// Takes the baseline away: from each sample the median of the window samples around it
        /// (fewer at the two ends) is subtracted. A QRS is narrower than half the window (171
        /// samples = 342 ms), so the median follows the baseline and the R waves keep their height.
        /// n values in, n values out.
        /// </summary>
        public void MedianFilter(double[] data, int n, int window, ref double[] result)
        {
            int half = window / 2;
            double[] sorted = new double[2 * half + 1];     // the window's values in ascending order
            int count = 0;
            int lo = 0, hi = -1;                            // the window is data[lo..hi]
            for (int i = 0; i < n; i++)
            {
                while (lo < i - half)
                {
                    int pos = Array.BinarySearch(sorted, 0, count, data[lo]);
                    Array.Copy(sorted, pos + 1, sorted, pos, count - pos - 1);
                    count--;
                    lo++;
                }
                while (hi < Math.Min(n - 1, i + half))
                {
                    hi++;
                    int pos = Array.BinarySearch(sorted, 0, count, data[hi]);
                    if (pos < 0) pos = ~pos;
                    Array.Copy(sorted, pos, sorted, pos + 1, count - pos);
                    sorted[pos] = data[hi];
                    count++;
                }
                double median = (count % 2 == 1) ? sorted[count / 2] : (sorted[count / 2 - 1] + sorted[count / 2]) / 2;
                result[i] = data[i] - median;
            }
        }

        /// <summary>
        /// Finds the R peaks. The QRS complexes are found where the squared slope, summed over
        /// 150 ms, passes 30% of its typical height (the median of the highest value in each
        /// 2-second block); within each such stretch the R peak is the extreme sample.
        /// bflag selects the polarity of the R waves: true for upright R waves (the peak is the
        /// highest sample of the QRS), false for inverted R waves (the lowest sample).
        /// Of two peaks closer than 200 ms the stronger is kept.
        /// RTime[k] is the sample of peak k, Hpoints[k] the samples since the peak before (the
        /// first: since the start), HeartRate[k] the rate in beats per minute, rtCount the count.
        /// </summary>
        public void IniRWidth(double[] data, int size, ref int[] RTime, ref int[] Hpoints, ref double[] HeartRate, ref int rtCount, bool bflag)
        {
            rtCount = 0;
            if (size < 3) return;
            double sign = bflag ? 1.0 : -1.0;

            double[] slope = new double[size];
            for (int i = 1; i < size - 1; i++)
            {
                double d = data[i + 1] - data[i - 1];
                slope[i] = d * d;
            }
            int half = 37;                                  // 75 samples = 150 ms
            double[] energy = new double[size];
            double sum = 0;
            for (int i = 0; i < Math.Min(half, size); i++) sum += slope[i];
            for (int i = 0; i < size; i++)
            {
                if (i + half < size) sum += slope[i + half];
                if (i - half - 1 >= 0) sum -= slope[i - half - 1];
                energy[i] = sum;
            }

            int block = 2 * SampleRate;
            int blocks = (size + block - 1) / block;
            double[] maxima = new double[blocks];
            for (int i = 0; i < size; i++)
                maxima[i / block] = Math.Max(maxima[i / block], energy[i]);
            Array.Sort(maxima);
            double threshold = 0.3 * maxima[blocks / 2];
            if (threshold <= 0) return;

            int refractory = SampleRate / 5;                // 200 ms
            int i0 = 0;
            while (i0 < size)
            {
                if (energy[i0] < threshold) { i0++; continue; }
                int peak = i0;
                while (i0 < size && energy[i0] >= threshold)
                {
                    if (sign * data[i0] > sign * data[peak]) peak = i0;
                    i0++;
                }
                if (rtCount > 0 && peak - RTime[rtCount - 1] < refractory)
                {
                    if (sign * data[peak] > sign * data[RTime[rtCount - 1]])
                        RTime[rtCount - 1] = peak;
                }
                else if (rtCount < RTime.Length)
                {
                    RTime[rtCount] = peak;
                    rtCount++;
                }
            }

            for (int k = 0; k < rtCount; k++)
            {
                Hpoints[k] = RTime[k] - (k > 0 ? RTime[k - 1] : 0);
                HeartRate[k] = Hpoints[k] > 0 ? 60.0 * SampleRate / Hpoints[k] : 0;
            }
        }

        /// <summary>
        /// Resamples the RR intervals evenly: rr[k] = rpos[k+1] - rpos[k] samples is taken, in
        /// seconds, at the time of rpos[k+1], the peak that ends it. outdata gets the interval at
        /// times 0, 1/fs, 2/fs, ... up to the last peak (held at the first value before the first
        /// interval), outstep how many values; "Linear" joins the intervals by straight lines, any
        /// other method ("Spline") by a natural cubic spline.
        /// </summary>
        public void RRResample(int num, int[] rpos, int[] rr, int rrCount, int fs, ref double[] outdata, ref int outstep, string method)
        {
            outstep = 0;
            double[] t = new double[rrCount];
            double[] v = new double[rrCount];
            int m = 0;
            for (int k = 0; k < rrCount; k++)
            {
                double time = (double)rpos[k + 1] / SampleRate;
                if (m > 0 && time <= t[m - 1]) continue;   // a repeated R position adds no point
                t[m] = time;
                v[m] = (double)rr[k] / SampleRate;
                m++;
            }
            if (m == 0) return;

            double[] d2 = method == "Linear" ? new double[m] : Spline(t, v, m);
            int total = Math.Min(num, (int)(t[m - 1] * fs) + 1);
            int seg = 0;
            for (int j = 0; j < total; j++)
                outdata[j] = Evaluate(t, v, d2, m, (double)j / fs, ref seg);
            outstep = total;
        }

        /// <summary>
        /// Fits the series x, sampled at 4 Hz (250 ms), by a cubic spline onto a grid twice as
        /// fine: xfit gets 2*count values 125 ms apart (the last one holds the last value) and
        /// unit the grid step in ms.
        /// </summary>
        public void ExcuteFitting(double[] x, int count, ref double[] xfit, ref int unit)
        {
            unit = 125;
            if (count < 1) return;
            double[] t = new double[count];
            for (int i = 0; i < count; i++) t[i] = i;
            double[] d2 = Spline(t, x, count);
            int seg = 0;
            for (int j = 0; j < 2 * count; j++)
                xfit[j] = Evaluate(t, x, d2, count, j / 2.0, ref seg);
        }

        /// <summary>
        /// Power spectrum by Welch's method: segments of windowLength points overlapping by half
        /// (one segment of the whole series when it is shorter), each multiplied by the window
        /// (1 rectangular, 2 Hamming, 3 Hann, 4 Blackman), their periodograms averaged.
        /// data is in seconds and unit ms apart; ts gets the bin frequencies in Hz from 0 up to
        /// half the sampling rate, ps the power of each bin in ms², one-sided, scaled so that the
        /// bins add up to the mean square of the data; count the number of bins.
        /// </summary>
        public void PSD(double[] data, int unit, int windowLength, int windowType, ref double[] ps, ref double[] ts, ref int count)
        {
            int n = data.Length;
            int len = (windowLength > 0 && windowLength < n) ? windowLength : n;
            count = 0;
            if (len < 1) return;

            double[] w = new double[len];
            double wsum = 0;
            for (int i = 0; i < len; i++)
            {
                double a = len > 1 ? 2 * Math.PI * i / (len - 1) : 0;
                if (windowType == 2) w[i] = 0.54 - 0.46 * Math.Cos(a);
                else if (windowType == 3) w[i] = 0.5 - 0.5 * Math.Cos(a);
                else if (windowType == 4) w[i] = 0.42 - 0.5 * Math.Cos(a) + 0.08 * Math.Cos(2 * a);
                else w[i] = 1;
                wsum += w[i] * w[i];
            }
            if (wsum == 0) w[0] = wsum = 1;             // a Hann or Blackman window of one point

            double[] cos = new double[len];
            double[] sin = new double[len];
            for (int i = 0; i < len; i++)
            {
                cos[i] = Math.Cos(2 * Math.PI * i / len);
                sin[i] = Math.Sin(2 * Math.PI * i / len);
            }

            int bins = len / 2 + 1;
            double[] power = new double[bins];
            int segments = 0;
            int step = Math.Max(1, len / 2);
            double[] seg = new double[len];
            for (int start = 0; start + len <= n; start += step)
            {
                for (int i = 0; i < len; i++) seg[i] = w[i] * data[start + i];
                for (int k = 0; k < bins; k++)
                {
                    double re = 0, im = 0;
                    for (int i = 0; i < len; i++)
                    {
                        int p = (int)((long)k * i % len);
                        re += seg[i] * cos[p];
                        im -= seg[i] * sin[p];
                    }
                    power[k] += re * re + im * im;
                }
                segments++;
            }

            for (int k = 0; k < bins; k++)
            {
                bool single = (k == 0) || (len % 2 == 0 && k == len / 2);   // bins without a mirror
                ps[k] = (single ? 1 : 2) * power[k] / segments / (len * wsum) * 1e6;
                ts[k] = k * 1000.0 / (len * unit);
            }
            count = bins;
        }

        /// <summary>Second derivatives of the natural cubic spline through (t[i], v[i]), i &lt; m.</summary>
        private double[] Spline(double[] t, double[] v, int m)
        {
            double[] d2 = new double[m];
            double[] u = new double[m];
            for (int i = 1; i < m - 1; i++)
            {
                double r = (t[i] - t[i - 1]) / (t[i + 1] - t[i - 1]);
                double p = r * d2[i - 1] + 2;
                d2[i] = (r - 1) / p;
                double slope = (v[i + 1] - v[i]) / (t[i + 1] - t[i]) - (v[i] - v[i - 1]) / (t[i] - t[i - 1]);
                u[i] = (6 * slope / (t[i + 1] - t[i - 1]) - r * u[i - 1]) / p;
            }
            if (m > 0) d2[m - 1] = 0;
            for (int i = m - 2; i >= 0; i--)
                d2[i] = d2[i] * d2[i + 1] + u[i];
            return d2;
        }

        /// <summary>
        /// The cubic through the points with second derivatives d2 (all zero: straight lines) at
        /// x, held at the end values outside; x must not decrease from call to call (seg follows).
        /// </summary>
        private double Evaluate(double[] t, double[] v, double[] d2, int m, double x, ref int seg)
        {
            if (x <= t[0]) return v[0];
            if (x >= t[m - 1]) return v[m - 1];
            while (t[seg + 1] < x) seg++;
            double h = t[seg + 1] - t[seg];
            double a = (t[seg + 1] - x) / h;
            double b = (x - t[seg]) / h;
            return a * v[seg] + b * v[seg + 1] + ((a * a * a - a) * d2[seg] + (b * b * b - b) * d2[seg + 1]) * h * h / 6;
        }
    }
}
