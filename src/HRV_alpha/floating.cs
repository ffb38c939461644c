/*
 * Shows a small tool window with a start and an end time in seconds, one decimal place each and
 * from 0 to 86400, and hands them to the Analysis it was given when the delete button is clicked.
 */
using System;
using System.Windows.Forms;

namespace HRV_alpha
{
    /// <summary>
    /// 按时间删除数据：输入起止时间（秒），删除该段心电数据。Analysis 只创建一次，关闭时隐藏。
    /// </summary>
    public class floating : Form
    {
        private Analysis analysis;

        private Label label1;
        private Label label2;
        private NumericUpDown numStart;
        private NumericUpDown numEnd;
        private Button btnDelete;

        public floating(Analysis _analysis)
        {
            InitializeComponent();
            analysis = _analysis;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The first argument is always false, and the two decimals go over as doubles. Start
            // and end are not compared here, so their order is left to delete_chunk.
            analysis.delete_chunk(false, (double)numStart.Value, (double)numEnd.Value);
        }

        private void floating_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user becomes a hide, so the typed times stay for the next
            // showing. A close for any other reason, such as the application exiting, goes ahead.
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Hide();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numStart = new System.Windows.Forms.NumericUpDown();
            this.numEnd = new System.Windows.Forms.NumericUpDown();
            this.btnDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "起始时间（秒）";
            // 
            // numStart
            // 
            this.numStart.DecimalPlaces = 1;
            this.numStart.Location = new System.Drawing.Point(110, 12);
            this.numStart.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.numStart.Name = "numStart";
            this.numStart.Size = new System.Drawing.Size(90, 21);
            this.numStart.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "结束时间（秒）";
            // 
            // numEnd
            // 
            this.numEnd.DecimalPlaces = 1;
            this.numEnd.Location = new System.Drawing.Point(110, 42);
            this.numEnd.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.numEnd.Name = "numEnd";
            this.numEnd.Size = new System.Drawing.Size(90, 21);
            this.numEnd.TabIndex = 3;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(110, 74);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 25);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // floating
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(220, 112);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.numEnd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numStart);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "floating";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "按时间删除数据";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.floating_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEnd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
