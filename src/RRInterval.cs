// SKELETON (to be replaced by issue 5)
namespace RRInterval
{
    public class RRInterval
    {
        public void MedianFilter(double[] data, int n, int window, ref double[] result) { }
        public void IniRWidth(double[] data, int size, ref int[] RTime, ref int[] Hpoints, ref double[] HeartRate, ref int rtCount, bool bflag) { }
        public void RRResample(int num, int[] rpos, int[] rr, int rrCount, int fs, ref double[] outdata, ref int outstep, string method) { }
        public void ExcuteFitting(double[] x, int count, ref double[] xfit, ref int unit) { }
        public void PSD(double[] data, int unit, int windowLength, int windowType, ref double[] ps, ref double[] ts, ref int count) { }
    }
}
