/*
 * Tests capture from the acquisition form and device classes and the recovery of an unsaved
 * capture when the main window starts. Capture writes samples to tmp.dat and tmp.log while
 * running. Saving turns them into a .medhrv exam and a Therapy row and deletes the temporary
 * files; at the next start they are offered for recovery instead. The Link subclass of FTDI stands
 * between getData or FTDIClass and the link, handing in chosen bytes or failing statuses and
 * keeping every packet written. HRV_FTDI_DEVICES chooses which devices FindDeviceState sees, and
 * it is cleared around each test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using FTD2XX_NET;
using HRV_alpha;
using Xunit;

/// <summary>Capture (Form1, getData, frmSetup, FindDeviceState) and the recovery of a capture at start.</summary>
[Collection("program")]
public class CaptureTests : IDisposable
{
    /// <summary>
    /// Check ID, patient ID, name, gender, age, symptom, date and doctor, in the order the recovery
    /// test compares them with the saved file.
    /// </summary>
    static readonly string[] Info = { "P00120240501093000", "P001", "张三", "男", "45", "心悸", "2024-5-1", "李医生" };

    public CaptureTests()
    {
        ProgramFolder.Fresh();
        // The variable is cleared here and in Dispose so that one test's device list cannot carry
        // into another.
        Environment.SetEnvironmentVariable("HRV_FTDI_DEVICES", null);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("HRV_FTDI_DEVICES", null);
    }

    static void Run(double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            // Pumps the message loop so that the capture timers keep firing while the test waits.
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        }
    }

    static void Click(object form, string handler)
    {
        Reach.Call(form, handler, null, EventArgs.Empty);
    }

    // Without report\preview.grf the main window says so in a message box.
    static mainForm Main()
    {
        mainForm main = null;
        Modal.Answer(DialogResult.OK, () => main = new mainForm());
        return main;
    }

    static PatientInfo Load(string path)
    {
        PatientInfo info = new PatientInfo();
        LoadHRV load = new LoadHRV("");
        // Loads a .medhrv through the program's own reader into a PatientInfo, so the tests can
        // check what was saved.
        load.init_ext(info);
        using (FileStream fs = File.OpenRead(path))
        {
            load.br = new BinaryReader(fs);
            load.doOpen();
        }
        return info;
    }

    [Fact]
    public void CaptureThenSavePutsTheExamInTheList()
    {
        ProgramFolder.Sql("insert into Patient(ID,Name) values('P001','张三')");
        ProgramFolder.Sql("insert into Doctor(Name) values('李医生')");
        mainForm main = Main();
        Modal.Answer(DialogResult.OK, () => main.Show());
        Form1 form = new Form1(main, Info, "HRV_alpha");
        form.Show();

        Stopwatch clock = Stopwatch.StartNew();
        Click(form, "btnStart_Click");
        // 2.2 s of capture. At 8 bytes per sample, the size check needs at least 500 samples,
        // about 1 s.
        Run(2.2);
        Assert.True(File.Exists(ProgramFolder.PathOf("tmp.log")));
        Assert.True(new FileInfo(ProgramFolder.PathOf("tmp.dat")).Length >= 8 * 500);
        Click(form, "btnStop_Click");
        double seconds = clock.Elapsed.TotalSeconds;
        List<string> said = Modal.Answer(DialogResult.OK, () => Click(form, "btnSave_Click"));

        Assert.Contains("保存成功", said[0]);
        PatientInfo saved = Load(ProgramFolder.PathOf("therapy/" + Info[0] + ".medhrv"));
        // The saved count must be between 85% of 500 per second of elapsed time and that figure
        // plus 5.
        Assert.InRange(saved.list.Count, 0.85 * 500 * seconds, 500 * seconds + 5);
        Assert.Equal(Info[0], saved.CheckID);
        Assert.Equal(1, Convert.ToInt32(ProgramFolder.Sql("select count(*) from Therapy where CheckID='" + Info[0]
            + "' and PatientID='P001' and DoctorName='李医生' and FilePath='\\therapy\\" + Info[0] + ".medhrv'")));
        Assert.Equal(1, Reach.Get<DataGridView>(main, "check_grid").RowCount);
        // A successful save removes both temporary files, so nothing is offered for recovery
        // later.
        Assert.False(File.Exists(ProgramFolder.PathOf("tmp.log")));
        Assert.False(File.Exists(ProgramFolder.PathOf("tmp.dat")));
        form.Close();
        main.Close();
    }

    [Fact]
    public void SavingWithoutSamplesIsRefused()
    {
        Form1 form = new Form1(Main(), Info, "HRV_alpha");
        List<string> said = Modal.Answer(DialogResult.OK, () => Click(form, "btnSave_Click"));

        // With no capture run, saving shows only this message and writes neither a file nor a
        // Therapy row.
        Assert.Equal(new[] { "没有采集到数据，无法保存" }, said);
        Assert.Empty(Directory.GetFiles(ProgramFolder.PathOf("therapy")));
        Assert.Equal(0, Convert.ToInt32(ProgramFolder.Sql("select count(*) from Therapy")));
        form.Close();
    }

    [Fact]
    public void AnUnsavedCaptureIsRecoveredAtTheNextStart()
    {
        mainForm main = Main();
        Form1 form = new Form1(main, Info, "HRV_alpha");
        form.Show();
        Click(form, "btnStart_Click");
        Run(1.5);
        // Closing the form without saving leaves tmp.dat behind and closes the device.
        form.Close();
        uint queued = 0;
        Assert.Equal(FTDI.FT_STATUS.FT_DEVICE_NOT_OPENED, Reach.Get<getData>(form, "ecg").device.GetRxBytesAvailable(ref queued));
        long samples = new FileInfo(ProgramFolder.PathOf("tmp.dat")).Length / 8;
        // tmp.dat holds 8 bytes per sample; 1.5 s should give at least 600 samples.
        Assert.True(samples >= 600);

        // Answering Yes to the start-up prompt recovers the capture.
        List<string> said = Modal.Answer(DialogResult.Yes, () => Click(main, "mainForm_Shown"));

        Assert.Contains("恢复数据", said[0]);
        PatientInfo saved = Load(ProgramFolder.PathOf("therapy/" + Info[0] + ".medhrv"));
        // Every sample from tmp.dat is in the recovered exam, along with the patient fields passed
        // to Form1.
        Assert.Equal(samples, saved.list.Count);
        Assert.Equal(new[] { Info[0], Info[1], Info[2], Info[3], Info[4], Info[5], Info[6] },
            new[] { saved.CheckID, saved.ID, saved.Name, saved.gender, saved.birth, saved.symptom, saved.date });
        Assert.Equal(1, Convert.ToInt32(ProgramFolder.Sql("select count(*) from Therapy where CheckID='" + Info[0]
            + "' and PatientID='P001' and PatientName='张三' and DoctorName='李医生' and CheckDate='2024-5-1'")));
    }

    [Fact]
    public void FramesDecodeToTheSimulatedMillivolts()
    {
        ArrayList list = new ArrayList(), filtered = new ArrayList();
        getData ecg = new getData("ECG-01A", null);
        ecg.init_external(list, filtered, new ToolStripStatusLabel());
        ecg.sendStart();
        Run(2.5);
        ecg.sendStop();
        ecg.close();

        // R waves about 1 mV, S waves below zero (the sign of the 24-bit value), a beat about every 0.8 s.
        double max = double.MinValue, min = double.MaxValue;
        List<int> peaks = new List<int>();
        for (int i = 1; i < list.Count - 1; i++)
        {
            double v = (double)list[i];
            max = Math.Max(max, v);
            min = Math.Min(min, v);
            // A local maximum above 0.6 mV counts as an R peak.
            if (v > 0.6 && v >= (double)list[i - 1] && v > (double)list[i + 1]) peaks.Add(i);
        }
        Assert.InRange(max, 0.9, 1.1);
        Assert.InRange(min, -0.35, -0.1);
        Assert.True(peaks.Count >= 3);
        for (int k = 1; k < peaks.Count; k++)
            Assert.InRange(peaks[k] - peaks[k - 1], 360, 440);
        // The centred 7-point moving average: one filtered value for each sample but the three at each end.
        Assert.Equal(list.Count - 6, filtered.Count);
        double sum = 0;
        for (int i = list.Count - 7; i < list.Count; i++) sum += (double)list[i];
        // The last filtered value is the mean of the last seven samples.
        Assert.Equal(sum / 7, (double)filtered[filtered.Count - 1], 9);
    }

    /// <summary>A device whose link hands in the given bytes, or fails with the given status; it keeps what is sent.</summary>
    class Link : FTDI
    {
        /// <summary>
        /// Bytes waiting to be read. Read hands them all over once and then empties the buffer, so
        /// each timer tick sees only new bytes.
        /// </summary>
        public byte[] bytes = new byte[0];
        /// <summary>
        /// Any status other than FT_OK is returned by every override, and Read then reports no
        /// bytes.
        /// </summary>
        public FT_STATUS answer = FT_STATUS.FT_OK;
        public List<byte[]> sent = new List<byte[]>();

        public override FT_STATUS GetRxBytesAvailable(ref uint rxQueue)
        {
            rxQueue = (uint)bytes.Length;
            return answer;
        }

        public override FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            if (answer != FT_STATUS.FT_OK) return answer;
            bytes.CopyTo(dataBuffer, 0);
            numBytesRead = (uint)bytes.Length;
            bytes = new byte[0];
            return answer;
        }

        public override FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            // A copy of each packet is kept even when the send fails.
            sent.Add((byte[])dataBuffer.Clone());
            return answer != FT_STATUS.FT_OK ? answer : base.Write(dataBuffer, numBytesToWrite, ref numBytesWritten);
        }
    }

    [Fact]
    public void LargeSamplesDecode_AndAfterAFailedReadStartReconnects()
    {
        ArrayList list = new ArrayList(), filtered = new ArrayList();
        ToolStripStatusLabel status = new ToolStripStatusLabel();
        getData ecg = new getData("ECG-01A", null);
        ecg.init_external(list, filtered, status);
        Link link = new Link();
        // The link is opened before it replaces the device, so later closing can be checked.
        link.OpenByDescription("ECG-01A");
        ecg.device = link;

        // 0x100000 and 0xF00000 counts: about ±56.8 mV, beyond what an int times 5000 holds.
        link.bytes = new byte[] { 0x55, 0x55, 0x10, 0, 0, 0xAA, 0xAA, 0x55, 0x55, 0xF0, 0, 0, 0xAA, 0xAA };
        Click(ecg, "recTimer_Tick");
        Assert.Equal(1048576 * 5000.0 / (16777214 * 5.5), (double)list[0], 9);
        // The two expected values differ in their divisor: 16777214 for the positive count and
        // 16777216 for the negative one.
        Assert.Equal(-1048576 * 5000.0 / (16777216 * 5.5), (double)list[1], 9);

        link.answer = FTDI.FT_STATUS.FT_IO_ERROR;
        // A failed read shows the connection-fault status.
        Click(ecg, "recTimer_Tick");
        Assert.Equal("设备连接故障", status.Text);
        // Starting again after the failure reconnects without a message, and capture resumes.
        Assert.Empty(Modal.Answer(DialogResult.OK, () => ecg.sendStart()));
        Assert.Equal("设备连接成功", status.Text);
        Run(1.0);
        ecg.sendStop();
        ecg.close();
        Assert.True(list.Count > 300);
        Assert.Equal(FTDI.FT_STATUS.FT_DEVICE_NOT_OPENED, link.Close());   // the failed one was closed, not left open
    }

    [Fact]
    public void FindDeviceStateAnswersForTheAttachedDevices()
    {
        mainForm main = Main();
        // With the variable unset, the answer is 2.
        Assert.Equal(2, (int)Reach.Call(main, "FindDeviceState"));
        // A blank list stands for an empty one, which this process cannot set.
        string[] attached = { " ", "HRV-01A", "ECG-01A", "HRV-01A,ECG-01A" };
        for (int code = 0; code < 4; code++)
        {
            Environment.SetEnvironmentVariable("HRV_FTDI_DEVICES", attached[code]);
            // The codes 0 to 3 follow the attached lists in order: none, HRV-01A, ECG-01A, then
            // both.
            Assert.Equal(code, (int)Reach.Call(main, "FindDeviceState"));
        }
    }

    [Fact]
    public void SettingsPacketCarriesLeadCodeAndChecksum()
    {
        FTDIClass fc = new FTDIClass("ECG-01A");
        Link device = new Link();
        device.OpenByDescription("ECG-01A");
        fc.device = device;
        frmSetup setup = new frmSetup(fc);
        Reach.Get<ComboBox>(setup, "comSignal").SelectedIndex = 1;
        Reach.Get<CheckBox>(setup, "checkDJ").Checked = true;

        // The calibration signal sends lead code 0.
        Assert.Equal(new[] { "应用成功！" }, Modal.Answer(DialogResult.OK, () => Click(setup, "btnApply_Click")));
        byte[] packet = device.sent[0];
        // A settings packet is 23 bytes. Byte 6 carries the lead code, 0 for the calibration
        // signal, and byte 7 is 1 here.
        Assert.Equal(23, packet.Length);
        Assert.Equal(0, packet[6]);
        Assert.Equal(1, packet[7]);
        byte sum = 0;
        // The checksum at byte 20 is the byte sum of bytes 2 to 19, wrapping past 255.
        for (int i = 2; i < 20; i++) sum += packet[i];
        Assert.Equal(sum, packet[20]);

        // The defaults: ECG signal on lead II, no electrode detection, checksum 0x4A.
        Assert.Equal(new[] { "恢复默认设置成功！" }, Modal.Answer(DialogResult.OK, () => Click(setup, "btnReset_Click")));
        // Sum check for the defaults: 0x01 + 0x01 + 0x0A + 0x02 + 0x32 + 0x0A = 74 = 0x4A.
        Assert.Equal(new byte[] { 0x55, 0x55, 0x01, 0x01, 0x00, 0x0A, 0x02, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x32, 0x00, 0x0A, 0x00, 0x00, 0x00, 0x00, 0x4A, 0xAA, 0xAA }, device.sent[1]);
        Assert.False(Reach.Get<CheckBox>(setup, "checkDJ").Checked);
        setup.Dispose();
    }

    [Fact]
    public void BrokenOrHalfWrittenSettingsGiveTheDefaults_AFailedSendClosesTheDevice()
    {
        string xml = ProgramFolder.PathOf("File/HRV.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(xml));
        // The settings file is cut off in the middle of a tag.
        File.WriteAllText(xml, "<Settings><comSd>25mm/s</comSd");
        Link link = new Link();
        link.OpenByDescription("ECG-01A");
        FTDIClass fc = new FTDIClass("ECG-01A");
        fc.device = link;
        frmSetup setup = null;
        // The broken file raises one message, and the defaults are loaded instead.
        Assert.Single(Modal.Answer(DialogResult.OK, () => setup = new frmSetup(fc)));
        Assert.Equal("12.5mm/s", Reach.Get<ComboBox>(setup, "comSd").Text);

        // No paper speed chosen: the write stops half way, and the half-written file is not kept.
        Reach.Get<ComboBox>(setup, "comSd").SelectedIndex = -1;
        Assert.StartsWith("应用失败！", Modal.Answer(DialogResult.OK, () => Click(setup, "btnApply_Click"))[0]);
        // A failed write deletes the partly written file.
        Assert.False(File.Exists(xml));
        // With no settings file, a new setup window loads without any message.
        Assert.Empty(Modal.Answer(DialogResult.OK, () => new frmSetup(fc).Dispose()));

        Reach.Get<ComboBox>(setup, "comSd").SelectedIndex = 1;
        link.answer = FTDI.FT_STATUS.FT_IO_ERROR;
        // A failed send reports failure, clears linkDevice and closes the device.
        Assert.Equal(new[] { "应用失败！" }, Modal.Answer(DialogResult.OK, () => Click(setup, "btnApply_Click")));
        Assert.False(fc.linkDevice);
        link.answer = FTDI.FT_STATUS.FT_OK;
        Assert.Equal(FTDI.FT_STATUS.FT_DEVICE_NOT_OPENED, link.Close());   // closed when the send failed
        setup.Dispose();
        File.Delete(xml);
    }
}
