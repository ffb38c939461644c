/*
 * Drives a USB ECG capture through the FTD2XX_NET FTDI wrapper. ft245 finds a device by its
 * description, opens it and sets 115200 baud, 8 data bits, one stop bit, no parity and RTS/CTS
 * flow control; ftStatus holds the result of the latest call that stores it, and OK() reads it.
 * getData adds the capture: sendStart writes a 9-byte start command and starts a 10 ms timer whose
 * ticks drain the device into a ring buffer, cut it into 7-byte frames, append one value per frame
 * to list and extend the moving-average filterList. init_external must run first, since it
 * supplies list, filterList and the status label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Timers;
using System.Threading;
using FTD2XX_NET;


public class ft245
{
	/// <summary>
	/// Replaced by each init_usb and GetDeviceDescription call; write, the timer reads and close
	/// act on whichever instance is current.
	/// </summary>
	public FTDI device;
	protected FTDI.FT_STATUS ftStatus;
    public bool status;
    uint num_bytes;

    public ft245(string description)
    {
		status = init_usb(description);
        num_bytes = 0;
    }


    public ft245()
    {
    }

    /// <summary>
    /// Returns false when no device is listed, no description matches, or the open fails; a match
    /// already flagged open (Flags 1) returns true after a message, without opening anything.
    /// </summary>
    protected bool init_usb(string description)
    {
        // A device still held from before (a reconnect) is closed before it is replaced.
        if (device != null) device.Close();
        device = new FTDI();
        //初始化USB设备
        uint num_dev_ = 0;
        int id = -1;
        ftStatus = device.GetNumberOfDevices(ref num_dev_);
        if (!OK() || num_dev_ == 0)
        {
            return false;
        }
        FTDI.FT_DEVICE_INFO_NODE[] device_list = new FTDI.FT_DEVICE_INFO_NODE[num_dev_];
        device.GetDeviceList(device_list);

        if (OK())
        {
            for (int i = 0; i < num_dev_; i++)
            {
                if (device_list[i].Description.ToString() == description)
                {
                    id = i;
                    if (device_list[i].Flags == 1)
                    {
                        MessageBox.Show("Device already opened.");
                        return true;
                    }
                    break;
                }
            }
        }

        if (id < 0)
        {
            MessageBox.Show("id<0无法找到设备");
            return false;
        }
        ftStatus = device.OpenByDescription(device_list[id].Description);
        if (!OK())
        {
            MessageBox.Show( String.Format("打开{0}失败,{1}",device_list[id].Description, ftStatus.ToString()));
            return false;
        }

        //初始化USB接口

        if (OK())
        {
            // The results of these Set calls are not stored, so ftStatus still holds the open
            // result; reads wait up to 5000 ms.
            device.SetBaudRate(115200); 
            device.SetDataCharacteristics(FTDI.FT_DATA_BITS.FT_BITS_8, FTDI.FT_STOP_BITS.FT_STOP_BITS_1, FTDI.FT_PARITY.FT_PARITY_NONE);
            device.SetFlowControl(FTDI.FT_FLOW_CONTROL.FT_FLOW_RTS_CTS, 0x11, 0x13);
            device.SetTimeouts(5000, 0);
        }
        // Either branch below returns true, so reaching this point always reports success.
        status = true;
        if (!OK()) { return true; }
        return true;
    }

    //设备联动测试
    public string GetDeviceDescription()
    {
        // Lists the connected devices through a fresh FTDI and reports which known descriptions
        // are present: "TWO" for both, the single description for one, and the string "NULL" when
        // neither is listed or the count or list call fails.
        device = new FTDI();
        uint num_dev_ = 0;
        ftStatus = device.GetNumberOfDevices(ref num_dev_);
        if (!OK() || num_dev_ == 0)
        {
            return "NULL";
        }
        FTDI.FT_DEVICE_INFO_NODE[] device_list = new FTDI.FT_DEVICE_INFO_NODE[num_dev_];
        device.GetDeviceList(device_list);

        if (OK())
        {
            bool bECG01 = false;
            bool bHRV01 = false;

            for (int i = 0; i < num_dev_; i++)
            {
                if (device_list[i].Description.ToString() == "ECG-01A")
                {
                    bECG01 = true;
                }
                else if(device_list[i].Description.ToString() == "HRV-01A")
                {
                    bHRV01 = true;
                }
            }
            if(bECG01 && bHRV01)
            {
                return "TWO";
            }
            else if (bECG01)
                return "ECG-01A";
            else if (bHRV01)
                return "HRV-01A";
            else
                return "NULL";
        }
        return "NULL";
    }

    public void SetBaudRate(uint rate)
    {
        if (OK())
            device.SetBaudRate(rate);
    }

    public bool OK(){
        return ftStatus == FTDI.FT_STATUS.FT_OK;
    }

    /// <summary>
    /// Returns the byte count the driver reports; a failed call also sets status false, and a short
    /// write shows a message but is returned as is, with no retry.
    /// </summary>
    public uint write(System.Byte[] buffer, int num)  
    {
        ftStatus = device.Write(buffer, num, ref num_bytes);
        if (!OK())
        {
            status = false;
            return num_bytes;
        }
        else if (num_bytes < num)
        {
            MessageBox.Show("命令没有全部写入");
            return num_bytes;
        }
        else
            return num_bytes;
    }


}

public class getData:ft245
{
    /// <summary>
    /// Serves both as an (index, value) pair and as the comparer that orders pairs by value, so one
    /// instance can be passed to ArrayList.Sort; comparing another type throws an
    /// InvalidCastException.
    /// </summary>
    public class data_couple : System.Collections.IComparer  
    {  
        public data_couple() { }
        public data_couple(int i, double d)
        {
            index = i;
            data = d;
        }

        public int Compare(object x1, object y1)
        {
            data_couple c1 = (data_couple)x1;
            data_couple c2 = (data_couple)y1;
            return (c1.data.CompareTo(c2.data));//根据data值进行排序
        }

        public int index;
        public double data;
    }

    byte[] start;
    byte[] stop;

    System.Windows.Forms.Timer recTimer;
    public System.Windows.Forms.Timer exTimer;

    ArrayList list;//数据列表
    ArrayList filterList;//滤波处理后的数据列表

    public ArrayList diffList;//数据微分之后的值
    public ArrayList diff2List;//数据微分之后的值
    public ArrayList new_diff2List;//数据微分之后的值
    public ArrayList filterDiffList;//数据微分之后的值,滤波

    public ArrayList sectionList;

    public ArrayList proList;
    public ArrayList min_list;
    public ArrayList index_list;

    System.Windows.Forms.ToolStripStatusLabel frmNotify;
    HRV_alpha.Form1 parent;

    int window_size = 3;
    int window_size2 = 2;
    public int section_size = 375;
    /// <summary>
    /// find_hr skips the first 2500 filtered values and waits until 2505 exist.
    /// </summary>
    public int start_index = 2500;
    public int heart_rate = 0;
    public int process_size = 3000;
    public int diff_index = 0;

    /// <summary>
    /// Ring buffer length; bufIndex and procIndex count bytes ever received and parsed, and are
    /// reduced modulo size only when indexing convBuf.
    /// </summary>
    int size;//接收缓冲区长度
    byte[] recBuf;
    byte[] convBuf;
    long bufIndex;//读取到的长度
    long procIndex;//处理到的长度

    public getData(string description, HRV_alpha.Form1 _parent)
        : base(description)
    {
        start = new System.Byte[9] { 0x55, 0x55, 0x01, 0x01, 0x00, 0x00, 0xCC, 0xAA, 0xAA };
        stop = new System.Byte[9] { 0x55, 0x55, 0x01, 0x00, 0x00, 0x00, 0xCC, 0xAA, 0xAA };
        recTimer = new System.Windows.Forms.Timer();
        recTimer.Interval = 10;
        recTimer.Tick += new EventHandler(recTimer_Tick);

        exTimer = new System.Windows.Forms.Timer();
        exTimer.Interval = 2000;
        exTimer.Tick += new EventHandler(exTimer_Tick);


        size = 5000;
        recBuf = new byte[size];
        convBuf = new byte[size];

        diffList = new ArrayList();
        filterDiffList = new ArrayList();
        sectionList = new ArrayList();
        proList = new ArrayList();
        diff2List = new ArrayList();
        new_diff2List = new ArrayList();
        min_list = new ArrayList();
        index_list = new ArrayList();
        resetIndex();
        parent = _parent;
    }

    protected void reconnect()
    {
        //重新连接设备，开始显示
        if (!OK())
        {
            // Rebinds device to a fresh FTDI opened on the "ECG-01A" description, the only
            // device the capture runs with.
            init_usb("ECG-01A");

        }
        if (OK())
        {
            frmNotify.Text = "设备连接成功";
        }
        else
            frmNotify.Text = "设备连接故障";
    }

    /// <summary>
    /// Must run before sendStart or any tick, as list, filterList and frmNotify are set only here;
    /// the lists are shared, so the caller sees each appended sample.
    /// </summary>
    public void init_external(ArrayList _list, ArrayList _filterList, 
      System.Windows.Forms.ToolStripStatusLabel _form)
    {
        list = _list;
        filterList = _filterList;
        frmNotify = _form;
    }


    public void resetIndex()
    {
        bufIndex = 0;
        procIndex = 0;
    }


    /// <summary>
    /// Clears the derived lists and starts exTimer; list itself is kept, so sendStart clears it
    /// first to keep filterList aligned with list.
    /// </summary>
    public void resetEx()
    {
        filterList.Clear();
        diffList.Clear();
        filterDiffList.Clear();
        sectionList.Clear();
        exTimer.Start();
        heart_rate = 0;
        diff_index = 0;
    }

    /// <summary>
    /// Centred moving average over 2*window_size+1 = 7 samples: filterList[k] is the mean of
    /// list[k] to list[k+6], so it sits on list[k+3]. Nothing happens until list holds more than 7
    /// samples; with 10, the first pass fills centres 3 to 6, giving 4 values.
    /// </summary>
    private void doFilter()
    {
        //滤波

        if (list.Count <= 2 * window_size+1)//控制array同步
            return;
        //初次进行滤波
        if (filterList.Count == 0)
        {
            int size = list.Count;
            for (int i = window_size; i < size - window_size; i++)
            {
                double tmp = 0;
                for (int j = i - window_size; j <= i + window_size; j++)
                {
                    tmp += (double)list[j];
                }
                tmp /= (2 * window_size + 1);
                filterList.Add(tmp);
            }
        }
        //再次进行滤波
        else
        {
            // Resumes at the next centre, filterList.Count+3; the test holds only when that
            // centre's last neighbour, filterList.Count+6, is already in list, which keeps the
            // alignment.
            int oldSize = filterList.Count - 1;
            int size = list.Count - 1;
            if (size - (oldSize + window_size) > window_size)
            {
                int start = oldSize + window_size + 1;
                for (int i = start; i <= size - window_size; i++)
                {
                    double tmp = 0;
                    for (int j = i - window_size; j <= i + window_size; j++)
                    {
                        tmp += (double)list[j];
                    }
                    tmp /= (2 * window_size + 1);
                    filterList.Add(tmp);
                }
            }
        }
    }

    /// <summary>
    /// diffList[k] is the second difference f[i]+f[i+2]-2*f[i+1] of filterList at i =
    /// start_index+k, extended on each call from where it stopped; values 1, 3, 2 give -3.
    /// </summary>
    public void find_hr()
    {
        //find R peak

        if (filterList.Count < start_index + 5) 
            return;

        if (diffList.Count == 0)
        {
            for (int i = start_index; i < filterList.Count - 2; i++)
            {
                double diff = (double)filterList[i + 2] + (double)filterList[i] - 2 * (double)filterList[i + 1];
                diffList.Add(diff);
            }
        }
        else
        {
            int oldSize = diffList.Count;
            for (int i = start_index + oldSize; i < filterList.Count - 2; i++)
            {
                double diff = (double)filterList[i + 2] + (double)filterList[i] - 2 * (double)filterList[i + 1];
                diffList.Add(diff);
            }
        }
    }


    /// <summary>
    /// Looks between index_list[sub] and index_list[sub+1], each moved 100 inward, and when more
    /// than 200 positions remain inserts the proList index with the largest value after sub; for
    /// 1000 and 1500 it searches 1100 to 1399.
    /// </summary>
    private void insertAt(int sub)
    {
        int sindex = (int)index_list[sub];
        int bindex = (int)index_list[sub + 1];

        sindex += 100;
        bindex -= 100;

        ArrayList newList = new ArrayList();

        if ((bindex - sindex) > 200)
        {
            for (int i = sindex; i < bindex; i++)
            {
                data_couple c = new data_couple();
                c.index = i;
                c.data = (double)proList[i];
                newList.Add(c);
            }


            data_couple dc = new data_couple();
            newList.Sort(dc);
            int index_ = ((data_couple)newList[newList.Count - 1]).index;

            index_list.Insert(sub + 1, index_);


        }

    }

    private void recTimer_Tick(object sender, EventArgs e)
    {
        uint nbytes_available = 0;
        uint nbytes_read = 0;
        ftStatus = device.GetRxBytesAvailable(ref nbytes_available);
        ftStatus = device.Read(recBuf, nbytes_available, ref nbytes_read);

        if (!OK())
        {
            //可能是连接中断
            status = false;
            frmNotify.Text = "设备连接故障";
            return;
        }
        //写入缓冲区
        for (int i = 0; i < nbytes_read; i++)
        {
            // Bytes go in at the absolute count modulo size, so the buffer wraps after 5000 bytes.
            convBuf[bufIndex % size] = recBuf[i];
            bufIndex++;
        }

        // A frame is 7 bytes: 0x55 0x55, three data bytes, 0xAA 0xAA; on a mismatch the scan moves
        // one byte on to resynchronise, and a partial frame waits for the next tick.
        while (bufIndex - procIndex >= 7)
        {
            if (convBuf[procIndex % size] == 0x55 && convBuf[(procIndex + 1) % size] == 0x55
                && convBuf[(procIndex + 5) % size] == 0xAA && convBuf[(procIndex + 6) % size] == 0xAA)
            {
                byte lb = convBuf[(procIndex + 2) % size];
                byte mb = convBuf[(procIndex + 3) % size];
                byte hb = convBuf[(procIndex + 4) % size];
                int[] data = new int[1];
                double ecg = 0;
                // The three bytes form a 24-bit two's-complement value with lb as its top byte;
                // when its high bit is set, 0xFF fills the int's top byte to extend the sign, so
                // on little-endian hardware lb=mb=hb=0xFF gives -1.
                if ((lb & 0x80) > 0)
                {
                    byte[] b = new byte[4] { hb, mb, lb, 0xFF };
                    System.Buffer.BlockCopy(b, 0, data, 0, 4);
                    ecg = (data[0] * 5000.0) / (16777216 * 5.50);
                }
                else
                {
                    byte[] b = new byte[4] { hb, mb, lb, 0x00 };
                    System.Buffer.BlockCopy(b, 0, data, 0, 4);
                    ecg = (data[0] * 5000.0) / (16777214 * 5.50);
                }

                //ECG显示原始采集数据
                list.Add(ecg);
                procIndex += 7;//7个字节
            }
            else
            {
                procIndex++;
            }

        }
        //filterList从list中产生，方便数据计算
        doFilter();

        //滤波,list固定，filterList逐渐增加
    }

    private void exTimer_Tick(object sender, EventArgs e)
    {
        //提示连接中断
        check_connectivity();
    }

    /// <summary>
    /// Shows the stored status of the last call that set it; the device itself is not queried.
    /// </summary>
    public void check_connectivity()
    {
        if (OK())
        {
            frmNotify.Text = "设备连接成功";
        }
        else
            frmNotify.Text = "设备连接故障";
    }

    public void enableTimer()
    {
        recTimer.Start();
    }

    public void disableTimer()
    {
        recTimer.Stop();
    }

    /// <summary>
    /// Order matters: reconnect rebinds device before anything is written, resetIndex drops
    /// unparsed bytes of an earlier run, and list is cleared before resetEx so filtering restarts
    /// from the new samples.
    /// </summary>
    public void sendStart()
    {
        reconnect();

        resetIndex();
        list.Clear();
        resetEx();
        write(start, 9);
        enableTimer();
    }

    public void sendStop()
    {

        write(stop, 9);
        disableTimer();
        exTimer.Stop();
        heart_rate = 0;
    }

    public void close()
    {
        //关闭设备
        device.Close();
    }


}
