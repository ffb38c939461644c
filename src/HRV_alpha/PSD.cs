/*
 * Turns the resampled series held by an RRPainter into a power spectrum and draws it with the LF
 * and HF bands filled. A click reloads the band limits, fits and mean-centres the series and runs
 * the library spectrum routine with the window chosen on the form. It then finds the first bin at
 * or above each limit, takes the largest power for the y scale, sets dataReady and asks the form
 * to show the frequency results. cal_power and draw_curve read those indices and act only once
 * dataReady is true, and init_ext must run before the first click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.IO;

using RRInterval;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace HRV_alpha{
public class PSD:GPainter
{
	private RRPainter rr = null;
		
	public ArrayList psList=null;
	public ArrayList tsList=null;
	/// <summary>
	/// cpy is a copy of the powers that gets sorted to find the largest one; drawList gets the bins
	/// from VLF up to HF only when that span holds more than 100 bins.
	/// </summary>
	private ArrayList cpy=null;
	private ArrayList drawList=null;
	/// <summary>
	/// Reads three lines from Human.ini as the VLF, LF and HF limits in Hz. Without the file the
	/// current values stay, at first 0.04, 0.15 and 0.4. Text that is not a number throws
	/// FormatException, after the file is closed.
	/// </summary>
	public void load_init_para_human(){
		string strIni=Application.StartupPath+"\\iniFile\\Human.ini";
		if(!File.Exists(strIni)) return;
		StreamReader sr = File.OpenText(strIni);
		try{
			VLF=Convert.ToDouble(sr.ReadLine());
			LF=Convert.ToDouble(sr.ReadLine());
			HF=Convert.ToDouble(sr.ReadLine());
		}
		finally{
			sr.Close();
		}
	}
	private double VLF=0.04;
	private double LF=0.15;
	private double HF=0.4;
	private double VHF=0.5;
	private double max_mark=0.5;
	public int vlfIndex=-1;
	public int lfIndex=-1;
	public int hfIndex=-1;
	public int vhfIndex=-1;
	public double max_power=0;
	public double lf_power=0;
	public double hf_power=0;
	public double vlf_power=0;
	public double total_power=0;
	private bool vlfFound=false;
	private bool lfFound=false;
	private bool hfFound=false;
	private bool vhfFound=false;
	private Pen curvePen=new Pen(Color.FromArgb(255,255,0,0),1);

	HRV_alpha.Form2 form=null;
	public bool dataReady=false;
	public PSD(int w,int h,bool isTimer):base(w,h,isTimer){
		psList=new ArrayList();
		tsList=new ArrayList();
		cpy=new ArrayList();
		drawList=new ArrayList();
		load_init_para_human();
	}
	public void init_ext(RRPainter _rr,Form2 myform){
		rr=_rr;
		form=myform;
	}
	protected override void btn_Click(object sender,EventArgs e){
		load_init_para_human();
		// Fewer than two samples: clear the spectrum and leave dataReady false, so drawing and the
		// power sums do nothing.
		if(rr.list.Count<2){
			MessageBox.Show("请确保间期分析中有合法数据");
			psList.Clear();
			tsList.Clear();
			vlfFound=false;
			lfFound=false;
			dataReady=false;
			return;
		}
		dataReady=false;
		RRInterval.RRInterval rrif=new RRInterval.RRInterval();
		ArrayList rrlist=rr.list;
				
		int count=rrlist.Count;		
		double[] x=new double[count];		
		// xfit is sized to twice the input; the mean below is taken over all 2*count entries of
		// it, so with 3 samples it divides by 6.
		double[] xfit=new double[2*count];		
		for(int i=0;i<count;i++){
			x[i]=(double)rrlist[i];
		}
		int xxiunit=-1;
		rrif.ExcuteFitting(x,count,ref xfit,ref xxiunit);
		double[] ps=new double[2*count];
		double[] ts=new double[2*count];
		int index=-1;
		int N=xfit.Length;
		double mean=0;
		for(int i=0;i<N;i++){
			mean+=xfit[i];
		}
		mean/=N;
		for(int i=0;i<N;i++){
			xfit[i]=xfit[i]-mean;
		}
		// Window code for the library: rectwin 1, hamming 2, hann 3, blackman 4; any other name
		// falls back to 2.
		int window=2;
		if(form.iwindowsType=="rectwin"){
			window=1;
		}
		else if(form.iwindowsType=="hann"){
			window=3;
		}
		else if(form.iwindowsType=="hamming"){
			window=2;
		}
		else if(form.iwindowsType=="blackman"){
			window=4;
		}
		
		rrif.PSD(xfit,xxiunit,form.ana_windowlen,window,ref ps,ref ts,ref index);
		psList.Clear();
		tsList.Clear();
		cpy.Clear();
		for(int i=0;i<index;i++){
			psList.Add(ps[i]);
			tsList.Add(ts[i]);
			cpy.Add(ps[i]);
		}
		// Only the frequencies are sorted, so power and frequency stay paired by index just when
		// ts already comes back ascending.
		tsList.Sort();
		vlfFound=false;
		lfFound=false;
		hfFound=false;
		vhfFound=false;
		// With bins every 0.01 Hz from 0 and the default limits, this gives vlfIndex 4, lfIndex
		// 15, hfIndex 40 and vhfIndex 50, where the loop stops.
		for(int i=0;i<tsList.Count;i++){
			if((double)tsList[i]>=VLF && vlfFound==false){
				vlfIndex=i;vlfFound=true;
			}
			if((double)tsList[i]>=LF && lfFound==false){
				lfIndex=i;lfFound=true;
			}
			if((double)tsList[i]>=HF && hfFound==false){
				hfIndex=i;hfFound=true;
			}
			if((double)tsList[i]>=VHF && vhfFound==false){
				vhfIndex=i;vhfFound=true;
				break;
			}
		}
		
		
		ArrayList d=new ArrayList();
		int ii=hfIndex-vlfIndex;
		drawList.Clear();
		d.Clear();
		if(ii>100){
			for(int i=0;i<ii;i++){
				d.Add(cpy[i+vlfIndex]);
				drawList.Add(cpy[i+vlfIndex]);
			}
		}
		
		
		d.Sort();
		// After the ascending sort the last element is the largest power, which sets the
		// full-height value of the y axis.
		cpy.Sort();
		max_power=(double)cpy[cpy.Count-1];
		dataReady=true;
		
		form.display_FDomain();
	}
	/// <summary>
	/// Sums bins as half-open ranges: [0,vlfIndex) into vlf_power, [vlfIndex,lfIndex) into lf_power
	/// and [lfIndex,hfIndex) into hf_power; with the indices traced above that is bins 0-3, 4-14
	/// and 15-39. Bins at or above HF are left out of total_power.
	/// </summary>
	public void cal_power(){
		if(!dataReady){
			MessageBox.Show("频谱数据未准备，");
			return;
		}
		
		lf_power=0;
		hf_power=0;
		vlf_power=0;
		for(int i=0;i<vlfIndex;i++){
			double tmp=(double)psList[i];
			vlf_power+=tmp;
		}
		for(int i=vlfIndex;i<lfIndex;i++){
			double tmp=(double)psList[i];
			lf_power+=tmp;
		}				
		for(int i=lfIndex;i<hfIndex;i++){
			double tmp=(double)psList[i];
			hf_power+=tmp;
		}
		total_power=lf_power+hf_power+vlf_power;		
	}

	protected override void draw(Graphics g){
		draw_caption(g,"频谱分析");
		base.draw_grid(g);
		draw_curve  (g);
		draw_grid(g);
	}

	protected void draw_curve(Graphics g){
		// Any exception while drawing, for example an empty band whose point array cannot be
		// closed, ends the curve silently instead of the paint.
		try{
			if(dataReady){
				// Each band needs one point per bin plus three: two baseline corners and a closing
				// point equal to the first.
				Point[] pLF=new Point[lfIndex-vlfIndex+3];
				Point[] pHF=new Point[hfIndex-lfIndex+3];
				int idxLF=0;
				int idxHF=0;
				int awidth=20;
				int axis0=Yorigin;
				for(int i=0;i<vhfIndex;i++){
					int x1=Xorigin+value2Coord((double)tsList[i]);
					int y1=Yorigin-value2CoordY((double)psList[i]);
					int x2=Xorigin+value2Coord((double)tsList[i+1]);
					int y2=Yorigin-value2CoordY((double)psList[i+1]);

					g.DrawLine(curvePen,x1,y1,x2,y2);
					if(i<lfIndex && i>=vlfIndex){
						pLF[idxLF]=new Point(x1,y1);
						idxLF++;
					}
					else if(i>=lfIndex && i<hfIndex){
						pHF[idxHF]=new Point(x1,y1);
						idxHF++;
					}
					if(i==lfIndex || i==vlfIndex || i==hfIndex){
						// The band limit: from the curve down to the baseline.
						y2=axis0;
						g.DrawLine(curvePen,x1,y1,x1,y2);
					}
				}
				// Close the LF outline: drop from its last point to the baseline, run back along
				// the baseline to the first x, then return to the first point.
				pLF[idxLF]=new Point(pLF[idxLF-1].X,axis0);
				idxLF++;
				pLF[idxLF]=new Point(pLF[0].X,axis0);
				idxLF++;
				pLF[idxLF]=pLF[0];
				drawFillPathPSD(g,
					pLF,
								Color.FromArgb(137,255,047));
				pHF[idxHF]=new Point(pHF[idxHF-1].X,axis0);
				idxHF++;
				pHF[idxHF]=new Point(pHF[0].X,axis0);
				idxHF++;
				pHF[idxHF]=pHF[0];
				drawFillPathPSD(g,pHF,
			       Color.FromArgb(249,178,14));
			}
		}
		catch(Exception){
		}
	}

	protected override void draw_grid(Graphics g){						 
		SizeF sizef=g.MeasureString(LF.ToString("0.00"),k_font10);
		double markpos=0.05;
		int x=0;
		int y=Yorigin;
		Pen markPen=new Pen(Color.FromArgb(0,255,255),2);
		
		x=Xorigin+15+value2Coord(markpos)-(int)sizef.Width/2;
		g.DrawString(markpos.ToString("0.00"),k_font10,markBrush,(float)(x-15),(float)(Yorigin+5));
		g.DrawLine(markPen,x,y,x,y-5);
		
		x=Xorigin+15+value2Coord(LF)-(int)sizef.Width/2;
		g.DrawString(LF.ToString("0.00"),k_font10,markBrush,(float)(x-15),(float)(Yorigin+5));
		g.DrawLine(markPen,x,y,x,y-5);
		x=Xorigin+15+value2Coord(HF)-(int)sizef.Width/2;
		g.DrawString(HF.ToString("0.00"),k_font10,markBrush,(float)(x-15),(float)(Yorigin+5));
		g.DrawLine(markPen,x,y,x,y-5);

		markpos=max_mark;
		x=Xorigin+15+value2Coord(markpos)-(int)sizef.Width/2;
		g.DrawString(markpos.ToString("0.00"),k_font10,markBrush,(float)(x-15),(float)(Yorigin+5));
		g.DrawLine(markPen,x,y,x,y-5);
		markPen.Dispose();

		// Finds the largest power of ten from 10^6 down to 10 that max_power reaches, 0 if it is
		// below 10; for max_power 23456 that is 4, so the axis shows the factor 10000 and the top
		// mark 2.3.
		int idx=0;
		for(int i=6;i>=1;i--){
			long tmp=(long)Math.Pow(10,i);			
			if((max_power/tmp)>=1){
				idx=i;
				break;
			}
		}
		string tmp1="х"+Math.Pow(10,idx).ToString("0");
		sizef=g.MeasureString(tmp1,k_font10);
		g.DrawString(tmp1,k_font10,markBrush,Xorigin-30-sizef.Width/2,Yorigin-CorHeight-20);

		double ymark=max_power/Math.Pow(10,idx);
		g.DrawString(ymark.ToString("0.0"),k_font10,markBrush,Xorigin-25,Yorigin-(int)(CorHeight*0.9));
		g.DrawString("0",k_font10,markBrush,Xorigin-25,Yorigin-2);

		sizef=g.MeasureString("频率(Hz)",k_font10);
		g.DrawString("频率(Hz)",k_font10,markBrush,Xorigin+CorWidth+5-(int)sizef.Width/2,Yorigin-25);
	}
	protected void drawFillPathPSD(Graphics g,Point[] p, System.Drawing.Color clr){
		using(SolidBrush fill=new SolidBrush(clr)) g.FillPolygon(fill,p,System.
			Drawing.Drawing2D.FillMode.Winding);
	}
	/// <summary>
	/// Frequency to pixels with max_mark at full width; with CorWidth 400, 0.15 Hz maps to 120.
	/// </summary>
	protected int value2Coord(double value){
		return Convert.ToInt32(value/max_mark*CorWidth);
	}

	protected int value2CoordY(double value){
		return Convert.ToInt32(value/max_power*CorHeight*0.9);
	}
	
	protected void update_para(){
		hData=1000;
		vData=50;
	}
	protected override void init_para(){
		XdentLeft=50;
		XdentRight=50;
		YdentUpper=50;
		YdentLower=30;
		hData=1000;
		hScale=1;
		vData=50;
		vScale=1;
	}
}

}
