using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

/// <summary>
/// Writes the single-channel format that LoadHRV reads under the "SolmeNo Inc ECG" mark.
/// </summary>
public class SaveMedEcg : save_file
{
    public ArrayList list;

    string CheckID;    //检查编号
    string ID;       //样本编号  
    string Name;     //姓名
    string gender;      //性别
    string birth;       //年龄 年龄
    string symptom;     //症状 Symptom
    string date;        //日期 檢查日期  

    public SaveMedEcg(string filter)
        : base(filter)
    {

    }

    public void init_ext(ArrayList _list, string _checkID, string _ID, string _Name, string _gender, string _birth, string _symptom,
        string _date)
    {
        list = _list;
        CheckID = _checkID;
        ID = _ID;
        Name = _Name;
        gender = _gender;
        birth = _birth;
        symptom = _symptom;
        date = _date;
    }

    public override void doSave()
    {
        //写数据
        int len = list.Count;
        //写字符串
        bw.Write("SolmeNo Inc ECG");
        bw.Write("Version 1.1");
        // Strings go through BinaryWriter's length-prefixed format; a null field throws
        // ArgumentNullException.
        bw.Write(CheckID);
        bw.Write(ID);
        bw.Write(Name);
        bw.Write(gender);
        bw.Write(birth);
        bw.Write(symptom);
        bw.Write(date);
        bw.Write(len);

        for (int i = 0; i < len; i++)
        {
            bw.Write((double)list[i]);
        }

        // Occupies the trailer slot where analysed files carry "This data is analyzed", so the
        // loader reads no R-peaks back.
        bw.Write("Finish");
        bw.Flush();
    }




}
