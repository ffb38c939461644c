/*
 * Tests the main window's backup and About commands. Backup clicks 备份数据, fills the save dialog
 * from its Shown event and collects the messages that follow. The tests then check that the zip at
 * the chosen path holds every exam file and the database. The tests use one mainForm built in the
 * constructor and disposed with the zip afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HRV_alpha;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

[Collection("program")]
public class BackupTests : IDisposable
{
    mainForm form;
    /// <summary>
    /// A unique name in the temp folder keeps runs from colliding; Dispose deletes the file.
    /// </summary>
    string zip = Path.Combine(Path.GetTempPath(), "hrv_backup_" + Guid.NewGuid().ToString("N") + ".zip");

    public BackupTests()
    {
        ProgramFolder.Fresh();
        // Building the main window can raise message boxes, which are answered OK.
        Modal.Answer(DialogResult.OK, () => form = new mainForm());
    }

    public void Dispose()
    {
        form.Dispose();
        File.Delete(zip);
    }

    /// <summary>
    /// Clicks 备份数据; when backup2's save dialog shows (Mono's dialog is a form), types the
    /// name into its file name box and presses its Save button, as a user does. Gives back the
    /// message boxes that followed.
    /// </summary>
    List<string> Backup(string name)
    {
        SaveFileDialog sfd = Reach.Get<SaveFileDialog>(form, "sfd");
        // The dialog's window is taken from CommonDialog's private form field so that its Shown
        // event can be hooked before the click.
        Form dialog = (Form)typeof(CommonDialog).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sfd);
        dialog.Shown += delegate
        {
            // The file name box is the combo box whose text is the dialog's current FileName.
            dialog.Controls.OfType<ComboBox>().First(box => box.Text == sfd.FileName).Text = name;
            ((Button)dialog.AcceptButton).PerformClick();
        };
        return Modal.Answer(DialogResult.OK, () => Reach.Call(form, "toolStripButton1_Click", null, EventArgs.Empty));
    }

    [Fact]
    public void BackupZipsEveryExamFileAndTheDatabaseUnderTheChosenName()
    {
        File.WriteAllText(ProgramFolder.PathOf("therapy/1.medhrv"), "exam one");
        File.WriteAllText(ProgramFolder.PathOf("therapy/2.medhrv"), "exam two");

        Assert.Equal(new[] { "备份成功" }, Backup(zip));

        Dictionary<string, byte[]> expected = new Dictionary<string, byte[]>
        {
            { "1.medhrv", File.ReadAllBytes(ProgramFolder.PathOf("therapy/1.medhrv")) },
            { "2.medhrv", File.ReadAllBytes(ProgramFolder.PathOf("therapy/2.medhrv")) },
            { "GI.mdb", File.ReadAllBytes(ProgramFolder.PathOf("database/GI.mdb")) },
        };
        using (ZipFile packed = new ZipFile(zip))
        {
            // Entries are the bare file names, exam files and GI.mdb alike, in any order.
            Assert.Equal(expected.Keys.OrderBy(k => k), packed.Cast<ZipEntry>().Select(e => e.Name).OrderBy(k => k));
            foreach (ZipEntry entry in packed)
            {
                // Each entry is stored without compression or encryption, and its bytes equal the
                // source file's.
                Assert.Equal(CompressionMethod.Stored, entry.CompressionMethod);
                Assert.False(entry.IsCrypted);
                using (MemoryStream content = new MemoryStream())
                {
                    packed.GetInputStream(entry).CopyTo(content);
                    Assert.Equal(expected[entry.Name], content.ToArray());
                }
            }
        }
    }

    [Fact]
    public void BackupToAPathThatCannotBeWrittenSaysWhy()
    {
        // /proc exists, so the dialog takes the name, but no file can be made there.
        List<string> shown = Backup("/proc/backup.zip");

        // Exactly one message appears: the failure prefix followed by a reason.
        Assert.Single(shown);
        Assert.StartsWith("备份失败：", shown[0]);
        Assert.True(shown[0].Length > "备份失败：".Length);
    }

    [Fact]
    public void AboutShowsTheProgramNameAndVersion()
    {
        List<string> shown = new List<string>();
        Modal.Answer(DialogResult.OK, () => Reach.Call(form, "关于本产品ToolStripMenuItem_Click", null, EventArgs.Empty),
            about => shown.AddRange(about.Controls.Cast<Control>().Select(c => c.Text)));

        AssemblyName program = typeof(mainForm).Assembly.GetName();
        // The About window names the assembly and shows its version.
        Assert.Contains(shown, text => text.Contains(program.Name));
        Assert.Contains(shown, text => text.Contains(program.Version.ToString()));
    }
}
