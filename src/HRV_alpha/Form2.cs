using System;
using System.Collections;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace HRV_alpha
{
    /// <summary>
    /// 分析窗口：心电信号（Analysis）、RR间期（RRPainter）、频谱（PSD）三个面板和时域、频域结果。
    /// 由检查记录打开时（checkId），保存分析结果同时写入该检查的 Diagnosis 记录。
    /// </summary>
    public partial class Form2 : Form
    {
        public RRPainter rrp;
        private Analysis analysis;
        private PSD psd;

        public bool isHRVfile = false;
        public string iwindowsType = "hamming";     // rectwin, hamming, hann, blackman
        public int ana_windowlen = 256;              // Welch 分段长度（点）
        public string strInterType = "Spline";      // Spline 或 Linear

        private string checkId = null;
        private ReportInfo values = new ReportInfo();   // 屏幕上的时域、频域结果

        private System.ComponentModel.IContainer components = null;

        public Form2()
        {
            InitializeComponent();
            init_painters();
        }

        public Form2(string path, string checkId, ref bool flag)
            : this()
        {
            this.checkId = checkId;
            flag = analysis.load_one_file(path);
            if (flag) after_load();
        }

        private void init_painters()
        {
            Size s = splitMain.Panel1.ClientSize;
            analysis = new Analysis(s.Width, s.Height, true, this, label1, label2);
            splitMain.Panel1.Controls.Add(analysis);
            splitMain.Panel1.Controls.Add(analysis.hsb);
            analysis.frmFloat.Owner = this;

            s = splitCurves.Panel1.ClientSize;
            rrp = new RRPainter(s.Width, s.Height, true, this);
            rrp.init_ext(analysis);
            splitCurves.Panel1.Controls.Add(rrp);
            splitCurves.Panel1.Controls.Add(rrp.hsb);
            rrp.Controls.Add(rrp.myGizmo);
            rrp.Controls.Add(rrp.btn);

            s = splitCurves.Panel2.ClientSize;
            psd = new PSD(s.Width, s.Height, true);
            psd.init_ext(rrp, this);
            splitCurves.Panel2.Controls.Add(psd);
            psd.Controls.Add(psd.btn);
        }

        // 通道复选框在窗口载入时才放到心电面板上：未显示的窗口（导出报告）中它们仍算可见，get_check_status 可取通道
        private void Form2_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < 3; i++) analysis.Controls.Add(analysis.check[i]);
        }

        // 新打开的文件：未滤波；已分析的文件带回它的R峰
        private void after_load()
        {
            analysis.filtered = false;
            analysis.rrList[0].Clear();
            label2.Text = analysis.szDataPath;
            if (analysis.info[0].banalysis)
            {
                analysis.rrList[0].AddRange(analysis.info[0].rrlist);
                rrp.refresh_curve();
            }
        }

        private void open_Click(object sender, EventArgs e)
        {
            if (!analysis.load_file()) return;
            isHRVfile = Path.GetExtension(analysis.szDataPath).ToLower() == ".medhrv";
            after_load();
        }

        private void save_Click(object sender, EventArgs e)
        {
            bool bAnalysis = analysis.rrList[0].Count > 0;
            analysis.saveAs(bAnalysis, !isHRVfile);
            if (checkId == null || analysis.rrList[0].Count < 2) return;
            save_diagnosis();
            analysis.write_images();
        }

        private void saveas_Click(object sender, EventArgs e)
        {
            analysis.saveAs(analysis.rrList[0].Count > 0, true);
        }

        private void text_Click(object sender, EventArgs e)
        {
            saveText st = new saveText("文本文件(*.txt)|*.txt");
            st.init_ext(analysis.filtered ? analysis.filtered_list[0] : analysis.info[0].list);
            st.save();
        }

        private void rpeaks_Click(object sender, EventArgs e)
        {
            int[] data = (int[])analysis.rrList[0].ToArray(typeof(int));
            Save_Diagnose sd = new Save_Diagnose("文本文件(*.txt)|*.txt", data, data.Length);
            sd.save();
        }

        private void info_Click(object sender, EventArgs e)
        {
            ReadMedEcg reader = new ReadMedEcg("TRI HRV文件|*.medhrv");
            string path = "";
            if (reader.open(ref path)) MessageBox.Show(reader.info, "文件信息");
        }

        private void print_Click(object sender, EventArgs e)
        {
            string dir = Path.Combine(Application.StartupPath, "report");
            save_panel(analysis, Path.Combine(dir, "p1.jpg"));
            save_panel(rrp, Path.Combine(dir, "p2.jpg"));
            save_panel(psd, Path.Combine(dir, "p3.jpg"));
            PicReport pic = new PicReport();
            pic.show();
        }

        private void save_panel(Control panel, string file)
        {
            Bitmap bmp = new Bitmap(panel.Width, panel.Height);
            panel.DrawToBitmap(bmp, new Rectangle(0, 0, panel.Width, panel.Height));
            bmp.Save(file, ImageFormat.Jpeg);
            bmp.Dispose();
        }

        private void report_Click(object sender, EventArgs e)
        {
            view_report();
        }

        private void exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void filter_Click(object sender, EventArgs e)
        {
            analysis.doFilter();
        }

        private void findpeak_Click(object sender, EventArgs e)
        {
            analysis.doFindPeak(!menu_invert.Checked);
        }

        private void addR_Click(object sender, EventArgs e)
        {
            analysis.add_R();
        }

        private void deleteR_Click(object sender, EventArgs e)
        {
            analysis.delete_R();
        }

        private void deletechunk_Click(object sender, EventArgs e)
        {
            analysis.delete_chunk(true, 0, 0);
        }

        private void deletetime_Click(object sender, EventArgs e)
        {
            analysis.frmFloat.Show();
        }

        private void window_Click(object sender, EventArgs e)
        {
            iwindowsType = (string)check_one(sender).Tag;
        }

        private void windowlen_Click(object sender, EventArgs e)
        {
            ana_windowlen = Convert.ToInt32(check_one(sender).Tag);
        }

        private void inter_Click(object sender, EventArgs e)
        {
            strInterType = (string)check_one(sender).Tag;
        }

        // 同一子菜单中只选一项
        private ToolStripMenuItem check_one(object sender)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            foreach (ToolStripMenuItem i in item.Owner.Items) i.Checked = (i == item);
            return item;
        }

        /// <summary>
        /// 时域指标：R峰取自 RRPainter.refresh_curve 所用的队列，超过30分钟的记录只取前30分钟。
        /// </summary>
        public void display_timedomain()
        {
            ArrayList list = analysis.info[0].banalysis ? analysis.info[0].rrlist : analysis.rrList[0];
            if (list.Count < 3) return;
            int end = 0;
            if (timeDomain.get_30_min(list, ref end)) list = list.GetRange(0, end + 1);

            values.SDNN = timeDomain.SDNN(list, 0, list.Count - 1).ToString("0.00");
            values.SDNNIndex = timeDomain.SDNN_Index(list).ToString("0.00");
            values.SDANN = timeDomain.SDANN(list).ToString("0.00");
            values.RMSSD = timeDomain.RMSSD(list).ToString("0.00");
            values.SDSD = timeDomain.SDSD(list).ToString("0.00");
            values.PNN50 = timeDomain.PNN50(list).ToString();
            values.rrMean = timeDomain.RR_Mean(list, 0, list.Count - 1).ToString("0.00");
            show_values();
        }

        /// <summary>
        /// 频域指标：VLF、LF、HF、总功率、LF/HF，及 LF、HF 占总功率和占 LF+HF 的百分比。
        /// </summary>
        public void display_FDomain()
        {
            psd.cal_power();
            double lf = psd.lf_power;
            double hf = psd.hf_power;
            double total = psd.total_power;
            values.VLF = psd.vlf_power.ToString("0.00");
            values.LF = lf.ToString("0.00");
            values.HF = hf.ToString("0.00");
            values.total = total.ToString("0.00");
            values.ratio = (lf / hf).ToString("0.00");
            values.ratio21 = (lf / total * 100).ToString("0.00");
            values.ratio22 = (hf / total * 100).ToString("0.00");
            values.ratio31 = (lf / (lf + hf) * 100).ToString("0.00");
            values.ratio32 = (hf / (lf + hf) * 100).ToString("0.00");
            show_values();
        }

        private string[] value_list(ReportInfo info)
        {
            return new string[] { info.SDNN, info.SDNNIndex, info.SDANN, info.RMSSD, info.SDSD, info.PNN50, info.rrMean,
                info.VLF, info.LF, info.HF, info.total, info.ratio, info.ratio21, info.ratio22, info.ratio31, info.ratio32 };
        }

        private void show_values()
        {
            string[] v = value_list(values);
            for (int i = 0; i < v.Length; i++) lvResult.Items[i].SubItems[1].Text = v[i];
        }

        // 以屏幕上的结果替换该检查的 Diagnosis 记录，并标记为已分析
        private void save_diagnosis()
        {
            DB db = new DB(Application.StartupPath + @"\database\GI.mdb");
            db.execute_cmd("delete from Diagnosis where CheckID=?", checkId);
            object[] row = new object[17];
            row[0] = checkId;
            value_list(values).CopyTo(row, 1);
            db.execute_cmd(@"insert into Diagnosis(CheckID,SDNN,SDNNIndex,SDANN,RMSSD,SDSD,PNN50,rrMean,
                VLF,LF,HF,TPower,Ratio,Ratio21,Ratio22,Ratio31,Ratio32) values(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", row);
            db.execute_cmd("update Therapy set isDone=? where CheckID=?", true, checkId);
            db.close();
        }

        /// <summary>
        /// 报告：检查的结果取自其 Diagnosis 记录（mainForm.db_to_report），无检查时取屏幕上的结果。
        /// </summary>
        public void view_report()
        {
            ReportInfo info = new ReportInfo();
            PatientInfo p = analysis.info[0];
            DB db = new DB(Application.StartupPath + @"\database\GI.mdb");
            if (checkId != null)
            {
                mainForm main = (mainForm)Application.OpenForms["mainForm"];
                main.db_to_report(ref info, main.is_item_done(checkId), checkId);
            }
            else
            {
                string[] v = value_list(values);
                info.SDNN = v[0]; info.SDNNIndex = v[1]; info.SDANN = v[2]; info.RMSSD = v[3]; info.SDSD = v[4];
                info.PNN50 = v[5]; info.rrMean = v[6]; info.VLF = v[7]; info.LF = v[8]; info.HF = v[9]; info.total = v[10];
                info.ratio = v[11]; info.ratio21 = v[12]; info.ratio22 = v[13]; info.ratio31 = v[14]; info.ratio32 = v[15];
            }
            info.load_hospital();
            info.CheckID = p.CheckID;
            info.ID = p.ID;
            info.PatientName = p.Name;
            info.Gender = p.gender;
            info.Birth = p.birth;
            info.Symptom = p.symptom;
            info.CheckDate = p.date;

            OleDbDataReader reader = db.execute_reader("select Bed, HosID from Patient where ID=?", p.ID ?? "");
            if (reader.Read())
            {
                info.Bed = reader["Bed"].ToString();
                info.HosID = reader["HosID"].ToString();
            }
            reader = db.execute_reader("select DoctorName from Therapy where CheckID=?", checkId ?? p.CheckID ?? "");
            if (reader.Read()) info.DoctorName = reader["DoctorName"].ToString();
            db.close();

            string histogram = null;
            string point = null;
            analysis.set_image_names2(ref histogram, ref point);
            if ((!File.Exists(histogram) || !File.Exists(point)) && analysis.rrList[0].Count > 1) analysis.write_images();

            CReport report = new CReport();
            report.init_ext(ref info, histogram, point);
            report.init_info();
            report.show();
        }
    }
}
