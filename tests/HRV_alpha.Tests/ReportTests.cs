/*
 * Checks the report code: the preview that fills when an exam is selected in the main window, and
 * the two print reports, CReport and PicReport. The report objects are made by type name through
 * reflection, with non-public constructors allowed, and their private methods are called through
 * Reach. Pictures are written as solid-colour bitmaps so each one can be told apart in the preview
 * by one pixel's colour. Shown answers the preview window through Modal and records its title, its
 * controls' texts and its pictures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using grproLib;
using HRV_alpha;
using Xunit;

[Collection("program")]
public class ReportTests
{
    public ReportTests()
    {
        ProgramFolder.Fresh();
    }

    static object Make(string type)
    {
        // type is a full name: CReport is found without a namespace, PicReport only as
        // HRV_alpha.PicReport.
        return Activator.CreateInstance(typeof(mainForm).Assembly.GetType(type), true);
    }

    static void Picture(string rel, Color color)
    {
        // 40 by 20 pixels, so the pixel at (5, 5) read in Shown lies inside the picture.
        using (Bitmap bmp = new Bitmap(40, 20))
        {
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
            bmp.Save(ProgramFolder.PathOf(rel));
        }
    }

    /// <summary>Runs action, answering the preview window; gives its title, its texts and the colours of its pictures.</summary>
    static List<string> Shown(Action action)
    {
        List<string> seen = new List<string>();
        List<string> answered = Modal.Answer(DialogResult.OK, action, f =>
        {
            seen.Add(f.Text);
            // Only the children of the window's first control are read, in their control order.
            foreach (Control c in f.Controls[0].Controls)
                seen.Add(c is PictureBox ? c.Name + " " + ((Bitmap)((PictureBox)c).Image).GetPixel(5, 5).ToArgb().ToString("x") : c.Text);
        });
        // The preview must be the only modal window; any other message box fails the test.
        Assert.Equal(new[] { "打印预览" }, answered);
        return seen;
    }

    [Fact]
    public void SelectingAnExamFillsThePreviewWithItsDiagnosisOrNoInformation()
    {
        ProgramFolder.Sql("insert into Patient (ID, Name) values ('P1', '张三');" +
            "insert into Doctor values ('李医生', '第一医院');" +
            "insert into Therapy values ('C1', 'P1', '张三', 'HRV', '\\therapy\\C1.medhrv', '李医生', '2024-01-01', 1);" +
            "insert into Therapy values ('C2', 'P1', '张三', 'HRV', '\\therapy\\C2.medhrv', '李医生', '2024-01-02', 0);" +
            "insert into Diagnosis values ('C1','41','42','43','44','45','46','800','1.5','2.5','9','0.6','7','21','22','31','32')");
        using (mainForm form = new mainForm())
        {
            form.Show();
            DataGridView grid = Reach.Get<DataGridView>(form, "check_grid");
            GridppReport report = Reach.Get<AxgrproLib.AxGRDisplayViewer>(form, "viewer").Report;
            Assert.Equal(2, grid.RowCount);
            // The grid lists C2 first; selecting a row runs check_grid_SelectionChanged, as a click does.
            grid.CurrentCell = grid[0, 1];
            Assert.Equal("C1", grid.CurrentRow.Cells[0].Value.ToString());
            Assert.Equal("41", report.ParameterByName("SDNN").AsString);
            Assert.Equal("9", report.ParameterByName("Total").AsString);
            Assert.Equal("32", report.ParameterByName("ratio32").AsString);
            Assert.Equal("", report.ControlByName("hospital").AsMemoBox.Text);

            grid.CurrentCell = grid[0, 0];
            // C2 has no Diagnosis row, so each parameter reads the placeholder text instead.
            Assert.Equal("无信息", report.ParameterByName("SDNN").AsString);
            Assert.Equal("无信息", report.ParameterByName("ratio32").AsString);
        }
    }

    [Fact]
    public void CReportShowsTheHospitalThePatientTheValuesAndBothPictures()
    {
        Picture("database/picture/C1histogram.bmp", Color.Red);
        Picture("database/picture/C1point.bmp", Color.Blue);
        ReportInfo info = new ReportInfo();
        info.HospitalName = "第一医院";
        info.SubTile = "心率变异性检查";
        info.PatientName = "张三";
        info.CheckID = "C1";
        info.SDNN = "41";
        info.ratio32 = "32";
        object report = Make("CReport");
        Reach.Call(report, "init_ext", info, ProgramFolder.PathOf("database/picture/C1histogram.bmp"),
            ProgramFolder.PathOf("database/picture/C1point.bmp"));
        // init_ext must have stored info and the picture paths before init_info reads them.
        Reach.Call(report, "init_info");

        List<string> seen = Shown(() => Reach.Call(report, "show"));

        // The title, one text control and the two pictures.
        Assert.Equal(4, seen.Count);
        foreach (string line in new[] { "hospital: 第一医院", "reportName: 心率变异性检查", "Name: 张三", "CheckID: C1",
            "DeviceID: MEDHRV1A", "SDNN: 41", "ratio32: 32" })
            Assert.Contains(line, seen[1]);
        Assert.Equal("histogram ffff0000", seen[2]);
        Assert.Equal("point ff0000ff", seen[3]);
    }

    [Fact]
    public void PicReportPrintsItsThreePictures()
    {
        Color[] colors = { Color.Red, Color.Lime, Color.Blue };
        for (int i = 1; i <= 3; i++) Picture("report/p" + i + ".jpg", colors[i - 1]);
        try
        {
            List<string> seen = Shown(() => Reach.Call(Make("HRV_alpha.PicReport"), "show"));

            // The title, an empty text, then pb1 to pb3 with the pictures in file order.
            Assert.Equal(new[] { "打印预览", "", "pb1 ffff0000", "pb2 ff00ff00", "pb3 ff0000ff" }, seen);
        }
        finally
        {
            // Fresh clears only therapy, tempfile and database, so files in report are removed
            // here.
            for (int i = 1; i <= 3; i++) System.IO.File.Delete(ProgramFolder.PathOf("report/p" + i + ".jpg"));
        }
    }
}
