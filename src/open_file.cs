/*
 * Base for file loaders: open shows a file dialog, then either hands a .wav file to
 * doWavOpen(fileName, ref bits) and, for 16-bit data, reopens it through a BinaryReader for
 * doWavOpen(), or opens any other file and calls doOpen. Subclasses read through br, which is
 * closed after those calls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

public class open_file
{
    FileStream fs = null; //文件指针
    public BinaryReader br = null;
    OpenFileDialog ow = null;


    public open_file(string filter)
    {
        ow = new OpenFileDialog();//变量初始化
        ow.Filter = filter;

    }


    //具体存储操作
    public virtual void doOpen()
    {

    }
    //最后完成的操作
    public virtual void doFinally()
    {

    }

    public virtual void doWavOpen()
    {

    }

    public virtual void doWavOpen(string fileName, ref ushort bits)
    {

    }

    /// <summary>
    /// Returns true whenever a file was chosen, even if reading failed; the only false return is
    /// cancelling the dialog or an empty path. szDataPath receives the chosen path.
    /// </summary>
    public bool open(ref string szDataPath)
    {
        if (ow.ShowDialog() == DialogResult.OK)
        {
            string FName = ow.FileName;
            if (FName.Equals(null) || FName.Equals(""))
            {
                MessageBox.Show("文件路径不能为空");
                return false;
            }
            try
            {
                //打开文件
                szDataPath = FName;
                // The extension test ignores case, so .WAV also takes this path.
                if(Path.GetExtension(FName).ToLower()==".wav")
                {
                    //获取.wav数据信息
                    ushort bits = 0;
                    doWavOpen(FName, ref bits);
                    if(bits==16)
                    {
                        fs = new FileStream(FName, FileMode.Open, FileAccess.Read, FileShare.None);
                        br = new BinaryReader(fs);
                        doWavOpen();
                    }
                }
                else
                {
                    fs = new FileStream(FName, FileMode.Open, FileAccess.Read, FileShare.None);
                    br = new BinaryReader(fs);
                    doOpen();
                }

            }
            catch (System.Exception e)
            {
                // Read errors are shown here instead of thrown, and doFinally runs whether or not
                // reading succeeded.
                MessageBox.Show(e.ToString());
            }
            finally
            {
                //最后需要完成的操作，与最先读取的数据有关
                doFinally();
                //关闭输出流
                if (fs != null)
                {
                    br.Close();
                    //关闭文件
                    fs.Close();
                }
            }
            return true;
        }
        else
            return false;


    }


}
