/*
 * Writes the first len values of data through sw, one integer per line; len must not exceed data's
 * length.
 */
using System.Windows.Forms;

public class Save_Diagnose : save_file
{
    int[] data;
    int len;
    public Save_Diagnose(string filter, int[] _data, int _len)
        : base(filter)
    {
        data = _data;
        len = _len;
    }

    public override void doSave()
    {
        for (int i = 0; i < len; i++)
        {
            sw.WriteLine(data[i].ToString());
        }
        sw.Flush();
    }
}
