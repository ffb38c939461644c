/*
 * Shows the resampled interval series as a scrolling curve of 60 divided by each value, with a
 * control strip for its scales and a line that follows the mouse. refresh_curve takes the R
 * positions of the analysis selection or of the first filtered list in ext_data, turns them into
 * interval lengths, resamples them through the RRInterval library into list and tells the form to
 * update its time results. The Gizmo's controls write rrMax, rrMin and hScale straight into the
 * painter and call its update methods. DSP offers a moving average and a library median filter
 * over ArrayLists of doubles.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using RRInterval;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
namespace HRV_alpha{
/// <summary>
/// Ranges and defaults match RRPainter: upper bound 70-150 default 100, lower bound 30-60 default
/// 50, x span 300-4000 in steps of 30 default 1500.
/// </summary>
public class Gizmo:Panel{
	public	Label lrr;

	public NumericUpDown rrx;
	public Label l1;
	public Label l2;
	public NumericUpDown n1;
	public NumericUpDown n2;

 	public RRPainter parent;
 	public Gizmo(RRPainter _parent){
		parent=_parent;
		init_res();
		add_res();
	}
	private void init_res(){
		this.Location=new Point(50,0);
		this.Size=new Size(360,24);
		this.Name="hi";		
		this.BackColor=Color.Green;
		
		lrr=new Label();
		lrr.Location=new Point(10,6);
		lrr.Name="lrr";
		lrr.Text="间期X轴";
		lrr.Size=new Size(53,12);
		lrr.ForeColor=Color.Yellow;
 	
		l1=new Label();
		l1.Location=new Point(140,6);
		l1.Name="l1";
		l1.Text="间期上限";
		l1.Size=new Size(53,12);
		l1.ForeColor=Color.Yellow;
		
		n1=new NumericUpDown();
		n1.Name="numerical1";
		n1.Location=new Point(200,2);
		n1.Size=new Size(40,18);
		n1.Increment=new Decimal(new int[]{1,0,0,0});
		n1.Maximum=new Decimal(new int[]{150,0,0,0});
		n1.Minimum=new Decimal(new int[]{70,0,0,0});
		n1.Value=new Decimal(new int[]{100,0,0,0});
		n1.ValueChanged+=new EventHandler(n1_ValueChanged);
		

		l2=new Label();
		l2.Location=new Point(251,6);
		l2.Name="l2";
		l2.Text="间期下限";
		l2.Size=new Size(53,12);
		l2.ForeColor=Color.Yellow;

		n2=new NumericUpDown();
		n2.Name="numerical2";
		n2.Location=new Point(311,2);
		n2.Size=new Size(40,18);
		n2.Increment=new Decimal(new int[]{1,0,0,0});
		n2.Maximum=new Decimal(new int[]{60,0,0,0});
		n2.Minimum=new Decimal(new int[]{30,0,0,0});
		n2.Value=new Decimal(new int[]{50,0,0,0});
		n2.ValueChanged+=new EventHandler(n2_ValueChanged);
		
		rrx=new NumericUpDown();
		rrx.Name="numerical_xx";
		rrx.Location=new Point(70,2);
		rrx.Size=new Size(60,18);
		rrx.Increment=new Decimal(new int[]{30,0,0,0});
		rrx.Maximum=new Decimal(new int[]{4000,0,0,0});
		rrx.Minimum=new Decimal(new int[]{300,0,0,0});
		rrx.Value=new Decimal(new int[]{1500,0,0,0});
		rrx.ValueChanged+=new EventHandler(rrx_ValueChanged);
	}

	/// <summary>
	/// Changing either bound only recomputes vData as rrMax-rrMin; the next paint uses the new
	/// scale.
	/// </summary>
	private void n1_ValueChanged(object sender,EventArgs e)
	{
		parent.rrMax=(int)this.n1.Value;
		parent.update_para();
	}

	private void n2_ValueChanged(object sender,EventArgs e)
	{
		parent.rrMin=(int)this.n2.Value;
		parent.update_para();
	}

	private void rrx_ValueChanged(object sender,EventArgs e)
	{
		parent.hScale=(int)this.rrx.Value;
		parent.update_hsb();
	}
 	
	private void add_res(){
		this.Controls.Add(lrr);
		this.Controls.Add(rrx);

		this.Controls.Add(l1);
		this.Controls.Add(n1);

		this.Controls.Add(l2);
		this.Controls.Add(n2);


	}
}


public class RRPainter:GPainter
{
	private Pen curvePen;
	private Pen SDNNPen;
	public HRV_alpha.Form2 parent=null;


	public Gizmo myGizmo=null;
	public ArrayList list=null;
	protected Pen moving_line_pen=null;
	
	protected bool hasLine=true;	
	public int moving_line_x=-1;
	

	/// <summary>
	/// Bounds of the y axis in the plotted unit; with the defaults vData is 50.
	/// </summary>
	public double basic=1;
	public double rrMax=100;
	public double rrMin=50;	
	
	public RRPainter(int w,int h,bool istimer,HRV_alpha.Form2 _parent):base(w,h,istimer){
		parent=_parent;
		myGizmo=new Gizmo(this);
		init_para();
		curvePen  =new Pen(Color.FromArgb(255,255,0,0),1);
		SDNNPen =new Pen(Color.FromArgb(255,255,255,0),1);
		moving_line_pen=new Pen(Color.FromArgb(255,0,0,255),1);
		list=new ArrayList();
		this.MouseClick+=new MouseEventHandler(RRPainter_MouseClick);
		this.MouseMove +=new MouseEventHandler(RRPainter_MouseMove);
	}

	private void RRPainter_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if(list.Count<1) return;
		int x=e.X;
		int y=e.Y;
		if(x>CorWidth+Xorigin) return;
		// Turns the click x into a position on the data axis; with Xorigin 50, CorWidth 500,
		// scroll 0 and hData*hScale 1500000, x 300 gives 750000.
		int goal=Convert.ToInt32((x+hsb.Value-Xorigin)/(CorWidth*1.0)*(hData*hScale));
		if(list.Count>0) ext_data.adjust_hsb(goal);
		// Each sample spans 250 units, so the data ends at 250*count; a goal past it is pulled
		// back to 2000 units before the end.
		int ii=250*list.Count;
		if(goal>ii){
			MessageBox.Show("注意，选择已经到达曲线末尾");
			goal=ii-2000;
			ext_data.adjust_hsb(goal);			
		}
	}
	protected void draw_moving_line(Graphics g){		
		int y2=Yorigin;
		int y1=Yorigin-CorHeight;
		

		if(moving_line_x>CorWidth+Xorigin) return;
		// Pixel x where the data ends; with more than one sample the line is shown only between
		// the origin and that point.
		int maxx=Convert.ToInt32(250*list.Count*1.0/(hScale*hData)*CorWidth)+Xorigin-hsb.Value;
		if(list.Count>1){
			if(moving_line_x>Xorigin && moving_line_x<maxx)
				g.DrawLine(moving_line_pen,moving_line_x,y2,moving_line_x,y1);
		}
		else{
			if(moving_line_x>Xorigin && moving_line_x<(Xorigin+CorWidth))
				g.DrawLine(moving_line_pen,moving_line_x,y2,moving_line_x,y1);
		}
	}
	private void RRPainter_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		moving_line_x=e.X;
	}


	protected override void draw(Graphics g){
		draw_caption(g,"RR间期分析");
		draw_grid(g);
		
		draw_curve  (g);
		// rrList[0] must exist here; the line is drawn only once it holds positions.
		if(ext_data.rrList[0].Count>0) draw_moving_line(g);
	}
	protected override void btn_Click(object sender, System.EventArgs e){
		refresh_curve();
	}

	public void  refresh_curve(){
		int index=0;
		ArrayList sublist=null;
		ArrayList subrrlist=null;
		// Uses the analysis selection when it is flagged, else the first filtered list; sublist's
		// count sets the output buffer size.
		if(ext_data.info[0].banalysis){
			sublist=ext_data.info[0].list;
			subrrlist=ext_data.info[0].rrlist;
		}
		else{
			sublist=ext_data.filtered_list[index];
			subrrlist =ext_data.rrList[index];
		}
		int num=sublist.Count;
		int num_rr=subrrlist.Count;

		int[] index1=new int[num_rr];
		ext_data.rrIntervalList.Clear();
		// Intervals are differences of consecutive positions: 100, 350, 610 give 250 and 260, one
		// fewer than the positions.
		for(int i=1;i<num_rr;i++){
			int ii=(int)subrrlist[i]-(int)subrrlist[i-1];
			ext_data.rrIntervalList.Add(ii);
		}
		int xcount=ext_data.rrIntervalList.Count;
		int[] yy =new int[xcount];
		for(int i=0;i<num_rr;i++){
			index1[i]=(int)subrrlist[i];
			if(i<xcount){
				yy[i]=(int)ext_data.rrIntervalList[i];
			}
		}
		RRInterval.RRInterval rr=new RRInterval.RRInterval();
		double[] outdata=new double[num];
		int outstep=-1;

		string interMethod=parent.strInterType;
		// Receives every position but only the intervals; outstep comes back as the number of
		// output samples kept in list.
		rr.RRResample(num,index1,yy,yy.Length,4,ref outdata,ref outstep,interMethod);	
		

		list.Clear();
		for(int i=0;i<outstep;i++){
			list.Add(outdata[i]);
		}
		
		// The scroll range is the data length in axis units, 250 per sample.
		max_value=250*list.Count;
		update_hsb();
		hsb.Enabled=true;
		parent.display_timedomain();
	}
	protected void draw_curve(Graphics g){
		int count=list.Count-1;
		if(list.Count<2) return;
		// Pixels per axis unit; hsb_offset shifts every x by the scroll position.
		double unit=CorWidth*1.0/(hData*hScale);
		int beginIndex=0;
		
		for(int i=0;i<count;i++){
			// Values are drawn as 60 divided by each sample, capped at 300.
			double data=60/(double)list[i];
			double data2=60/(double)list[i+1];
			int maxx=300;
			if(data2>maxx) data2=maxx;
			if(data>maxx) data=maxx;
			int x1=Xorigin+Convert.ToInt32(250*i*unit)-hsb_offset;
			// Height above the origin is (value-rrMin)/vData of the plot height: with rrMin 50,
			// vData 50 and CorHeight 200, 75 sits 100 pixels up; both ends are clamped to the plot
			// area below.
			int y1=Yorigin-Convert.ToInt32((data-rrMin)*CorHeight/(vData*vScale));
			int x2=Xorigin+Convert.ToInt32(250*(i+1)*unit)-hsb_offset;
			int y2=Yorigin-Convert.ToInt32((data2-rrMin)*CorHeight/(vData*vScale));
			if(x2>0 && beginIndex==0){
				beginIndex=i;
			}
			// Segments come in x order, so the first one starting past the right edge ends the
			// loop; ones ending left of the origin are skipped.
			if(x1>Xorigin+CorWidth) return;
			if(x2<Xorigin) continue;
			
			if(y1>Yorigin) y1=Yorigin;			
			if(y1<Yorigin-CorHeight) y1=Yorigin-CorHeight;
			if(y2>Yorigin) y2=Yorigin;			
			if(y2<Yorigin-CorHeight) y2=Yorigin-CorHeight;
			g.DrawLine(curvePen,x1,y1,x2,y2);
			
		}
	}

	protected override void init_para(){
		XdentLeft=50;
		XdentRight=50;
		YdentUpper=50;
		YdentLower=30;
		hData=1000;
		hScale=1500;
		vData=rrMax-rrMin;
		vScale=1;
	}
	public void update_para(){
		vData=rrMax-rrMin;
	}
	protected override void draw_grid(Graphics g)
	{		
		base.draw_grid(g);		
		// Five horizontal divisions; labels run from rrMin to rrMax in equal steps, 50, 60, ...,
		// 100 with the defaults.
		y_big_step=5;
		double unit_big=CorWidth*1.0/x_big_step;
		string mark="50";
		SizeF f=g.MeasureString(mark,k_font10);
		for(int i=1;i<=x_big_step;i++){
			double yy=i*unit_big;
			g.DrawLine(gridPen2,Xorigin+(float)yy,(float)Yorigin,Xorigin+(float)yy,Yorigin-CorHeight);
		}
			double unit_y=CorHeight*1.0/y_big_step;
			double rrLower=rrMin;
			g.DrawString(
					rrLower.ToString(),k_font8,markBrush,(float)Xorigin-25,(float)Yorigin-(int)f.Height/2);
			for(int i=1;i<=y_big_step;i++){
				double yy=i*unit_y;
				g.DrawLine(gridPen2,Xorigin,Yorigin-(float)yy,Xorigin+CorWidth,Yorigin-(float)yy);
				rrLower=rrMin+i*(rrMax-rrMin)/y_big_step;
				g.DrawString(
					rrLower.ToString("0")
					,k_font8,markBrush,(float)Xorigin-25,(float)(Yorigin-yy)-(int)f.Height/2);
			}
			g.DrawString("次/分",k_font10,markBrush,(float)(Xorigin+2),(float)(Yorigin-CorHeight-15));
			// Axis units per pixel. Ticks fall on every second vertical line, 11 in all, and each
			// label is the axis value under the tick divided by 1000 as seconds. With hData*hScale
			// 1500000, CorWidth 500 and unit_big 25, unitText is 3000, so the second tick reads
			// 150000, shown as 00:02:30.
			double unitText=1.0*(hData*hScale)/CorWidth;
			Pen tickPen=new Pen(Color.FromArgb(0,255,255),2);
			for(int i=0;i<11;i++){
				int x=Xorigin+(int)(2*i*unit_big);
				int y=Yorigin+5;
				int hsbDelta=(int)(unitText*unit_big);
				int hsbStart=(int)(unitText*hsb_offset)+2*i*hsbDelta;
				double sec=hsbStart/1000+hsbStart%1000*1.0/1000;
				string str=dataConvertToTime(sec);
				SizeF szf=g.MeasureString(str,k_font10);
				g.DrawString(str,
					k_font10,markBrush,(float)(x-(int)szf.Width/2),(float)y);
				g.DrawLine(tickPen,x,y-5,x,y-10);
			}	
			tickPen.Dispose();
			g.DrawString("时间",k_font10,markBrush,(float)(Xorigin+CorWidth+5),(float)(Yorigin-25));
	}

	/// <summary>
	/// Splits whole seconds into hours, minutes and seconds, each padded to two digits; 3725.4
	/// gives 01:02:05, and hours past 99 print with more digits.
	/// </summary>
	protected string dataConvertToTime(double d){
		string retvalue="";
		int hour=0;
		int min=0;
		int sec=0;
		hour=(int)d/3600;
		min=(int)(d-hour*60*60)/60;
		sec=(int)(d-hour*3600-min*60);
		string s1="";
		if(hour>=0 && hour<=9){
			s1="0"+hour.ToString();
		}
		else s1=hour.ToString();

		string s2="";
		if(min>=0 && min<=9){
			s2="0"+min.ToString();
		}
		else s2=min.ToString();

		string s3="";
		if(sec>=0 && sec<=9){
			s3="0"+sec.ToString();
		}
		else s3=sec.ToString();
		retvalue=s1+":"+s2+":"+s3;
		return retvalue;
	}
	
}


public class DSP{
	public static void doFilter(ArrayList oldlist,ArrayList newlist,int window_size){
		int count=oldlist.Count;
		newlist.Clear();
		// Centred moving average of 2*window_size+1 values; output is shorter by 2*window_size and
		// its first entry belongs to input index window_size. With 10 values and size 2 it holds
		// 6; with count up to 2*window_size it is empty.
		for(int i=window_size;i<count-window_size;i++){
			double sum=0;
			for(int j=i-window_size;j<=i+window_size;j++){
				sum+=(double)oldlist[j];
			}
			sum/=(2*window_size+1);
			newlist.Add(sum);
		}
	}
	
	/// <summary>
	/// Replaces the list's contents in place with the library's median-filtered values, same count
	/// as before.
	/// </summary>
	public static void MedianFilter(ArrayList _list){
		RRInterval.RRInterval rr=new RRInterval.RRInterval();
		ArrayList list=_list;
		int num=list.Count;
		double[] data=new double[num];
		double[] filterData=new double[num];
		for(int i=0;i<num;i++) data[i]=(double)list[i];
		rr.MedianFilter(data,num,171,ref filterData);
		list.Clear();
		for(int i=0;i<num;i++){
			list.Add(filterData[i]);
		}
	}
}
}
