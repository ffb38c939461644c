/*
 * Fills a Grid++ report template with one patient's heart-rate-variability results and two chart
 * images, then opens a print preview. The constructor loads the template from the report folder
 * beside the executable. init_ext stores the data record and the two image paths. init_info copies
 * the record's fields into named text boxes and parameters, and show loads the images and opens
 * the preview. init_ext must run before init_info and show, because the record and paths are
 * assigned only there.
 */
using System.Windows.Forms;
using HRV_alpha;

internal class CReport
{
    /// <summary>
    /// The one report object that every method edits, so values set by init_info are still there
    /// when show previews it.
    /// </summary>
    private grproLib.GridppReport report = new grproLib.GridppReportClass();
    private grproLib.IGRPictureBox pbHistogram;
    private grproLib.IGRPictureBox pbPoint;
    private ReportInfo info;
    private string nameHistogram;
    private string namePoint;

    public CReport()
    {
        // The path is built from the executable's folder, so it does not depend on the current
        // working directory.
        string fileName = Application.StartupPath + @"\report\diagnose.grf";
        report.LoadFromFile(fileName);
    }
    public void show_picture()
    {
        // Controls are looked up by name on each call, so these names must match the control names
        // in the template.
        pbHistogram = report.ControlByName("histogram").AsPictureBox;
        pbPoint = report.ControlByName("point").AsPictureBox;
        pbHistogram.LoadFromFile(nameHistogram);
        pbPoint.LoadFromFile(namePoint);      
    }

    public void init_ext(ref ReportInfo _info, string h, string p)
    {
        // This only stores the record; nothing reaches the report until init_info runs.
        info = _info;
        nameHistogram = h;
        namePoint = p;
    }
    public void show()
    {
        show_picture();
        // The pictures are loaded right before the preview, so the preview shows the image files
        // as they are at that moment.
        report.PrintPreview(true);
    }
    public void init_info()
    {
        report.ControlByName("hospital").AsMemoBox.Text = info.HospitalName;
        report.ControlByName("reportName").AsMemoBox.Text = info.SubTile;
        report.ParameterByName("Name").AsString = info.PatientName;
        report.ParameterByName("Gender").AsString = info.Gender;
        report.ParameterByName("Age").AsString = info.Birth;
        report.ParameterByName("CheckID").AsString = info.CheckID;
        report.ParameterByName("ID").AsString = info.ID;
        report.ParameterByName("HosID").AsString = info.HosID;
        report.ParameterByName("BedID").AsString = info.Bed;
        report.ParameterByName("Doctor").AsString = info.DoctorName;
        // The device identifier is a fixed literal rather than a value taken from the record.
        report.ParameterByName("DeviceID").AsString = "MEDHRV1A";
        report.ParameterByName("SDNN").AsString = info.SDNN;
        report.ParameterByName("SDNNIndex").AsString = info.SDNNIndex;
        report.ParameterByName("SDANN").AsString = info.SDANN;
        report.ParameterByName("RMSSD").AsString = info.RMSSD;
        report.ParameterByName("SDSD").AsString = info.SDSD;
        report.ParameterByName("PNN50").AsString = info.PNN50;
        report.ParameterByName("rrMean").AsString = info.rrMean;
        report.ParameterByName("LF").AsString = info.LF;
        report.ParameterByName("HF").AsString = info.HF;
        report.ParameterByName("Total").AsString = info.total;
        report.ParameterByName("ratio").AsString = info.ratio;
        report.ParameterByName("VLF").AsString = info.VLF;
        report.ParameterByName("ratio21").AsString = info.ratio21;
        report.ParameterByName("ratio22").AsString = info.ratio22;
        report.ParameterByName("ratio31").AsString = info.ratio31;
        report.ParameterByName("ratio32").AsString = info.ratio32;
    }
}
