namespace HRV_alpha {
    partial class mainForm {

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.patient = new System.Windows.Forms.ToolStripButton();
            this.doctor = new System.Windows.Forms.ToolStripButton();
            this.collectData = new System.Windows.Forms.ToolStripButton();
            this.analysis = new System.Windows.Forms.ToolStripButton();
            this.refresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.export = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.病人管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.医生管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助文档ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于本产品ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Panel7 = new System.Windows.Forms.Panel();
            this.LinkLabel1 = new System.Windows.Forms.LinkLabel();
            this.Label12 = new System.Windows.Forms.Label();
            this.Panel5 = new System.Windows.Forms.Panel();
            this.cbdoctorName = new System.Windows.Forms.ComboBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.Panel4 = new System.Windows.Forms.Panel();
            this.lbPatientName = new System.Windows.Forms.Label();
            this.lbPatientID = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.split = new System.Windows.Forms.SplitContainer();
            this.grid = new System.Windows.Forms.DataGridView();
            this.lower_panel = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.split2 = new System.Windows.Forms.SplitContainer();
            this.check_grid = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.viewer = new AxgrproLib.AxGRDisplayViewer();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.browser = new System.Windows.Forms.FolderBrowserDialog();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.Panel7.SuspendLayout();
            this.Panel5.SuspendLayout();
            this.Panel4.SuspendLayout();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.lower_panel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.split2.Panel1.SuspendLayout();
            this.split2.Panel2.SuspendLayout();
            this.split2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.check_grid)).BeginInit();
            this.panel2.SuspendLayout();
            this.previewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewer)).BeginInit();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.patient,
            this.doctor,
            this.collectData,
            this.analysis,
            this.refresh,
            this.toolStripButton1,
            this.export,
            this.toolStripButton4});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1276, 72);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // patient
            // 
            this.patient.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.patient.Image = ((System.Drawing.Image)(resources.GetObject("patient.Image")));
            this.patient.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.patient.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.patient.Name = "patient";
            this.patient.Size = new System.Drawing.Size(60, 69);
            this.patient.Text = "病人管理";
            this.patient.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.patient.Click += new System.EventHandler(this.patient_Click);
            // 
            // doctor
            // 
            this.doctor.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.doctor.Image = ((System.Drawing.Image)(resources.GetObject("doctor.Image")));
            this.doctor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.doctor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.doctor.Name = "doctor";
            this.doctor.Size = new System.Drawing.Size(60, 69);
            this.doctor.Text = "医生管理";
            this.doctor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.doctor.Click += new System.EventHandler(this.doctor_Click);
            // 
            // collectData
            // 
            this.collectData.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.collectData.Image = ((System.Drawing.Image)(resources.GetObject("collectData.Image")));
            this.collectData.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.collectData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.collectData.Name = "collectData";
            this.collectData.Size = new System.Drawing.Size(60, 69);
            this.collectData.Text = "采集数据";
            this.collectData.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.collectData.Click += new System.EventHandler(this.collectData_Click);
            // 
            // analysis
            // 
            this.analysis.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.analysis.Image = ((System.Drawing.Image)(resources.GetObject("analysis.Image")));
            this.analysis.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.analysis.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.analysis.Name = "analysis";
            this.analysis.Size = new System.Drawing.Size(60, 69);
            this.analysis.Text = "分析数据";
            this.analysis.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.analysis.Click += new System.EventHandler(this.analysis_Click);
            // 
            // refresh
            // 
            this.refresh.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.refresh.Image = ((System.Drawing.Image)(resources.GetObject("refresh.Image")));
            this.refresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refresh.Name = "refresh";
            this.refresh.Size = new System.Drawing.Size(60, 69);
            this.refresh.Text = "删除检查";
            this.refresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.refresh.Click += new System.EventHandler(this.refresh_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(60, 69);
            this.toolStripButton1.Text = "备份数据";
            this.toolStripButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // export
            // 
            this.export.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.export.Image = ((System.Drawing.Image)(resources.GetObject("export.Image")));
            this.export.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.export.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.export.Name = "export";
            this.export.Size = new System.Drawing.Size(60, 69);
            this.export.Text = "导出报告";
            this.export.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.export.Click += new System.EventHandler(this.export_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(60, 69);
            this.toolStripButton4.Text = "退出系统";
            this.toolStripButton4.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem,
            this.帮助ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1276, 25);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 文件ToolStripMenuItem
            // 
            this.文件ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.病人管理ToolStripMenuItem,
            this.医生管理ToolStripMenuItem,
            this.退出ToolStripMenuItem});
            this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
            this.文件ToolStripMenuItem.Size = new System.Drawing.Size(58, 21);
            this.文件ToolStripMenuItem.Text = "文件(F)";
            // 
            // 病人管理ToolStripMenuItem
            // 
            this.病人管理ToolStripMenuItem.Name = "病人管理ToolStripMenuItem";
            this.病人管理ToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.病人管理ToolStripMenuItem.Text = "病人管理(P)";
            this.病人管理ToolStripMenuItem.Click += new System.EventHandler(this.病人管理ToolStripMenuItem_Click);
            // 
            // 医生管理ToolStripMenuItem
            // 
            this.医生管理ToolStripMenuItem.Name = "医生管理ToolStripMenuItem";
            this.医生管理ToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.医生管理ToolStripMenuItem.Text = "医生管理(D)";
            this.医生管理ToolStripMenuItem.Click += new System.EventHandler(this.医生管理ToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.退出ToolStripMenuItem.Text = "退出(X)";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.帮助文档ToolStripMenuItem,
            this.关于本产品ToolStripMenuItem});
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Size = new System.Drawing.Size(61, 21);
            this.帮助ToolStripMenuItem.Text = "帮助(H)";
            // 
            // 帮助文档ToolStripMenuItem
            // 
            this.帮助文档ToolStripMenuItem.Name = "帮助文档ToolStripMenuItem";
            this.帮助文档ToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.帮助文档ToolStripMenuItem.Text = "帮助文档(W)";
            this.帮助文档ToolStripMenuItem.Click += new System.EventHandler(this.帮助文档ToolStripMenuItem_Click);
            // 
            // 关于本产品ToolStripMenuItem
            // 
            this.关于本产品ToolStripMenuItem.Name = "关于本产品ToolStripMenuItem";
            this.关于本产品ToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.关于本产品ToolStripMenuItem.Text = "关于本产品";
            this.关于本产品ToolStripMenuItem.Click += new System.EventHandler(this.关于本产品ToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 634);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1276, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(108)))), ((int)(((byte)(134)))), ((int)(((byte)(220)))));
            this.panel1.Controls.Add(this.Panel7);
            this.panel1.Controls.Add(this.Panel5);
            this.panel1.Controls.Add(this.Panel4);
            this.panel1.Controls.Add(this.Label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 97);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(223, 537);
            this.panel1.TabIndex = 3;
            // 
            // Panel7
            // 
            this.Panel7.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Panel7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Panel7.BackgroundImage")));
            this.Panel7.Controls.Add(this.LinkLabel1);
            this.Panel7.Controls.Add(this.Label12);
            this.Panel7.Location = new System.Drawing.Point(16, 396);
            this.Panel7.Name = "Panel7";
            this.Panel7.Size = new System.Drawing.Size(190, 139);
            this.Panel7.TabIndex = 37;
            // 
            // LinkLabel1
            // 
            this.LinkLabel1.AutoSize = true;
            this.LinkLabel1.Image = ((System.Drawing.Image)(resources.GetObject("LinkLabel1.Image")));
            this.LinkLabel1.LinkColor = System.Drawing.Color.Black;
            this.LinkLabel1.Location = new System.Drawing.Point(47, 65);
            this.LinkLabel1.Name = "LinkLabel1";
            this.LinkLabel1.Size = new System.Drawing.Size(77, 12);
            this.LinkLabel1.TabIndex = 33;
            this.LinkLabel1.TabStop = true;
            this.LinkLabel1.Text = "开始采集数据";
            this.LinkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel1_LinkClicked);
            // 
            // Label12
            // 
            this.Label12.Image = ((System.Drawing.Image)(resources.GetObject("Label12.Image")));
            this.Label12.Location = new System.Drawing.Point(25, 15);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(140, 20);
            this.Label12.TabIndex = 31;
            this.Label12.Text = "开始采集数据";
            this.Label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Panel5
            // 
            this.Panel5.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Panel5.BackgroundImage")));
            this.Panel5.Controls.Add(this.cbdoctorName);
            this.Panel5.Controls.Add(this.Label8);
            this.Panel5.Controls.Add(this.Label9);
            this.Panel5.Location = new System.Drawing.Point(16, 232);
            this.Panel5.Name = "Panel5";
            this.Panel5.Size = new System.Drawing.Size(190, 139);
            this.Panel5.TabIndex = 36;
            // 
            // cbdoctorName
            // 
            this.cbdoctorName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbdoctorName.FormattingEnabled = true;
            this.cbdoctorName.Location = new System.Drawing.Point(90, 58);
            this.cbdoctorName.Name = "cbdoctorName";
            this.cbdoctorName.Size = new System.Drawing.Size(89, 20);
            this.cbdoctorName.TabIndex = 34;
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Image = ((System.Drawing.Image)(resources.GetObject("Label8.Image")));
            this.Label8.Location = new System.Drawing.Point(10, 61);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(83, 12);
            this.Label8.TabIndex = 32;
            this.Label8.Text = "请选择医生： ";
            // 
            // Label9
            // 
            this.Label9.Image = ((System.Drawing.Image)(resources.GetObject("Label9.Image")));
            this.Label9.Location = new System.Drawing.Point(25, 15);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(140, 20);
            this.Label9.TabIndex = 31;
            this.Label9.Text = "选择医生";
            this.Label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Panel4
            // 
            this.Panel4.BackColor = System.Drawing.Color.LightBlue;
            this.Panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Panel4.BackgroundImage")));
            this.Panel4.Controls.Add(this.lbPatientName);
            this.Panel4.Controls.Add(this.lbPatientID);
            this.Panel4.Controls.Add(this.Label4);
            this.Panel4.Location = new System.Drawing.Point(16, 71);
            this.Panel4.Name = "Panel4";
            this.Panel4.Size = new System.Drawing.Size(190, 139);
            this.Panel4.TabIndex = 35;
            // 
            // lbPatientName
            // 
            this.lbPatientName.AutoSize = true;
            this.lbPatientName.Image = ((System.Drawing.Image)(resources.GetObject("lbPatientName.Image")));
            this.lbPatientName.Location = new System.Drawing.Point(10, 94);
            this.lbPatientName.Name = "lbPatientName";
            this.lbPatientName.Size = new System.Drawing.Size(65, 12);
            this.lbPatientName.TabIndex = 33;
            this.lbPatientName.Text = "病人姓名：";
            // 
            // lbPatientID
            // 
            this.lbPatientID.AutoSize = true;
            this.lbPatientID.Image = ((System.Drawing.Image)(resources.GetObject("lbPatientID.Image")));
            this.lbPatientID.Location = new System.Drawing.Point(10, 60);
            this.lbPatientID.Name = "lbPatientID";
            this.lbPatientID.Size = new System.Drawing.Size(71, 12);
            this.lbPatientID.TabIndex = 32;
            this.lbPatientID.Text = "病人编号： ";
            // 
            // Label4
            // 
            this.Label4.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.Label4.Image = ((System.Drawing.Image)(resources.GetObject("Label4.Image")));
            this.Label4.Location = new System.Drawing.Point(25, 15);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(140, 20);
            this.Label4.TabIndex = 31;
            this.Label4.Text = "选择病人";
            this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.Label3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Label3.Image = ((System.Drawing.Image)(resources.GetObject("Label3.Image")));
            this.Label3.Location = new System.Drawing.Point(51, 27);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(107, 21);
            this.Label3.TabIndex = 34;
            this.Label3.Text = "系统操作导航";
            // 
            // split
            // 
            this.split.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split.Location = new System.Drawing.Point(223, 97);
            this.split.Name = "split";
            this.split.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // split.Panel1
            // 
            this.split.Panel1.Controls.Add(this.grid);
            // 
            // split.Panel2
            // 
            this.split.Panel2.Controls.Add(this.lower_panel);
            this.split.Size = new System.Drawing.Size(1053, 537);
            this.split.SplitterDistance = 183;
            this.split.TabIndex = 4;
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.grid.RowTemplate.Height = 23;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size(1053, 183);
            this.grid.TabIndex = 0;
            this.grid.Resize += new System.EventHandler(this.grid_Resize);
            this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            // 
            // lower_panel
            // 
            this.lower_panel.Controls.Add(this.panel3);
            this.lower_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lower_panel.Location = new System.Drawing.Point(0, 0);
            this.lower_panel.Name = "lower_panel";
            this.lower_panel.Size = new System.Drawing.Size(1053, 350);
            this.lower_panel.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.split2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1053, 350);
            this.panel3.TabIndex = 1;
            // 
            // split2
            // 
            this.split2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split2.Location = new System.Drawing.Point(0, 0);
            this.split2.Name = "split2";
            // 
            // split2.Panel1
            // 
            this.split2.Panel1.Controls.Add(this.check_grid);
            this.split2.Panel1.Controls.Add(this.panel2);
            // 
            // split2.Panel2
            // 
            this.split2.Panel2.Controls.Add(this.previewPanel);
            this.split2.Panel2.Controls.Add(this.panel6);
            this.split2.Size = new System.Drawing.Size(1053, 350);
            this.split2.SplitterDistance = 597;
            this.split2.TabIndex = 0;
            // 
            // check_grid
            // 
            this.check_grid.AllowUserToAddRows = false;
            this.check_grid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.check_grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.check_grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.check_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.check_grid.Location = new System.Drawing.Point(0, 33);
            this.check_grid.MultiSelect = false;
            this.check_grid.Name = "check_grid";
            this.check_grid.ReadOnly = true;
            this.check_grid.RowTemplate.Height = 23;
            this.check_grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.check_grid.Size = new System.Drawing.Size(597, 317);
            this.check_grid.TabIndex = 1;
            this.check_grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.check_grid_CellDoubleClick);
            this.check_grid.SelectionChanged += new System.EventHandler(this.check_grid_SelectionChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(597, 33);
            this.panel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Green;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "检测信息";
            // 
            // previewPanel
            // 
            this.previewPanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.previewPanel.Controls.Add(this.viewer);
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.Location = new System.Drawing.Point(0, 33);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(452, 317);
            this.previewPanel.TabIndex = 2;
            // 
            // viewer
            // 
            this.viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewer.Enabled = true;
            this.viewer.Location = new System.Drawing.Point(0, 0);
            this.viewer.Name = "viewer";
            this.viewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("viewer.OcxState")));
            this.viewer.Size = new System.Drawing.Size(452, 317);
            this.viewer.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label2);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(452, 33);
            this.panel6.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.Green;
            this.label2.Location = new System.Drawing.Point(17, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 19);
            this.label2.TabIndex = 0;
            this.label2.Text = "报告结果";
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1276, 656);
            this.Controls.Add(this.split);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "动态心电图仪";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.mainForm_Load);
            this.Shown += new System.EventHandler(this.mainForm_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.Panel7.ResumeLayout(false);
            this.Panel7.PerformLayout();
            this.Panel5.ResumeLayout(false);
            this.Panel5.PerformLayout();
            this.Panel4.ResumeLayout(false);
            this.Panel4.PerformLayout();
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel2.ResumeLayout(false);
            this.split.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.lower_panel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.split2.Panel1.ResumeLayout(false);
            this.split2.Panel2.ResumeLayout(false);
            this.split2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.check_grid)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.previewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.viewer)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
