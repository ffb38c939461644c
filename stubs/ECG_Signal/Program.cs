// Stands in for ECG_Filter\ECG_Signal.exe, the outside filter program that Analysis.DoingFilter
// runs on test1.txt. It reads the ECG values (500 Hz, one a line), filters them with a zero-phase
// Butterworth band-pass of 0.5-40 Hz and writes <input>_filter.txt beside the input, one value a
// line. It writes nothing to the console: the caller redirects the output and never reads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

class Program
{
    const double SampleRate = 500;

    static void Main(string[] args)
    {
        if (args.Length < 1) return;
        string input = args[0];

        List<double> values = new List<double>();
        foreach (string line in File.ReadAllLines(input))    // the caller writes UTF-16 with a byte order mark
        {
            if (line.Trim().Length > 0) values.Add(double.Parse(line));
        }
        double[] x = values.ToArray();

        // A second-order Butterworth high-pass at 0.5 Hz and low-pass at 40 Hz, each run forward
        // and backward, so the band-pass has no phase shift and falls off at 4th order.
        double[][] sections = { Section(0.5, true), Section(40, false) };
        int n = x.Length;
        int pad = Math.Max(0, Math.Min(n - 1, (int)(3 * SampleRate)));   // mirrored ends, 3 s, for the start-up
        double[] y = new double[n + 2 * pad];
        for (int i = 0; i < n; i++) y[pad + i] = x[i];
        for (int k = 1; k <= pad; k++)
        {
            y[pad - k] = 2 * x[0] - x[k];
            y[pad + n - 1 + k] = 2 * x[n - 1] - x[n - 1 - k];
        }
        double offset = y.Length > 0 ? y[0] : 0;            // the band-pass drops any constant
        for (int i = 0; i < y.Length; i++) y[i] -= offset;
        for (int pass = 0; pass < 2; pass++)
        {
            foreach (double[] s in sections) Run(y, s);
            Array.Reverse(y);
        }

        string output = input.Substring(0, input.Length - Path.GetExtension(input).Length) + "_filter.txt";
        using (StreamWriter sw = new StreamWriter(output, false, new UTF8Encoding(false)))
        {
            for (int i = 0; i < n; i++) sw.WriteLine(y[pad + i].ToString("R"));
        }
    }

    /// <summary>b0, b1, b2, a1, a2 of a second-order Butterworth section (bilinear transform).</summary>
    static double[] Section(double cutoff, bool highPass)
    {
        double k = Math.Tan(Math.PI * cutoff / SampleRate);
        double norm = 1 / (1 + Math.Sqrt(2) * k + k * k);
        double a1 = 2 * (k * k - 1) * norm;
        double a2 = (1 - Math.Sqrt(2) * k + k * k) * norm;
        if (highPass) return new double[] { norm, -2 * norm, norm, a1, a2 };
        double b0 = k * k * norm;
        return new double[] { b0, 2 * b0, b0, a1, a2 };
    }

    /// <summary>Filters y in place through one section (transposed direct form II).</summary>
    static void Run(double[] y, double[] s)
    {
        double z1 = 0, z2 = 0;
        for (int i = 0; i < y.Length; i++)
        {
            double x = y[i];
            double o = s[0] * x + z1;
            z1 = s[1] * x - s[3] * o + z2;
            z2 = s[2] * x - s[4] * o;
            y[i] = o;
        }
    }
}
