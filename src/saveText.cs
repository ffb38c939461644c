/*
 * Writes list as text through sw: a header line, then one line per element with its index and
 * value; each element must be a boxed double.
 */
using System.Windows.Forms;
using System.Collections;

class saveText : save_file
{
    public ArrayList list;

    public saveText(string filter)
        : base(filter)
    {

    }

    public void init_ext(ArrayList _list)
    {
        list = _list;
    }

    public override void doSave()
    {
        sw.WriteLine("index====================value");
        for (int i = 0; i < list.Count; i++)
        {
            sw.WriteLine((i).ToString() + "              " + ((double)list[i]).ToString());
        }
        sw.Flush();
    }
}
