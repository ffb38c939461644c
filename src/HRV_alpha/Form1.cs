/*
 * Runs one capture session for the patient in info. The painter and getData share the same list
 * instances. Start writes the tmp.log header, empties tmp.dat and starts the device and the
 * one-second saveTimer, whose ticks append only samples past written. Stop, Save and closing all
 * pass through btnStop_Click, which writes the last samples. Save writes the whole list to the
 * .medhrv file and inserts a Therapy row; the temp files are deleted only when the insert reports
 * one row.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace HRV_alpha
{
    /// <summary>
    /// The capture window: shows the ECG that getData receives as a moving trace, keeps tmp.log and
    /// tmp.dat beside the program while capturing (restore_data recovers them after a crash), and
    /// saves the recording as therapy\&lt;check id&gt;.medhrv with its Therapy row.
    /// info: check id, patient id, name, sex, age, disease, date, doctor.
    /// </summary>
    public class Form1 : Form
    {
        mainForm parent;
        string[] info;
        CPainter1 painter;
        getData ecg;
        ArrayList list = new ArrayList();       //原始数据
        ArrayList filterList = new ArrayList(); //滤波后的数据
        /// <summary>
        /// Kept between setup dialogs; it decides whether the painter draws list or filterList.
        /// </summary>
        bool bSignalProcessing = false;
        /// <summary>
        /// Lets btnStop_Click return early when idle, so Save and closing don't resend stop or
        /// write again.
        /// </summary>
        bool capturing = false;
        int written = 0;                        //已写入tmp.dat的点数

        private ToolStrip toolStrip1;
        private ToolStripButton btnStart;
        private ToolStripButton btnStop;
        private ToolStripButton btnSetup;
        private ToolStripButton btnSave;
        private ToolStripButton btnSaveAs;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lbStatus;
        private Panel panel1;
        private Timer saveTimer;
        private IContainer components = null;

        public Form1(mainForm parent, string[] info, string title)
        {
            InitializeComponent();
            this.parent = parent;
            this.info = info;
            this.Text = title + " 数据采集";

            painter = new CPainter1(panel1.Width, panel1.Height, true, this);
            // Per the info layout these are name, sex, age and date.
            painter.init_patient_info(info[2], info[3], info[4], info[6]);
            painter.init_ext(list);
            painter.toggleFill();
            painter.enableTimer();
            panel1.Controls.Add(painter);

            ecg = new getData("ECG-01A", this);
            // getData gets the same list instances that the painter and saveTimer_Tick read.
            ecg.init_external(list, filterList, lbStatus);
        }

        /// <summary>
        /// Fixed paths, so each Start overwrites the previous capture's temp files.
        /// </summary>
        string TmpLog { get { return Application.StartupPath + @"\tmp.log"; } }
        string TmpDat { get { return Application.StartupPath + @"\tmp.dat"; } }

        private void btnStart_Click(object sender, EventArgs e)
        {
            //临时文件：异常退出后由主窗口恢复
            using (BinaryWriter bw = new BinaryWriter(new FileStream(TmpLog, FileMode.Create)))
            {
                // Doctor first, then info[0..6]; Write(string) is length-prefixed, so a reader
                // must read the eight strings in this order.
                bw.Write(info[7]);
                bw.Write(info[0]);
                bw.Write(info[1]);
                bw.Write(info[2]);
                bw.Write(info[3]);
                bw.Write(info[4]);
                bw.Write(info[5]);
                bw.Write(info[6]);
            }
            // Emptying tmp.dat and resetting written together makes the next tick write list from
            // index 0.
            File.Create(TmpDat).Close();
            written = 0;

            ecg.sendStart();
            saveTimer.Start();
            capturing = true;
            btnStart.Enabled = false;
            btnStop.Enabled = true;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            if (!capturing) return;
            ecg.sendStop();
            saveTimer.Stop();
            // A manual tick after stopping the timer writes samples gathered since the last tick.
            saveTimer_Tick(null, null);
            capturing = false;
            btnStart.Enabled = true;
            btnStop.Enabled = false;
        }

        //采集中每秒把新数据追加到tmp.dat
        private void saveTimer_Tick(object sender, EventArgs e)
        {
            // Append adds 8 bytes per double; with written 1000 and list.Count 1250 a tick writes
            // 250 values (2000 bytes) and leaves written at 1250. Items that are not boxed doubles
            // throw InvalidCastException.
            using (BinaryWriter bw = new BinaryWriter(new FileStream(TmpDat, FileMode.Append)))
            {
                for (; written < list.Count; written++)
                    bw.Write((double)list[written]);
            }
        }

        private void btnSetup_Click(object sender, EventArgs e)
        {
            // The dialog gets its own FTDIClass; any device it links is closed here, and only the
            // flag is copied back.
            FTDIClass fc = new FTDIClass("ECG-01A");
            fc.bSignalProcessing = bSignalProcessing;
            frmSetup setup = new frmSetup(fc);
            setup.ShowDialog();
            if (fc.linkDevice) fc.device.Close();
            //信号处理：显示滤波后的数据
            bSignalProcessing = fc.bSignalProcessing;
            painter.init_ext(bSignalProcessing ? filterList : list);
        }

        private SaveMedEcg recording(string filter)
        {
            SaveMedEcg saver = new SaveMedEcg(filter);
            // The doctor, info[7], is not passed to the saver.
            saver.init_ext(list, info[0], info[1], info[2], info[3], info[4], info[5], info[6]);
            return saver;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Stops any running capture first, so the last samples reach tmp.dat before the file
            // is written.
            btnStop_Click(sender, e);
            if (list.Count == 0)
            {
                MessageBox.Show("没有采集到数据，无法保存");
                return;
            }
            // Kept relative, for example \therapy\A01.medhrv when info[0] is A01; this form goes
            // into FilePath.
            string path = @"\therapy\" + info[0] + ".medhrv";
            try
            {
                SaveMedEcg saver = recording("");
                using (FileStream fs = new FileStream(Application.StartupPath + path, FileMode.Create))
                {
                    saver.bw = new BinaryWriter(fs);
                    saver.doSave();
                }

                DB oDB = new DB(Application.StartupPath + @"\database\GI.mdb");
                // The ? parameters are positional and must follow the column order; CheckDate
                // comes from info[6] and DoctorName from info[7].
                int result = oDB.execute_cmd(@"insert into Therapy(CheckID,PatientID,PatientName,
                        CheckItem,FilePath,DoctorName,CheckDate,isDone) values(?,?,?,?,?,?,?,?)",
                    info[0], info[1], info[2], "HRV检测", path, info[7], info[6], false);
                oDB.close();
                // On any other count, or on an exception, the temp files stay for recovery even if
                // the .medhrv file was already written.
                if (result == 1)
                {
                    parent.update_check_info();
                    File.Delete(TmpLog);
                    File.Delete(TmpDat);
                    btnStart.Enabled = false;
                    btnSave.Enabled = false;
                    MessageBox.Show(string.Format("文件\\therapy\\{0}.medhrv保存成功", info[0]));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存失败！" + "\r\n" + " 原因: " + ex.Message, "提示");
            }
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            if (list.Count == 0)
            {
                MessageBox.Show("没有采集到数据，无法保存");
                return;
            }
            // Does not stop a running capture; it saves list as it stands.
            recording("TRI HRV文件 (*.medhrv)|*.medhrv").save();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops and writes the last samples before the device link is closed.
            btnStop_Click(sender, e);
            ecg.close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnStart = new System.Windows.Forms.ToolStripButton();
            this.btnStop = new System.Windows.Forms.ToolStripButton();
            this.btnSetup = new System.Windows.Forms.ToolStripButton();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnSaveAs = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.saveTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnStart,
            this.btnStop,
            this.btnSetup,
            this.btnSave,
            this.btnSaveAs});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1000, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // btnStart
            // 
            this.btnStart.Name = "btnStart";
            this.btnStart.Text = "开始";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Name = "btnStop";
            this.btnStop.Text = "停止";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnSetup
            // 
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Text = "设置";
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Text = "另存为";
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 628);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 1;
            // 
            // lbStatus
            // 
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "就绪";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1000, 603);
            this.panel1.TabIndex = 2;
            // 
            // saveTimer
            // 
            this.saveTimer.Interval = 1000;
            this.saveTimer.Tick += new System.EventHandler(this.saveTimer_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据采集";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
