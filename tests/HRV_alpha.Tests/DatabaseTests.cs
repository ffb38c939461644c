/*
 * Drives the main window and its patient and doctor forms through their private handlers against a
 * freshly built database, then checks the grids, the doctor combo box and the tables. Each test
 * empties the program folder in the constructor and seeds rows or files with ProgramFolder.Sql or
 * file writes. It then calls Start, which builds mainForm and runs its Load inside Modal.Answer,
 * so every message box is closed and its text is collected. NoErrorShown checks those texts at the
 * end. The collection attribute puts these tests in one xUnit collection with the other classes
 * that share the program folder, so they never run in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HRV_alpha;
using Xunit;

/// <summary>
/// The database jobs through the program's own classes: the start, patient and doctor
/// management, 删除检查 and the recovery at start, on the SQLite stand-in for the Jet provider.
/// </summary>
[Collection("program")]
public class DatabaseTests : IDisposable
{
    /// <summary>
    /// Set by Start, inside the lambda, before Load runs; disposed after each test.
    /// </summary>
    private mainForm main;
    /// <summary>
    /// Texts of every message box answered during Start and the handler calls, kept for
    /// NoErrorShown.
    /// </summary>
    private List<string> texts = new List<string>();

    public DatabaseTests()
    {
        // xUnit makes a new instance per test, so every test starts from an empty database and
        // empty data folders.
        ProgramFolder.Fresh();
    }

    public void Dispose()
    {
        // main stays null if the mainForm constructor threw inside Start.
        if (main != null) main.Dispose();
    }

    // As Program.Main: new mainForm(), then its Load. The texts of the message boxes are kept.
    private void Start()
    {
        // The constructor may itself show message boxes, so it runs under its own Modal.Answer
        // before Load gets one.
        texts.AddRange(Modal.Answer(DialogResult.OK, () => main = new mainForm()));
        texts.AddRange(Modal.Answer(DialogResult.OK, () => Reach.Call(main, "mainForm_Load", main, EventArgs.Empty)));
    }

    private static void Click(Form form, string handler)
    {
        // Handlers get a null sender and empty EventArgs; Reach.Call rethrows the handler's own
        // exception rather than a reflection wrapper.
        Reach.Call(form, handler, null, EventArgs.Empty);
    }

    private void NoErrorShown()
    {
        // Only texts containing "Exception" count as errors, so confirmations and success messages
        // pass.
        Assert.DoesNotContain(texts, t => t.Contains("Exception"));
    }

    [Fact]
    public void StartListsPatientsExamsAndDoctors()
    {
        // Two patients, two doctors and one exam for P1, so after Load the grids must hold exactly
        // these.
        ProgramFolder.Sql(@"insert into Patient(ID,Name,Gender) values('P1','张三','男'), ('P2','李四','女');
            insert into Doctor values('王医生','人民医院'), ('赵医生','人民医院');
            insert into Therapy values('C1','P1','张三','HRV检测','\therapy\C1.medhrv','王医生','2024-01-02',False)");
        Start();

        // The title is the program name followed directly by the assembly version, with no
        // separator.
        Assert.Equal("HRV_alpha" + typeof(mainForm).Assembly.GetName().Version, main.Text);
        Assert.Equal(2, main.grid.RowCount);
        Assert.Equal("张三", main.grid[1, 0].Value);
        // The doctor names fill the combo box in table order, and the first is selected.
        Assert.Equal(new object[] { "王医生", "赵医生" }, main.cbdoctorName.Items.Cast<object>());
        Assert.Equal("王医生", main.cbdoctorName.Text);
        DataGridView check_grid = Reach.Get<DataGridView>(main, "check_grid");
        Assert.Equal(1, check_grid.RowCount);
        Assert.Equal("C1", check_grid[0, 0].Value);
        Assert.Equal(false, check_grid[7, 0].Value);   // export_report casts it to bool
        NoErrorShown();
    }

    [Fact]
    public void PatientAddedModifiedAndDeleted_ShowsInMainWindow()
    {
        Start();
        // The form is given main, so its changes refresh main.grid.
        patientForm form = new patientForm(main);
        Reach.Get<TextBox>(form, "txtID").Text = "P7";
        Reach.Get<TextBox>(form, "txtName").Text = "张三";
        Reach.Get<ComboBox>(form, "cbGender").Text = "男";
        Reach.Get<TextBox>(form, "txtRemark").Text = "复查";
        // After Add is answered OK the grid holds only the new row: gender in column 7, remark in
        // column 15.
        texts.AddRange(Modal.Answer(DialogResult.OK, () => Click(form, "btnAdd_Click")));
        Assert.Equal(1, main.grid.RowCount);
        Assert.Equal("P7", main.grid[0, 0].Value);
        Assert.Equal("男", main.grid[7, 0].Value);
        Assert.Equal("复查", main.grid[15, 0].Value);

        Reach.Get<TextBox>(form, "txtName").Text = "张三丰";
        // txtID still reads P7, so Modify changes that same row and only its name differs.
        texts.AddRange(Modal.Answer(DialogResult.OK, () => Click(form, "btnModify_Click")));
        Assert.Equal("张三丰", main.grid[1, 0].Value);

        // The delete confirmation is answered Yes; both the grid and the Patient table must then
        // be empty.
        texts.AddRange(Modal.Answer(DialogResult.Yes, () => Click(form, "btnDelete_Click")));
        Assert.Equal(0, main.grid.RowCount);
        // SQLite returns count(*) as a long, hence 0L.
        Assert.Equal(0L, ProgramFolder.Sql("select count(*) from Patient"));
        NoErrorShown();
        form.Dispose();
    }

    [Fact]
    public void DoctorAddedModifiedAndDeleted_ShowsInMainWindow()
    {
        Start();
        doctorForm form = new doctorForm(main);
        Reach.Get<TextBox>(form, "txtName").Text = "王医生";
        Reach.Get<TextBox>(form, "txtAddr").Text = "人民医院";
        texts.AddRange(Modal.Answer(DialogResult.OK, () => Click(form, "btnAdd_Click")));
        // Adding a doctor refreshes main's combo box and selects the new name.
        Assert.Equal("王医生", main.cbdoctorName.Text);

        Reach.Get<TextBox>(form, "txtAddr").Text = "第二医院";
        texts.AddRange(Modal.Answer(DialogResult.OK, () => Click(form, "btnModify_Click")));
        // The combo box shows names only, so the modified address is checked in the table.
        Assert.Equal("第二医院", ProgramFolder.Sql("select Addr from Doctor where Name='王医生'"));

        texts.AddRange(Modal.Answer(DialogResult.Yes, () => Click(form, "btnDelete_Click")));
        // With the only doctor deleted, the combo box has no items left.
        Assert.Empty(main.cbdoctorName.Items);
        NoErrorShown();
        form.Dispose();
    }

    [Fact]
    public void EmptyKeyIsRefused()
    {
        Start();
        patientForm patients = new patientForm(main);
        doctorForm doctors = new doctorForm(main);
        // A single space counts as an empty patient ID, just as an empty doctor name does.
        Reach.Get<TextBox>(patients, "txtID").Text = " ";
        Reach.Get<TextBox>(doctors, "txtName").Text = "";
        // Both adds run under one Modal.Answer, so their messages come back in call order.
        List<string> refused = Modal.Answer(DialogResult.OK, () =>
        {
            Click(patients, "btnAdd_Click");
            Click(doctors, "btnAdd_Click");
        });
        // Each refusal shows exactly its one message and no success message.
        Assert.Equal(new[] { "病人编号不能为空", "医生姓名不能为空" }, refused);
        Assert.Equal(0L, ProgramFolder.Sql("select count(*) from Patient"));
        Assert.Equal(0L, ProgramFolder.Sql("select count(*) from Doctor"));
        patients.Dispose();
        doctors.Dispose();
    }

    [Fact]
    public void OlderPatientTableGetsItsFourColumnsAtStart()
    {
        // Rebuilds Patient with only the twelve older columns, without requestDpt, exeDpt, addr
        // and remark.
        ProgramFolder.Sql(@"drop table Patient; create table Patient (ID varchar(50), Name varchar(50), Age varchar(50),
            Height varchar(50), Contact varchar(50), Bed varchar(50), HosID varchar(50), Gender varchar(50),
            Weight varchar(50), Marital varchar(50), Symptom varchar(255), RegDate varchar(50));
            insert into Patient(ID,Name) values('P1','张三')");
        Start();

        Assert.Equal(4L, ProgramFolder.Sql("select count(*) from pragma_table_info('Patient') where name in ('requestDpt','exeDpt','addr','remark')"));
        // Twelve older columns plus the four added give the grid's 16.
        Assert.Equal(16, main.grid.ColumnCount);
        Assert.Equal("P1", main.grid[0, 0].Value);
        NoErrorShown();
    }

    [Fact]
    public void DeleteExamRemovesRowAndFile()
    {
        ProgramFolder.Sql(@"insert into Patient(ID,Name) values('P1','张三');
            insert into Therapy values('C1','P1','张三','HRV检测','\therapy\C1.medhrv','王医生','2024-01-02',False)");
        // The exam row's FilePath points at this file under the program folder.
        File.WriteAllText(ProgramFolder.PathOf("therapy/C1.medhrv"), "x");
        Start();

        // refresh_Click is the handler that deletes the selected exam; its confirmation text names
        // the CheckID.
        List<string> asked = Modal.Answer(DialogResult.Yes, () => Reach.Call(main, "refresh_Click", null, EventArgs.Empty));
        Assert.Contains(asked, t => t.Contains("确定要删除该记录吗") && t.Contains("C1"));
        Assert.Equal(0L, ProgramFolder.Sql("select count(*) from Therapy"));
        Assert.False(File.Exists(ProgramFolder.PathOf("therapy/C1.medhrv")));
        Assert.Equal(0, Reach.Get<DataGridView>(main, "check_grid").RowCount);
        texts.AddRange(asked);
        NoErrorShown();
    }

    [Fact]
    public void LeftoverCaptureAndTempfileAreRecoveredAtStart()
    {
        ProgramFolder.Sql("insert into Patient(ID,Name) values('P1','张三')");
        // Eight BinaryWriter strings, in the order the recovery reads them: doctor name, CheckID,
        // patient ID, then the patient fields.
        using (BinaryWriter log = new BinaryWriter(File.Create(ProgramFolder.PathOf("tmp.log"))))
            foreach (string s in new[] { "王医生", "C5", "P1", "张三", "男", "45", "心悸", "2024-01-02" }) log.Write(s);
        // 100 doubles of 8 bytes, then a 4-byte int: 804 bytes, which holds no 101st whole double.
        using (BinaryWriter dat = new BinaryWriter(File.Create(ProgramFolder.PathOf("tmp.dat"))))
        {
            for (int i = 0; i < 100; i++) dat.Write(i * 0.5);
            dat.Write(7);   // a partial value at the end is dropped
        }
        Directory.CreateDirectory(ProgramFolder.PathOf("tempfile"));
        // The name carries patient ID, patient name and CheckID between dashes; the recovered exam
        // is filed under C9 and P1.
        File.WriteAllText(ProgramFolder.PathOf("tempfile/ecg-P1-张三-C9-1.medhrv"), "saved");
        // A name without that pattern is left in tempfile.
        File.WriteAllText(ProgramFolder.PathOf("tempfile/readme.txt"), "not a recording");

        Start();   // Load: DataRecovery re-imports tempfile\ and passes over what it cannot name
        Assert.Contains("数据恢复成功，请重新启动程序", texts);
        // The recording moves to therapy under its CheckID with its content unchanged, and leaves
        // tempfile.
        Assert.Equal("saved", File.ReadAllText(ProgramFolder.PathOf("therapy/C9.medhrv")));
        Assert.Equal(new[] { "readme.txt" }, Directory.GetFiles(ProgramFolder.PathOf("tempfile")).Select(Path.GetFileName));
        Assert.Equal("P1|张三|0", ProgramFolder.Sql("select PatientID||'|'||PatientName||'|'||isDone from Therapy where CheckID='C9'"));

        // mainForm_Shown finds tmp.log, asks whether to recover (answered Yes) and saves the
        // capture as therapy\C5.medhrv.
        texts.AddRange(Modal.Answer(DialogResult.Yes, () => Reach.Call(main, "mainForm_Shown", main, EventArgs.Empty)));
        Assert.Contains(texts, t => t.Contains("系统刚刚从未知异常中恢复"));
        Assert.Contains(@"文件\therapy\C5.medhrv保存成功", texts);
        // tmp.log is removed once saved, so the next start does not ask again.
        Assert.False(File.Exists(ProgramFolder.PathOf("tmp.log")));
        using (BinaryReader r = new BinaryReader(File.OpenRead(ProgramFolder.PathOf("therapy/C5.medhrv"))))
        {
            List<string> head = new List<string>();
            // Two header strings, then the seven log fields after the doctor name, in log order.
            for (int i = 0; i < 9; i++) head.Add(r.ReadString());
            Assert.Equal(new[] { "SolmeNo Inc ECG", "Version 1.1", "C5", "P1", "张三", "男", "45", "心悸", "2024-01-02" }, head);
            // The sample count is 100: the trailing 4 bytes were dropped.
            Assert.Equal(100, r.ReadInt32());
        }
        // The doctor name from the log goes to the Therapy row, not into the file.
        Assert.Equal(@"\therapy\C5.medhrv|王医生|0", ProgramFolder.Sql("select FilePath||'|'||DoctorName||'|'||isDone from Therapy where CheckID='C5'"));
        // Both recovered exams, C9 and C5, are now listed.
        Assert.Equal(2, Reach.Get<DataGridView>(main, "check_grid").RowCount);
        NoErrorShown();
    }
}
