namespace HRV_alpha {
    partial class Form2 {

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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_open = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_save = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_saveas = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_text = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_rpeaks = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_info = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_print = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_report = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.分析ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_filter = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_findpeak = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_addR = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_deleteR = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menu_deletechunk = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_deletetime = new System.Windows.Forms.ToolStripMenuItem();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.滤波方式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tspMenuButterworth = new System.Windows.Forms.ToolStripMenuItem();
            this.option1 = new System.Windows.Forms.ToolStripMenuItem();
            this.option2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_invert = new System.Windows.Forms.ToolStripMenuItem();
            this.窗函数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rectwinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hammingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hannToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blackmanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.分段长度ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.len256ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.len512ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.len1024ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.插值方法ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.openHRV = new System.Windows.Forms.ToolStripButton();
            this.saveHRV = new System.Windows.Forms.ToolStripButton();
            this.filterHRV = new System.Windows.Forms.ToolStripButton();
            this.peakHRV = new System.Windows.Forms.ToolStripButton();
            this.reportHRV = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.label1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.label2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.splitLower = new System.Windows.Forms.SplitContainer();
            this.splitCurves = new System.Windows.Forms.SplitContainer();
            this.lvResult = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.splitLower.Panel1.SuspendLayout();
            this.splitLower.Panel2.SuspendLayout();
            this.splitLower.SuspendLayout();
            this.splitCurves.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem,
            this.分析ToolStripMenuItem,
            this.设置ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1200, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 文件ToolStripMenuItem
            // 
            this.文件ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_open,
            this.menu_save,
            this.menu_saveas,
            this.toolStripSeparator1,
            this.menu_text,
            this.menu_rpeaks,
            this.menu_info,
            this.toolStripSeparator2,
            this.menu_print,
            this.menu_report,
            this.toolStripSeparator3,
            this.menu_exit});
            this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
            this.文件ToolStripMenuItem.Text = "文件(&F)";
            // 
            // menu_open
            // 
            this.menu_open.Name = "menu_open";
            this.menu_open.Text = "打开(&O)";
            this.menu_open.Click += new System.EventHandler(this.open_Click);
            // 
            // menu_save
            // 
            this.menu_save.Name = "menu_save";
            this.menu_save.Text = "保存(&S)";
            this.menu_save.Click += new System.EventHandler(this.save_Click);
            // 
            // menu_saveas
            // 
            this.menu_saveas.Name = "menu_saveas";
            this.menu_saveas.Text = "另存为(&A)";
            this.menu_saveas.Click += new System.EventHandler(this.saveas_Click);
            // 
            // menu_text
            // 
            this.menu_text.Name = "menu_text";
            this.menu_text.Text = "导出心电数据";
            this.menu_text.Click += new System.EventHandler(this.text_Click);
            // 
            // menu_rpeaks
            // 
            this.menu_rpeaks.Name = "menu_rpeaks";
            this.menu_rpeaks.Text = "导出R峰";
            this.menu_rpeaks.Click += new System.EventHandler(this.rpeaks_Click);
            // 
            // menu_info
            // 
            this.menu_info.Name = "menu_info";
            this.menu_info.Text = "文件信息";
            this.menu_info.Click += new System.EventHandler(this.info_Click);
            // 
            // menu_print
            // 
            this.menu_print.Name = "menu_print";
            this.menu_print.Text = "打印(&P)";
            this.menu_print.Click += new System.EventHandler(this.print_Click);
            // 
            // menu_report
            // 
            this.menu_report.Name = "menu_report";
            this.menu_report.Text = "报告(&R)";
            this.menu_report.Click += new System.EventHandler(this.report_Click);
            // 
            // menu_exit
            // 
            this.menu_exit.Name = "menu_exit";
            this.menu_exit.Text = "退出(&X)";
            this.menu_exit.Click += new System.EventHandler(this.exit_Click);
            // 
            // 分析ToolStripMenuItem
            // 
            this.分析ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_filter,
            this.menu_findpeak,
            this.toolStripSeparator4,
            this.menu_addR,
            this.menu_deleteR,
            this.toolStripSeparator5,
            this.menu_deletechunk,
            this.menu_deletetime});
            this.分析ToolStripMenuItem.Name = "分析ToolStripMenuItem";
            this.分析ToolStripMenuItem.Text = "分析(&A)";
            // 
            // menu_filter
            // 
            this.menu_filter.Name = "menu_filter";
            this.menu_filter.Text = "滤波";
            this.menu_filter.Click += new System.EventHandler(this.filter_Click);
            // 
            // menu_findpeak
            // 
            this.menu_findpeak.Name = "menu_findpeak";
            this.menu_findpeak.Text = "查找R峰";
            this.menu_findpeak.Click += new System.EventHandler(this.findpeak_Click);
            // 
            // menu_addR
            // 
            this.menu_addR.Name = "menu_addR";
            this.menu_addR.Text = "添加R峰";
            this.menu_addR.Click += new System.EventHandler(this.addR_Click);
            // 
            // menu_deleteR
            // 
            this.menu_deleteR.Name = "menu_deleteR";
            this.menu_deleteR.Text = "删除R峰";
            this.menu_deleteR.Click += new System.EventHandler(this.deleteR_Click);
            // 
            // menu_deletechunk
            // 
            this.menu_deletechunk.Name = "menu_deletechunk";
            this.menu_deletechunk.Text = "删除选中数据";
            this.menu_deletechunk.Click += new System.EventHandler(this.deletechunk_Click);
            // 
            // menu_deletetime
            // 
            this.menu_deletetime.Name = "menu_deletetime";
            this.menu_deletetime.Text = "按时间删除数据";
            this.menu_deletetime.Click += new System.EventHandler(this.deletetime_Click);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.滤波方式ToolStripMenuItem,
            this.menu_invert,
            this.窗函数ToolStripMenuItem,
            this.分段长度ToolStripMenuItem,
            this.插值方法ToolStripMenuItem});
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Text = "设置(&S)";
            // 
            // 滤波方式ToolStripMenuItem
            // 
            this.滤波方式ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspMenuButterworth,
            this.option1,
            this.option2});
            this.滤波方式ToolStripMenuItem.Name = "滤波方式ToolStripMenuItem";
            this.滤波方式ToolStripMenuItem.Text = "滤波方式";
            // 
            // tspMenuButterworth
            // 
            this.tspMenuButterworth.CheckOnClick = true;
            this.tspMenuButterworth.Name = "tspMenuButterworth";
            this.tspMenuButterworth.Text = "Butterworth带通滤波";
            // 
            // option1
            // 
            this.option1.CheckOnClick = true;
            this.option1.Name = "option1";
            this.option1.Text = "滑动平均滤波";
            // 
            // option2
            // 
            this.option2.Checked = true;
            this.option2.CheckOnClick = true;
            this.option2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.option2.Name = "option2";
            this.option2.Text = "中值滤波去基线";
            // 
            // menu_invert
            // 
            this.menu_invert.CheckOnClick = true;
            this.menu_invert.Name = "menu_invert";
            this.menu_invert.Text = "R波倒置";
            // 
            // 窗函数ToolStripMenuItem
            // 
            this.窗函数ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rectwinToolStripMenuItem,
            this.hammingToolStripMenuItem,
            this.hannToolStripMenuItem,
            this.blackmanToolStripMenuItem});
            this.窗函数ToolStripMenuItem.Name = "窗函数ToolStripMenuItem";
            this.窗函数ToolStripMenuItem.Text = "窗函数";
            // 
            // rectwinToolStripMenuItem
            // 
            this.rectwinToolStripMenuItem.Name = "rectwinToolStripMenuItem";
            this.rectwinToolStripMenuItem.Tag = "rectwin";
            this.rectwinToolStripMenuItem.Text = "矩形窗";
            this.rectwinToolStripMenuItem.Click += new System.EventHandler(this.window_Click);
            // 
            // hammingToolStripMenuItem
            // 
            this.hammingToolStripMenuItem.Checked = true;
            this.hammingToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.hammingToolStripMenuItem.Name = "hammingToolStripMenuItem";
            this.hammingToolStripMenuItem.Tag = "hamming";
            this.hammingToolStripMenuItem.Text = "汉明窗";
            this.hammingToolStripMenuItem.Click += new System.EventHandler(this.window_Click);
            // 
            // hannToolStripMenuItem
            // 
            this.hannToolStripMenuItem.Name = "hannToolStripMenuItem";
            this.hannToolStripMenuItem.Tag = "hann";
            this.hannToolStripMenuItem.Text = "汉宁窗";
            this.hannToolStripMenuItem.Click += new System.EventHandler(this.window_Click);
            // 
            // blackmanToolStripMenuItem
            // 
            this.blackmanToolStripMenuItem.Name = "blackmanToolStripMenuItem";
            this.blackmanToolStripMenuItem.Tag = "blackman";
            this.blackmanToolStripMenuItem.Text = "布莱克曼窗";
            this.blackmanToolStripMenuItem.Click += new System.EventHandler(this.window_Click);
            // 
            // 分段长度ToolStripMenuItem
            // 
            this.分段长度ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.len256ToolStripMenuItem,
            this.len512ToolStripMenuItem,
            this.len1024ToolStripMenuItem});
            this.分段长度ToolStripMenuItem.Name = "分段长度ToolStripMenuItem";
            this.分段长度ToolStripMenuItem.Text = "分段长度";
            // 
            // len256ToolStripMenuItem
            // 
            this.len256ToolStripMenuItem.Checked = true;
            this.len256ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.len256ToolStripMenuItem.Name = "len256ToolStripMenuItem";
            this.len256ToolStripMenuItem.Tag = "256";
            this.len256ToolStripMenuItem.Text = "256点";
            this.len256ToolStripMenuItem.Click += new System.EventHandler(this.windowlen_Click);
            // 
            // len512ToolStripMenuItem
            // 
            this.len512ToolStripMenuItem.Name = "len512ToolStripMenuItem";
            this.len512ToolStripMenuItem.Tag = "512";
            this.len512ToolStripMenuItem.Text = "512点";
            this.len512ToolStripMenuItem.Click += new System.EventHandler(this.windowlen_Click);
            // 
            // len1024ToolStripMenuItem
            // 
            this.len1024ToolStripMenuItem.Name = "len1024ToolStripMenuItem";
            this.len1024ToolStripMenuItem.Tag = "1024";
            this.len1024ToolStripMenuItem.Text = "1024点";
            this.len1024ToolStripMenuItem.Click += new System.EventHandler(this.windowlen_Click);
            // 
            // 插值方法ToolStripMenuItem
            // 
            this.插值方法ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.splineToolStripMenuItem,
            this.linearToolStripMenuItem});
            this.插值方法ToolStripMenuItem.Name = "插值方法ToolStripMenuItem";
            this.插值方法ToolStripMenuItem.Text = "插值方法";
            // 
            // splineToolStripMenuItem
            // 
            this.splineToolStripMenuItem.Checked = true;
            this.splineToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.splineToolStripMenuItem.Name = "splineToolStripMenuItem";
            this.splineToolStripMenuItem.Tag = "Spline";
            this.splineToolStripMenuItem.Text = "三次样条插值";
            this.splineToolStripMenuItem.Click += new System.EventHandler(this.inter_Click);
            // 
            // linearToolStripMenuItem
            // 
            this.linearToolStripMenuItem.Name = "linearToolStripMenuItem";
            this.linearToolStripMenuItem.Tag = "Linear";
            this.linearToolStripMenuItem.Text = "线性插值";
            this.linearToolStripMenuItem.Click += new System.EventHandler(this.inter_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openHRV,
            this.saveHRV,
            this.filterHRV,
            this.peakHRV,
            this.reportHRV});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1200, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // openHRV
            // 
            this.openHRV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.openHRV.Name = "openHRV";
            this.openHRV.Text = "打开";
            this.openHRV.Click += new System.EventHandler(this.open_Click);
            // 
            // saveHRV
            // 
            this.saveHRV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.saveHRV.Name = "saveHRV";
            this.saveHRV.Text = "保存";
            this.saveHRV.Click += new System.EventHandler(this.save_Click);
            // 
            // filterHRV
            // 
            this.filterHRV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.filterHRV.Name = "filterHRV";
            this.filterHRV.Text = "滤波";
            this.filterHRV.Click += new System.EventHandler(this.filter_Click);
            // 
            // peakHRV
            // 
            this.peakHRV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.peakHRV.Name = "peakHRV";
            this.peakHRV.Text = "查找R峰";
            this.peakHRV.Click += new System.EventHandler(this.findpeak_Click);
            // 
            // reportHRV
            // 
            this.reportHRV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.reportHRV.Name = "reportHRV";
            this.reportHRV.Text = "报告";
            this.reportHRV.Click += new System.EventHandler(this.report_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.label1,
            this.label2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 778);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1200, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // label1
            // 
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 17);
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 17);
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Location = new System.Drawing.Point(0, 50);
            this.splitMain.Name = "splitMain";
            this.splitMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.Controls.Add(this.splitLower);
            this.splitMain.Size = new System.Drawing.Size(1200, 728);
            this.splitMain.SplitterDistance = 300;
            this.splitMain.TabIndex = 2;
            // 
            // splitLower
            // 
            this.splitLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitLower.Location = new System.Drawing.Point(0, 0);
            this.splitLower.Name = "splitLower";
            // 
            // splitLower.Panel1
            // 
            this.splitLower.Panel1.Controls.Add(this.splitCurves);
            // 
            // splitLower.Panel2
            // 
            this.splitLower.Panel2.Controls.Add(this.lvResult);
            this.splitLower.Size = new System.Drawing.Size(1200, 424);
            this.splitLower.SplitterDistance = 920;
            this.splitLower.TabIndex = 0;
            // 
            // splitCurves
            // 
            this.splitCurves.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitCurves.Location = new System.Drawing.Point(0, 0);
            this.splitCurves.Name = "splitCurves";
            this.splitCurves.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitCurves.Size = new System.Drawing.Size(920, 424);
            this.splitCurves.SplitterDistance = 210;
            this.splitCurves.TabIndex = 0;
            // 
            // lvResult
            // 
            this.lvResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvResult.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvResult.FullRowSelect = true;
            this.lvResult.GridLines = true;
            this.lvResult.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem(new string[] {"SDNN(ms)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"SDNN Index(ms)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"SDANN(ms)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"RMSSD(ms)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"SDSD(ms)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"pNN50(%)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"RR间期均值(ms)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"VLF(ms²)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"LF(ms²)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"HF(ms²)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"总功率(ms²)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"LF/HF", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"LF/总功率(%)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"HF/总功率(%)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"LF/(LF+HF)(%)", ""}),
            new System.Windows.Forms.ListViewItem(new string[] {"HF/(LF+HF)(%)", ""})});
            this.lvResult.Location = new System.Drawing.Point(0, 0);
            this.lvResult.Name = "lvResult";
            this.lvResult.Size = new System.Drawing.Size(276, 424);
            this.lvResult.TabIndex = 0;
            this.lvResult.UseCompatibleStateImageBehavior = false;
            this.lvResult.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "参数";
            this.columnHeader1.Width = 140;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "数值";
            this.columnHeader2.Width = 110;
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "心率变异性分析";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form2_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.ResumeLayout(false);
            this.splitLower.Panel1.ResumeLayout(false);
            this.splitLower.Panel2.ResumeLayout(false);
            this.splitLower.ResumeLayout(false);
            this.splitCurves.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem menu_open;
        private System.Windows.Forms.ToolStripMenuItem menu_save;
        private System.Windows.Forms.ToolStripMenuItem menu_saveas;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menu_text;
        private System.Windows.Forms.ToolStripMenuItem menu_rpeaks;
        private System.Windows.Forms.ToolStripMenuItem menu_info;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menu_print;
        private System.Windows.Forms.ToolStripMenuItem menu_report;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menu_exit;
        private System.Windows.Forms.ToolStripMenuItem 分析ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menu_filter;
        private System.Windows.Forms.ToolStripMenuItem menu_findpeak;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menu_addR;
        private System.Windows.Forms.ToolStripMenuItem menu_deleteR;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem menu_deletechunk;
        private System.Windows.Forms.ToolStripMenuItem menu_deletetime;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 滤波方式ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem tspMenuButterworth;
        public System.Windows.Forms.ToolStripMenuItem option1;
        public System.Windows.Forms.ToolStripMenuItem option2;
        private System.Windows.Forms.ToolStripMenuItem menu_invert;
        private System.Windows.Forms.ToolStripMenuItem 窗函数ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rectwinToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hammingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hannToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blackmanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 分段长度ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem len256ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem len512ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem len1024ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 插值方法ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem linearToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        public System.Windows.Forms.ToolStripButton openHRV;
        private System.Windows.Forms.ToolStripButton saveHRV;
        private System.Windows.Forms.ToolStripButton filterHRV;
        private System.Windows.Forms.ToolStripButton peakHRV;
        private System.Windows.Forms.ToolStripButton reportHRV;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel label1;
        private System.Windows.Forms.ToolStripStatusLabel label2;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.SplitContainer splitLower;
        private System.Windows.Forms.SplitContainer splitCurves;
        private System.Windows.Forms.ListView lvResult;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
    }
}
