/*
 * Keeps the Patient table of database\GI.mdb, under the program's folder, in step with a grid and
 * sixteen input boxes. The fields array ties the order of the boxes to the grid's column order and
 * to the insert's parameter order. Selecting a row copies its cells into the boxes by index, and
 * add sends every box in that same order. Each write opens its own DB, runs one command with '?'
 * parameters and closes it. changed then reloads the grid and asks the main window to refresh.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace HRV_alpha
{
    /// <summary>
    /// 病人管理: lists the Patient rows and adds, modifies and deletes a patient. The ID is the key:
    /// modify and delete act on the row with the ID in the box. After a change the main window
    /// reloads through refresh_form.
    /// </summary>
    public class patientForm : Form
    {
        private mainForm parent_form;
        // The boxes in the column order of Patient, as the select below lists them.
        private Control[] fields;

        private DataGridView grid;
        private Label label1, label2, label3, label4, label5, label6, label7, label8;
        private Label label9, label10, label11, label12, label13, label14, label15, label16;
        private TextBox txtID, txtName, txtAge, txtHeight, txtContact, txtBed, txtHosID, txtWeight;
        private TextBox txtSymptom, txtRegDate, txtRequestDpt, txtExeDpt, txtAddr, txtRemark;
        private ComboBox cbGender, cbMarital;
        private Button btnAdd, btnModify, btnDelete, btnClear, btnClose;
        private IContainer components = null;

        public patientForm(mainForm parent)
        {
            InitializeComponent();
            parent_form = parent;
            // This order must match both the select in load_patient and the column list of the
            // insert. A box out of place would show and save the wrong column.
            fields = new Control[] { txtID, txtName, txtAge, txtHeight, txtContact, txtBed, txtHosID, cbGender,
                txtWeight, cbMarital, txtSymptom, txtRegDate, txtRequestDpt, txtExeDpt, txtAddr, txtRemark };
            load_patient();
            clear_fields();
        }

        private void load_patient()
        {
            DB oDB = new DB(Application.StartupPath + @"\database\GI.mdb");
            grid.DataSource = oDB.get_grid_src(@"select ID as 编号,Name as 姓名,Age as 年龄,Height as 身高,
        Contact as 联系方式 ,Bed as 床号,HosID as 住院号,Gender as 性别,
        Weight as 体重, Marital as 婚否,Symptom as 主要症状,RegDate as 登记日期,requestDpt as 申请科室,exeDpt as 执行科室,addr as 地址, remark as 备注 
            from Patient");
            oDB.close();
        }

        private void clear_fields()
        {
            foreach (Control c in fields) c.Text = "";
            // The registration date defaults to today in the current culture's short date format
            // and is saved as that text.
            txtRegDate.Text = DateTime.Now.ToShortDateString();
        }

        // Runs sql with the texts of the given boxes as its '?' parameters, in that order.
        private int execute(string sql, params Control[] boxes)
        {
            DB oDB = new DB(Application.StartupPath + @"\database\GI.mdb");
            // Each parameter is the box's Text, so an empty box is sent as an empty string rather
            // than a null, and numbers such as Age go as text.
            int result = oDB.execute_cmd(sql, Array.ConvertAll(boxes, box => (object)box.Text));
            oDB.close();
            return result;
        }

        private void changed()
        {
            load_patient();
            // The grid is reloaded before the main window refreshes, so both show the table after
            // the change.
            parent_form.refresh_form();
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            // There is no current row when the table is empty.
            if (grid.CurrentRow == null) return;
            for (int i = 0; i < fields.Length; i++)
                fields[i].Text = grid[i, grid.CurrentRow.Index].Value.ToString();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (txtID.Text.Trim() == "")
            {
                MessageBox.Show("病人编号不能为空");
                return;
            }
            // Only the ID is required, and all sixteen boxes go in fields order. The count
            // returned is not checked here.
            execute(@"insert into Patient(ID,Name,Age,Height,Contact,Bed,HosID,Gender,Weight,Marital,
                Symptom,RegDate,requestDpt,exeDpt,addr,remark) values(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", fields);
            changed();
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (txtID.Text.Trim() == "")
            {
                MessageBox.Show("病人编号不能为空");
                return;
            }
            // The ID goes last because its '?' sits in the where clause after the fifteen set
            // values. Editing the ID box therefore targets another row instead of renaming this
            // one.
            int n = execute(@"update Patient set Name=?,Age=?,Height=?,Contact=?,Bed=?,HosID=?,Gender=?,Weight=?,
                Marital=?,Symptom=?,RegDate=?,requestDpt=?,exeDpt=?,addr=?,remark=? where ID=?",
                txtName, txtAge, txtHeight, txtContact, txtBed, txtHosID, cbGender, txtWeight,
                cbMarital, txtSymptom, txtRegDate, txtRequestDpt, txtExeDpt, txtAddr, txtRemark, txtID);
            // A count of 0 means no row had that ID. The message is shown and nothing is reloaded.
            if (n == 0)
            {
                MessageBox.Show("没有编号为" + txtID.Text + "的病人");
                return;
            }
            changed();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (txtID.Text.Trim() == "")
            {
                MessageBox.Show("病人编号不能为空");
                return;
            }
            string message = string.Format("确定要删除编号为{0},姓名为{1}的病人吗？", txtID.Text, txtName.Text);
            // Button2 makes No the default, so pressing Enter cancels the delete.
            if (MessageBox.Show(message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            execute("delete from Patient where ID=?", txtID);
            changed();
            // The boxes are cleared after the reload so they no longer show the deleted patient.
            clear_fields();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            clear_fields();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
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
            this.grid = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtAge = new System.Windows.Forms.TextBox();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.txtContact = new System.Windows.Forms.TextBox();
            this.txtBed = new System.Windows.Forms.TextBox();
            this.txtHosID = new System.Windows.Forms.TextBox();
            this.cbGender = new System.Windows.Forms.ComboBox();
            this.txtWeight = new System.Windows.Forms.TextBox();
            this.cbMarital = new System.Windows.Forms.ComboBox();
            this.txtSymptom = new System.Windows.Forms.TextBox();
            this.txtRegDate = new System.Windows.Forms.TextBox();
            this.txtRequestDpt = new System.Windows.Forms.TextBox();
            this.txtExeDpt = new System.Windows.Forms.TextBox();
            this.txtAddr = new System.Windows.Forms.TextBox();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Location = new System.Drawing.Point(12, 12);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size(736, 200);
            this.grid.TabIndex = 0;
            this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            // 
            // labels, in four columns
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 231);
            this.label1.Text = "编号：";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(197, 231);
            this.label2.Text = "姓名：";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(382, 231);
            this.label3.Text = "年龄：";
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(567, 231);
            this.label4.Text = "身高：";
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 263);
            this.label5.Text = "联系方式：";
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(197, 263);
            this.label6.Text = "床号：";
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(382, 263);
            this.label7.Text = "住院号：";
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(567, 263);
            this.label8.Text = "性别：";
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 295);
            this.label9.Text = "体重：";
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(197, 295);
            this.label10.Text = "婚否：";
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(382, 295);
            this.label11.Text = "主要症状：";
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(567, 295);
            this.label12.Text = "登记日期：";
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 327);
            this.label13.Text = "申请科室：";
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(197, 327);
            this.label14.Text = "执行科室：";
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(382, 327);
            this.label15.Text = "地址：";
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(567, 327);
            this.label16.Text = "备注：";
            // 
            // boxes, beside their labels
            // 
            this.txtID.Location = new System.Drawing.Point(82, 228);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(105, 21);
            this.txtName.Location = new System.Drawing.Point(267, 228);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(105, 21);
            this.txtAge.Location = new System.Drawing.Point(452, 228);
            this.txtAge.Name = "txtAge";
            this.txtAge.Size = new System.Drawing.Size(105, 21);
            this.txtHeight.Location = new System.Drawing.Point(637, 228);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(105, 21);
            this.txtContact.Location = new System.Drawing.Point(82, 260);
            this.txtContact.Name = "txtContact";
            this.txtContact.Size = new System.Drawing.Size(105, 21);
            this.txtBed.Location = new System.Drawing.Point(267, 260);
            this.txtBed.Name = "txtBed";
            this.txtBed.Size = new System.Drawing.Size(105, 21);
            this.txtHosID.Location = new System.Drawing.Point(452, 260);
            this.txtHosID.Name = "txtHosID";
            this.txtHosID.Size = new System.Drawing.Size(105, 21);
            this.cbGender.Items.AddRange(new object[] { "男", "女" });
            this.cbGender.Location = new System.Drawing.Point(637, 260);
            this.cbGender.Name = "cbGender";
            this.cbGender.Size = new System.Drawing.Size(105, 20);
            this.txtWeight.Location = new System.Drawing.Point(82, 292);
            this.txtWeight.Name = "txtWeight";
            this.txtWeight.Size = new System.Drawing.Size(105, 21);
            this.cbMarital.Items.AddRange(new object[] { "已婚", "未婚" });
            this.cbMarital.Location = new System.Drawing.Point(267, 292);
            this.cbMarital.Name = "cbMarital";
            this.cbMarital.Size = new System.Drawing.Size(105, 20);
            this.txtSymptom.Location = new System.Drawing.Point(452, 292);
            this.txtSymptom.Name = "txtSymptom";
            this.txtSymptom.Size = new System.Drawing.Size(105, 21);
            this.txtRegDate.Location = new System.Drawing.Point(637, 292);
            this.txtRegDate.Name = "txtRegDate";
            this.txtRegDate.Size = new System.Drawing.Size(105, 21);
            this.txtRequestDpt.Location = new System.Drawing.Point(82, 324);
            this.txtRequestDpt.Name = "txtRequestDpt";
            this.txtRequestDpt.Size = new System.Drawing.Size(105, 21);
            this.txtExeDpt.Location = new System.Drawing.Point(267, 324);
            this.txtExeDpt.Name = "txtExeDpt";
            this.txtExeDpt.Size = new System.Drawing.Size(105, 21);
            this.txtAddr.Location = new System.Drawing.Point(452, 324);
            this.txtAddr.Name = "txtAddr";
            this.txtAddr.Size = new System.Drawing.Size(105, 21);
            this.txtRemark.Location = new System.Drawing.Point(637, 324);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(105, 21);
            // 
            // buttons
            // 
            this.btnAdd.Location = new System.Drawing.Point(232, 365);
            this.btnAdd.Size = new System.Drawing.Size(75, 25);
            this.btnAdd.Text = "添加";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnModify.Location = new System.Drawing.Point(337, 365);
            this.btnModify.Size = new System.Drawing.Size(75, 25);
            this.btnModify.Text = "修改";
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            this.btnDelete.Location = new System.Drawing.Point(442, 365);
            this.btnDelete.Size = new System.Drawing.Size(75, 25);
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnClear.Location = new System.Drawing.Point(547, 365);
            this.btnClear.Size = new System.Drawing.Size(75, 25);
            this.btnClear.Text = "清空";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.btnClose.Location = new System.Drawing.Point(652, 365);
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // patientForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 402);
            this.Controls.Add(this.grid);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label1, this.txtID, this.label2, this.txtName, this.label3, this.txtAge, this.label4, this.txtHeight,
                this.label5, this.txtContact, this.label6, this.txtBed, this.label7, this.txtHosID, this.label8, this.cbGender,
                this.label9, this.txtWeight, this.label10, this.cbMarital, this.label11, this.txtSymptom, this.label12, this.txtRegDate,
                this.label13, this.txtRequestDpt, this.label14, this.txtExeDpt, this.label15, this.txtAddr, this.label16, this.txtRemark,
                this.btnAdd, this.btnModify, this.btnDelete, this.btnClear, this.btnClose });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "patientForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "病人管理";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
