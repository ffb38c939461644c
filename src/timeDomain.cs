using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;
using System.Drawing.Drawing2D;
using System.Drawing.Text;


public class timeDomain
{
    public timeDomain()
    {

    }


    //3. SDNN Index: mean of all normal RR interval segments then compute its SD
    /*
     * for a 30-min recording , mean interval 5min , SDNN should be about 50ms
     */

    //Is there a record that is longer than 30-min?
    public static bool get_30_min(ArrayList list,ref int end)
    {
        // R-peak positions are sample indices; 30 * 60 * 500 = 900000 is 30 minutes only if the
        // signal is sampled at 500 Hz, which the "* 2" millisecond conversions below also assume.
        int b_bound= 30 * 60 * 500;
        // The list must be non-empty and in ascending order, since the last element is read as the
        // recording length; an empty list throws.
        int e_bound = (int)list[list.Count - 1];

        if (e_bound > b_bound)
        {
            // end is left untouched when the loop finds nothing, and it always finds something
            // here because the last element already exceeds the bound.
            for (int i = 0; i < list.Count; i++)
            {
                if ((int)list[i] >= b_bound)
                {
                    end = i;
                    break;
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }


    // [start ,end) contains exactly  count coord RRs
    // 相 邻 正 常 R - R 间 期 的 标 准 差.
    public static double SDNN(ArrayList index_list,int start,int end)
    {
        // end is an index into the R-peak list and must leave room for index_list[end], so there
        // are end - start intervals in [start, end].
        if(!(start >= 0 && end <= index_list.Count-1 && start < end ))
        {
            
            MessageBox.Show("In SDNN ,indexing error");
            return -1;
        }

        double sum = 0;

        for (int i = start; i < end; i++)
        {
            // Each difference of two sample positions is doubled to give milliseconds; for example
            // peaks at 1000 and 1400 give an 800 ms interval.
            sum += (int)index_list[i + 1] * 2 - (int)index_list[i] * 2;
        }

        sum /= (end - start);

        double sqsum = 0;
        for (int i = start; i < end; i++)
        {
            double temp = (int)index_list[i + 1] * 2 - (int)index_list[i] * 2;
            temp -= sum;
            temp *= temp;
            sqsum += temp;
        }

        // Population SD: divides by the interval count, not count - 1.
        double sdnn = sqsum / (end-start );
        sdnn = Math.Sqrt(sdnn);
        return sdnn;

    }

    //相邻窦性搏动xn,与xn+1的间期的差值（即瞬时心率的差值）的标准差（SD） Medwave
    public static double SDNN2(ArrayList index_list, int start, int end)
    {
        if (!(start >= 0 && end <= index_list.Count - 1 && start < end))
        {

            MessageBox.Show("In SDNN ,indexing error");
            return -1;
        }

        double sum = 0;

        for (int i = start; i < end; i++)
        {
            sum += (int)index_list[i + 1] * 2 - (int)index_list[i] * 2;
        }

        sum /= (end - start);
        // Mean interval converted to beats per minute; an 800 ms mean gives 60000 / 800 = 75 bpm.
        double average = 60*1000.0 / sum;

        double sqsum = 0;
        for (int i = start; i < end; i++)
        {
            double temp = (int)index_list[i + 1] * 2 - (int)index_list[i] * 2;
            // A zero interval from a duplicated peak position makes this infinite and the result
            // meaningless.
            temp = 60*1000.0/temp;
            temp -= average;
            temp *= temp;
            sqsum += temp;
        }

        double sdnn = sqsum / (end - start);
        sdnn = Math.Sqrt(sdnn);
        return sdnn;

    }


    //求正常R-R间期(RR)均数，然后计算5min内全部RR间期均数的标准差（SD）
    public static double SDNN_Index(ArrayList list)
    {
        ArrayList index_list = new ArrayList();
        index_list.Add(0);

        int last_index = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // 150000 samples is 5 minutes at 500 Hz; a new segment starts at the first peak at
            // least that far past the last segment start, so segments are at least, not exactly, 5
            // minutes.
            if ((int)list[i] - (int)list[last_index] >= 150000)
            {
                index_list.Add(i);
                last_index = i;
            }
        }

        // Only index 0 means no full segment was found, so there is nothing to average.
        if (index_list.Count <= 1)
        {
            MessageBox.Show("SDNN Index,至少要有一个时域区间（≥5分钟）");
            return -1;
        }

        double sum = 0;
        for (int i = 0; i < index_list.Count - 1; i++)
        {
            // A segment of a single interval fails SDNN's start < end check only if bounds are
            // equal, which cannot happen here; each call may still return -1 if the list end is
            // reached.
            sum += SDNN(list, (int)index_list[i], (int)index_list[i + 1]);
        }

        sum /= (index_list.Count - 1);
        return sum;
    }


    //RR间期均数 RR Mean
    public static double RR_Mean(ArrayList list,int start,int end)
    {
        if (!(start >= 0 && end <= list.Count - 1 && start < end))
        {
            MessageBox.Show("In RR Mean ,indexing error");
            return -1;
        }

        double sum = 0;
        for (int i = start; i < end; i++)
        {
            sum += (int)list[i + 1] * 2 - (int)list[i] * 2;
        }

        // Mean RR interval in milliseconds over the end - start intervals.
        return sum / (end - start);
    }
    //将24小时分为5min的间期进行计算，RR的5min均数的标准差

    public static double SDANN(ArrayList list)
    {
        ArrayList index_list = new ArrayList();
        ArrayList mean_rr_list = new ArrayList();

        index_list.Add(0);
        int last_index = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if ((int)list[i] - (int)list[last_index] >= 150000)
            {
                index_list.Add(i);
                last_index = i;
            }

        }

        // Same 5-minute splitting as SDNN_Index; the peaks after the last boundary are never
        // counted.
        int size = index_list.Count - 1;
        if (size == 0)
        {
            MessageBox.Show("SDANN,至少要有一个时域区间（≥5分钟）");
            return -1;
        }
     
      
        for (int i = 0; i < index_list.Count-1; i++)
        {
            double temp = RR_Mean(list, (int)index_list[i], (int)index_list[i + 1]);
            mean_rr_list.Add(temp);
        }

        double average = 0;
        for (int i = 0; i < mean_rr_list.Count; i++)
        {
            average += (double)mean_rr_list[i];
        }

        average /= mean_rr_list.Count;

        double sum = 0;
        for (int i = 0; i < mean_rr_list.Count; i++)
        {
            double temp = (double)mean_rr_list[i] - average;
            temp *= temp;
            sum += temp;
        }

        sum /= mean_rr_list.Count;

        return Math.Sqrt(sum);
    }

    //相邻窦性搏动RR间期差异的均方根(RMSSD)

    public static double RMSSD(ArrayList list)
    {
      
        double sum=0;

        for (int i = 0; i < list.Count - 2; i++)
        {
            // The second difference of positions equals the difference between two successive RR
            // intervals; the "* 2" turns it into milliseconds.
            double temp = ((int)list[i + 2] - 2 * (int)list[i + 1] + (int)list[i])*2;
            temp *= temp;
            sum += temp;
        }

        // Fewer than three peaks makes the divisor zero or negative and the result NaN or wrong.
        sum /= list.Count - 2;

        sum = Math.Sqrt(sum);

        return sum;

    
    }

    //相邻窦性心动RR间期差值的标准差（SDSD）
    public static double SDSD(ArrayList list)
    {
        double sum = 0;
        for (int i = 0; i < list.Count - 2; i++)
        {
            double temp = ((int)list[i + 2] - 2 * (int)list[i + 1] + (int)list[i])*2;
            sum += temp;
        }

        // Mean successive difference, subtracted below so this is an SD rather than an RMS.
        sum /= list.Count - 2;

        double sum2 = 0;
        for (int i = 0; i < list.Count - 2; i++)
        {
            double temp = ((int)list[i + 2] - 2 * (int)list[i + 1] + (int)list[i]) * 2;
            double temp2 = temp-sum;
            temp2 *= temp2;
            sum2 += temp2;
        }

        sum2 /= list.Count - 2;

        sum2 = Math.Sqrt(sum2);

        return sum2;
    }

    //RR间期差值大于50毫秒的心动个数为NN50，NN50占全部心动总数的百分比（pNN50）
    //即相邻窦性心动RR间期大于50ms的个数 pNN50
    public static int PNN50(ArrayList list)
    {
        int count = 0;
        for (int i = 0; i < list.Count - 2; i++)
        {
            // Successive difference in raw samples; 25 samples is 50 ms at 500 Hz, so no doubling
            // is applied here.
            int temp = (int)list[i + 2] - 2 * (int)list[i + 1] + (int)list[i];
            if (temp > 25 || temp < -25)
                count++;
        }

        double ans = count * 1.0 / (list.Count - 2);

        // Percentage truncated toward zero, so 12.9 % is returned as 12.
        return (int)(ans * 100);
    }


    /**
     * 3.8 SDANN and SDNN Indexes
     * For the computation of both these SDNN indexes, the total recording is divided into
     * successive segments of 5 min; the mean of the intervals within each segment is then
     * computed. At the end of the recording, you now have a time series of 5-minute mean
     * intervals, which can be processed by spectral methods (see Section 17.1); its lowfrequency (LF) components are markedly dependent on endogenous and exogenous
     * influences that slow down heart rate. On this means sequence you can then define two
     * measurements: the SDANN index and the SDNN index. 2
     * - The SDANN index is the SD of the average intervals. A high SDANN value documents
     * lasting variation in the average heart rate(Ori et al)
     * 
     * -The SDNN index is the mean of the SDs of all normal intervals. A high SDNN index
     * reflects overall variability but is dominated by the short-term (i.e., high-frequency(HF))
     * component (Tapanainen et al )
     * 
     * */
}
