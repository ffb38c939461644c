/*
 * Checks a recording saved by SaveMedEcg and read back by LoadHRV in memory, the exit confirmation
 * of the main window, and the message shown when the help manual is missing. The save and load
 * objects get their BinaryWriter and BinaryReader set directly, so no file on disk is touched.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using HRV_alpha;
using Xunit;

[Collection("program")]
public class StartTests
{
    public StartTests()
    {
        ProgramFolder.Fresh();
    }

    [Fact]
    public void SingleChannelRecordingReadsBackWithItsFieldsAndSamples()
    {
        MemoryStream file = new MemoryStream();
        SaveMedEcg save = new SaveMedEcg("");
        // Set after construction with an empty path, so the save writes into the memory stream.
        save.bw = new BinaryWriter(file);
        save.init_ext(new ArrayList { 0.5, -1.25, 2.0 }, "C1", "P1", "张三", "男", "40", "心悸", "2026-12-13");
        save.doSave();

        // Rewound so the load reads from the first byte the save wrote.
        file.Position = 0;
        PatientInfo info = new PatientInfo();
        LoadHRV load = new LoadHRV("");
        load.init_ext(info);
        load.br = new BinaryReader(file);
        load.doOpen();

        Assert.Equal(new[] { "C1", "P1", "张三", "男", "40", "心悸", "2026-12-13" },
            new[] { info.CheckID, info.ID, info.Name, info.gender, info.birth, info.symptom, info.date });
        Assert.Equal(new ArrayList { 0.5, -1.25, 2.0 }, info.list);
        // 500 is read back although init_ext was never given it.
        Assert.Equal(500, info.szSampelPl);
        Assert.False(info.banalysis);
    }

    [Fact]
    public void MainWindowExitsOnlyAfterYes()
    {
        mainForm main = new mainForm();
        main.Show();

        // Answering No leaves the window open and visible.
        Assert.Equal(new[] { "确定要退出系统吗？" }, Modal.Answer(DialogResult.No, () => Reach.Get<ToolStripButton>(main, "toolStripButton4").PerformClick()));
        Assert.True(main.Visible);
        // Answering Yes closes and disposes the main window.
        Modal.Answer(DialogResult.Yes, () => Reach.Get<ToolStripMenuItem>(main, "退出ToolStripMenuItem").PerformClick());
        Assert.True(main.IsDisposed);
    }

    [Fact]
    public void HelpSaysSoWhenTheManualIsMissing()
    {
        // The manual is looked for in the working folder, where the build puts it.
        mainForm main = new mainForm();
        // A relative path, so it refers to the working folder; the finally block puts the file
        // back for the other tests.
        File.Move("HLP.pdf", "HLP.pdf.moved");
        try
        {
            Assert.Equal(new[] { "帮助文件不存在" }, Modal.Answer(DialogResult.OK, () => Reach.Get<ToolStripMenuItem>(main, "帮助文档ToolStripMenuItem").PerformClick()));
        }
        finally
        {
            File.Move("HLP.pdf.moved", "HLP.pdf");
            main.Dispose();
        }
    }
}
