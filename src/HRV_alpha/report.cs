/*
 * Builds a print preview from a report template and three saved chart images, and supplies
 * hospital header text for reports. PicReport loads the template when constructed; show fills
 * three picture boxes from the jpg files and opens the preview only if all three boxes exist.
 * ReportInfo.load_hospital reads the name and subtitle from reportSet.ini, or, when the file is
 * missing, takes the Addr of the first Doctor row from the database and writes the file, so later
 * calls read it from there.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

using grproLib;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
namespace HRV_alpha{
internal class PicReport{
	private GridppReport report=new GridppReportClass();
	private IGRPictureBox pb1;
	private IGRPictureBox pb2;
	private IGRPictureBox pb3;
	
	private string str1=Application.StartupPath+"\\report\\p1.jpg";
	private string str2=Application.StartupPath+"\\report\\p2.jpg";
	private string str3=Application.StartupPath+"\\report\\p3.jpg";
	
	public PicReport(){
		string str=Application.StartupPath+"\\report\\blank.grf";
		report.LoadFromFile(str);
	
	}
	public bool show_picture(){
		pb1=report.ControlByName("pb1").AsPictureBox;
		pb2=report.ControlByName("pb2").AsPictureBox;
		pb3=report.ControlByName("pb3").AsPictureBox;
		// A missing picture box stops here and show skips the preview.
		if(pb1==null || pb2==null || pb3==null){
			MessageBox.Show("数据图形未初始化，打印失败!");
			return false;
		}

		pb1.LoadFromFile(str1);
		pb2.LoadFromFile(str2);
		pb3.LoadFromFile(str3);
		
		return true;
	}
	public void show(){
		if(!show_picture()) return;
		report.PrintPreview(true);
	}
	public void init_info(){
	}
}

public class ReportInfo{

	public string HospitalName="";
	public string SubTile="";
	public string Header="";
	public string CheckID="";
	public string ID="";
	public string PatientName="";
	public string Gender="";
	public string Birth="";
	public string Symptom="";
	public string CheckDate="";
	public string DoctorName="";
	public string Bed="";
	public string HosID="";

	public string rrMean;
	public string SDNN;
	public string SDNNIndex;
	public string SDANN;
	public string RMSSD;
	public string SDSD;
	public string PNN50;
	public string LF;
	public string HF;
	public string total;
	public string ratio;
	public string VLF;
	public string ratio21;
	public string ratio22;
	public string ratio31;
	public string ratio32;
	public ReportInfo(){
	}
	public void init_related(){
	}
	public void load_hospital(){
		try{
			string iniFile=Application.StartupPath+"\\report\\reportSet.ini";
			if(File.Exists(iniFile)){
				StreamReader sr = File.OpenText(iniFile);
				HospitalName =sr.ReadLine();
				SubTile=sr.ReadLine();
				sr.Close();
			}
			else{
				// Without the ini file the subtitle gets a fixed text, and the name falls back to
				// a fixed placeholder when the Doctor table has no rows.
				SubTile="心率变异性检查";
				DB db=null;
				try{						
					db=new DB(Application.StartupPath+"/database/GI.mdb");
					string cmd="select Addr from Doctor";
					OleDbDataReader reader =db.execute_reader(cmd);
					if(reader.Read()){
						HospitalName=reader["Addr"].ToString();
					}
					else{
						HospitalName="×××医院";
					}
					db.close();						
						
					if(File.Exists(iniFile)){
						File.Delete(iniFile);
					}
					StreamWriter sw= File.CreateText(iniFile);
					sw.WriteLine(HospitalName);
					sw.WriteLine(SubTile);
					sw.Close();						
				}
				catch{
					// Any database or file failure closes the connection if open and returns,
					// keeping the values set so far.
					if(db!=null) db.close();
					MessageBox.Show("保存设置异常");
					return;
				}							
			}
		}
		catch(Exception ex){
			MessageBox.Show(ex.ToString());
		}
	}	
}
}
