/*
 * Hosts up to three ECG channels in a scrolling plot panel. It reads samples from .medhrv or .wav
 * files into info[i].list, filters them into filtered_list, finds R peaks as ascending sample
 * indices in rrList, and draws the curve, the peaks and a drag selection over a grid. doFindPeak
 * refuses to run before doFilter, and a mouse-up only collects peaks for a channel whose peaks
 * were found; delete_R removes those collected peaks, while add_R inserts the highest filtered
 * sample in the selection as a new peak. saveAs writes raw or filtered samples, and optionally the
 * peaks, in the same binary order the readers parse, and write_images renders an RR histogram and
 * a scatter of successive RR intervals to bitmaps. Every horizontal mapping of samples treats one
 * sample as two units, with hData*hScale units spanning the plot width, and the editing operations
 * require exactly one visible channel box to be checked.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using HRV_alpha;
using RRInterval;

public class Analysis : CPainter0
{
    /// <summary>
    /// One filtered sample list per channel slot; DoingFilter fills it, and once filtered is true
    /// it replaces info[i].list for drawing, peak finding, adding peaks and saving.
    /// </summary>
    public ArrayList[] filtered_list;
    /// <summary>
    /// Per channel, R peak positions as sample indices into filtered_list; doFindPeak sorts them
    /// and add_R inserts in order, so each list stays ascending, which makes a selection's matches
    /// one contiguous run.
    /// </summary>
    public ArrayList[] rrList;
    /// <summary>
    /// Intervals, in samples, of the peaks doFindPeak keeps, for all channels in one list; it is
    /// appended to and not cleared in this class.
    /// </summary>
    public ArrayList rrIntervalList;
    /// <summary>
    /// R peak sample indices inside the current selection, filled by perform_selection and drawn in
    /// red by draw_i_tmpList.
    /// </summary>
    public ArrayList tmpList;
    /// <summary>
    /// Positions within rrList of the entries in tmpList, ascending; delete_R removes the span from
    /// its first to its last entry.
    /// </summary>
    public ArrayList remove_list;
    public PatientInfo[] info;           // 0，1，2通道数据
    /// <summary>
    /// Also the slot the next loaded file goes into; drawing and filtering only touch slots below
    /// it.
    /// </summary>
    public int list_pointer = 0;        // 记录打开通道的总数量
    /// <summary>
    /// Set by doFilter; afterwards delete_chunk refuses to cut raw data and filtered_list is what
    /// is drawn and saved.
    /// </summary>
    public bool filtered = false;
    public CheckBox[] check;             // 表示通道可见不可见
    public LoadHRV load;
    public floating frmFloat;
    public Form2 parent;
    public bool IsExternalData;
    public string szDataPath;

    /// <summary>
    /// Set per channel once doFindPeak has produced peaks; a mouse selection collects nothing for a
    /// channel without it.
    /// </summary>
    protected bool[] foundPeak;

    protected ToolStripStatusLabel status_info1;    // 提示信息
    protected ToolStripStatusLabel status_info2;    // 提示信息

    /// <summary>
    /// Pixel rows of the lowest and highest horizontal grid line, recomputed on each draw_grid call
    /// and used by the mouse-down test and the selection height.
    /// </summary>
    protected int maxwavepixY;
    protected int minwavepixY;

    protected int hData = 500;       // 横轴每刻度代表的数据数
    /// <summary>
    /// Every horizontal mapping divides by hData*hScale: with the defaults 12,500 units span
    /// CorWidth, and at two units per sample that is 6,250 samples per screen.
    /// </summary>
    public int hScale = 25;         // 横轴比例因子，每刻度表示的时间等于hData/500秒
    protected double vData = 0.1;    // 纵轴每刻度表示原始数据的大小
    /// <summary>
    /// Curves scale a value by (CorHeight/2)/(vData*vScale), so with the defaults a value of 3.0
    /// reaches the top of the plot and -3.0 the bottom.
    /// </summary>
    public int vScale = 30;         // 纵轴比例因子，每刻度表示的数值等于vData/10

    private Font cap_font;          // 标题栏字体
    private Brush cap_brush;        // 标题栏画刷
    private Pen gridPen;            // 绘图笔
    private Pen gridPen2;            // 绘图笔

    private Font markFont;          // 坐标轴上刻度数值的字体
    private Brush markBrush;        // 字体颜色

    private Font dotFont;          
    private Brush dotBrush;
    private Brush redDotBrush;

    /// <summary>
    /// Drag rectangle in control pixels; X and Width give the sample range, and Width goes negative
    /// when the drag runs leftward.
    /// </summary>
    protected Rectangle selection = new Rectangle();
    /// <summary>
    /// True only when the last left press fell inside the wave band; it gates drawing the rectangle
    /// and the red selected peaks.
    /// </summary>
    protected bool isSelect = false;

    /// <summary>
    /// Sample indices of the selection's left and right edges, set by perform_selection and reused
    /// by add_R as its search range.
    /// </summary>
    private int x1=-1, x2=-1;
    protected int node1=-1, node2=-1;

    private Pen selectPen = new Pen(Color.FromArgb(255, 255, 0, 0), 2);

    /// <summary>
    /// One pen per channel slot, in the same yellow, green and magenta as the channel check boxes.
    /// </summary>
    private Pen[] curvePen;

    public Analysis()
    {
    }

    /// <summary>
    /// Sets up layout and drawing resources first because the check boxes are placed from Xorigin,
    /// Yorigin and CorHeight, then creates the three channel slots, their hidden check boxes and
    /// the floating form, and finally hooks the mouse handlers for selection.
    /// </summary>
    public Analysis(int w, int h, bool istimer, Form2 _parent, ToolStripStatusLabel _info1, ToolStripStatusLabel _info2)
        : base(w, h, istimer)
    {
        init_coord_para();
        init_graphics();

        parent = _parent;

        list_pointer = 0;
        IsExternalData = false;

        filtered_list = new ArrayList[3];
        info = new PatientInfo[3];      // 2013-09-30三个数组
        rrList = new ArrayList[3];
        tmpList = new ArrayList();
        rrIntervalList = new ArrayList();
        remove_list = new ArrayList();
        foundPeak = new bool[3];

        // All three slots are allocated up front, so later code can index info, filtered_list and
        // rrList by any channel number from 0 to 2 without null checks.
        for (int i = 0; i < 3; i++)//三个通道数据队列
        {
            filtered_list[i] = new ArrayList();
            info[i] = new PatientInfo();
            rrList[i] = new ArrayList();
            foundPeak[i] = false;
        }

        load = new LoadHRV("TRI HRV文件|*.medhrv;*.wav");

        check = new CheckBox[3];

        // The floating form is created with this panel and kept hidden.
        frmFloat = new HRV_alpha.floating(this);
        frmFloat.Hide();

        for (int i = 0; i < 3; i++)
        {
            check[i] = new CheckBox();
            check[i].AutoSize = true;
            check[i].Size = new System.Drawing.Size(78, 16);
            // Boxes sit 120 pixels apart just above the plot area.
            check[i].Location = new System.Drawing.Point(Xorigin + 10 + i * 120, Yorigin - CorHeight - 30); 
            check[i].UseVisualStyleBackColor = true;
            check[i].BackColor = Color.FromArgb(0, 50, 50);
            // A box stays hidden until a file is loaded into its slot; get_check_status only
            // counts visible boxes.
            check[i].Visible = false;
            check[i].CheckState = CheckState.Checked;
            check[i].Text = "check" + i.ToString();
            // The box's Name holds its slot number as text.
            check[i].Name = i.ToString();
            check[i].CheckedChanged += new EventHandler(check_changed);
            check[i].Font = new Font("宋体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 134);
        }
        // 黄色、绿色、紫色
        check[0].ForeColor = Color.FromArgb(255, 255, 0);
        check[1].ForeColor = Color.FromArgb(0, 255, 0);
        check[2].ForeColor = Color.FromArgb(255, 0, 255);

        toggleFill();
        enableTimer();

        status_info1 = _info1;
        status_info2 = _info2;

        status_info1.Text = "";
        status_info2.Text = "";

        reset_selection();
        init_selection();
    }

    /// <summary>
    /// Clears the drag rectangle; a zero Width makes add_R and the selection-based delete_chunk
    /// refuse to run.
    /// </summary>
    private void reset_selection()
    {
        selection.X = 0;
        selection.Y = 0;
        selection.Width = 0;
        selection.Height = 0;
    }

    /// <summary>
    /// MouseDown is routed to Analysis_MouseClick, which starts a selection; MouseMove stretches it
    /// and MouseUp turns it into a peak list.
    /// </summary>
    protected void init_selection()
    {
        MouseDown += new MouseEventHandler(Analysis_MouseClick);
        MouseMove += new MouseEventHandler(Analysis_MouseMove);
        MouseUp += new MouseEventHandler(Analysis_MouseUp);
    }

    /// <summary>
    /// Starts a new selection at the press point and accepts it only when the press is inside the
    /// wave band between the top grid line and the lowest one, with 5 pixels of slack.
    /// </summary>
    private void Analysis_MouseClick(object sender, MouseEventArgs e)//鼠标事件
    {
        reset_selection();

        if (e.Button == MouseButtons.Left)
        {
            selection.X = e.X;
            selection.Y = e.Y;

            // minwavepixY is the top line and maxwavepixY the lowest, so the band runs from
            // minwavepixY-4 to maxwavepixY+5 inclusive; both come from draw_grid, so this test
            // needs at least one paint first.
            if (selection.Y<=minwavepixY-5 || selection.Y>maxwavepixY+5)   // 只有在波形区域能框选
            {
                isSelect = false;
                return;
            }
            else
            {
                isSelect = true;
                return;
            }
        }
    }

    /// <summary>
    /// On release, collects the peaks under the selection for the single checked channel, or clears
    /// tmpList when that channel has no peaks yet.
    /// </summary>
    private void Analysis_MouseUp(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            int Index = -1; //当前操作的通道
            // Zero or several checked visible channels empty the previous selection and show a
            // warning.
            if (!get_check_status(ref Index))
            {
                tmpList.Clear();
                MessageBox.Show("请确保存在并且仅仅选择一条数据");
            }
            else
            {
                if (foundPeak[Index] == false)
                {
                    tmpList.Clear();
                }
                else
                {
                    perform_selection(Index, tmpList);
                    status_info1.Text = string.Format("框选框的左右边际分别是{0} 和 {1}, 对应的节点号码{2} 和{3}", x1, x2, node1, node2); 
                }
            }
        }
    }

    /// <summary>
    /// Maps the selection edges to sample indices and keeps every R peak of channel i within them,
    /// inclusive on both ends, together with its position in rrList.
    /// </summary>
    protected void perform_selection(int i, ArrayList list)
    {
        list.Clear();
        remove_list.Clear();

        // For a selection from Xorigin+100 to Xorigin+200 with CorWidth 1000, no scroll and
        // default scales, x1 is 625 and x2 is 1250.
        x1 = reverse_map(selection.X);
        x2 = reverse_map(selection.X + selection.Width);

        // Because rrList is ascending, the matches come out in order and their positions form one
        // unbroken run.
        for (int j = 0; j < rrList[i].Count; j++)        // rrList保存了R-Time
        {
            int temp = (int)rrList[i][j];
            if (temp >= x1 && temp <= x2)
            {
                list.Add(temp);
                remove_list.Add(j);
            }
        }
        
        status_info1.Text = string.Format("框选框的左右边际分别是{0} 和 {1}, 对应的节点号码{2} 和{3}", x1, x2, node1, node2);
    }

    /// <summary>
    /// Returns the position of the first R peak of the given channel at or after data_index, or -1
    /// when every peak lies before it; the scan relies on the ascending order of rrList.
    /// </summary>
    private int find_list_node(int data_index, int list_pointer)
    {
        ArrayList list = rrList[list_pointer];

        for (int i = 0; i < list.Count; i++)
        {
            if ((int)list[i] >= data_index)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Turns a control x pixel into a sample index by adding the scroll value, removing the left
    /// margin and scaling by hData*hScale over twice CorWidth. With CorWidth 1000 and default
    /// scales, a pixel 100 right of Xorigin at scroll 0 gives 100/2000*12500 = 625, the inverse of
    /// the 2*index*Ratio used for drawing.
    /// </summary>
    private int reverse_map(int local)
    {
        int index = Convert.ToInt32((local + hsb.Value - Xorigin) / (CorWidth * 2.0) * (hData * hScale));
        return index;
    }

    /// <summary>
    /// Scrolls so that time, in the same units as hData*hScale, sits at the left edge: with
    /// CorWidth 1000 and defaults, time 12500 gives an offset of 1000 pixels. Negative results
    /// clamp to 0.
    /// </summary>
    public void adjust_hsb(int time)
    {
        double Ratio = CorWidth * 1.0 / (hData * hScale);
        int temp = Convert.ToInt32(time * Ratio);
        if (temp < 0)
            temp = 0;

        hsb_offset = temp;

        if (temp < hsb.Maximum)       // 时间超过最大长度仅仅设置hsb_offset, 显示的时候再调节一下
            hsb.Value = temp;

        return;
    }

    /// <summary>
    /// Removes the selected peaks from the checked channel after confirmation, then refreshes the
    /// parent form's RR plots.
    /// </summary>
    public void delete_R()
    {
        if (tmpList.Count > 0)
        {
            string szTemp = "确定要将选中的R峰删除吗？";
            DialogResult dlgResult = MessageBox.Show(szTemp, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (dlgResult == DialogResult.Yes)
            {
                int Index = -1;
                if (!get_check_status(ref Index))
                    return;

                // remove_list is an ascending contiguous run, so removing from its first to its
                // last position deletes exactly the selected peaks; positions 4 to 7 remove 4
                // entries.
                int s = (int)remove_list[0];
                int e = (int)remove_list[remove_list.Count - 1];

                rrList[Index].RemoveRange(s, (e - s + 1));
            
                tmpList.Clear();
                remove_list.Clear();

                reset_selection();
            }
        }
        else
        {
            MessageBox.Show("没有选择数据，该操作无效。\r\n请框选R峰，再继续。");
            return;
        }

        // Reached both after deletion and after the user answers No; only an empty selection or a
        // failed channel check skip the refresh.
        parent.rrp.refresh_curve();       // 刷新RRIncreaseSinece, PoincareScatter, Histogram，fft_curve
    }

    /// <summary>
    /// Adds one R peak at the highest filtered sample inside the last selection, for the single
    /// checked channel that already has peaks, keeping rrList ascending.
    /// </summary>
    public void add_R()   // 添加R峰
    {
        if (selection.Width < 1)
        {
            MessageBox.Show("请框选一段曲线再继续");
            return;
        }

        int Index = -1;
        if (!get_check_status(ref Index))
        {
            MessageBox.Show("请确保存在并且仅仅选择一条数据");
            return;
        }

        if (rrList[Index].Count < 1)
        {
            MessageBox.Show("请确保R峰已经查找");
            return;
        }

        string szTemp = "确定要在框选框中添加一个新的R峰吗？";
        DialogResult dlgResult = MessageBox.Show(szTemp, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        if (dlgResult == DialogResult.Yes)
        {
            // The search uses x1 and x2 from the last mouse-up and starts at the left edge; only a
            // strictly greater value moves rPoint, so ties keep the leftmost sample.
            int rPoint = x1;
            for (int i = x1; i < x2; i++)
            {
                // If the range reaches the last sample of the curve, the whole operation stops
                // with a message and adds nothing.
                if (i < filtered_list[Index].Count-1)
                {
                    if ((double)filtered_list[Index][i] > (double)filtered_list[Index][rPoint])
                    {
                        rPoint = i;
                    }
                }
                else
                {
                    MessageBox.Show("框选值超出了曲线长度");
                    return;
                }
            
            }

            // 这里用插入法比较精妙。所以保存的是R-Time这个时间值
            int nidx = -1;
            // Finds the insertion point: a value past the last peak appends, an equal peak leaves
            // nidx at -1 so nothing is added, otherwise the position of the first larger peak is
            // used. For peaks 100, 300, 500 and rPoint 320, nidx is 2.
            for (int j = 0; j < rrList[Index].Count; j++)
            {
                int nCount = rrList[Index].Count;

                if (rPoint > (int)rrList[Index][nCount - 1])
                {
                    nidx = rrList[Index].Count;
                    break;
                }

                if (rPoint == (int)rrList[Index][j])     // already an R peak: nothing to add
                    break;

                if (rPoint < (int)rrList[Index][j])
                {
                    nidx = j;
                    break;
                }
            }

            // nidx equal to Count means append; any other non-negative value inserts before that
            // position.
            if (nidx == rrList[Index].Count)
            {
                rrList[Index].Add(rPoint);
            }
            else if (nidx >= 0)
            {
                rrList[Index].Insert(nidx, rPoint);
            }
        }

        // As in delete_R, the refresh runs after the dialog whether or not a peak was added.
        parent.rrp.refresh_curve();       // 刷新RRIncreaseSinece, PoincareScatter, Histogram，fft_curve
    }

    /// <summary>
    /// Cuts a span of raw samples from the checked channel, taken either from the drag selection
    /// (bflag true) or from two times in seconds, and only before any filtering.
    /// </summary>
    public void delete_chunk(bool bflag, double d1, double d2)
    {
        // After doFilter, filtered_list and rrList were derived from the raw data, so cutting the
        // raw list is refused.
        if (true == filtered)
        {
            MessageBox.Show("数据分析后，不允许删除；请在未分析之前删除干扰数据！");
            return;
        }

        int start_dix;
        int end_dix;

        if (bflag)//从框选中删除
        {
            if (selection.Width < 1)
            {
                MessageBox.Show("请框选一段曲线再继续");
                return;
            }

            start_dix = reverse_map(selection.X);
            end_dix = reverse_map(selection.X + selection.Width);
        }
        else//从文本框中进行输入
        {
            // Seconds become sample indices at 500 samples per second: d1 = 2 and d2 = 5 give 1000
            // and 2500.
            start_dix = (int)(d1*500);
            end_dix = (int)(d2*500);
        }

        int Index = -1; //当前操作的通道
        if (!get_check_status(ref Index))
        {
            MessageBox.Show("选择数据后，再继续");
            return;
        }

        ArrayList dlist = info[Index].list;

        // A range wholly before the start or past the end is rejected; a partly overlapping one is
        // clamped to 0 and Count-1 below.
        if (end_dix < 1 || start_dix > (dlist.Count - 1))
        {
            MessageBox.Show("没有选中有效数据");
            return;
        }

        if (start_dix < 0)
            start_dix = 0;

        if (end_dix > (dlist.Count - 1))
            end_dix = dlist.Count - 1;

        string szTemp = "确定要将选中的曲线删除吗？";
        DialogResult dlgResult = MessageBox.Show(szTemp, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        if (dlgResult != DialogResult.Yes)
        {
            return;
        }

        // RemoveRange takes a start and a count, so the sample at end_dix stays: 1000 to 2500
        // removes 1,500 samples.
        dlist.RemoveRange(start_dix, (end_dix - start_dix)); //移除指定范围元素

        // max_value is reset from this channel's new length alone, at two units per sample, before
        // the scrollbar range is rebuilt.
        int len = (dlist.Count * 2);
        max_value = len;

        update_hsb();
        hsb.Enabled = true;  
    }

    /// <summary>
    /// Writes one channel to a binary file: header strings, the sample count and doubles,
    /// optionally the peak indices, then a closing marker; readSingleChannelECG and
    /// readFiveChannelsECG parse the same order.
    /// </summary>
    public void saveAs(bool bAnalysis, bool IsSaveAs)
    {
        FileStream fs = null;
        BinaryWriter bw = null;

        int Index = 0;
        string szSaveFilePath = "";
        bool bFlag = false;
        // A plain save reuses szDataPath when set; Save As, or a plain save with no path yet, asks
        // for a file.
        if (false == IsSaveAs)
        {
            if (string.IsNullOrEmpty(szDataPath))
            {
                bFlag = true;
            }
            else
                szSaveFilePath = szDataPath;
        }
        else
        {
            bFlag = true;
        }

        if (bFlag)
        {
            SaveFileDialog dialogSelectSaveFile = new SaveFileDialog();
            dialogSelectSaveFile.Filter = "TRI HRV文件 (*.medhrv)|*.medhrv|All files (*.*)|*.*";
            // Index is only taken from get_check_status on the dialog path; a save straight to
            // szDataPath keeps Index 0 and writes channel 0.
            if (!get_check_status(ref Index))
            {
                MessageBox.Show("选择数据后，再继续");
                return;
            }
            if (dialogSelectSaveFile.ShowDialog() == DialogResult.OK)
            {
                szSaveFilePath = dialogSelectSaveFile.FileName;
            }
            else
                szSaveFilePath = "";
        }

        // A cancelled dialog leaves an empty path and ends here without writing.
        if (szSaveFilePath.Equals(null) || szSaveFilePath.Equals(""))
        {
            MessageBox.Show("文件路径不能为空");
            return;
        }

        int listcount = 0;
        ArrayList savelist;
        // Before doFilter the raw samples are written and afterwards the filtered ones, so a saved
        // file can hold filtered data in place of the raw samples.
        if (false == filtered)
        {
            savelist = info[Index].list;
        }
        else
        {
            savelist = filtered_list[Index];
        }

        if (savelist.Count <= 0)
        {
            MessageBox.Show("数据保存失败！");
            return;
        }

        try
        {
            fs = new System.IO.FileStream(szSaveFilePath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
            bw = new System.IO.BinaryWriter(fs);
            bw.Write(info[Index].szDataMark ?? "SolmeNo Inc ECG");    // a .wav has no header: saved as one channel
            {
                // An empty or missing version is written as Version 1.1, which then also gets a
                // CheckID entry, matching the reader that skips CheckID only for Version 1.0.
                if ((null == info[Index].szVersion) || ("" == info[Index].szVersion))
                {
                    bw.Write("Version 1.1");
                }
                else
                {
                    bw.Write(info[Index].szVersion);
                }
                // The CheckID string is present for every version other than Version 1.0; a null
                // CheckID is written as 000.
                if (info[Index].szVersion != "Version 1.0")
                {
                    if (null == info[Index].CheckID)
                    {
                        bw.Write("000");
                    }
                    else
                    {
                        bw.Write(info[Index].CheckID);
                    }
                }
                // Null text fields become empty strings, since BinaryWriter.Write(string) throws
                // on null.
                bw.Write(info[Index].ID ?? "");
                bw.Write(info[Index].Name ?? "");
                bw.Write(info[Index].gender ?? "");
                bw.Write(info[Index].birth ?? "");
                bw.Write(info[Index].symptom ?? "");
                bw.Write(info[Index].date ?? "");

                // Only the five-channel mark gets the four extra fields that readFiveChannelsECG
                // expects after the date.
                if (info[Index].szDataMark == "SolmeNo Inc Five Channels ECG")
                {
                    bw.Write(info[Index].szSampelPl);
                    bw.Write(info[Index].szGoSpeed);
                    bw.Write(info[Index].szSignalGain);
                    bw.Write(info[Index].szChannelNumber);
                }

                // The count precedes the samples so the reader knows how many doubles follow.
                listcount = savelist.Count;
                bw.Write(listcount);
                for(int i=0; i<savelist.Count; i++)
                {
                    double temp = (double)savelist[i];            // temp = 4.25347E-05
                    bw.Write(temp);
                }

                //由于Analysis比较特殊，是在这个类中实现的，并且由于分离计算比较困难，所以分析数据
                //同样在在这个类中计算。所以分析数据的存储应该也在这类。
                if (bAnalysis)
                {
                    // list_pointer reaches 3 once three channels are open, and then the peak
                    // section is left out while the file still ends with the closing marker.
                    int i = list_pointer;
                    bool bWrite = true;

                    if (i >= 3)
                    {
                        MessageBox.Show("超过三个文件，不可继续");
                        bWrite = false;
                    }

                    if (bWrite)
                    {
                        // This marker is what readAnalysisData checks; without it the reader meets
                        // the closing marker instead and loads no peaks.
                        bw.Write("This data is analyzed");
                        ArrayList arrlist = rrList[Index];
                        listcount = arrlist.Count;
                        bw.Write(listcount);
                        for (int j = 0; j < listcount; j++)
                        {
                            int temp = (int)arrlist[j];
                            bw.Write(temp);
                        }
                    }
                }

                bw.Write("Finish");
                bw.Flush();
                MessageBox.Show("数据保存成功！");
            }
        }
        catch (Exception ee)
        {
            MessageBox.Show(ee.ToString());
        }
        finally
        {
            if (null != fs)
            {
                fs.Close();
            }
        }
    }

    /// <summary>
    /// While the left button is held, the width follows the pointer and the height is measured from
    /// the top grid line, so the drawn box starts at the top of the plot area.
    /// </summary>
    private void Analysis_MouseMove(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            selection.Width = e.X - selection.X;
            selection.Height = e.Y - minwavepixY;
        }
    }

    // 2010-07-13新增，不能一味盲目的使用timeRefreshCurve，为此另设一个函数
    public void TimeRefresh_curve()
    {
        parent.rrp.refresh_curve();
    }

    /// <summary>
    /// Paint order matters: draw_grid sets the wave band used by the mouse test, and the selection
    /// box is drawn last so it lies over the curves.
    /// </summary>
    protected override void draw(Graphics g)
    {
        draw_caption(g);// 画标题
        draw_grid(g);   // 画网格
        draw_curve(g);  // 画正弦波
        draw_selection(g);    // 画框选框
    }

    /// <summary>
    /// Draws the drag box from the top of the plot area downward, only when the last press started
    /// a valid selection.
    /// </summary>
    protected void draw_selection(Graphics g)
    {
        Rectangle drawrect = new Rectangle();

        drawrect.X = selection.X;
        drawrect.Y = Yorigin - CorHeight;
        drawrect.Width = selection.Width;
        drawrect.Height = selection.Height;

        if (isSelect)
            g.DrawRectangle(selectPen, drawrect);
    }

    /// <summary>
    /// Marks the selected peaks of channel i with red dots placed on the filtered curve, using the
    /// same pixel mapping as draw_i_curve.
    /// </summary>
    protected void draw_i_tmpList(Graphics g, int i)           // 画临时列表
    {
        ArrayList list = tmpList;
        ArrayList ilist = filtered_list[i];

         int temp_count = list.Count;
        double Ratio = CorWidth * 1.0 / (hData * hScale);       // Ratio is pixel coordinate per graph coordinate

        for (int j = 0; j < temp_count; j++)
        {
            int temp_index = (int)list[j];
            int dotx = Xorigin + Convert.ToInt32(2 * temp_index * Ratio) - hsb_offset;

            int doty = Yorigin - CorHeight / 2 - Convert.ToInt32(((double)ilist[temp_index]) * (CorHeight / 2) / (vData * vScale));

            // tmpList is ascending, so the first dot past the right edge ends the loop; dots left
            // of the plot are skipped.
            if (dotx > Xorigin + CorWidth)
                return;

            if (dotx < Xorigin)
            {
                continue;
            }
            g.DrawString("●", dotFont, redDotBrush, dotx - 10, doty - 20);
        }
    }

    /// <summary>
    /// Marks channel i's R peaks with white dots on the curve. Peaks loaded from a saved file are
    /// shown on the raw samples until doFilter clears banalysis; after that rrList is shown on
    /// filtered_list.
    /// </summary>
    protected void draw_i_R(Graphics g, int i)        // 画R-Wave
    {
        ArrayList list;
        ArrayList ilist;
        if (info[i].banalysis == true)
        {
            list = info[i].rrlist;            // 因为分析不是像滤波那样返回数值，而是存储到rrList里面
            ilist = info[i].list;
        }
        else
        {
            list = rrList[i];
            ilist = filtered_list[i];
        }

        int count = list.Count;
        double Ratio = CorWidth * 1.0 / (hData * hScale);

        int C = ilist.Count;

        for (int j = 0; j < count; j++)
        {
            int index = (int)list[j];
            int dotx = Xorigin + Convert.ToInt32(2 * index * Ratio) - hsb_offset;
            // A peak index beyond the curve ends drawing, which keeps the lookup into ilist in
            // range.
            if (index >= C)
            {
                return;
            }

            int doty = Yorigin - CorHeight / 2 - Convert.ToInt32(((double)ilist[index]) * (CorHeight / 2) / (vData * vScale));
            if (dotx > Xorigin + CorWidth)
                return;

            if (dotx < Xorigin)
                continue;

            g.DrawString("●", dotFont, dotBrush, dotx - 10, doty - 20);
        }
    }

    /// <summary>
    /// Draws channel i as line segments between neighbouring samples, from the raw list before
    /// filtering and from the filtered list after.
    /// </summary>
    protected void draw_i_curve(Graphics g, int i)             // 画曲线
    {
        ArrayList list;

        if (filtered == false)
            list = info[i].list;
        else
            list = filtered_list[i];

        if ((list == null) || list.Count == 0)
        {
            return;
        }

        // There are Count-1 segments; curves with fewer than three samples are not drawn.
        int count = list.Count - 1;

        if (count < 2)
            return;

        double Ratio = CorWidth * 1.0 / (hData * hScale);       // Ratio表示一个坐标单位的比例因子

        int posL = 0;
        int posR = 0;
        for (int ii = 0; ii < count; ii++)
        {
            if (list.Count == 0) return;

            // Each sample takes two horizontal units: with CorWidth 1000 and defaults Ratio is
            // 0.08, so sample 625 sits 100 pixels right of Xorigin before the scroll offset is
            // subtracted.
            posL = Xorigin + Convert.ToInt32(2 * ii * Ratio) - hsb_offset;
            if (list.Count == 0)  return;

            int valueL = Yorigin - CorHeight / 2 - Convert.ToInt32(((double)list[ii]) * (CorHeight / 2) / (vData * vScale));

            posR = Xorigin + Convert.ToInt32(2 * (ii + 1) * Ratio) - hsb_offset;
            if (list.Count == 0) return;
            int valueR = Yorigin - CorHeight / 2 - Convert.ToInt32(((double)list[ii + 1]) * (CorHeight / 2) / (vData * vScale));

            // Samples ascend in x, so the first segment ending past the right edge stops the loop,
            // and segments ending left of the plot are skipped.
            if (posR > Xorigin + CorWidth)
                return;

            if (posR < Xorigin)
                continue;

            // Values are clamped into the plot, so spikes draw as flat runs along the top or
            // bottom edge.
            if (valueL > Yorigin)
                valueL = Yorigin;

            if (valueL < Yorigin - CorHeight)
                valueL = Yorigin - CorHeight;

            if (valueR > Yorigin)
                valueR = Yorigin;

            if (valueR < Yorigin - CorHeight)
                valueR = Yorigin - CorHeight;

            g.DrawLine(curvePen[i], posL, valueL, posR, valueR);
        }
    }

    /// <summary>
    /// Draws each loaded slot whose check box is ticked; slots at or above list_pointer are not
    /// drawn.
    /// </summary>
    protected void draw_curve(Graphics g)
    {
        for (int i = 0; i < list_pointer; i++)           //list_pointer >= i
        {
            if (check[i].CheckState == CheckState.Checked)
            {
                draw_i_curve(g, i);
                draw_i_R(g, i);
                if (isSelect) draw_i_tmpList(g, i);
            }
        }
    }

    /// <summary>
    /// Margins of 50 pixels left, right and bottom and 70 at the top; the origin is the lower-left
    /// corner of the plot, so plotted y decreases upward from Yorigin. It must rerun whenever the
    /// control size changes.
    /// </summary>
    protected void init_coord_para()
    {
        XdentLeft = 50;
        XdentRight = 50;
        YdentUpper = 70;
        YdentLower = 50;

        Xorigin = XdentLeft;
        Yorigin = Height - YdentLower;

        CorWidth = Width - XdentLeft - XdentRight;
        CorHeight = Height - YdentLower - YdentUpper;
    }

    /// <summary>
    /// Draws the axes with arrowheads, 20 vertical and 6 horizontal grid lines, value labels and
    /// time labels, and records the wave band rows used for mouse selection.
    /// </summary>
    protected void draw_grid(Graphics g)    // 画网格
    {
        int arrowLenth = 20;
        int arrowWidth = 12;
        int arrowCurveHalf = 5;

        int XGridCount = 20;        // 横轴网格数
        int YGridCount = 6;         // 纵轴网格数


        g.DrawLine(gridPen, Xorigin, Yorigin, Xorigin + CorWidth + arrowLenth, Yorigin);                                                                   // 横轴
        g.DrawLine(gridPen, Xorigin, Yorigin, Xorigin, Yorigin - CorHeight - arrowLenth);                                                                  // 纵轴
        g.DrawLine(gridPen, Xorigin + CorWidth + arrowLenth, Yorigin, Xorigin + CorWidth + arrowLenth - arrowWidth, Yorigin - arrowCurveHalf);          // 横轴箭头
        g.DrawLine(gridPen, Xorigin + CorWidth + arrowLenth, Yorigin, Xorigin + CorWidth + arrowLenth - arrowWidth, Yorigin + arrowCurveHalf);          // 横轴箭头
        g.DrawLine(gridPen, Xorigin, Yorigin - CorHeight - arrowLenth, Xorigin + arrowCurveHalf, Yorigin - CorHeight - arrowLenth + arrowWidth);          // 纵轴箭头
        g.DrawLine(gridPen, Xorigin, Yorigin - CorHeight - arrowLenth, Xorigin - arrowCurveHalf, Yorigin - CorHeight - arrowLenth + arrowWidth);          // 纵轴箭头

        double XGridWidth = (CorWidth * 1.0 / XGridCount);
        //横轴网格线
        for (int i = 1; i <= XGridCount; i++)
        {
            double temp = i * XGridWidth;
            g.DrawLine(gridPen2, (float)(Xorigin + temp), Yorigin, (float)(Xorigin + temp), Yorigin - CorHeight);
        }

        double YGridWidth_gk = CorHeight * 1.0 / YGridCount;

        //纵轴网格线
        maxwavepixY = -1;
        minwavepixY = 10000;
        for (int i = 1; i <= YGridCount; i++)
        {
            double temp = i * YGridWidth_gk;
            g.DrawLine(gridPen2, (float)Xorigin, (float)(Yorigin - temp), (float)(Xorigin + CorWidth), (float)(Yorigin - temp));

            // The first line up, CorHeight/6 above the axis, becomes maxwavepixY and the sixth, at
            // the top of the plot, becomes minwavepixY.
            if (i == 1)
            {
                maxwavepixY = (int)(Yorigin - temp);
            }
            else if (i == YGridCount)
            {
                minwavepixY = (int)(Yorigin - temp);
            }
        }

        string str = "";
        // With the defaults vData*vScale/3 is 1.0, so the labels read -3.0 to 3.0, each one sixth
        // of the plot height apart.
        for (int i = -3; i < 4; i++)// -3,-2,-1,0,1,2
        {
            str = (i * vData * vScale * 1.0 / 3).ToString("0.0");
            g.DrawString(str, markFont, markBrush, Xorigin - 45, (Yorigin - (i + 2) * CorHeight / YGridCount) - 20); // 纵轴
        }

        // Time units per pixel, the inverse of Ratio; with CorWidth 1000 and defaults it is 12.5.
        double dPerGridWidth = (hData * hScale) / (CorWidth * 1.0);
        Pen tickPen = new Pen(Color.FromArgb(0, 255, 255), 2);
        for (int i = 0; i < 11; i++)
        {
            // A label goes on every second grid line, 11 in all from the left axis to the right
            // end; its value adds the units scrolled past to the units of the grid lines to its
            // left.
            int SP1x_gk = Xorigin + (int)(2 * i * XGridWidth);
            int SP1y_gk = Yorigin + 5;
            int iPerGridWidth = (int)(dPerGridWidth * XGridWidth);
            int temp = (int)(dPerGridWidth * hsb_offset) + 2 * i * iPerGridWidth;

            // The units are shown as thousandths, so 12500 becomes 12.5 and then the text
            // 00:00:12.
            double dt = temp / 1000 + (temp % 1000) * 1.0 / 1000.0;
            string szt = dataConvertToTime(dt);

            SizeF timesize = g.MeasureString(szt, markFont);
            g.DrawString(szt, markFont, markBrush, SP1x_gk - (int)timesize.Width / 2, SP1y_gk);  // 横轴
            g.DrawLine(tickPen, SP1x_gk, SP1y_gk - 5, SP1x_gk, SP1y_gk - 10);
        }
        tickPen.Dispose();

        g.DrawString("时间", markFont, markBrush, Xorigin + CorWidth + 5, Yorigin - 25);
    }

    /// <summary>
    /// Formats a number of seconds as hh:mm:ss, dropping the fraction: 3725.4 gives 01:02:05. Hours
    /// of 100 or more print with more digits.
    /// </summary>
    protected string dataConvertToTime(double d)
    {
        string stime = "";
        int iHour = 0;
        int iMinute = 0;
        int iSecond = 0;

        // Each part is the whole amount left after the larger units are taken off.
        iHour = (int)d / (3600);      // 时
        iMinute = (int)(d - iHour * 60 * 60) / 60;      // 分
        iSecond = (int)(d - iHour * 3600 - iMinute * 60);

        string szhour = "";
        if (iHour >= 0 && iHour <= 9)
        {
            szhour = "0" + iHour.ToString();
        }
        else
            szhour = iHour.ToString();

        string szminute="";
        if (iMinute >= 0 && iMinute <= 9)
        {
            szminute = "0" + iMinute.ToString();
        }
        else
            szminute = iMinute.ToString();

        string szsecond="";
        if (iSecond >= 0 && iSecond <= 9)
        {
            szsecond = "0" + iSecond.ToString();
        }
        else
            szsecond = iSecond.ToString();

        stime = szhour + ":" + szminute + ":" + szsecond;
        return stime;
    }

    /// <summary>
    /// Fills the top half of the upper margin with green and centers the title in a band 15 pixels
    /// taller than that strip.
    /// </summary>
    protected void draw_caption(Graphics g)
    {
        Brush tempbrush = new SolidBrush(Color.Green);
        g.FillRectangle(tempbrush, 0, 0, Width, YdentUpper / 2);

        int CapHeight = YdentUpper / 2 + 15; 

        StringFormat capformat = new StringFormat();
        capformat.Alignment = StringAlignment.Center;
        capformat.LineAlignment = StringAlignment.Center;

        g.DrawString("心电信号", cap_font, cap_brush, new Rectangle(0, 0, Width, CapHeight), capformat);
        tempbrush.Dispose();
        capformat.Dispose();
    }

    /// <summary>
    /// On resize, rebuilds the back buffer only for a size above 1 by 1, then recomputes the plot
    /// area and the scrollbar range, which depends on CorWidth.
    /// </summary>
    protected override void painter_SizeChanged(object sender, EventArgs e)
    {
        if (isTimer)
        {
            if (Width > 1 && Height > 1) renew_bitmap();
        }

        init_coord_para();
        update_hsb();
    }

    /// <summary>
    /// Creates the fonts, brushes and pens reused by every paint; the curve pens use the same
    /// colors as the check box labels.
    /// </summary>
    protected void init_graphics()
    {
        // 标题
        cap_brush = new SolidBrush(Color.Black);
        cap_font = new Font("华文楷体", 20);

        gridPen = new Pen(Color.FromArgb(0, 255, 255), 3);
        gridPen2 = new Pen(Color.FromArgb(0, 72, 72), 1);

        // 刻度
        markFont = new Font("宋体", 10F);
        markBrush = new SolidBrush(Color.FromArgb(0, 255, 255));

        // r波点
        dotFont = new Font("", 18);
        dotBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
        redDotBrush = new SolidBrush(Color.FromArgb(255, 0, 0));

        // 三种笔
        curvePen = new Pen[3];
        curvePen[0] = new Pen(Color.FromArgb(255, 255, 0), 1);
        curvePen[1] = new Pen(Color.FromArgb(0, 255, 0), 1);
        curvePen[2] = new Pen(Color.FromArgb(255, 0, 255), 1);
    }

    private void check_changed(object sender, EventArgs e)
    {
    }

    // 对数据进行滤波处理
    public void doFilter()
    {
        // Filters the loaded channels once; a second call returns at once, and at least one
        // channel must be loaded.
        if (true == filtered)
        {
            return;
        }

        if (list_pointer < 1)  // select对应的通道数必须有数据
        {
            MessageBox.Show("请至少加载一个文件");
            return;
        }

        DoingFilter();

        filtered = true;
        // From now on the peaks shown, edited, found and saved are those of rrList, not the ones
        // the file was saved with.
        for (int i = 0; i < list_pointer; i++) info[i].banalysis = false;
    }

    /// <summary>
    /// Runs up to three stages chosen in the parent form: an external Butterworth filter that
    /// rewrites channel 0's raw samples, a DSP filter from raw into filtered_list, and a 171-point
    /// median filter applied to the DSP output or, without it, to the raw samples. It then records
    /// the range of channel 0's filtered data.
    /// </summary>
    private void DoingFilter()
    {
        int Segcount = 3;
        // Only channel 0 goes through the external program, which works on text files in the
        // startup folder, one value per line.
        if (parent.tspMenuButterworth.Checked)
        {
            string txtPath = Application.StartupPath + "\\test1.txt";

            if (File.Exists(txtPath))
            {
                File.Delete(txtPath);
            }
            StreamWriter sw = new StreamWriter(txtPath, false, System.Text.Encoding.Unicode);

            try //存储滤波前数据
            {
                long count = info[0].list.Count;
                for (int i = 0; i < count; i++)
                {
                    sw.WriteLine(info[0].list[i]);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString(), "错误信息");
            }
            finally
            {
                sw.Close();
                sw.Dispose();
            }

            // A one second pause comes between writing the input file and starting the program.
            System.Threading.Thread.Sleep(1000);

            string  filterTxtPath = Application.StartupPath + "\\test1_filter.txt";
            // An old output file is deleted first, so a missing output after the run leaves
            // channel 0's raw data unchanged.
            if (File.Exists(filterTxtPath))
            {
                File.Delete(filterTxtPath);
            }
            if (File.Exists(txtPath))
            {
                string ecgFilterPath = Application.StartupPath + "\\ECG_Filter\\ECG_Signal.exe";
                // Exec blocks until the program exits, so the output file is complete when read
                // below.
                Exec(ecgFilterPath, txtPath);
            }

            bool bfilter = false;
            ArrayList filterlist = new ArrayList();
            if (File.Exists(filterTxtPath))//读取滤波后的数据
            {
                StreamReader sr = new StreamReader(filterTxtPath, System.Text.Encoding.UTF8);
                try
                {
                    while (!sr.EndOfStream)
                    {
                        string str = sr.ReadLine();
                        double dstr = Convert.ToDouble(str);
                        filterlist.Add(dstr);
                    }
                    bfilter = true;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message.ToString(), "错误信息");
                }
                finally
                {
                    sr.Close();
                    sr.Dispose();
                }
            }

            // Channel 0's raw list is replaced, so later steps and saving the unfiltered data see
            // the externally filtered samples.
            if (bfilter && filterlist!=null)
            {
                info[0].list.Clear();
                info[0].list = filterlist;
            }
        }

        if (parent.option1.Checked)
        {
            for (int i = 0; i < list_pointer; i++)
            {
                // Segcount is passed as 3 for every channel.
                DSP.doFilter(info[i].list, filtered_list[i],Segcount);
            }
        }

        if (parent.option2.Checked)
        {
            RRInterval.RRInterval rr = new RRInterval.RRInterval();
            for (int i = 0; i < list_pointer; i++)
            {
                ArrayList data;
                // With the DSP stage the median filter reads filtered_list; without it,
                // filtered_list is emptied first and the input is the raw samples.
                if (parent.option1.Checked)
                {
                    data = filtered_list[i];
                }
                else
                {
                    filtered_list[i].Clear();
                    data = info[i].list;
                }

                int Size = data.Count;
                double[] data1 = new double[Size];           //创建输入的数组
                double[] rdata = new double[Size];         //创建输出的数组

                for (int ii = 0; ii < data.Count; ii++)
                {
                    data1[ii] = (double)data[ii];
                }
                // The input is copied to a double array and filtered with a 171-sample window, and
                // the output replaces filtered_list; when the list was the input it is cleared
                // only after this copy.
                rr.MedianFilter(data1, Size, 171, ref rdata);
                if (parent.option1.Checked)
                {
                    filtered_list[i].Clear();
                }

                int walllen = rdata.Length;
                for (int ii = 0; ii < walllen; ii++)
                {
                    filtered_list[i].Add(rdata[ii]);
                }
            }
        }

        // Only channel 0's filtered extremes are computed, starting from -100 and 100.
        long len = filtered_list[0].Count;      //暂时只计算第0通道，max_value的值
        info[0].dMaxV = -100.0;
        info[0].dMinV = 100.0;
        for (int i = 0; i < len; i++)
        {
            info[0].dMaxV = Math.Max(info[0].dMaxV, Convert.ToDouble(filtered_list[0][i]));     //计算出求取过滤后数据的最大值
            info[0].dMinV = Math.Min(info[0].dMinV, Convert.ToDouble(filtered_list[0][i]));     //计算出求取过滤后数据的最小值
        }
    }

    /// <summary>
    /// Starts the program with the quoted argument, without a shell or window, and waits for it to
    /// exit, blocking the calling thread meanwhile.
    /// </summary>
    private void Exec(string szexepath, string szParameters)
    {
        System.Diagnostics.Process proc = new System.Diagnostics.Process();
        proc.StartInfo.FileName = szexepath;
        proc.StartInfo.Arguments = "\"" + szParameters + "\"";
        proc.StartInfo.UseShellExecute = false;
        proc.StartInfo.CreateNoWindow = true;
        proc.StartInfo.RedirectStandardOutput = true;   // 重定向输出
        proc.Start();
        proc.WaitForExit();
    }

    /// <summary>
    /// Shows a completion message when a filtered file exists under the ECG_Filter folder of the
    /// startup path.
    /// </summary>
    private void Exep_Exited(object sender, EventArgs e)
    {
        string tempPath = Application.StartupPath + @"\ECG_Filter" + @"\test1_filter.txt";
        if (File.Exists(tempPath))
        {
            MessageBox.Show("数据滤波处理完成", "信息提示...");
        }
    }

    /// <summary>
    /// Finds R peaks on each loaded channel's filtered data, drops peaks that come too soon after
    /// the previous one, and stores the kept peak indices in rrList in ascending order; bflag is
    /// passed through to IniRWidth. Returns false without data, before filtering, or when a channel
    /// yields one peak or none.
    /// </summary>
    public bool doFindPeak(bool bflag)//查找R峰
    {
        if (list_pointer < 1)  // select对应的通道数必须有数据
        {
            MessageBox.Show("请载入数据");
            return false;
        }

        if (false == filtered)
        {
            MessageBox.Show("请滤波后再分析");
            return false;
        }

        RRInterval.RRInterval rr = new RRInterval.RRInterval();
        // All three peak lists are emptied, including slots with no file.
        for (int i = 0; i < 3; i++)  // 清空三个记录R峰的队列
        {
            rrList[i].Clear();
        }

        for (int ii = 0; ii < list_pointer; ii++)// 针对open的每个文件分别进行处理
        {
            int Size = filtered_list[ii].Count;         // 该通道所有点的数目
            int[] Hpoints = new int[Size];              // 每次心跳的点数与前一次心跳的采样点差值
            int[] RTime = new int[Size];                // RTime对应RRInterval所需数据或者原始R峰Point[]的R峰时间点
            double[] HeartRate = new double[Size];      // HeartRate每次心跳的实际心率值

            int rtCount = 0;                            // 最后取得的有效R峰的数量, Hpoints中变0的点是被过滤掉的点

            double[] FT_Input1 = new double[Size];
            for (int j = 0; j < Size; j++)
            {
                FT_Input1[j] = (double)filtered_list[ii][j];
            }

            // IniRWidth fills RTime with peak sample positions, Hpoints with the sample gap to the
            // previous peak and rtCount with how many entries are valid.
            rr.IniRWidth(FT_Input1, Size, ref RTime, ref Hpoints, ref HeartRate, ref rtCount, bflag);       // 获取点信息和心率信息

            // MAX is twice 5000/45, about 222.2 samples; at the two-units-per-sample scale used in
            // draw1 that is about 444 ms.
            double fNyquistFrequence = 5000.0 / 45.0;
            double MAX = 2 * fNyquistFrequence;
            int rii = 0;
            while (rii < rtCount)
            {
                // A gap between 0 and MAX drops that peak and adds its gap to the next one, so the
                // next kept peak carries the full distance from the last kept one. Gaps 400, 100,
                // 150 keep the first peak, drop the second and keep the third with gap 250; gaps
                // of 0 or less are kept.
                if (Hpoints[rii] < MAX && Hpoints[rii] > 0)
                {
                    if (rii + 1 < rtCount)
                        Hpoints[rii + 1] += Hpoints[rii];     // 吸收Hpoints[rii]
                }
                else
                {
                    rrList[ii].Add(RTime[rii]);

                    int rrInterVal = Hpoints[rii];
                    rrIntervalList.Add(rrInterVal);
                }
                rii++;
            }

            // Checked after the loop, so a channel with one peak or none ends the whole call while
            // channels before it keep their new peaks.
            if (rtCount <= 1)
            {
                MessageBox.Show("检查数据太短，请使用约30分钟的数据。算法没有执行，返回");
                return false;
            }

            // Zero positions are removed and the list sorted, giving the ascending order that
            // selection, deletion and insertion depend on.
            remove_zero(rrList[ii]);
            rrList[ii].Sort();

            foundPeak[ii] = true;
        }//for

        // The parent's RR plots are refreshed once, after all channels are done.
        parent.rrp.refresh_curve();       // 替换了原先滤波的时候也计算R峰的操作

        return true;
    }

    /// <summary>
    /// Counts the visible, checked channel boxes; status gets the last such slot, or -1 when none,
    /// and the result is true only when exactly one is checked.
    /// </summary>
    public bool get_check_status(ref int status)        // 每次只有一个可以打钩，获取选中的通道
    {
        int count = 0;
        status = -1;
        for (int i = 0; i < 3; i++)
        {
            if (check[i].Visible)
            {
                if (check[i].CheckState == CheckState.Checked)
                {
                    count += 1;
                    status = i;
                }
            }
        }
        if (count == 1)             // 只有一个状态选中才是正确
            return true;
        else
            return false;
    }

    /// <summary>
    /// Opens a file by its extension into the next free slot and remembers the path for later
    /// saves; the comparison is case-sensitive, so any other extension fails with a message.
    /// </summary>
    public bool load_one_file(string path)//载入HRV数据
    {
        string ext = Path.GetExtension(path);
        szDataPath = path;
        bool bnFlag = false;
        switch (ext)
        {
            case ".medhrv":
                bnFlag = Open_MedhrvFile(path);
                // isHRVfile is set from the extension even when the open then fails.
                parent.isHRVfile = true;
                break;
            case ".wav":
                bnFlag = Open_WavFile(path);
                parent.isHRVfile = false;
                break;
        }
        if (bnFlag == false)
        {
            MessageBox.Show(ext.ToString() + ":文件打开失败!");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads a .wav file into the next free slot as 16-bit samples scaled down by 10000, then shows
    /// the slot's check box and widens the scrollbar if this is the longest channel.
    /// </summary>
    public bool Open_WavFile(string path)
    {
        FileStream fr = null;
        //list_pointer从0开始计数，也就是说list_pointer表示打开通道的从0开始计数的通道号，list_pointer值为0总数为1

        try
        {
            if (!File.Exists(path))
            {
                MessageBox.Show(string.Format("File {0} does not exist", path));
                return false;
            }

            if (list_pointer >= 3)
            {
                MessageBox.Show("已经打开三个文件，不可继续");
                return false;
            }

            PatientInfo tmpinfo = info[list_pointer];
            fr = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None);
            BinaryReader br = new BinaryReader(fr);

            int iRiffChar = 0;      // RIFF-ID，指定文件是通用资源格式（RIFF）文件     32位整型（32bit integer）表示.
            int iFileLength = 0;    // 定义文件长度
            int iWaveChar = 0;      // 指定文件是波形音频

            int iReadChar = 0;
            int iDataLength = 0;    // 数据长度
            int iFmtDataLength = 0;
            int iSamples = 0;

            short csChannel = 0;    // 两字节整数
            short iBitSample = 0;

            int iChar1 = 0, iChar2 = 0;
            int iDataBytes = 0;
            double fileDouble = 0.0;

            // The header is read as a fixed 44-byte layout of Int32 and Int16 fields; of these
            // only the last Int32, the data byte count, is used.
            iRiffChar = br.ReadInt32();
            iFileLength = br.ReadInt32();
            iWaveChar = br.ReadInt32();
            iReadChar = br.ReadInt32();
            iFmtDataLength = br.ReadInt32();        // 一般而且都是16，采样样品的长度
            iSamples = br.ReadInt32();

            iChar1 = br.ReadInt32();
            iChar2 = br.ReadInt32();
            csChannel = br.ReadInt16();
            iBitSample = br.ReadInt16();

            iDataLength = br.ReadInt32();
            iDataBytes = br.ReadInt32();

            // Two bytes per sample: 20000 data bytes give 10000 samples.
            int NumSample = iDataBytes / 2;
            for (int i = 0; i < NumSample; i++)
            {
                // A stored value of 2500 becomes 0.25; samples are appended to whatever the slot's
                // list already holds.
                fileDouble = br.ReadInt16();
                fileDouble /= (10000);
                tmpinfo.list.Add(fileDouble);
            }

            if (fr != null)
            {
                br.Close();
                fr.Close();
            }

            // The box label is the slot's Name, which a .wav file does not set.
            check[list_pointer].Visible = true;//可触发Click
            check[list_pointer].Text = info[list_pointer].Name;

            // max_value only grows here, so the scrollbar covers the longest loaded channel at two
            // units per sample.
            int len = (info[list_pointer].list.Count * 2);
            if (len > max_value)
            {
                max_value = len;
                update_hsb();
            }

            // list_pointer advances only after a full read, so a failure earlier leaves it
            // unchanged.
            list_pointer++;
            hsb.Enabled = true;
            return true;
        }
        catch (Exception ee)
        {
            if (fr != null) fr.Close();     // a file that fails half read is not left open
            MessageBox.Show(ee.Message.ToString());
            return false;
        }
    }

    /// <summary>
    /// Reads a .medhrv file into the next free slot: the first string selects the single-channel or
    /// five-channel layout, and the rest is parsed by readSingleChannelECG or readFiveChannelsECG.
    /// </summary>
    public bool Open_MedhrvFile(string path)
    {
        FileStream fr = null;
        try
        {
            if (!File.Exists(path))
            {
                MessageBox.Show(string.Format("File {0} does not exist", path));
                return false;
            }

            if (list_pointer >= 3)
            {
                MessageBox.Show("已经打开三个文件，不可继续");
                return false;
            }

            PatientInfo tmpinfo = info[list_pointer];
            fr = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None);
            BinaryReader br = new BinaryReader(fr);

            string szTmp = "";
            szTmp = br.ReadString();
            // 记录数据Check Mark
            tmpinfo.szDataMark = szTmp;

            // Any other mark reads nothing more, and the slot is still shown and counted with
            // whatever list it holds.
            if (szTmp == "SolmeNo Inc ECG")
            {
                readSingleChannelECG(br, tmpinfo);
            }
            else if (szTmp == "SolmeNo Inc Five Channels ECG")
            {
                readFiveChannelsECG(br, tmpinfo);
            }

            if (fr != null)
            {
                br.Close();
                fr.Close();
            }

            check[list_pointer].Visible = true;//可触发Click
            check[list_pointer].Text = info[list_pointer].Name;

            int len = (info[list_pointer].list.Count * 2);
            if (len > max_value)
            {
                max_value = len;
                update_hsb();
            }

            list_pointer++;
            hsb.Enabled = true;
            return true;
        }
        catch (Exception ee)
        {
            if (fr != null) fr.Close();     // a file that fails half read is not left open
            MessageBox.Show(ee.Message.ToString());
            return false;
        }
    }

    /// <summary>
    /// Parses the five-channel layout: version, CheckID, six text fields, sample rate, sweep speed,
    /// gain, channel count, sample count and doubles, then the optional peak section. Samples are
    /// thinned toward 500 per second.
    /// </summary>
    public void readFiveChannelsECG(BinaryReader br, PatientInfo tmpInfo)
    {
        string szTmp = "";

        szTmp = br.ReadString();
        tmpInfo.CheckID = br.ReadString();        
        tmpInfo.szVersion = szTmp;

        tmpInfo.ID = br.ReadString();
        tmpInfo.Name = br.ReadString();
        tmpInfo.gender = br.ReadString();
        tmpInfo.birth = br.ReadString();
        tmpInfo.symptom = br.ReadString();
        tmpInfo.date = br.ReadString();

        tmpInfo.szSampelPl = br.ReadInt32();
        if (tmpInfo.szSampelPl == 0) // 防止采样率为0
        {
            // A rate of 0 is treated as 1500, which gives a step of 3 below.
            tmpInfo.szSampelPl = 1500;
        }

        // Keeps every NiFrequency-th sample: 1500 gives 3 and 1000 gives 2, while 750 gives 1 by
        // integer division, so rates that are not multiples of 500 are only roughly reduced.
        int NiFrequency = Math.Max(1, tmpInfo.szSampelPl / 500);     // below 500 every sample is kept

        // Speed and gain are read to keep the stream in step but are not stored.
        double SweepSpeed = br.ReadDouble();
        double SignalGain = br.ReadDouble();

        int szChannelNum = br.ReadInt32();
        int size = br.ReadInt32();

        tmpInfo.list.Clear();
        // Every stored double is read, kept or not, so the stream ends up at the peak section.
        for (int i = 0; i < size; i++)
        {
            double mydata = br.ReadDouble();
            if (i % NiFrequency == 0)
            {
                tmpInfo.list.Add(mydata);
            }
        }

        readAnalysisData(br, tmpInfo);
    }

    /// <summary>
    /// Parses the single-channel layout written by saveAs: version, CheckID unless the version is
    /// Version 1.0, six text fields, the sample count and the doubles, then the optional peak
    /// section.
    /// </summary>
    public void readSingleChannelECG(BinaryReader br, PatientInfo tmpInfo)
    {
        string szTmp = "";
        szTmp = br.ReadString();//用于校验

        if (szTmp != "Version 1.0")
        {
            tmpInfo.CheckID = br.ReadString();
        }
        tmpInfo.szVersion = szTmp;

        tmpInfo.ID = br.ReadString();
        tmpInfo.Name = br.ReadString();
        tmpInfo.gender = br.ReadString();
        tmpInfo.birth = br.ReadString();
        tmpInfo.symptom = br.ReadString();
        tmpInfo.date = br.ReadString();

        int size = br.ReadInt32();                // 总的数据点数

        tmpInfo.list.Clear();
        for (int i = 0; i < size; i++)
        {
            double mydata = br.ReadDouble();
            tmpInfo.list.Add(mydata);
        }

        readAnalysisData(br, tmpInfo);
    }

    /// <summary>
    /// Reads the marker after the samples; only the analyzed marker is followed by a count and that
    /// many peak indices, which go to rrlist. A file ending right after the samples makes
    /// ReadString throw, and the opening method's catch reports the load as failed.
    /// </summary>
    public void readAnalysisData(BinaryReader br, PatientInfo tmpInfo)
    {
        string szTmp = "";
        tmpInfo.rrlist.Clear();
        szTmp = br.ReadString();//用于校验
        if (szTmp == "This data is analyzed")
        {
            int size = br.ReadInt32();
            // banalysis and FoundPeak are set only for a nonzero count, so an analyzed file with
            // no peaks draws like an unanalyzed one.
            if (size > 0)
            {
                tmpInfo.FoundPeak = true;
                tmpInfo.banalysis = true;
            }
            for (int i = 0; i < size; i++)
            {
                int mydata = br.ReadInt32();
                tmpInfo.rrlist.Add(mydata);
            }
        }
    }

    /// <summary>
    /// Loads a waveform through LoadHRV into slot 0 and marks the data as external. After success
    /// list_pointer is 1 whatever it was before, and max_value is set from this channel alone.
    /// </summary>
    public bool load_file()//导入HRV波形文件
    {
        if (list_pointer >= 3)
        {
            MessageBox.Show("已经打开三个文件，不可继续");
            return false;
        }

        int last_pointer = list_pointer;
        list_pointer = 0;                       // 恢复起始通道
        load.init_ext(info[list_pointer]);     // 这只是个载入方法
        if (!load.open(ref szDataPath))
        {
            // On failure the previous list_pointer is restored, so the open slots stay as they
            // were.
            list_pointer = last_pointer;
            MessageBox.Show("未打开任何文件，请继续");
            return false;
        }

        check[list_pointer].Visible = true;//可触发Click
        check[list_pointer].Text = info[list_pointer].Name;

        IsExternalData = true;

        int len = (info[list_pointer].list.Count * 2);
        max_value = len;

        update_hsb();

        list_pointer++;

        hsb.Enabled = true;
        if (list_pointer >= 3)
        {
            parent.openHRV.Enabled = false;
            parent.menu_open.Enabled = false;
        }
        return true;
    }

    /// <summary>
    /// Sets the scroll range to the content width in pixels minus one screen: max_value 25000 with
    /// CorWidth 1000 and default scales gives 0.08*25000-1000 = 1000.
    /// </summary>
    public override void update_hsb()
    {
        double Ratio = CorWidth * 1.0 / (hData * hScale);
        double WW = (double)CorWidth;
        int W = (int)(Ratio * max_value - WW);
        hsb.Maximum = W;
        hsb.Minimum = 0;
    }

    /// <summary>
    /// Copies the scroll position into hsb_offset, which every draw subtracts, and clears the
    /// selection because its pixel edges would now point at other samples.
    /// </summary>
    protected override void hsb_Scroll(object sender, ScrollEventArgs e)
    {
        base.hsb_Scroll(sender, e);
        hsb_offset = hsb.Value;//记录滚动条滚动值，从而判定显示的数据

        reset_selection();
    }

    protected void adjustFloatForm()
    {
        int tW = Width;
        int tH = Height;

        int FW = frmFloat.Width;
        int FH = frmFloat.Height;
    }

    /// <summary>
    /// Removes every entry equal to 0, restarting from the front after each removal and refreshing
    /// the length so the index never runs past the shortened list.
    /// </summary>
    protected void remove_zero(ArrayList list)
    {
        int listlen = list.Count;
        int i = 0;
        while (i < listlen)
        {
            if ((int)list[i] == 0)
            {
                list.RemoveAt(i);
                i = 0;
                listlen = list.Count; // 这句必须有
            }
            else
                i++;
        }
    }

    /// <summary>
    /// Builds the two bitmap paths under database/picture in the startup folder, prefixed by the
    /// checked channel's CheckID; both become null when not exactly one channel is checked.
    /// </summary>
    public void set_image_names(ref string histogram, ref string point)
    {
        int sel = -1;

        if (!get_check_status(ref sel))
        {
            histogram = null;
            point = null;
            return;
        }

        string szID = info[sel].CheckID;
        histogram = Application.StartupPath + string.Format(@"/database/picture/{0}histogram.bmp", szID);
        point = Application.StartupPath + string.Format(@"/database/picture/{0}point.bmp", szID);
    }

    /// <summary>
    /// Same paths as set_image_names but always for slot 0, without looking at the boxes.
    /// </summary>
    public void set_image_names2(ref string histogram, ref string point)
    {
        int sel = 0;

        string szID = info[sel].CheckID;
        histogram = Application.StartupPath + string.Format(@"/database/picture/{0}histogram.bmp", szID);
        point = Application.StartupPath + string.Format(@"/database/picture/{0}point.bmp", szID);
    }

    /// <summary>
    /// Renders the histogram and the scatter plot onto two white 1000 by 400 bitmaps and saves each
    /// where set_image_names points; with no single checked channel both names are null and nothing
    /// is saved.
    /// </summary>
    public void write_images()
    {
        string szHistogram = null;
        string szPoint = null;

        int szWidth = 1000;
        int szHeight = 400;

        set_image_names(ref szHistogram, ref szPoint);

        Graphics myGraphics1, myGraphics2;

        Bitmap bmp1 = new System.Drawing.Bitmap(szWidth, szHeight);
        Bitmap bmp2 = new System.Drawing.Bitmap(szWidth, szHeight);

        myGraphics1 = Graphics.FromImage(bmp1);
        myGraphics2 = Graphics.FromImage(bmp2);

        myGraphics1.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;
        myGraphics2.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;

        myGraphics1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
        myGraphics2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

        myGraphics1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        myGraphics2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

        Brush bk_brush1 = new SolidBrush(Color.FromArgb(255, 255, 255));
        Brush bk_brush2 = new SolidBrush(Color.FromArgb(255, 255, 255));

        myGraphics1.FillRectangle(bk_brush1, new Rectangle(0, 0, szWidth, szHeight));
        myGraphics2.FillRectangle(bk_brush2, new Rectangle(0, 0, szWidth, szHeight));

        draw1(myGraphics1, szWidth, szHeight);
        draw2(myGraphics2, szWidth, szHeight);

        if (szHistogram != null) bmp1.Save(szHistogram);
        if (szPoint != null) bmp2.Save(szPoint);
    }

    /// <summary>
    /// Draws a histogram of RR intervals for the checked channel: intervals between neighbouring
    /// peaks in ms are counted in 20 ms bins from 300 ms, and only the span from the first to the
    /// last nonempty bin is plotted.
    /// </summary>
    private void draw1(Graphics g, int w, int h)
    {
        int Index = -1;
        if (!get_check_status(ref Index)) return;

        int minNoZeroCaseNum = 0;

        ArrayList list = rrList[Index];

        int start = 300;    // 起始ms
        int end = 2000;    // 终止ms
        int step = 20;      // 步长

        int arrayLen = 86;  // 数组的长度

        //  成人的生理RR间期范围是486ms~1333ms, (s)=0.1/1.0~1.4
        //  我们取两头留20ms的余地，即300~2000
        //  方便起见，300~1900， 共42步
        //  另外90.9/s=50/9=5.5，过滤掉10ms以下的值 
        //  我们取30~1320，取42步也可以，但是不妨取大一点 

        int[] rrArray = new int[arrayLen];

        for (int i = 0; i < (list.Count - 1); i++)
        {
            // Peak indices differ in samples, and doubling gives ms at two units per sample: peaks
            // 1000 and 1400 give 800 ms, bin (800-300)/20 = 25.
            int temp = ((int)list[i + 1] - (int)list[i]) * 2;
            int index = (temp - start) / step;
            // 86 bins cover 300 to 2019 ms and other intervals are ignored; integer division
            // truncates toward zero, so 281 to 299 ms also fall in bin 0.
            if (index >= 0 && index < arrayLen)
            {
                rrArray[index]++;
            }
        }

        // startIndex and endIndex are the first and last nonempty bins; startIndex stays -1 only
        // when every bin is empty.
        int startIndex = -1;
        int endIndex = -1;
        for (int i = 0; i < arrayLen; i++)
        {
            if (rrArray[i] > minNoZeroCaseNum)
            {
                startIndex = i;
                break;
            }
        }
        for (int i = arrayLen - 1; i >= 0; i--)
        {
            if (rrArray[i] > minNoZeroCaseNum)
            {
                endIndex = i;
                break;
            }
        }
        if (startIndex < 0) return;     // no RR interval within 300..2000 ms: the picture stays blank

        ArrayList ad = new ArrayList();

        for (int i = startIndex; i <= endIndex; i++)
        {
            ad.Add(rrArray[i]);
        }
        // Sorting a copy of the counts puts the tallest bar last, which sets the scale of the y
        // axis.
        ad.Sort();

        int maxCount = (int)ad[ad.Count - 1];
        int xleft_ms = start + step * startIndex;
        int xright_ms = start + step * endIndex;

        int bx = 40;
        int by = 40;

        int yTop = h - by;
        int xWidth = w - 2 * bx;
        int yHeight = h - by - 20;

        Brush grayBrush = new SolidBrush(Color.FromArgb(128, 128, 128));      // 高亮区
        Pen black2 = new Pen(Color.FromArgb(0, 0, 0), 2);

        // Gray plot area with three lines at quarter heights, matching the five count labels from
        // 0 to maxCount.
        g.FillRectangle(grayBrush, bx, 20, w - 2 * bx, h - by - 20);
        int di = yHeight / 4;
        g.DrawLine(black2, bx, yTop - di, bx + xWidth, yTop - di);
        g.DrawLine(black2, bx, yTop - 2 * di, bx + xWidth, yTop - 2 * di);
        g.DrawLine(black2, bx, yTop - 3 * di, bx + xWidth, yTop - 3 * di);

        Font yLabelFont = new Font("", 16);
        Brush textBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
        Brush plotBrush = new SolidBrush(Color.FromArgb(154, 154, 255));

        for (int i = 0; i < 5; i++)
        {
            double d1 = i * 1.0 / 4 * maxCount;
            double d2 = 0.0;
            double d3 = yTop - i * 1.0 / 4 * yHeight;
            g.DrawString(d1.ToString("0"), yLabelFont, textBrush, (float)d2, (float)d3);
        }

        // Each bin gets an equal slot of the plot width and a bar half as wide: 10 bins over 920
        // pixels give 92-pixel slots with 46-pixel bars.
        int xUnitWidth = xWidth / (endIndex - startIndex + 1);
        int xUnitWidth2 = xWidth / (endIndex - startIndex + 1) / 2;
        for (int i = 0; i <= endIndex - startIndex; i++)
        {
            int d1 = bx + i * xUnitWidth;
            int d2 = yTop;
            // Bar height is the bin count over maxCount times the plot height, so the tallest bin
            // fills it.
            int d3 = (int)((rrArray[i + startIndex]) * 1.0 / maxCount * yHeight);

            g.FillRectangle(plotBrush, d1, d2 - d3, xUnitWidth2, d3);
        }

        Font xLabelFont = new Font("", 14);
        // Labels go on bins at whole hundreds of ms, every fifth bin, starting at the next hundred
        // after the first bin: a start at 840 ms gives 40/20 = 2, so 3 bins on, at 900 ms, and a
        // start at 800 ms also moves to 900. Only bins before endIndex get labels.
        int validStart = (start + step * startIndex) % 100 / step;
        validStart = 5 - validStart;
        int validEnd = startIndex + validStart;
        for (int i = validEnd; i < endIndex; i += 5)
        {
            int d1 = bx + (i - startIndex) * xUnitWidth;
            int d2 = h - 20;
            int d3 = start + i * step;
            g.DrawString(d3.ToString(), xLabelFont, textBrush, d1, d2);
        }
    }

    /// <summary>
    /// Draws a scatter of each RR interval against the next one for the checked channel; the
    /// binning of draw1 is repeated only to set the shared axis range from the first to the last
    /// nonempty bin.
    /// </summary>
    private void draw2(Graphics g, int w, int h)
    {
        int Index = -1;
        if (!get_check_status(ref Index)) return;

        int minNoZeroCaseNum = 0;

        ArrayList list = rrList[Index];

        int start = 300;    // 起始ms
        int end = 2000;    // 终止ms
        int step = 20;      // 步长

        int arrayLen = 86;  // 数组的长度

        //  成人的生理RR间期范围是486ms~1333ms, (s)=0.1/1.0~1.4
        //  我们取两头留20ms的余地，即300~2000
        //  方便起见，300~1900， 共42步
        //  另外90.9/s=50/9=5.5，过滤掉10ms以下的值 
        //  我们取30~1320，取42步也可以，但是不妨取大一点 

        int[] rrArray = new int[arrayLen];

        for (int i = 0; i < (list.Count - 1); i++)
        {
            int temp = ((int)list[i + 1] - (int)list[i]) * 2;
            int index = (temp - start) / step;
            if (index >= 0 && index < arrayLen)
            {
                rrArray[index]++;
            }
        }

        int startIndex = -1;
        int endIndex = -1;
        for (int i = 0; i < arrayLen; i++)
        {
            if (rrArray[i] > minNoZeroCaseNum)
            {
                startIndex = i;
                break;
            }
        }
        for (int i = arrayLen - 1; i >= 0; i--)
        {
            if (rrArray[i] > minNoZeroCaseNum)
            {
                endIndex = i;
                break;
            }
        }
        if (startIndex < 0) return;     // no RR interval within 300..2000 ms: the picture stays blank

        ArrayList ad = new ArrayList();

        for (int i = startIndex; i <= endIndex; i++)
        {
            ad.Add(rrArray[i]);
        }
        ad.Sort();

        int maxCount = (int)ad[ad.Count - 1];
        int xleft_ms = start + step * startIndex;
        int xright_ms = start + step * endIndex;

        int bx = 40;
        int by = 40;

        int yTop = h - by;
        int xWidth = w - 2 * bx;
        int yHeight = h - by - 20;

        Font yLabelFont = new Font("", 16);
        Brush textBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

        int xUnitWidth = xWidth / (endIndex - startIndex + 1);
        Pen black3 = new Pen(Color.FromArgb(0, 0, 0), 3);
        g.DrawLine(black3, bx, yTop, bx + xWidth, yTop);
        g.DrawLine(black3, bx, yTop, bx, yTop - yHeight);

        Font xLabelFont = new Font("", 14);
        int validStart = (start + step * startIndex) % 100 / step;
        validStart = 5 - validStart;
        int validEnd = startIndex + validStart;
        for (int i = validEnd; i < endIndex; i += 5)
        {
            int d1 = bx + (i - startIndex) * xUnitWidth;
            int d2 = h - 20;
            int d3 = start + i * step;
            g.DrawString(d3.ToString(), xLabelFont, textBrush, d1, d2);
        }

        // The y labels use the same hundreds-of-ms bins as the x labels, spaced by the plot height
        // over the bin count.
        int yUnitHeight = yHeight / (endIndex - startIndex + 1);
        for (int i = validEnd; i < endIndex; i += 5)
        {
            int d1 = 0;
            int d2 = yTop - (i - startIndex) * yUnitHeight;
            int d3 = start + i * step;
            g.DrawString(d3.ToString(), xLabelFont, textBrush, d1, d2);
        }

        Brush plotBrush = new SolidBrush(Color.FromArgb(255, 0, 0));
        // Each pair of consecutive intervals needs three peaks, so the loop stops two before the
        // end.
        for (int i = 0; i < list.Count - 2; i++)
        {
            int k1 = ((int)list[i + 1] - (int)list[i]) * 2;
            int k2 = ((int)list[i + 2] - (int)list[i + 1]) * 2;

            int m1 = start + startIndex * step;
            int m2 = start + endIndex * step;

            // Both axes map m1..m2 linearly onto the plot: with m1 600, m2 1000 and 920 pixels, an
            // interval of 800 sits 460 pixels right of bx. Intervals outside the range land
            // outside the axes.
            int x = bx + (int)((k1 - m1) * 1.0 * xWidth / (m2 - m1));
            int y = yTop - (int)((k2 - m1) * 1.0 * yHeight / (m2 - m1));
            g.FillRectangle(plotBrush, x, y, 3, 3);
        }
    }
}
