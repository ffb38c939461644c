/*
 * The main window of the capture program. It binds patient and exam records from the .mdb database
 * under the startup path into two grids. It starts a capture, an analysis or a report export for
 * the selected row, and previews an analysis report beside the exam list. Selecting a patient in
 * grid reloads the exam list in check_grid, and selecting an exam fills the shared report object
 * shown by viewer from the Diagnosis table. On load it adds any missing Patient columns, fills
 * both grids and the doctor list, and re-imports leftover files from the tempfile folder. Once the
 * form is shown, it offers to rebuild an interrupted capture from tmp.log and tmp.dat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using HRV_alpha;
using System.Data.OleDb;
using Package;
using grproLib;
using AxgrproLib;
using System.Reflection;

namespace HRV_alpha
{
    public partial class mainForm : System.Windows.Forms.Form
    {
        private ToolStrip toolStrip1;
        private ToolStripButton patient;
        private ToolStripButton doctor;
        private ToolStripButton collectData;
        private ToolStripButton analysis;
        private ToolStripButton toolStripButton4;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem 文件ToolStripMenuItem;
        private ToolStripMenuItem 帮助ToolStripMenuItem;
        private StatusStrip statusStrip1;
        private Panel panel1;
        internal Panel Panel7;
        internal LinkLabel LinkLabel1;
        internal Label Label12;
        private ToolStripButton refresh;
        internal Panel Panel5;
        private SplitContainer split;
        private Panel lower_panel;
        private Panel panel3;
        private SplitContainer split2;
        private Panel panel2;
        private Panel panel6;
        private DataGridView check_grid;
        internal Label label1;
        internal Label label2;
        private Panel previewPanel;
        public DataGridView grid;
        public ComboBox cbdoctorName;
        internal Panel Panel4;
        internal Label lbPatientName;
        internal Label lbPatientID;
        internal Label Label4;
        internal Label Label3;
        internal Label Label9;
        internal Label Label8;
        private string sql = "";
        /// <summary>
        /// The report is loaded once in the constructor, shown by viewer, and has its parameters
        /// rewritten by check_grid_SelectionChanged each time the exam selection changes.
        /// </summary>
        grproLib.GridppReport report = new grproLib.GridppReport();
        private AxGRDisplayViewer viewer;
        private System.Windows.Forms.ToolStripMenuItem 病人管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 医生管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        private ToolStripMenuItem 帮助文档ToolStripMenuItem;
        private ToolStripButton toolStripButton1;
        private FolderBrowserDialog browser;
        private ToolStripButton export;
        private ToolStripMenuItem 关于本产品ToolStripMenuItem;
        private SaveFileDialog sfd;

        private System.ComponentModel.IContainer components = null;

        public mainForm()
        {
            // An error from InitializeComponent is only shown, and the constructor then goes on to
            // load the report template.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            // The preview template is read from report\preview.grf under the startup path. When
            // that file is missing, only a message appears and the viewer is left without a
            // report.
            string strFile = Application.StartupPath + @"\report\preview.grf";
            if (!File.Exists(strFile))
            {
                MessageBox.Show(strFile + "文件不存在");
            }
            else
            {
                report.LoadFromFile(strFile);
                viewer.Report = report;
            }
        }
        /// <summary>
        /// Doubles each single quote so the value can sit between quotes in the SQL strings this
        /// class builds; for example a'b becomes a''b. Null is passed through unchanged.
        /// </summary>
        private static string sql_escape(string value)
        {
            if (value == null) return value;
            return value.Replace("'", "''");
        }
        /// <summary>
        /// Rebuilds an exam from a capture that never finished. It reads the session fields from
        /// tmp.log, copies the doubles of tmp.dat into therapy\&lt;id&gt;.medhrv behind a header,
        /// inserts a Therapy row, and deletes tmp.log only if the insert affected exactly one row.
        /// tmp.dat itself is not deleted.
        /// </summary>
        private void restore_data()
        {
            string name, id, patient_id, doctorname;
            string sex, age, disease;
            string date;
            string info_file_path = Application.StartupPath + @"\tmp.log";
            string data_file_path = Application.StartupPath + @"\tmp.dat";

            // Only tmp.dat is checked here; tmp.log was already seen by hasAbnormal before this
            // method runs.
            if (!File.Exists(data_file_path))
            {
                MessageBox.Show("临时数据文件已经丢失，无法恢复");
                return;
            }
            FileStream fp_dat = null;
            FileStream fp = null;
            FileStream fp_new = null;
            BinaryWriter bw = null;
            BinaryReader br = null;
            try
            {
                // tmp.log holds eight length-prefixed strings in this order: doctor name, check
                // id, patient id, name, sex, age, disease, date. A shorter file throws while
                // reading, which shows the error and stops the restore.
                fp = new FileStream(info_file_path, FileMode.Open, FileAccess.Read, FileShare.None);
                br = new BinaryReader(fp);
                doctorname = br.ReadString();
                id = br.ReadString();
                patient_id = br.ReadString();
                name = br.ReadString();
                sex = br.ReadString();
                age = br.ReadString();
                disease = br.ReadString();
                date = br.ReadString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return;
            }
            finally
            {
                if (fp != null) fp.Close();
                if (br != null) br.Close();
            }
            try
            {
                ArrayList datalist = new ArrayList();
                string save_data_path = Application.StartupPath + string.Format(@"\therapy\{0}.medhrv", id);

                FileInfo info_dat = new FileInfo(data_file_path);
                // Each sample is an 8-byte double, so a 1600-byte tmp.dat gives 200 samples. Bytes
                // beyond the last multiple of 8 are ignored.
                long num = info_dat.Length / 8;

                fp_dat = new FileStream(data_file_path, FileMode.Open, FileAccess.Read, FileShare.None);
                // FileMode.Create overwrites any existing .medhrv file with the same check id.
                fp_new = new FileStream(save_data_path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);

                br = new BinaryReader(fp_dat);
                bw = new BinaryWriter(fp_new);

                for (long i = 0; i < num; i++)
                {
                    datalist.Add(br.ReadDouble());
                }

                // Layout of the .medhrv file: two header strings, seven session strings (the
                // doctor name is not among them), the sample count as an int, the doubles, and
                // then the string Finish as a trailer.
                bw.Write("SolmeNo Inc ECG");
                bw.Write("Version 1.1");
                bw.Write(id);
                bw.Write(patient_id);
                bw.Write(name);
                bw.Write(sex);
                bw.Write(age);
                bw.Write(disease);
                bw.Write(date);
                bw.Write(datalist.Count);

                for (int i = 0; i < datalist.Count; i++)
                {
                    bw.Write((double)datalist[i]);
                }
                bw.Write(@"Finish");
                bw.Flush();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return;
            }
            finally
            {
                if (bw != null) bw.Close();
                if (br != null) br.Close();
                if (fp_dat != null) fp_dat.Close();
                if (fp_new != null) fp_new.Close();
            }
            DB oDB = new DB(Application.StartupPath + @"\database\GI.mdb");
            // FilePath is stored relative to the startup path, and get_check_path prepends that
            // path again. isDone is written as false, so the exam is listed as not yet analysed.
            string sql = string.Format(@"
                    insert into Therapy(CheckID,PatientID,PatientName,
                        CheckItem,FilePath,DoctorName,CheckDate,isDone)
                     values('{0}','{1}','{2}','{3}','{4}','{5}','{6}',{7})
                      ", sql_escape(id), sql_escape(patient_id), sql_escape(name), "HRV检测", sql_escape(@"\therapy\" + id + ".medhrv"), sql_escape(doctorname), sql_escape(date), false);

            int result = oDB.execute_cmd(sql);
            oDB.close();
            // Only a single inserted row counts as success. In that case the exam list is rebound
            // and tmp.log is removed, so mainForm_Shown will not offer this restore again.
            if (result == 1)
            {
                MessageBox.Show(string.Format("文件\\therapy\\{0}.medhrv保存成功", id));
                update_check_info();
                File.Delete(info_file_path);
            }
        }
        /// <summary>
        /// An interrupted capture is detected by the existence of tmp.log alone. Whether tmp.dat is
        /// still present is checked later, in restore_data.
        /// </summary>
        private bool hasAbnormal()
        {
            string info_file_path = Application.StartupPath + @"\tmp.log";
            if (File.Exists(info_file_path)) return true;
            else return false;
        }
        /// <summary>
        /// Yes is the default button. mainForm_Shown uses the answer to choose between restore_data
        /// and deleting tmp.log.
        /// </summary>
        private bool deal_with_abormal()
        {
            string abnormal_message = "The system has just recovered from an unexpected disaster...\r\n系统刚刚从未知异常中恢复，发现上次有检测数据没有保存。\r\n确定要恢复数据吗？";
            DialogResult dr = MessageBox.Show(abnormal_message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            if (dr == DialogResult.Yes)
            {
                return true;
            }
            else
            {
                return false;
            }

        }


        #region UI Function
        /// <summary>
        /// Runs on load and again through refresh_form. It makes sure Patient has its four added
        /// columns, binds all exams to check_grid and all patients to grid, and fills the doctor
        /// list with the first name selected. Any exception is shown, and the steps after it are
        /// skipped.
        /// </summary>
        private void load_info()
        {
            //load the patient's infromation and doctor's infromation 
            try
            {
                DB mydb = new DB(Application.StartupPath + @"\database\GI.mdb");
                OleDbDataReader reader;

                string sql = "select * from Patient";
                reader = mydb.execute_reader(sql);
                // The column names of Patient are taken from the reader's schema, so the loop
                // below can test each required field against them.
                int FieldCount = reader.FieldCount;

                string[] field = new string[FieldCount];
                bool bFindField = false;
                for (int i = 0; i < FieldCount; i++)
                {
                    field[i] = reader.GetName(i);
                }
                reader.Close();
                //verift the database was modified,add new field
                string[] searchfield;
                searchfield = new string[4];
                searchfield[0] = "requestDpt";
                searchfield[1] = "exeDpt";
                searchfield[2] = "addr";
                searchfield[3] = "remark";
                // Each of the four columns that is missing from Patient is added as varchar(50).
                // Later loads find the columns and add nothing.
                for (int j = 0; j < 4; j++)
                {
                    bFindField = VerifyTable_Field(field, FieldCount, searchfield[j]);
                    if (!bFindField)
                    {
                        sql = "alter table Patient add column " + searchfield[j] + " varchar(50)";
                        mydb.execute_cmd(sql);
                    }
                }

                // This lists every exam. update_check_info later narrows check_grid to the exams
                // of the selected patient.
                sql = @"select CheckID as 检查编号 ,PatientID as 病人编号,
            PatientName as 病人姓名,
            CheckItem as 检查内容 ,FilePath as 数据路径,
            DoctorName as 医生姓名 ,CheckDate as 检查日期 ,isDone as 是否已经分析
            from Therapy";

                check_grid.DataSource = mydb.get_grid_src(sql);
                // Column 4 is the data path, which is widened to 220 pixels.
                check_grid.Columns[4].Width = 220;

                // Column order matters here. collect_data reads ID at 0, name at 1, age at 2,
                // gender at 7 and symptom at 10 by position, and grid_Resize sizes the first 12
                // columns.
                sql = @"select ID as 编号,Name as 姓名,Age as 年龄,Height as 身高,
        Contact as 联系方式 ,Bed as 床号,HosID as 住院号,Gender as 性别,
        Weight as 体重, Marital as 婚否,Symptom as 主要症状,RegDate as 登记日期,requestDpt as 申请科室,exeDpt as 执行科室,addr as 地址, remark as 备注 
            from Patient";

                grid.DataSource = mydb.get_grid_src(sql);

                sql = "select Name from Doctor";
                reader = mydb.execute_reader(sql);
                int num = 0;
                // The list is cleared first because load_info can run more than once, through
                // refresh_form.
                cbdoctorName.Items.Clear();
                while (reader.Read())
                {
                    cbdoctorName.Items.Add(reader["Name"].ToString());
                    num++;

                }

                // With no doctors the combo stays empty, and collect_data treats that as missing
                // doctor data.
                if (num > 0)
                {
                    cbdoctorName.Text = cbdoctorName.Items[0].ToString();
                }

                reader.Close();
                mydb.close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Linear, case-sensitive search of the first n names; returns true on a match. An
        /// exception is shown and also answered with true, so no column is added in that case.
        /// </summary>
        private bool VerifyTable_Field(string[] s, int n, string _FieldName)
        {  //用于检验数据库中的表格是否被被修改过

            try
            {
                bool b;
                b = false;   //：表示没有发现改动过的字段
                for (int i = 0; i < n; i++)
                {
                    if (s[i] == _FieldName)
                    {
                        b = true; //：表示发现了改动个的字段
                        break;
                    }
                }
                return b;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());    //如果检测出现错误表示数据库中的表格被修改过
                return true;
            }
        }
        #endregion

        #region Event Function

       


        private void collectData_Click(object sender, EventArgs e)
        {
            collect_data();

        }
        /// <summary>
        /// Starts a capture for the current patient row and the chosen doctor after a confirmation
        /// whose default button is No. The code from FindDeviceState decides whether the capture
        /// dialog Form1 opens.
        /// </summary>
        private void collect_data()
        {
            if (grid.RowCount == 0)
            {
                MessageBox.Show("没有有效病人数据，返回");
                return;
            }
            if (cbdoctorName.Text == "")
            {
                MessageBox.Show("没有有效医生数据，返回");
                return;
            }


            // Cells are read by column position, so they follow the column order of the Patient
            // select in load_info.
            int index = grid.CurrentRow.Index;
            string patient_id = grid[0, index].Value.ToString();
            string patient_name = grid[1, index].Value.ToString();
            string doctor_name = cbdoctorName.Text;
            string sex = grid[7, index].Value.ToString();
            string age = grid[2, index].Value.ToString();
            string disease = grid[10, index].Value.ToString();
            string message = string.Format(@"您将对编号为{0},姓名为{1}的病人进行数据采集，医生姓名为{2}。确定继续吗？",
                patient_id, patient_name,doctor_name);
            DialogResult result = MessageBox.Show(message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                int dev_return = 0;
                dev_return=FindDeviceState();
                // With code 0 the message is shown and none of the later branches match, so no
                // dialog opens. Code 3 also ends without any action.
                if (dev_return == 0)               ////没有找到设备
                {
                    MessageBox.Show("未发现任何连接设备，请检查设备与计算机是否连接正常？", "信息提示...");
                    
                }
                if (dev_return == 1)
                {
                    MessageBox.Show("硬件驱动错误，不支持HRV-01A设备，请更换硬件设备");
                    return;
                }
                else if (dev_return == 2)
                {
                    // info[0] is a new check id per capture: the patient id and the time, digits
                    // only, so that a second capture of the patient gets its own file and row.
                    string[] info = new string[8];
                    DateTime dt = DateTime.Now;
                    // For patient P1 captured at 14:05:09, the time part adds 14 digits of date
                    // and time, ending in 140509.
                    info[0] = patient_id + dt.ToString("yyyyMMddHHmmss");
                    info[1] = patient_id;
                    info[2] = patient_name;
                    info[3] = sex;
                    info[4] = age;
                    info[5] = disease;
                    info[6] = dt.ToShortDateString();
                    info[7] = doctor_name;

                    // Form1 receives this form, the eight fields, and the assembly name with its
                    // version. It runs modally and is disposed when it closes.
                    Form1 newform = new Form1(this,info, GetAppInformation());
                    newform.ShowDialog();
                    newform.Dispose();
                }
                else if (dev_return == 3)
                {
                }

            }

        }
        /// <summary>
        /// Maps the description returned by ft245 to a code. NULL and any unknown text give 0, TWO
        /// gives 3, the model that allows capture gives 2, and the model that is refused gives 1.
        /// </summary>
        private int FindDeviceState()
        {
            ft245 ftdi = new ft245();
            string device;
            device = ftdi.GetDeviceDescription();
            if (device == "NULL")
            {
                return 0;
            }
            else if (device == "TWO")
            { //两台设备
                return 3;
            }
            else if (device == "ECG-01A")
            {
                return 2;
            }
            else if (device == "HRV-01A")
            {
                return 1;
            }
            return 0;
        }


        private void analysis_Click(object sender, EventArgs e)
        {
            // With no file given, Form2 opens modally and is disposed after it closes.
            Form2 frm = new Form2();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void patient_Click(object sender, System.EventArgs e)
        {
            patientForm patientfrm = new patientForm(this);
            patientfrm.ShowDialog();
        }
        private void doctor_Click(object sender, System.EventArgs e)
        {
            doctorForm doctorfrm = new doctorForm(this);
            doctorfrm.ShowDialog();
        }
        /// <summary>
        /// Deletes the selected exam, then rebinds the exam list for the current patient whether or
        /// not anything was deleted.
        /// </summary>
        private void refresh_Click(object sender, EventArgs e)
        {
            delete_record();
            update_check_info();
        }
        /// <summary>
        /// After a confirmation that defaults to No, deletes the Therapy row by CheckID. The data
        /// file is erased only when exactly one row was deleted, so the file is kept when the
        /// delete affects no row.
        /// </summary>
        private void delete_record()
        {
            if(check_grid.RowCount>0)
            {
                int index = check_grid.CurrentRow.Index;
                string check_id = check_grid[0, index].Value.ToString();
                string patient_name = check_grid[2, index].Value.ToString();
                string path = check_grid[4, index].Value.ToString();
                // FilePath is stored relative, as \therapy\<id>.medhrv, so the startup path is put
                // in front of it.
                path = Application.StartupPath + path;
                string message = string.Format("确定要删除该记录吗？\r\n检查号为{0},\r\n姓名为{1},\r\n并且会删除对应的文件,删除后该数据不可恢复,请确定？", check_id,patient_name);
                DialogResult result=MessageBox.Show(message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    DB oDB = new DB(Application.StartupPath + @"\database\GI.mdb");
                    string sql = string.Format("delete from Therapy where CheckID='{0}'", sql_escape(check_id));
                    int result2 = 0;
                    result2 = oDB.execute_cmd(sql);
                    if (result2 == 1)
                    {
                        erase_file(path);
                    }

                    oDB.close();
                }
            

            }
        }
        /// <summary>
        /// Deletes the file if it exists; a missing file is simply passed over.
        /// </summary>
        private void erase_file(string name)
        {
            if(File.Exists(name)) File.Delete(name);

        }

        /// <summary>
        /// Public entry point that other forms can call to reload patients, exams and doctors.
        /// </summary>
        public void refresh_form()
        {
            //refresh the patient and doctor infromation
            load_info();
        }


        /// <summary>
        /// Updates the side-panel labels and then the exam list, both based on grid.CurrentRow.
        /// </summary>
        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            //根据病人选择变化进行变化。因此需要知道哪个信号发生了变化。
            update_form();
            update_check_info();
        }
        /// <summary>
        /// Lists only the exams of the selected patient, newest CheckID first. It does nothing when
        /// no patient row is current: the grid is empty, or its rows are being rebound.
        /// </summary>
        public void update_check_info()
        {
            if (grid.CurrentRow == null) return;
            int index = grid.CurrentRow.Index;

            string PatientID = grid[0, index].Value.ToString();
            // Sorting by CheckID descending puts the later of two captures of the same patient
            // first. Both IDs share the patient prefix, and the later one has larger timestamp
            // digits.
            string sql = string.Format(@"select 
CheckID as 检查编号 ,PatientID as 病人编号,
            PatientName as 病人姓名,
            CheckItem as 检查内容 ,FilePath as 数据路径,
            DoctorName as 医生姓名 ,CheckDate as 检查日期 ,isDone as 是否已经分析
from Therapy where PatientID ='{0}' order by CheckID desc", sql_escape(PatientID));
            DB oDB = new DB(Application.StartupPath + @"\database\GI.mdb");
            check_grid.DataSource = oDB.get_grid_src(sql);
            // Rebinding regenerates the columns, so the path column has to be widened again each
            // time.
            check_grid.Columns[4].Width = 220;
            oDB.close();
        }
        /// <summary>
        /// Shows the selected patient's ID and name in the side panel, or only the captions when no
        /// row is current.
        /// </summary>
        private void update_form()
        {
            if (grid.CurrentRow == null)
            {
                //界面置空
                lbPatientID.Text="病人编号；   ";
                lbPatientName.Text = "病人姓名：   ";
            }
            else
            {
                int index = grid.CurrentRow.Index;

                string pt_id = grid[0, index].Value.ToString();
                string pt_name = grid[1, index].Value.ToString();

                lbPatientID.Text = @"病人编号；   " + pt_id;
                lbPatientName.Text = @"病人姓名：   " + pt_name;
            }
        }

      
        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The side-panel link follows the same capture path as the toolbar button.
            collect_data();
        }

        #endregion

        #region

        private void split2_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

              
        /// <summary>
        /// Returns the CheckID of the current exam row, or the text error when check_grid has no
        /// rows. Callers compare the result against that text.
        /// </summary>
        private string get_check_id()
        {
            if (check_grid.RowCount <= 0) return "error";
            int index = check_grid.CurrentRow.Index;
            string check_id = check_grid[0, index].Value.ToString();
            
            return check_id;
        }

        /// <summary>
        /// Builds the full path of the current exam's data file from the relative FilePath in
        /// column 4; returns error when the grid is empty.
        /// </summary>
        private string get_check_path()
        {
            if (check_grid.RowCount <= 0) return "error";
            int index = check_grid.CurrentRow.Index;
            string path = check_grid[4, index].Value.ToString();
            path = Application.StartupPath + path;
            return path;
        }

        /// <summary>
        /// An exam counts as analysed when any Diagnosis row has its CheckID. The isDone column of
        /// Therapy is not consulted here.
        /// </summary>
        internal bool is_item_done(string checkid)
        {
            bool bDone=false;
            DB oDB = new DB(Application.StartupPath + @"\database\GI.mdb");
            
            string sql = string.Format("select * from Diagnosis where CheckID='{0}'", sql_escape(checkid));
            OleDbDataReader reader = oDB.execute_reader(sql);

            if (reader.Read())
            {
                bDone = true;
            }

            oDB.close();
            return bDone;
        }
        
        /// <summary>
        /// Fills the report for the selected exam: placeholders if it is not analysed, otherwise
        /// the Diagnosis values, and then refreshes the viewer. With rows present but none current
        /// it returns early; with an empty grid, get_check_id gives error and a message is shown.
        /// </summary>
        private void check_grid_SelectionChanged(object sender, EventArgs e)
        {
            ReportInfo info = new ReportInfo();
            if (check_grid.RowCount > 0 && check_grid.CurrentRow == null) return; // rows being rebound

            string check_id = get_check_id();
            if (check_id == "error")
            {
                MessageBox.Show(@"grid is empty");
                return;
            }
            else
            {
                bool bhasdone = is_item_done(check_id);
                db_to_report(ref info, bhasdone, check_id);
            }

            // The hospital text is set from info and then immediately cleared together with the
            // report title, so both boxes end up empty.
            report.ControlByName("hospital").AsMemoBox.Text = info.HospitalName;

            report.ControlByName("hospital").AsMemoBox.Text = "";
            report.ControlByName("reportName").AsMemoBox.Text = "";

            // Each report parameter is set by name from the matching ReportInfo field; Total takes
            // the value of total.
            report.ParameterByName("SDNN").AsString = info.SDNN;
            report.ParameterByName("SDNNIndex").AsString = info.SDNNIndex;
            report.ParameterByName("SDANN").AsString = info.SDANN;
            report.ParameterByName("RMSSD").AsString = info.RMSSD;
            report.ParameterByName("SDSD").AsString = info.SDSD;
            report.ParameterByName("PNN50").AsString = info.PNN50;
            report.ParameterByName("rrMean").AsString = info.rrMean;
            report.ParameterByName("LF").AsString = info.LF;
            report.ParameterByName("HF").AsString = info.HF;
            report.ParameterByName("Total").AsString = info.total;
            report.ParameterByName("ratio").AsString = info.ratio;
            report.ParameterByName("VLF").AsString = info.VLF;
            report.ParameterByName("ratio21").AsString = info.ratio21;
            report.ParameterByName("ratio22").AsString = info.ratio22;
            report.ParameterByName("ratio31").AsString = info.ratio31;
            report.ParameterByName("ratio32").AsString = info.ratio32;
            viewer.Refresh();
        }
        /// <summary>
        /// Fills info through ref. For an exam without analysis, every field becomes the
        /// no-information text. Otherwise the sixteen values come from the first Diagnosis row for
        /// the check ID, with TPower going to total, and the hospital name comes from the Addr of
        /// the first Doctor row.
        /// </summary>
        internal void db_to_report(ref ReportInfo info, bool isDone, string checkid)
        {
            if (!isDone)
            {
                info.HospitalName = "无信息";
                info.SDNN = "无信息";
                info.SDNNIndex = "无信息";
                info.SDANN = "无信息";
                info.RMSSD = "无信息";
                info.SDSD = "无信息";
                info.PNN50 = "无信息";
                info.rrMean = "无信息";
                info.LF = "无信息";
                info.HF = "无信息";
                info.total = "无信息";
                info.ratio = "无信息";
                info.VLF = "无信息";
                info.ratio21 = "无信息";
                info.ratio22 = "无信息";
                info.ratio31 = "无信息";
                info.ratio32 = "无信息";
            }
            else
            {

                DB oDB = new DB(Application.StartupPath + @"\database\GI.mdb");

                string sql = string.Format("select * from Diagnosis where CheckID='{0}'", sql_escape(checkid));
                OleDbDataReader reader = oDB.execute_reader(sql);

                if (reader.Read())
                {
                    info.SDNN = reader["SDNN"].ToString();
                    info.SDNNIndex = reader["SDNNIndex"].ToString();
                    info.SDANN = reader["SDANN"].ToString();
                    info.RMSSD = reader["RMSSD"].ToString();
                    info.SDSD = reader["SDSD"].ToString();
                    info.PNN50 = reader["PNN50"].ToString();
                    info.rrMean = reader["rrMean"].ToString();
                    info.LF = reader["LF"].ToString();
                    info.HF = reader["HF"].ToString();
                    info.total = reader["TPower"].ToString();
                    info.ratio = reader["Ratio"].ToString();
                    info.VLF = reader["VLF"].ToString();
                    info.ratio21 = reader["Ratio21"].ToString();
                    info.ratio22 = reader["Ratio22"].ToString();
                    info.ratio31 = reader["Ratio31"].ToString();
                    info.ratio32 = reader["Ratio32"].ToString();

                }
                else
                {
                    MessageBox.Show("error while loading report info data");
                }

                //load the hospital info

                string sql2 = @"
                            select Addr from Doctor    
                                    ";
                // The query has no filter, so the Addr of the first Doctor row serves as the
                // hospital name whichever doctor did the exam. With no doctors the name becomes
                // error.
                OleDbDataReader reader2 = oDB.execute_reader(sql2);
                if (reader2.Read())
                {
                    info.HospitalName = reader2["Addr"].ToString();
                }
                else
                {
                    MessageBox.Show("没有找到医院数据信息");
                    info.HospitalName = "error";
                }


                oDB.close();

            }


        }
        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
        }


        private void context_Opening(object sender, CancelEventArgs e)
        {
        }

        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Form2 reports through flag whether it could load the file. It is shown only on success
        /// and disposed afterwards.
        /// </summary>
        private void check_grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            string check_id = get_check_id();
            string path = get_check_path();
            if (path == "error") return;
            bool flag = false;
            // Form2's constructor sets flag through ref. The dialog is shown only when flag is
            // true, and after it closes the exam list is rebound from the database.
            Form2 newform = new Form2(path, check_id,ref flag);
            if (flag)
            {
                newform.ShowDialog();
                update_check_info();
            }
            newform.Dispose();

        }

        /// <summary>
        /// Exports only analysed exams, judged by the isDone cell in column 7, which is cast
        /// directly to bool. The data file is loaded into a Form2 that is never shown, and
        /// view_report is called on it.
        /// </summary>
        private void export_report()
        {
            if (check_grid.RowCount <= 0)
            {
                MessageBox.Show(@"No Record Found没有检测记录");
                return;
            }
            int index = check_grid.CurrentRow.Index;

            bool hasdone = (bool)check_grid[7, index].Value;
            if(hasdone)
            {
                string check_id = get_check_id();
                string path = get_check_path();
                if (path == "error") return;
                bool flag = false;
                Form2 newform = new Form2(path, check_id, ref flag);
                if (flag)
                    newform.view_report();
                newform.Dispose();
            }
            else
            {
                MessageBox.Show("检测数据还没有分析，请双击该记录进行分析再继续");
            }
            
        }

        /// <summary>
        /// Splits the grid width evenly over the first 12 columns, which are the Patient columns
        /// before the four added ones; for example, 1053 / 12 gives 87 pixels each. The remainder
        /// and the widths of the four added columns are left as they are. Nothing happens while no
        /// columns are bound.
        /// </summary>
        private void grid_Resize(object sender, EventArgs e)
        {
            Control ctl = (Control)sender;
            int width = ctl.Width;
            //adjust the grid column width so it fit the grid control width

            int grid_column_num = 12;//check the num is match the column number

            int collen = grid.Columns.Count;
            if (collen <= 0) return;
            for (int i = 0; i < grid_column_num; i++)
            {
                grid.Columns[i].Width = width / grid_column_num;
            }
        }

        /// <summary>
        /// Closes the form after a confirmation whose default button is No; the 退出 menu item does
        /// the same.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            string message = "确定要退出系统吗？";
            DialogResult result = MessageBox.Show(message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                Close();
            }
        }



        private void 病人管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            patientForm patientfrm = new patientForm(this);
            patientfrm.ShowDialog();
        }

        private void 医生管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doctorForm doctorfrm = new doctorForm(this);
            doctorfrm.ShowDialog();
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string message = "确定要退出系统吗？";
            DialogResult result = MessageBox.Show(message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                Close();
            }
        }

        private void 帮助文档ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // HLP.pdf is a relative path, so it is looked up in the current working directory
            // rather than under the startup path. If found, it is opened with the shell's default
            // program.
            string sFile = @"HLP.pdf";
            if (!File.Exists(sFile))
            {
                MessageBox.Show("帮助文件不存在");
            }
            else System.Diagnostics.Process.Start(sFile);
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            backup2();
            
        }
        /// <summary>
        /// Packs every file directly under therapy, plus GI.mdb if it exists, into one zip chosen
        /// in a save dialog; subfolders are skipped. The suggested file name is the long date text
        /// followed by .zip.
        /// </summary>
        private void backup2()
        {
            //zip all medhrv file and mdb file in 一个zip包里面

            List<string> filelist = new List<string>();

            string medhrvpath = Application.StartupPath + @"\therapy";
            DirectoryInfo medhrv_info = new DirectoryInfo(medhrvpath);
            FileSystemInfo[] medhrv_system_info = medhrv_info.GetFileSystemInfos();
            foreach (FileSystemInfo file in medhrv_system_info)
            {
                if (file is DirectoryInfo)
                {
                    continue;
                }
                filelist.Add(file.FullName);
            }

            string mdbfile = Application.StartupPath + @"\database\GI.mdb";
            if (File.Exists(mdbfile))
            {
                filelist.Add(mdbfile);
            }

            string [] files = filelist.ToArray();
           
           /////write the data zip 

            DateTime dt = DateTime.Now;
            string dtstr = dt.ToLongDateString();

            sfd.FileName = dtstr + ".zip";
            string message = "";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string backfile = sfd.FileName;
                // On failure, the message Pack11 returns through its out parameter is shown.
                bool result = Package.MyPackage.Pack11(files, backfile, 0,"",out message);
                if (result) MessageBox.Show("备份成功");
                else MessageBox.Show(message);

            }
            else
            {
                MessageBox.Show("没有选择保存，返回");
                return;
            }


        }
        /// <summary>
        /// Copies the therapy files and GI.mdb, uncompressed, into a chosen folder. Files already
        /// present there are left as they are, so repeated backups only add new files.
        /// </summary>
        private void backup()
        {//并没有对文件压缩

            string selectpath;
            if (browser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                selectpath = browser.SelectedPath;
            }
            else
            {
                MessageBox.Show("没有选择文件夹，返回");
                return;
            }
            string medhrvpath = selectpath + @"\therapy";
            if (!Directory.Exists(medhrvpath))
            {
                Directory.CreateDirectory(medhrvpath);
            }

            string backpath2 = Application.StartupPath + @"\therapy";
            DirectoryInfo medhrv_info = new DirectoryInfo(backpath2);
            FileSystemInfo[] medhrv_system_info = medhrv_info.GetFileSystemInfos();
            foreach (FileSystemInfo file in medhrv_system_info)
            {
                if (file is DirectoryInfo)
                {
                    continue;
                }
                if (!File.Exists(medhrvpath + @"\" + file.Name))
                {
                    File.Copy(file.FullName, medhrvpath + @"\" + file.Name);
                }
            }
            string mdbfile = Application.StartupPath + @"\database\GI.mdb";

            string backmdb = selectpath + @"\GI.mdb";

            if (File.Exists(mdbfile) && !File.Exists(backmdb))
            {
                File.Copy(mdbfile, backmdb);
            }


            MessageBox.Show("备份成功");
        }
        
        private void export_Click(object sender, EventArgs e)
        {
            export_report();
        }

        /// <summary>
        /// Runs after Load, so the grids are already bound when a restore calls update_check_info.
        /// Declining the restore deletes tmp.log, which stops the prompt on later starts; tmp.dat
        /// is left in place.
        /// </summary>
        private void mainForm_Shown(object sender, EventArgs e)
        {
            if (hasAbnormal())
            {
                if (deal_with_abormal())
                {
                    restore_data();
                }
                else
                {
                    string info_file_path = Application.StartupPath + @"\tmp.log";
                    File.Delete(info_file_path);
                }
            }
        }

        private void 关于本产品ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 about = new AboutBox1();
            about.ShowDialog();
        }

        /// <summary>
        /// Loads the data, sets the title to the assembly name followed by its version, then
        /// re-imports tempfile data. After a successful recovery the user is asked to restart,
        /// because the grids were bound before the new rows were inserted.
        /// </summary>
        private void mainForm_Load(object sender, EventArgs e)
        {
            load_info();

            this.Text = GetAppInformation();


            //检测是否检测完后关闭软件发生了异常情况，如果发生异常根据之前的数据直接恢复

            if (DataRecovery())
            {
                MessageBox.Show("数据恢复成功，请重新启动程序");
            }
        }
        private string GetAppInformation()
        {
            string infor = Assembly.GetExecutingAssembly().GetName().Name + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            return infor;
        }

        /// <summary>
        /// Re-imports files from the tempfile folder. Each name is split on '-': part 1 is the
        /// patient id, part 2 the name and part 3 the check id. A name with fewer than four parts
        /// is skipped. Returns true if at least one file was moved into therapy.
        /// </summary>
        private bool DataRecovery()
        {
            string backpath = Application.StartupPath + @"\tempfile";  //数据备份文件
            if (!Directory.Exists(backpath))
            {
                return false;
            }
            
            DB oDB = new DB(Application.StartupPath + @"\database\GI.mdb");
            OleDbDataReader oReader;
            
            //获取到所有文件名
            DirectoryInfo oDir = new DirectoryInfo(backpath);
            FileInfo[] fileInfo = oDir.GetFiles();
            string filename = "";
            string file_createtime = "";
            int filelen = fileInfo.Length;
           
            int successfile = 0;
            bool bFind = false;
            for (int i = 0; i < filelen; i++)
            {
                filename = fileInfo[i].Name;    //文件名
                // The creation date, as long date text, becomes the CheckDate of any row inserted
                // for this file.
                file_createtime = fileInfo[i].CreationTime.ToLongDateString(); //创建时间
                successfile = 0;
                string file_name = backpath + @"\" + filename;

                if (File.Exists(file_name))
                {

                    // Index 0 is not used. For a file named x-P1-N-C7-y.ext, the patient ID is P1,
                    // the name is N and the check ID is C7.
                    string[] strInfors = filename.Split('-');
                    if (strInfors.Length < 4) continue;
                    string sql = "select * from Therapy where CheckID='" + sql_escape(strInfors[3]) + "' and PatientID='" + sql_escape(strInfors[1]) + "' and PatientName='" + sql_escape(strInfors[2]) + "'";
                    oReader = oDB.execute_reader(sql);
                    bool bHasRow = oReader.HasRows;
                    oReader.Close();
                    // When a row with the same check ID, patient ID and name already exists,
                    // nothing is inserted, successfile stays 0, and the file remains in tempfile.
                    if (!bHasRow)
                    {
                        // The doctor name is written as two spaces, and the row starts out as not
                        // yet analysed.
                        sql = string.Format(@"
                    insert into Therapy(CheckID,PatientID,PatientName,
                        CheckItem,FilePath,DoctorName,CheckDate,isDone)
                     values('{0}','{1}','{2}','{3}','{4}','{5}','{6}',{7})
                      ", sql_escape(strInfors[3]), sql_escape(strInfors[1]), sql_escape(strInfors[2]), "HRV检测", sql_escape(@"\therapy\" + strInfors[3] + ".medhrv"), "  ", sql_escape(file_createtime), false);

                        successfile = oDB.execute_cmd(sql);
                    }

                    if (successfile <= 0) continue;
                    string newfilepath = Application.StartupPath + @"\therapy\" + strInfors[3] + ".medhrv";
                    //如果文件已经存在.medhrv则表示没有丢失，直接退出，不应该出现这种情况

                    if (File.Exists(newfilepath)) continue;

                    //如果文件成功添加入数据库，则开始从其他地方贷入数据文件
                    File.Copy(file_name, newfilepath, false);
                    //如果文件成功Copy，则删除备份文件
                    if (File.Exists(newfilepath))
                    {
                        // The temp file is deleted only once the copy exists, and bFind then
                        // records that at least one file was recovered.
                        File.Delete(file_name);
                        bFind = true;
                    }
                }

            }

            oDB.close();
            return bFind;
        }
    }   

}
