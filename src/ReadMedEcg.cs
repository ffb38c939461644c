/*
 * Builds a text summary of a saved ECG file in info: nine header strings, the sample count, up to
 * 20 samples and the trailing string.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

public class ReadMedEcg : open_file
{
    public string info;
    public ReadMedEcg(string filter)
        : base(filter)
    {

    }

    public override void doOpen()
    {
        for (int i = 0; i < 9; i++)
            info += br.ReadString() + "\n";
        int size = br.ReadInt32();
        info += String.Format("数据长度{0} \n", size);
        if (size > 0)
        {
            // The first 20 samples, or all of them when there are fewer.
            for (int i = 1; i <= 20 && i <= size; i++)
            {
                double a = br.ReadDouble();
                info += String.Format("{0}  value is {1} \n", i, a);
            }
            // Skips the other samples so the trailing string is read at its offset; with size 5
            // the bound is -15 and none are skipped.
            for (int i = 1; i <= size - 20; i++)
                br.ReadDouble();
        }
        info += br.ReadString() + "\n";
    }



}
