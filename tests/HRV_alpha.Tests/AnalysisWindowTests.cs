/*
 * Drives the analysis window Form2 and mainForm through their private handlers, as a user's clicks
 * would, against exam files written here with a known rhythm. Because Beats swings the RR interval
 * by fixed sines, the expected SDNN, LF, HF and their ratio can be worked out beforehand and
 * checked as ranges. Choose and Modal.Answer run an action while closing the dialogs it raises,
 * and return the message texts so tests can assert what the user was told. Each test starts from a
 * fresh program folder, and the program collection keeps these tests from running in parallel with
 * the other classes in it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HRV_alpha;
using Xunit;

/// <summary>The analysis window as the program joins it: 分析数据, an exam double-clicked, 导出报告.</summary>
[Collection("program")]
public class AnalysisWindowTests
{
    /// <summary>
    /// Tests write exam files, pictures and database rows that later assertions count, so each one
    /// needs a fresh folder.
    /// </summary>
    public AnalysisWindowTests() { ProgramFolder.Fresh(); }

    /// <summary>R peaks at 75 per minute, the RR interval swinging 30 ms at 0.1 Hz (LF) and 40 ms at 0.25 Hz (HF).</summary>
    static int[] Beats(int n)
    {
        List<int> beats = new List<int>();
        // Indices are samples at 500 per second: the base step of 400 is 800 ms (75 per minute),
        // and 15 and 20 samples are 30 and 40 ms. Since t/500 is seconds, the sines run at 0.1 and
        // 0.25 Hz. Beats start 300 samples in and stop 300 before the end, so n = 180000 leaves
        // about 179400 / 400 ≈ 448 beats, which is the count the peak search must find.
        for (double t = 300; t < n - 300; t += 400 + 15 * Math.Sin(2 * Math.PI * 0.1 * t / 500) + 20 * Math.Sin(2 * Math.PI * 0.25 * t / 500))
            beats.Add((int)t);
        return beats.ToArray();
    }

    /// <summary>
    /// therapy\name in the single-channel layout of SaveMedEcg.doSave; with peaks, as saveAs writes an analysed one;
    /// with a rate, in the five-channel layout that stores it.
    /// </summary>
    static string Record(string name, int seconds, string checkId = "C1", int[] peaks = null, int[] beats = null, int rate = 0)
    {
        // 360 seconds gives 180000 samples, as the tests assert; the stored count stays seconds ×
        // 500 even when a rate is written.
        int n = seconds * 500;
        string path = ProgramFolder.PathOf("therapy/" + name);
        using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
        {
            // BinaryWriter writes each string with a length prefix; the first string marks which
            // layout follows.
            foreach (string s in new[] { rate > 0 ? "SolmeNo Inc Five Channels ECG" : "SolmeNo Inc ECG", "Version 1.1", checkId, "P1", "张三", "男", "45", "胸闷", "2024-05-01" })
                bw.Write(s);
            // The five-channel layout puts the rate and three more values ahead of the sample
            // count.
            if (rate > 0) { bw.Write(rate); bw.Write(25.0); bw.Write(10.0); bw.Write(1); }
            bw.Write(n);
            // Without given beats the record carries the default rhythm, so the analysis results
            // match the ranges asserted in the tests.
            foreach (double v in Ecg.Make(n, beats ?? Beats(n), 1, 0, 0.2)) bw.Write(v);
            if (peaks != null)
            {
                // The marker is followed by the peak count and the peak sample indices; reopening
                // is expected to load these as rrlist.
                bw.Write("This data is analyzed");
                bw.Write(peaks.Length);
                foreach (int p in peaks) bw.Write(p);
            }
            bw.Write("Finish");
        }
        return path;
    }

    /// <summary>therapy\name, a 16-bit mono .wav at 500 samples/s.</summary>
    static string Wav(string name, IEnumerable<int> samples)
    {
        // The cast to short wraps any value outside −32768..32767, so callers keep their samples
        // within that range.
        short[] data = samples.Select(v => (short)v).ToArray();
        string path = ProgramFolder.PathOf("therapy/" + name);
        using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
        {
            // The RIFF size counts the 36 header bytes after it plus 2 bytes per sample.
            bw.Write("RIFF".ToCharArray()); bw.Write(36 + 2 * data.Length); bw.Write("WAVEfmt ".ToCharArray());
            // The fmt chunk is 16 bytes: PCM, one channel, 500 samples/s and a byte rate of 500 ×
            // 2 = 1000.
            bw.Write(16); bw.Write((short)1); bw.Write((short)1); bw.Write(500); bw.Write(1000);
            // Block align is 2 bytes and 16 bits per sample, followed by the data chunk's size in
            // bytes.
            bw.Write((short)2); bw.Write((short)16); bw.Write("data".ToCharArray()); bw.Write(2 * data.Length);
            foreach (short v in data) bw.Write(v);
        }
        return path;
    }

    /// <summary>The analysis window as mainForm opens an exam, Form2(path, checkId, ref flag); the file loads.</summary>
    static Form2 Exam(string path, string checkId = null)
    {
        bool flag = false;
        Form2 form = ProgramFolder.Made(new Form2(path, checkId, ref flag));
        // The constructor sets the ref flag once the file has loaded; a false flag fails the test
        // here.
        Assert.True(flag);
        return form;
    }

    /// <summary>Like Modal.Answer(OK, …), and in a file dialog path is chosen.</summary>
    static List<string> Choose(string path, Action action)
    {
        List<string> texts = new List<string>();
        // Forms already open, such as the test's own window, are left alone.
        List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        // A WinForms timer ticks on the UI thread, including inside a dialog's modal loop, so it
        // can reach dialogs while the action is blocked in them.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (before.Contains(f) || !f.Modal || !f.Visible) continue;
                // A form whose private owner field holds a FileDialog is treated as that dialog's
                // window and given the path. It adds nothing to the returned texts.
                FieldInfo owner = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                FileDialog dialog = owner == null ? null : owner.GetValue(f) as FileDialog;
                if (dialog != null)
                {
                    // Typed into the file name box and confirmed, as a user does.
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = path;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                    continue;
                }
                // A message box's text comes from its msgbox_text field; any other modal form is
                // recorded by its title.
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                texts.Add(text != null ? (string)text.GetValue(f) : f.Text);
                f.DialogResult = DialogResult.OK;
            }
        };
        timer.Start();
        // The timer is stopped and disposed even if the action throws, so it cannot answer a later
        // test's dialogs.
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return texts;
    }

    static void Click(object target, string handler)
    {
        // Calls a private event handler by name, with a null sender and empty event arguments.
        Reach.Call(target, handler, null, EventArgs.Empty);
    }

    static string Shown(Form2 form, int row)
    {
        // Column 1 of the result list holds each value as displayed, for example "0.00".
        return Reach.Get<ListView>(form, "lvResult").Items[row].SubItems[1].Text;
    }

    static double Value(Form2 form, int row)
    {
        return double.Parse(Shown(form, row));
    }

    /// <summary>Filter, R peaks (with the RR trend and the time domain) and the spectrum's 刷新, answering every message.</summary>
    static void Analyse(Form2 form)
    {
        // Follows the order a user works in: filter, then find peaks, then refresh the spectrum,
        // with every message answered OK.
        Modal.Answer(DialogResult.OK, () =>
        {
            Click(form, "filter_Click");
            Click(form, "findpeak_Click");
            Click(Reach.Get<PSD>(form, "psd"), "btn_Click");
        });
    }

    static Analysis Data(Form2 form)
    {
        return Reach.Get<Analysis>(form, "analysis");
    }

    static mainForm Main()
    {
        // Patient P1 and the doctor match the names in the Record header and in the Therapy rows
        // inserted later. The doctor's Addr is the hospital that the report shows.
        ProgramFolder.Sql(@"insert into Patient(ID,Name,Bed,HosID) values('P1','张三','12','H34');
            insert into Doctor(Name,Addr) values('李医生','第一医院')");
        mainForm main = null;
        // Building and showing the main window may raise message boxes, so both run under
        // Modal.Answer.
        Modal.Answer(DialogResult.OK, () => { main = new mainForm(); main.Show(); });
        return main;
    }

    [Fact]
    public void OpenFilterPeaksSpectrumSave_ReopenedPeaksAreBack()
    {
        string path = Record("rec.medhrv", 360);
        // The parameterless window starts empty, and the file is loaded through 打开 and its file
        // dialog.
        Form2 form = ProgramFolder.Made(new Form2());
        form.Show();

        Choose(path, () => Click(form, "open_Click"));
        Analysis a = Data(form);
        Assert.Equal(path, a.szDataPath);
        // 360 s × 500 = 180000 samples.
        Assert.Equal(180000, a.info[0].list.Count);

        Analyse(form);
        Assert.Equal(Beats(180000).Length, a.rrList[0].Count);
        Assert.True(form.rrp.list.Count > 1400);
        // Expected SDNN is √(30²/2 + 40²/2) = √1250 ≈ 35.4 ms.
        Assert.InRange(Value(form, 0), 33, 38);         // SDNN of 30 and 40 ms swings: 35.4 ms
        Assert.InRange(Value(form, 6), 795, 805);       // RR mean
        Assert.InRange(Value(form, 8), 380, 520);       // LF: 30²/2 ms²
        Assert.InRange(Value(form, 9), 700, 900);       // HF: 40²/2 ms²
        // LF/HF is 450 / 800 ≈ 0.56.
        Assert.InRange(Value(form, 11), 0.45, 0.7);     // LF/HF
        // Rows 14 and 15 add up to 100, checked to one decimal place.
        Assert.Equal(100, Value(form, 14) + Value(form, 15), 1);

        Assert.Contains("数据保存成功！", Modal.Answer(DialogResult.OK, () => Click(form, "save_Click")));
        form.Close();

        // Reopening through Exam reads the saved peaks back. Both the peak list and the SDNN text
        // must match the closed window's results.
        Form2 again = Exam(path);
        Assert.Equal(a.rrList[0].Cast<int>(), Data(again).info[0].rrlist.Cast<int>());
        Assert.Equal(Shown(form, 0), Shown(again, 0));
    }

    [Fact]
    public void ExamDoubleClickedAnalysedAndSaved_ReplacesDiagnosisAndShowsDone()
    {
        Record("C1.medhrv", 360);
        // The exam starts with its final Therapy field 0 and with a diagnosis row that already
        // exists, SDNN 1.
        ProgramFolder.Sql(@"insert into Therapy values('C1','P1','张三','HRV检测','\therapy\C1.medhrv','李医生','2024-05-01',0);
            insert into Diagnosis(CheckID,SDNN) values('C1','1')");
        mainForm main = Main();
        DataGridView checks = Reach.Get<DataGridView>(main, "check_grid");
        Assert.Equal(false, checks[7, 0].Value);

        // The double-click handler blocks in the window's modal loop, so the analysis runs from
        // this timer. The timer stops itself first, so the body runs only once.
        Timer timer = new Timer { Interval = 100 };     // ticks in the window's modal loop
        timer.Tick += delegate
        {
            timer.Stop();
            Form2 form = ProgramFolder.Made(Application.OpenForms.OfType<Form2>().Single());
            Analyse(form);
            Modal.Answer(DialogResult.OK, () => Click(form, "save_Click"));
            form.Close();
        };
        timer.Start();
        checks.CurrentCell = checks[0, 0];                      // the row the user double-clicks
        // The finally block stops the timer even if the handler throws.
        try { Reach.Call(main, "check_grid_CellDoubleClick", null, null); }
        finally { timer.Stop(); }

        // Saving replaced the existing diagnosis row instead of adding a second one, and its SDNN
        // is now the analysed value.
        Assert.Equal(1L, ProgramFolder.Sql("select count(*) from Diagnosis"));
        Assert.InRange(double.Parse((string)ProgramFolder.Sql("select SDNN from Diagnosis where CheckID='C1'")), 33, 38);
        Assert.InRange(double.Parse((string)ProgramFolder.Sql("select Ratio from Diagnosis")), 0.45, 0.7);
        // Column 7 of the exam list flips to true once the exam has been analysed and saved.
        Assert.Equal(true, checks[7, 0].Value);
        Assert.True(File.Exists(ProgramFolder.PathOf("database/picture/C1histogram.bmp")));
        Assert.True(File.Exists(ProgramFolder.PathOf("database/picture/C1point.bmp")));
        main.Close();
    }

    [Fact]
    public void ExportReport_ShowsTheExamsDiagnosisPatientDoctorAndBothPictures()
    {
        // The record holds the default rhythm's peaks, so the report can draw its pictures from
        // the file.
        Record("C1.medhrv", 360, "C1", Beats(180000));
        // Of the 16 values after the check ID, the assertions pick out SDNN 41, rrMean 800, Total
        // 9, ratio 0.6 and ratio32 32.
        ProgramFolder.Sql(@"insert into Therapy values('C1','P1','张三','HRV检测','\therapy\C1.medhrv','李医生','2024-05-01',1);
            insert into Diagnosis values('C1','41','42','43','44','45','46','800','1.5','2.5','9','0.6','7','21','22','31','32')");
        File.Delete(ProgramFolder.PathOf("report/reportSet.ini"));     // the hospital then comes from the Doctor table
        mainForm main = Main();
        DataGridView checks = Reach.Get<DataGridView>(main, "check_grid");
        checks.CurrentCell = checks[0, 0];

        List<string> seen = new List<string>();
        // The callback receives the preview window. Picture boxes among its first control's
        // children are recorded by name, and the other controls by their text.
        List<string> answered = Modal.Answer(DialogResult.OK, () => Reach.Call(main, "export_report"),
            preview => seen.AddRange(preview.Controls[0].Controls.Cast<Control>().Select(c => c is PictureBox ? c.Name : c.Text)));

        // The only dialog answered is the preview itself, so no error message appeared.
        Assert.Equal(new[] { "打印预览" }, answered);
        foreach (string line in new[] { "hospital: 第一医院", "Name: 张三", "Gender: 男", "Age: 45", "CheckID: C1", "ID: P1",
            "HosID: H34", "BedID: 12", "Doctor: 李医生", "SDNN: 41", "rrMean: 800", "Total: 9", "ratio: 0.6", "ratio32: 32" })
            Assert.Contains(line, seen[0]);
        Assert.Equal(new[] { "histogram", "point" }, seen.Skip(1));   // written first, from the file's R peaks
        Assert.True(File.Exists(ProgramFolder.PathOf("database/picture/C1point.bmp")));
        main.Close();
    }

    [Fact]
    public void AnalysedExamFilteredAndPeaksFoundAgain_ShowsTheNewPeaks()
    {
        // 440 saved peaks, 400 samples apart from 300; the last one is at 175900, inside the
        // 180000 samples.
        string path = Record("C7.medhrv", 360, "C7", Enumerable.Range(0, 440).Select(k => 300 + 400 * k).ToArray());
        Form2 form = Exam(path, "C7");
        Assert.Equal("0.00", Shown(form, 0));           // SDNN of the saved peaks, all 800 ms apart

        Analyse(form);
        Assert.InRange(Value(form, 0), 33, 38);         // of the peaks found in the signal
        // The new search replaces the saved peaks instead of adding to them.
        Assert.Equal(Beats(180000).Length, Data(form).rrList[0].Count);
    }

    [Fact]
    public void ExamWithoutRRIntervalsOf300To2000Ms_SavesWithBlankPictures()
    {
        // 25 beats 1200 samples apart (2400 ms), the last at 29100 of 30000. Every RR interval is
        // therefore above 2000 ms.
        string path = Record("C5.medhrv", 60, "C5", beats: Enumerable.Range(0, 25).Select(k => 300 + 1200 * k).ToArray());
        Form2 form = Exam(path, "C5");
        Modal.Answer(DialogResult.OK, () => { Click(form, "filter_Click"); Click(form, "findpeak_Click"); });
        Assert.True(Data(form).rrList[0].Count > 20);   // 2.4 s apart

        // Saving still succeeds and writes both pictures, even with no interval inside the picture
        // range.
        Assert.Contains("数据保存成功！", Modal.Answer(DialogResult.OK, () => Click(form, "save_Click")));
        Assert.True(File.Exists(ProgramFolder.PathOf("database/picture/C5histogram.bmp")));
        Assert.True(File.Exists(ProgramFolder.PathOf("database/picture/C5point.bmp")));
    }

    [Fact]
    public void AddR_BoxOverAMissingPeakAddsIt_OverAPeakAddsNone()
    {
        // 12 s gives 6000 samples, enough beats to lose one and still find peaks.
        string path = Record("short.medhrv", 12);
        Form2 form = Exam(path);
        form.Show();
        Modal.Answer(DialogResult.OK, () => { Click(form, "filter_Click"); Click(form, "findpeak_Click"); });
        Analysis a = Data(form);
        // Drawing one frame sets the layout fields that the pixel mapping below reads.
        using (Bitmap bmp = new Bitmap(a.Width, a.Height))
        using (Graphics g = Graphics.FromImage(bmp))
            Reach.Call(a, "draw", g);                   // a frame, as the panel's timer draws it
        ArrayList peaks = a.rrList[0];
        int last = (int)peaks[peaks.Count - 1], count = peaks.Count;
        // The box the user drags from 40 samples before a peak to 40 after it, then 添加R峰, 是.
        int y = Reach.Get<int>(a, "minwavepixY") + 10;
        // Maps a sample index to its x pixel: Xorigin + i × 2 × CorWidth / (hData × hScale).
        Func<int, int> x = i => Reach.Get<int>(a, "Xorigin") + i * 2 * Reach.Get<int>(a, "CorWidth") / (Reach.Get<int>(a, "hData") * a.hScale);
        Func<int, List<string>> add = at =>
        {
            // The box is pressed, dragged and released 40 samples either side of the peak, at a
            // height just below minwavepixY.
            Reach.Call(a, "Analysis_MouseClick", a, new MouseEventArgs(MouseButtons.Left, 1, x(at - 40), y, 0));
            Reach.Call(a, "Analysis_MouseMove", a, new MouseEventArgs(MouseButtons.Left, 0, x(at + 40), y, 0));
            Reach.Call(a, "Analysis_MouseUp", a, new MouseEventArgs(MouseButtons.Left, 1, x(at + 40), y, 0));
            return Modal.Answer(DialogResult.Yes, () => Click(form, "addR_Click"));
        };

        // Dropping the last peak leaves a real R wave inside the box with no peak marked.
        peaks.RemoveAt(count - 1);
        // The first text is the confirmation message; answering Yes adds the peak.
        Assert.Equal("确定要在框选框中添加一个新的R峰吗？", add(last)[0]);
        Assert.Equal(count, peaks.Count);
        // The peak is re-added at exactly the removed index and goes back to the end of the list.
        Assert.Equal(last, (int)peaks[count - 1]);

        // Boxing a peak that is already marked, whether the last one or peaks[3], leaves the count
        // unchanged.
        add(last);
        add((int)peaks[3]);
        Assert.Equal(count, peaks.Count);
        form.Close();
    }

    [Fact]
    public void FiveChannelsStoredBelow500PerSecond_OpenWithEverySample()
    {
        // The header stores a rate of 250, but Record still writes 5000 samples for 10 s.
        string path = Record("C4.medhrv", 10, "C4", rate: 250);
        Form2 form = null;
        // An empty list means no message box appeared while the exam loaded.
        Assert.Empty(Choose(path, () => form = Exam(path, "C4")));
        Assert.Equal(5000, Data(form).info[0].list.Count);

        // The file dialog is answered without adding text, so an empty list again means no
        // message.
        Assert.Empty(Choose(path, () => Click(form, "open_Click")));
        Assert.Equal(5000, Data(form).info[0].list.Count);
    }

    [Fact]
    public void DeleteBySeconds_KeepsTheFraction_AndUnfilteredDataSaves()
    {
        string path = Record("raw.medhrv", 20);
        Form2 form = Exam(path);
        form.Show();
        ArrayList list = Data(form).info[0].list;
        // The values on each side of the cut are kept to check the join afterwards.
        double at749 = (double)list[749], at1500 = (double)list[1500];
        floating frm = Data(form).frmFloat;
        // 1.5 s to 3.0 s covers samples 750 to 1500.
        Reach.Get<NumericUpDown>(frm, "numStart").Value = 1.5m;
        Reach.Get<NumericUpDown>(frm, "numEnd").Value = 3.0m;

        Modal.Answer(DialogResult.Yes, () => Click(frm, "btnDelete_Click"));
        // Samples 750 to 1499 are removed: 749 stays in place and the old 1500 moves to 750. The
        // half second is kept instead of being rounded.
        Assert.Equal(10000 - 750, list.Count);
        Assert.Equal(at749, (double)list[749]);
        Assert.Equal(at1500, (double)list[750]);

        // The data is saved without being filtered first, and reopening gives the shortened 9250
        // samples.
        Assert.Contains("数据保存成功！", Modal.Answer(DialogResult.OK, () => Click(form, "save_Click")));
        Assert.Equal(9250, Data(Exam(path)).info[0].list.Count);
    }

    [Fact]
    public void Open_ReadsWavWithoutCase_SecondAnalysedFileShowsOnlyItsPeaks()
    {
        // 1000 samples of i × 10; the upper-case extension checks that .wav is recognised
        // regardless of case.
        string wav = Wav("X.WAV", Enumerable.Range(0, 1000).Select(i => i * 10));
        string first = Record("A.medhrv", 10, "A", new[] { 100, 500, 900, 1300 });
        string second = Record("B.medhrv", 10, "B", new[] { 200, 600, 1000 });
        Form2 form = ProgramFolder.Made(new Form2());
        Analysis a = Data(form);

        Choose(wav, () => Click(form, "open_Click"));
        Assert.Equal(wav, a.szDataPath);
        Assert.Equal(1000, a.info[0].list.Count);
        // The sample 990 is read as 0.099, a division by 10000.
        Assert.Equal(0.099, (double)a.info[0].list[99], 9);
        Assert.False(form.isHRVfile);

        Choose(first, () => Click(form, "open_Click"));
        Choose(second, () => Click(form, "open_Click"));
        Assert.True(form.isHRVfile);
        // Only the second file's three peaks remain; the first file's four are not merged in.
        Assert.Equal(new[] { 200, 600, 1000 }, a.info[0].rrlist.Cast<int>());
        Assert.Equal(new[] { 200, 600, 1000 }, a.rrList[0].Cast<int>());
        // The second file holds 10 s, which is 5000 samples.
        Assert.Equal(5000, a.info[0].list.Count);
    }

    [Fact]
    public void SaveAsOfAWav_ReopensWithItsSamplesAndPeaks()
    {
        // 60000 samples (120 s), scaled by 10000 so that reading divides back to the signal's
        // values.
        string wav = Wav("ecg.wav", Ecg.Make(60000, Beats(60000), 1, 0, 0.2).Select(v => (int)(v * 10000)));
        string saved = ProgramFolder.PathOf("therapy/x.medhrv");
        Form2 form = ProgramFolder.Made(new Form2());
        form.Show();
        Choose(wav, () => Click(form, "open_Click"));
        Modal.Answer(DialogResult.OK, () => { Click(form, "filter_Click"); Click(form, "findpeak_Click"); });
        int[] peaks = Data(form).rrList[0].Cast<int>().ToArray();
        Assert.Equal(Beats(60000).Length, peaks.Length);

        // Save-as goes through a file dialog and confirms with the success message.
        Assert.Contains("数据保存成功！", Choose(saved, () => Click(form, "saveas_Click")));
        Choose(saved, () => Click(form, "open_Click"));    // under 5 minutes: said so
        Assert.Equal(60000, Data(form).info[0].list.Count);
        Assert.Equal(peaks, Data(form).info[0].rrlist.Cast<int>());
        // A file saved from a wav carries the header the test expects: "000" as its check ID and
        // an empty field after it.
        Assert.Contains(Choose(saved, () => Click(form, "info_Click")), t => t.StartsWith("SolmeNo Inc ECG\nVersion 1.1\n000\n\n"));
        form.Close();
    }

    [Fact]
    public void TimeDomain_UnderFiveMinutesSaysSo_OverThirtyTakesTheFirstThirty()
    {
        Form2 form = ProgramFolder.Made(new Form2());
        // Peaks are placed straight into the list, with no signal behind them.
        ArrayList peaks = Data(form).rrList[0];
        // 150 peaks 400 samples apart: 120 s of intervals that are each 800 ms.
        for (int p = 0; p < 60000; p += 400) peaks.Add(p);      // 2 minutes, 800 ms

        List<string> texts = Modal.Answer(DialogResult.OK, () => form.display_timedomain());
        Assert.Equal(new[] { "SDNN Index,至少要有一个时域区间（≥5分钟）", "SDANN,至少要有一个时域区间（≥5分钟）" }, texts);
        // Equal intervals give an RR mean of 800.00 and an SDNN of 0.00.
        Assert.Equal("800.00", Shown(form, 6));
        Assert.Equal("0.00", Shown(form, 0));

        peaks.Clear();
        for (int p = 0; p <= 900000; p += 400) peaks.Add(p);      // 30 minutes at 800 ms,
        for (int p = 900300; p < 1200000; p += 300) peaks.Add(p); // then 10 at 600 ms
        Assert.Empty(Modal.Answer(DialogResult.OK, () => form.display_timedomain()));
        // The mean stays 800.00, so the 600 ms intervals after the first 30 minutes were left out;
        // including them would lower it.
        Assert.Equal("800.00", Shown(form, 6));
        Assert.Equal("0.00", Shown(form, 2));                    // SDANN of six equal 5-minute means
    }

    [Fact]
    public void Exports_SignalText_RPeaks_FileSummary_PrintPictures()
    {
        // 20 s gives 10000 samples.
        string path = Record("exp.medhrv", 20, "C9");
        Form2 form = Exam(path);
        form.Show();
        Analyse(form);
        ArrayList peaks = Data(form).rrList[0];
        Assert.Equal(Beats(10000).Length, peaks.Count);

        string text = ProgramFolder.PathOf("therapy/ecg.txt");
        Choose(text, () => Click(form, "text_Click"));
        string[] lines = File.ReadAllLines(text);
        Assert.Equal("index====================value", lines[0]);
        // One header line plus one line per sample.
        Assert.Equal(10001, lines.Length);                       // the filtered signal: median filter keeps the length

        string rpeaks = ProgramFolder.PathOf("therapy/rpeaks.txt");
        Choose(rpeaks, () => Click(form, "rpeaks_Click"));
        // The R peak export is one sample index per line, in list order.
        Assert.Equal(peaks.Cast<int>().Select(p => p.ToString()), File.ReadAllLines(rpeaks));

        List<string> texts = Choose(path, () => Click(form, "info_Click"));
        // The file summary shows the check ID on its own line and the data length of 10000.
        Assert.Contains(texts, t => t.Contains("C9\n") && t.Contains("数据长度10000"));

        // Printing writes three pictures, each expected to be over 1000 bytes.
        Modal.Answer(DialogResult.OK, () => Click(form, "print_Click"));
        foreach (string p in new[] { "p1", "p2", "p3" })
            Assert.True(new FileInfo(ProgramFolder.PathOf("report/" + p + ".jpg")).Length > 1000);
        form.Close();
    }
}
