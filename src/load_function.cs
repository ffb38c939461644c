/*
 * Loads a recording into a PatientInfo shared with the caller. LoadHRV's doOpen reads a
 * BinaryReader stream whose leading string picks the layout: single-channel files carry a version,
 * seven text fields and doubles; five-channel files add sample rate, speed, gain and channel count
 * and are decimated; both may end with a block of analysis values. Wave files take another path:
 * the base open first calls doWavOpen(fileName, ref bits), which parses the header, and only for
 * 16-bit samples then opens a reader and calls doWavOpen(). init_ext must supply tmpInfo before
 * any open.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;


/// <summary>
/// One loaded recording: header strings, samples in list, recording parameters and, when the file
/// carries analysis data, the int values of that block in rrlist; LoadHRV fills the instance passed
/// to its init_ext.
/// </summary>
public class PatientInfo
{
    public ArrayList list;
    public string CheckID;
    public string ID;
    public string Name;
    public string gender;
    public string birth;
    public string symptom;
    public string date;
    /// <summary>
    /// Filled only by ReadAnalysisData, which clears it first.
    /// </summary>
    public ArrayList rrlist;
    /// <summary>
    /// Both flags are set together, only when the analysis block holds at least one value, and each
    /// doOpen clears them.
    /// </summary>
    public bool FoundPeak;
    public bool banalysis;

    public string szDataMark;
    public string szVersion;
    /// <summary>
    /// 500 after a single-channel load; five-channel files supply it, with 0 read as 1500.
    /// </summary>
    public int szSampelPl;
    public double szGoSpeed;
    public double szSignalGain;
    public int szChannelNumber;

    //ecg-12导联最大值与最小值
    public double dMaxV;
    public double dMinV;

    public PatientInfo()
    {
        list = new ArrayList();
        rrlist = new ArrayList();
    }

}

public class LoadHRV : open_file
{
    private const string ERRFILENOTEXITS = "File is Not Exits.";
    private const string ERRFILEISNOTWAVE = "File is not Wava.";

    /// <summary>
    /// Mirrors the 44-byte PCM wave header field by field: riff at 0, file_len 4, wave 8, fmt 12,
    /// NI1 16, format_type 20, Channels 22, frequency 24, trans_speed 28, dataBlock 32, sample_bits
    /// 34, data 36, wav_len 40.
    /// </summary>
    struct HeaderType
    {
        public System.Byte[] riff;
        public uint file_len;
        public System.Byte[] wave;

        public System.Byte[] fmt;
        public uint NI1;
        public System.UInt16 format_type;
        public System.UInt16 Channels;
        public uint frequency;
        public uint trans_speed;
        public System.UInt16 dataBlock;
        public System.UInt16 sample_bits;

        public System.Byte[] data;
        public uint wav_len;
    }

    HeaderType wavHander;
    public LoadHRV(string filter) : base(filter)
    {
        
    }
    /// <summary>
    /// Holds the 44 header bytes read by readWav.
    /// </summary>
    byte[] buff = new byte[44];
    /// <summary>
    /// Sample bytes that follow the header, sized from the header's data length.
    /// </summary>
    byte[] databuff;
    public PatientInfo tmpInfo;
    public void init_ext(PatientInfo _info)
    {
        tmpInfo = _info;
    }

    /// <summary>
    /// An unrecognised mark reads nothing more and leaves list, the text fields and rrlist from any
    /// earlier load in place.
    /// </summary>
    public override void doOpen()
    {
        //读数据
        //读入字符串
        string head = "";
        // Cleared up front so a file without analysis data does not inherit the flags from a
        // previous open.
        tmpInfo.banalysis = false;
        tmpInfo.FoundPeak = false;
        head = br.ReadString();
        tmpInfo.szDataMark = head;
        if (head == "SolmeNo Inc ECG")
        {
            readSingleChannelECG();
            // Set after reading, since this layout stores no rate.
            tmpInfo.szSampelPl = 500;
        }
        else if (head == "SolmeNo Inc Five Channels ECG")
        {
            readFiveChannelsECG();
        }
    }

    public void readFiveChannelsECG()
    {
        string head = "";
        // Field order must match the writer: version, check ID, ID, name, gender, birth, symptom,
        // date.
        head = br.ReadString();
        tmpInfo.CheckID  = br.ReadString();
        tmpInfo.szVersion = head;
        tmpInfo.ID = br.ReadString();
        tmpInfo.Name = br.ReadString();
        tmpInfo.gender = br.ReadString();
        tmpInfo.birth = br.ReadString();
        tmpInfo.symptom = br.ReadString();
        tmpInfo.date = br.ReadString(); 

        tmpInfo.szSampelPl = br.ReadInt32();
        if (tmpInfo.szSampelPl == 0)
        {
            tmpInfo.szSampelPl = 1500;//旧版本文件没有保存
        }
        // Samples are decimated to 500 Hz; 1500 gives rate 3, keeping every third value. A rate
        // below 500 keeps every value.
        int rate = Math.Max(1, tmpInfo.szSampelPl / 500);
        tmpInfo.szGoSpeed = br.ReadDouble();
        tmpInfo.szSignalGain = br.ReadDouble();
        tmpInfo.szChannelNumber = br.ReadInt32();
        // size counts stored samples before decimation; each one is read so the stream stays
        // positioned for the analysis block.
        int size=br.ReadInt32();

        tmpInfo.list.Clear();
        for (int i = 0; i < size; i++)
        {
            double tmpv = br.ReadDouble();
            if((i%rate)==0)
            {
                tmpInfo.list.Add(tmpv);
            }
            
           
        }
        ReadAnalysisData();

    }
    public void readSingleChannelECG()
    {

        string head = "";
        head = br.ReadString();
        tmpInfo.CheckID = br.ReadString();
        tmpInfo.szVersion = head;
        tmpInfo.ID = br.ReadString();
        tmpInfo.Name = br.ReadString();
        tmpInfo.gender = br.ReadString();
        tmpInfo.birth = br.ReadString();
        tmpInfo.symptom = br.ReadString();
        tmpInfo.date = br.ReadString();
        // The count is followed by exactly that many doubles, as SaveMedEcg writes them.
        int size = br.ReadInt32();

        tmpInfo.list.Clear();
        for (int i = 0; i < size; i++)
        {
            double tmpv = br.ReadDouble();
            tmpInfo.list.Add(tmpv);
        }
        ReadAnalysisData();

    }


    /// <summary>
    /// Expects a string after the samples: the marker starts a count and that many int32 values;
    /// any other string, such as the "Finish" SaveMedEcg writes, leaves rrlist empty. A stream
    /// ending here makes ReadString throw, which open shows in a message box.
    /// </summary>
    private void ReadAnalysisData()
    {
        string head;
        tmpInfo.rrlist.Clear();
        head = br.ReadString();
        if (head == "This data is analyzed")
        {
            //从数据文件hrv中读取RR Interval数值
            int rrcount = br.ReadInt32();
            if (rrcount > 0)
            {
                tmpInfo.FoundPeak = true;
                tmpInfo.banalysis = true;
            }
            for (int i = 0; i < rrcount; i++)
            {
                int index = br.ReadInt32();
                tmpInfo.rrlist.Add(index);
            }
        }
    }

    /// <summary>
    /// Reads a fixed 44-byte header, taking the data chunk to start right after a 16-byte fmt
    /// chunk; only nDataBytes steers the read. Each 16-bit sample is divided by 10000, so 2500
    /// becomes 0.25.
    /// </summary>
    public override  void doWavOpen()
    {


        int RIFFID;
        int fileLen;
        int WAVID;
        int FmtID;
        int FmtLen;
        int wFormatTag;

        int nChannels;
        int nSamplesPerSec;
        int nAVGBytesPerSec;
        int nBlockAlign;

        short nBitPerSample;

        int DataID;
        int nDataBytes;

        RIFFID = br.ReadInt32();
        fileLen = br.ReadInt32();
        WAVID = br.ReadInt32();
        FmtID = br.ReadInt32();
        FmtLen = br.ReadInt32();
        wFormatTag = br.ReadInt16();

        nChannels = br.ReadInt16();
        nSamplesPerSec = br.ReadInt32();
        nAVGBytesPerSec = br.ReadInt32();
        nBlockAlign = br.ReadInt16();

        nBitPerSample = br.ReadInt16();

        DataID = br.ReadInt32();
        nDataBytes = br.ReadInt32();

        //文件大小
        int size = (nDataBytes / 2);
        //将数据写入数组
        tmpInfo.list.Clear();
        for (int i = 0; i < size; i++)
        {
            double tmpv = br.ReadInt16();
            tmpv /= 10000;
            tmpInfo.list.Add(tmpv);
        }
    }


    /// <summary>
    /// Decides by the header's bit depth: 8-bit data is loaded here, 16-bit leaves list untouched
    /// so open reads it through doWavOpen(), and other depths show a message. Exceptions from
    /// readWav reach open's catch.
    /// </summary>
    public override void doWavOpen(string fileName, ref ushort bits)
    {
        InitialStruct();
        bool bfix = false;
        bfix =  readWav(fileName, ref bits);
        if (bfix == false)
        {
            MessageBox.Show(".wav文件打开失败");
        }
        else
        {
            int tmplen = 0;
            if (bits == 8)
            {
                tmplen = databuff.Length;
                if (tmplen > 0)
                {
                    //读取wav文件数据
                    tmpInfo.list.Clear();
                    // 8-bit samples are unsigned, so the mean is removed before scaling by 0.075:
                    // bytes 100 and 140 have mean 120 and give -1.5 and 1.5.
                    double average = 0;
                    for (int k = 0; k < tmplen; k++)
                    {
                        average += Convert.ToDouble(databuff[k]);
                    }
                    average = average / databuff.Length;
                    for (int i = 0; i < tmplen; i++)
                    {
                        double tmpv = (Convert.ToDouble(databuff[i])-average)*0.075;
                        tmpInfo.list.Add(tmpv);
                    }
                }
            }
            else if (bits == 16)
            {
                return;
            }
            else
            {
                MessageBox.Show(".wav文件打开失败！");
            }
        }
    }

    private void InitialStruct()
    {
        wavHander.riff = new byte[4];
        wavHander.wave = new byte[4];
        wavHander.fmt = new byte[4];
        wavHander.data = new byte[4];
    }

    /// <summary>
    /// Writes a header for mono 16-bit PCM at 8000 Hz into the first 44 bytes of databuff, with
    /// file_len set to the whole buffer length and wav_len to it minus 44; databuff must already
    /// hold at least 44 bytes.
    /// </summary>
    private bool InitHeader()
    {
        wavHander.riff = System.Text.Encoding.ASCII.GetBytes("RIFF");
        wavHander.file_len = (uint)databuff.Length;
        wavHander.wave = System.Text.Encoding.ASCII.GetBytes("WAVE");
        wavHander.fmt = System.Text.Encoding.ASCII.GetBytes("fmt ");
        wavHander.NI1 = 16;
        wavHander.format_type = 1;
        wavHander.Channels = 1;
        wavHander.frequency = 8000;
        wavHander.trans_speed = 16000;
        wavHander.dataBlock = 2;
        wavHander.sample_bits = 16;
        wavHander.data = System.Text.Encoding.ASCII.GetBytes("data");
        wavHander.wav_len = (uint)(databuff.Length - 44);

        System.Text.Encoding.ASCII.GetBytes(System.Text.Encoding.ASCII.GetString(wavHander.riff), 0, 4, databuff, 0);

        byte[] bytedata;
        bytedata = System.BitConverter.GetBytes(wavHander.file_len);
        System.Array.Copy(bytedata, 0, databuff, 4, 4);
        System.Text.Encoding.ASCII.GetBytes(System.Text.Encoding.ASCII.GetString(wavHander.wave), 0, 4, databuff, 8);
        System.Text.Encoding.ASCII.GetBytes(System.Text.Encoding.ASCII.GetString(wavHander.fmt), 0, 4, databuff, 12);

        bytedata = System.BitConverter.GetBytes(wavHander.NI1);
        System.Array.Copy(bytedata, 0, databuff, 16, 4);
        bytedata = System.BitConverter.GetBytes(wavHander.format_type);
        System.Array.Copy(bytedata, 0, databuff, 20, 2);
        bytedata = System.BitConverter.GetBytes(wavHander.Channels);
        System.Array.Copy(bytedata, 0, databuff, 22, 2);

        bytedata = System.BitConverter.GetBytes(wavHander.frequency);
        System.Array.Copy(bytedata, 0, databuff, 24, 4);
        bytedata = System.BitConverter.GetBytes(wavHander.trans_speed);
        System.Array.Copy(bytedata, 0, databuff, 28, 4);
        bytedata = System.BitConverter.GetBytes(wavHander.dataBlock);
        System.Array.Copy(bytedata, 0, databuff, 32, 2);
        bytedata = System.BitConverter.GetBytes(wavHander.sample_bits);
        System.Array.Copy(bytedata, 0, databuff, 34, 2);
        System.Text.Encoding.ASCII.GetBytes(System.Text.Encoding.ASCII.GetString(wavHander.data), 0, 4, databuff, 36);
        bytedata = System.BitConverter.GetBytes(wavHander.wav_len);
        System.Array.Copy(bytedata, 0, databuff, 40, 4);
        return true;
    }

    /// <summary>
    /// Throws if the file is missing, shorter than 44 bytes, or not RIFF; returns false only when
    /// the data buffer cannot be made or read, and then the file is closed as well.
    /// </summary>
    private bool readWav(String filepath, ref ushort bits)
    {
       
        String filename = filepath;
        if (!File.Exists(filename))
        {
            throw new System.Exception(ERRFILENOTEXITS);
        }
        FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None);
        if (fs == null || fs.Length < 44)
        {
            fs.Close();
            throw new System.Exception(ERRFILEISNOTWAVE);
        }
        fs.Read(buff, 0, 44);

        bits = 0;
        if(!fixedData(buff, ref bits))
        {
            fs.Close();
            throw new System.Exception(ERRFILEISNOTWAVE);
        }
        //得到wav信息
        try
        {
            // The data length comes from the header at offset 40; on a shorter file Read returns
            // fewer bytes than asked and the unread tail of databuff stays zero.
            databuff = new byte[wavHander.wav_len];
            fs.Read(databuff, 0, databuff.Length);
            return true;
        }
        catch
        {
            return false;
        }
        finally
        {
            fs.Close();
        }
    }

    /// <summary>
    /// Only the RIFF tag is checked; the other fields are copied as found, assuming the 44-byte
    /// layout with the data chunk at offset 36, and bits takes sample_bits from offset 34.
    /// </summary>
    private bool fixedData(Byte[] pbuff, ref ushort bits)
    {
        System.Array.Copy(pbuff, 0, wavHander.riff, 0, 4);
        if (System.Text.Encoding.ASCII.GetString(wavHander.riff) != "RIFF") return false;
        wavHander.file_len = System.BitConverter.ToUInt32(pbuff, 4);
        System.Array.Copy(pbuff, 8, wavHander.wave, 0, 4);
        System.Array.Copy(pbuff, 12, wavHander.fmt, 0, 4);
        wavHander.NI1 = System.BitConverter.ToUInt32(pbuff, 16);
        wavHander.format_type = System.BitConverter.ToUInt16(pbuff, 20);
        wavHander.Channels = System.BitConverter.ToUInt16(pbuff, 22);
        wavHander.frequency = System.BitConverter.ToUInt32(pbuff, 24);
        wavHander.trans_speed = System.BitConverter.ToUInt32(pbuff, 28);
        wavHander.dataBlock = System.BitConverter.ToUInt16(pbuff, 32);
        wavHander.sample_bits = System.BitConverter.ToUInt16(pbuff, 34);
        System.Array.Copy(pbuff, 36, wavHander.data, 0, 4);
        wavHander.wav_len = System.BitConverter.ToUInt32(pbuff, 40);
        bits = wavHander.sample_bits;
        return true;
    }


}
