/*
 * Base for file writers: save asks for a path, creates or truncates the file, and calls doSave
 * with bw and sw both built over the same stream. Subclasses flush what they write, since closing
 * fs alone does not flush sw.
 */
using System.IO;
using System.Windows.Forms;

public class save_file
{
    FileStream fs = null; //文件指针
    public BinaryWriter bw = null; //二进制流  
    public StreamWriter sw = null; //文本流
    SaveFileDialog saveForm = null;


    public save_file(string filter)
    {
        saveForm = new SaveFileDialog();
        saveForm.Filter = filter;

    }


    //具体存储操作
    public virtual void doSave()
    {

    }

    //最后完成的操作
    public virtual void doFinally()
    {

    }

    public void save()
    {
        if (saveForm.ShowDialog() == DialogResult.OK)
        {
            string FName = saveForm.FileName;
            if (FName.Equals(null) || FName.Equals(""))
            {
                MessageBox.Show("文件路径不能为空");
                return;
            }
            try
            {
                //创建文件
                fs = new FileStream(FName,
                        FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                bw = new BinaryWriter(fs);
                sw = new StreamWriter(fs);

                doSave();


            }
            catch (System.Exception e)
            {
                // Errors end in a message box; save returns nothing either way.
                MessageBox.Show(e.ToString());
            }
            finally
            {
                if (fs != null)
                {
                    //关闭文件流
                    fs.Close();

                }
            }
        }

    }



}
