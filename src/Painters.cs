/*
 * Draws graphics in PictureBox panels, filling the background colour and then calling the virtual
 * draw. painter either paints in its Paint event or, in timer mode, redraws each tick into an
 * off-screen bitmap that it shows as Image. CPainter0 adds plot-area margins, origin and size, a
 * horizontal scroll bar, and resize hooks that renew the bitmap and recompute the plot area.
 * CPainter1 draws a caption, a labelled grid and a curve from an ArrayList of samples, with the
 * newest sample at the right edge; GPainter sets up a caption, axes and a scroll range.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;


public class painter : PictureBox
{

    //这些属性都变成protected 这样只有子类才能用
    //用子类的时候考虑需要不需要clear image
    protected Timer refreshTimer;
    protected Graphics g;

    //划线是一个认识误区所以这里最好用订好位图
    protected Bitmap bmp;

    protected bool isTimer;
    int i = 0;

    public painter()
    {
        
    }


    /// <summary>
    /// In timer mode a 50 ms timer redraws into bmp and resizes are handled; the timer stays off
    /// until enableTimer. Otherwise each Paint event draws straight to the screen and no resize
    /// handler is hooked.
    /// </summary>
    public painter(int w, int h,  bool _isTimer)
    {
        // red, green and blue still hold their 128 defaults here, because field initialisers run
        // before the constructor body; setBgColor later changes only the fills, not BackColor.
        this.BackColor=Color.FromArgb(red, green, blue);
        
        this.Location = new Point(0, 0);
        this.Size = new Size(w, h);
        
            
    
        isTimer=_isTimer;

        //一定要定时器刷新的时候才设置 
        //实时刷新问题典型解决方法就是用 bitmap bmp；重绘
        if (isTimer)
        {
            refreshTimer = new Timer();
            refreshTimer.Interval = 50;
            refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
            refreshTimer.Enabled = false;
            // This is here only so the first tick's g.Dispose has an object to release; every tick
            // then replaces it with a Graphics on bmp.
            g = this.CreateGraphics();
            bmp = new Bitmap(this.Width, this.Height);

            this.SizeChanged+=new EventHandler(painter_SizeChanged);
        }
        else
        {
            //非定时器时只适合于绘制纯静态绘图
            this.Paint += new PaintEventHandler(painter_Paint);
        }
    }
    public void enableTimer()
    {
        if(isTimer)
            refreshTimer.Enabled = true;
    }
    public void painter_Paint(object sender ,PaintEventArgs e)
    {

        Graphics g = e.Graphics;
        g.PixelOffsetMode = PixelOffsetMode.Default;
        g.SmoothingMode = SmoothingMode.HighSpeed;
        g.TextRenderingHint = TextRenderingHint.AntiAlias;

        Brush brush = new SolidBrush(Color.FromArgb(red, green, blue));
        g.FillRectangle(brush, new Rectangle(0, 0, this.Width, this.Height));
        brush.Dispose();

        //实体调用

        draw(g);
    }

    //可重写
    protected virtual void draw(Graphics g)
    {
        Pen pen = new Pen(Color.Red, 2.0f);
        pen.DashStyle = DashStyle.Solid;
        g.DrawLine(pen, 4, 4, this.Width - 40, 4);
        pen.Dispose();

        if (i++ > 200) i = 0;
        
    }
    protected virtual void update()
    {
        
    }

    protected void refreshTimer_Tick(object sender, EventArgs e)
    {
        // A new Graphics is made each tick because bmp may have been replaced by a resize; the
        // one before it is released first.
        g.Dispose();
        g = Graphics.FromImage(bmp);
        g.PixelOffsetMode = PixelOffsetMode.Default;
        g.SmoothingMode = SmoothingMode.HighSpeed;
        g.TextRenderingHint = TextRenderingHint.AntiAlias;

        Brush brush = new SolidBrush(Color.FromArgb(red, green, blue));
        g.FillRectangle(brush, new Rectangle(0, 0, this.Width, this.Height));
        draw(g);
        brush.Dispose();
        g.Dispose();

        // Assigning the same bitmap each tick makes the PictureBox show the newly drawn frame; a
        // bitmap a resize replaced is released once it is no longer shown.
        Image shown = this.Image;
        this.Image = bmp;
        if (shown != null && shown != bmp) shown.Dispose();

    }
    /// <summary>
    /// Setting Width or Height below raises SizeChanged again; the nested call sees the clamped
    /// size and falls through, then the outer call continues. Example: a resize to 60x300 becomes
    /// 100x300 before the bitmap is renewed.
    /// </summary>
    protected virtual void painter_SizeChanged(object sender, EventArgs e)
    {
        //seems to need to leave more space than form 
        if (this.Width < 100)
            this.Width = 100;

        if (this.Height < 100)
            this.Height = 100;

      

        if (isTimer)
        {
            if(this.Width>1 && this.Height>1)
                renew_bitmap();
        }

        update();
    }

    // A new bitmap of the panel's size; the one it replaces is released unless it is still shown,
    // in which case the next tick releases it.
    protected void renew_bitmap()
    {
        if (bmp != this.Image) bmp.Dispose();
        bmp = new Bitmap(this.Width, this.Height);
    }

    int red = 128, green = 128, blue = 128;
    public void setBgColor(int r, int g, int b)
    {
        red = r;
        green = g;
        blue = b;
    }

    bool isFill=false;
    /// <summary>
    /// Changing Dock resizes the panel, which runs the SizeChanged handler hooked in timer mode.
    /// isFill starts false, so the first call fills the parent.
    /// </summary>
    public void toggleFill()
    {
        if (!isFill)
            this.Dock = DockStyle.Fill;
        else
            this.Dock = DockStyle.None;

        isFill = !isFill;
    }
    
    // The redraw timer goes with the panel, so a window that is disposed stops redrawing.
    protected override void Dispose(bool disposing)
    {
        if (disposing && refreshTimer != null) refreshTimer.Dispose();
        base.Dispose(disposing);
    }
}

public class CPainter0 : painter
{
	
    //CoordinatePainter 坐标
	//把整个区分为不同的坐标区域
	protected int  XdentLeft	;
	protected int    XdentRight	;
	protected int    YdentUpper	;
	protected int    YdentLower	;
	/// <summary>
	/// Plot area size is the panel size minus the side margins, or minus the upper and lower
	/// margins; init_coord_para recomputes it after resizes.
	/// </summary>
	protected int    CorWidth	;
	protected int    CorHeight	;
	
	/// <summary>
	/// Bottom-left corner of the plot area in panel pixels. Screen y grows downward, so the area
	/// spans from Yorigin - CorHeight to Yorigin.
	/// </summary>
	protected int    Xorigin	;
	protected int    Yorigin	;

    //作为横坐标的属性 画scrollbar的时候可以
    public int max_value;


    /// <summary>
    /// It is created disabled and docked to the bottom; its Scroll goes to the virtual hsb_Scroll,
    /// and update_hsb sets its range.
    /// </summary>
    public HScrollBar hsb;
    protected int hsb_offset;

    //basepainter <= coordinate <= (graph | random)



    public CPainter0()
    {
        
    }
    public CPainter0(int w,int h, bool _istimer):base(w,h, _istimer)
    {
        hsb = new HScrollBar();
        hsb.Dock = DockStyle.Bottom;
        hsb.Enabled = false;
        hsb.Scroll += new ScrollEventHandler(hsb_Scroll);
        hsb_offset = 0;

        max_value = 0;
    }
    protected void setTimerInterval(int value)
    {
        if (isTimer)
        {
            refreshTimer.Interval = value;
        }
    }
    //定制的size_changed
    protected override void painter_SizeChanged(object sender, EventArgs e)
    {
        // This replaces the base handler, so no 100-pixel minimum applies here. The plot area is
        // recomputed before update_hsb because the scroll range is derived from CorWidth.
        if (isTimer)
        {
            if (this.Width > 1 && this.Height > 1)
                renew_bitmap();
        }
        init_coord_para();
        update_hsb();
    }
  
 
    //例如 对视口的scroll 的消息响应  各子类可重写
    protected virtual void hsb_Scroll(object sender, ScrollEventArgs e)
    {

    }

    public virtual void update_hsb()
    {

    }
    //初始化坐标系参数，各子类重写
    public virtual void init_coord_para()
    {
    }

    protected override void update()
    {
    }
}

//参考思想，其实就是，切记，class一个PaintBoard切忌去人工设定位置全屏绘制！！！！！！！ 划线就在那里 
public class CPainter1 : CPainter0
{

	/*basic*/
	string       name;       string       gender;
	string       birth;      string       day;
    string info;
   
	Font         infoFont;   Brush infoBrush;

   //基础画笔  dashdot
	Pen          gridPen;   Pen dotPen;

    //右边的HR绘图及相关属性
	
    Font hrFont; Brush hrBrush;   Brush white;
    Font big_hr_font;

    //送进来的点序列 
    public ArrayList list;
    /// <summary>
    /// Call this before the first draw, because draw_grid and draw_moving_curve read list.Count;
    /// items must be boxed doubles, as the curve unboxes them with (double).
    /// </summary>
    public void init_ext(ArrayList _list)
    {
        list = _list;
    }

    
    //移动的波形
    Pen curvePen;
    //以此刻时间为作为原点的右方滑动波形，右边开始，向左滑出。
    public void draw_moving_curve(Graphics g)
    {


        
        // size is the index of the newest sample; with fewer than three samples nothing is drawn.
        int size = list.Count - 1;
        if (size < 2)
            return;

        //一大步有几分之几
        double bigstep = CorWidth * 1.0 / (hData*hScale);

        //绘制循环体
        for (int i = size; i > 0; i--)
        {
            // Sample i sits (size - i) * 2 time units left of the right edge, at CorWidth / (hData
            // * hScale) pixels per unit, so the width spans hData * hScale units. Example:
            // CorWidth 600, hData 500 and hScale 5 give 0.24 px per unit and 0.48 px per sample,
            // so 1250 samples fit across.
            int x1 = Xorigin + CorWidth - Convert.ToInt32(((size - i) * 2) * bigstep);
            // Zero is the middle of the plot, and vData * vScale reaches half the height. Example:
            // vData 0.1, vScale 30 and CorHeight 480 put the value 1.5 at 120 px above the middle.
            int y1 = Yorigin - CorHeight / 2 - Convert.ToInt32((double)list[i] * (CorHeight / 2) / (vData * vScale));
            int x2 = Xorigin + CorWidth - Convert.ToInt32(((size - i + 1) * 2) * bigstep);
            int y2 = Yorigin - CorHeight / 2 - Convert.ToInt32((double)list[i - 1] * (CorHeight / 2) / (vData * vScale));

            // Segments are drawn newest first, so once the older end passes the left edge, every
            // remaining sample is off the plot.
            if (x2 < Xorigin)
                return;


            if (y1 > Yorigin)
                y1 = Yorigin;
            if (y1 < Yorigin - CorHeight)
                y1 = Yorigin - CorHeight;

            if (y2 > Yorigin)
                y2 = Yorigin;
            if (y2 < Yorigin - CorHeight)
                y2 = Yorigin - CorHeight;

            g.DrawLine(curvePen, x1, y1, x2, y2);
        }
    }



    /// <summary>
    /// The caption font size is read from YdentLower, so init_coord_para must run first: 50 gives
    /// 50 / 2 - 4 = 21. heart.png is opened relative to the working directory, and Bitmap throws if
    /// the file cannot be opened.
    /// </summary>
    public void init_graphics()
    {
        

        infoFont = new Font("华文楷体", YdentLower / 2 - 4);
        infoBrush = new SolidBrush(Color.Black);


        gridPen = new Pen(Color.FromArgb(0, 72, 72), 3);
        dotPen = new Pen(Color.FromArgb(0, 72, 72), 2);
        dotPen.DashStyle = DashStyle.DashDotDot;

 

        hrFont = new Font("", 12);
        hrBrush = new SolidBrush(Color.Yellow);
        white = new SolidBrush(Color.White);
        big_hr_font = new Font("华文黑体", 40);

        curvePen = new Pen(Color.FromArgb(0, 255, 0), 2);

        markFont = new Font("", 16);
        markBrush = new SolidBrush(Color.FromArgb(0, 255, 255));

        big_heart = new Bitmap("heart.png");
	
    }

    /// <summary>
    /// The margins are fixed, with extra room on the right. Example: an 800x600 panel gives origin
    /// (50, 550), CorWidth 600 and CorHeight 480.
    /// </summary>
    public void init_coord_para()
    {
        XdentLeft = 50;
        XdentRight = 150;
        YdentUpper =70;
        YdentLower = 50;

        Xorigin = XdentLeft;
        Yorigin = this.Height - YdentLower;
        CorWidth = this.Width - XdentLeft - XdentRight;
        CorHeight = this.Height - YdentLower -YdentUpper;
    }
    //static_info是病人通过窗口的静态信息
    public void init_patient_info(string _name,string _gender, string _birth, string _day)
    {
        name = _name; gender = _gender; birth = _birth; day = _day;
        info = "姓名:" + name + "  性别:" + gender + "  年龄:" + birth +"  检查日期:" + day;
    }

    protected override void draw(Graphics g)
    {
        draw_caption(g);

        draw_grid(g);
        draw_hr(g);
        draw_moving_curve(g);
        draw_heart(g);
    }

    //边界
    protected void draw_grid(Graphics g)
    {
        int xrg = 10;//横坐标上横框格数
        int yrg = 6;//纵坐标
        int xbig = 5;//一大步有多个小格
        int ybig = 5;

        int markerlen = 20;
        int arrowlen = 12;
        int arrowhalf = 5;

        //画边框
        g.DrawLine(gridPen, Xorigin, Yorigin, Xorigin + CorWidth + markerlen, Yorigin);
        g.DrawLine(gridPen, Xorigin, Yorigin, Xorigin, Yorigin - CorHeight - markerlen);

        g.DrawLine(gridPen, Xorigin + CorWidth + markerlen, Yorigin,
                             Xorigin + CorWidth + markerlen - arrowlen, Yorigin - arrowhalf);
        g.DrawLine(gridPen, Xorigin + CorWidth + markerlen, Yorigin,
                             Xorigin + CorWidth + markerlen - arrowlen, Yorigin + arrowhalf);

        g.DrawLine(gridPen, Xorigin, Yorigin - CorHeight - markerlen,
                             Xorigin + arrowhalf, Yorigin - CorHeight - markerlen + arrowlen);
        g.DrawLine(gridPen, Xorigin, Yorigin - CorHeight - markerlen, 
                             Xorigin - arrowhalf, Yorigin - CorHeight - markerlen + arrowlen);

        //垂线
        double xstep = CorWidth * 1.0 / (xrg * xbig);
        // Minor lines skip index 0 and the last index, which fall on the axis and the right edge;
        // those on multiples of 5 are drawn over afterwards by the heavier major lines.
        for (int i = 1; i < xrg * xbig; i++)
        {
            double xpos = i * xstep;
            g.DrawLine(dotPen, Xorigin + (float)xpos, Yorigin,
                             Xorigin + (float)xpos, Yorigin - CorHeight);
        }

        double ystep = CorHeight * 1.0 / (yrg * ybig);
        for (int i = 1; i < yrg * ybig; i++)
        {
            double ypos = i * ystep;
            g.DrawLine(dotPen, Xorigin, Yorigin - (float)ypos,
                             Xorigin + CorWidth, Yorigin - (float)ypos);
        }


        //加重主坐标线
        xstep = CorWidth * 1.0 / xrg;
        for (int i = 1; i <= xrg; i++)
        {
            double xpos = i * xstep;
            g.DrawLine(gridPen, Xorigin + (float)xpos, Yorigin,
                             Xorigin + (float)xpos, Yorigin - CorHeight);
        }

        ystep = CorHeight * 1.0 / yrg;
        for (int i = 1; i <= yrg; i++)
        {
            double ypos = i * ystep;
            g.DrawLine(gridPen, Xorigin, Yorigin - (float)ypos,
                            Xorigin + CorWidth, Yorigin - (float)ypos);
        }

        //状态数据获取
        int size = list.Count - 1;
        // There is one label per major row, from -vData * vScale at the bottom to +vData * vScale
        // at the top. Example: vData 0.1 and vScale 30 give -3.0 up to 3.0 in steps of 1.0.
        for (int i = -3; i < 4; i++)
        {
            g.DrawString((i * vData * vScale * 1.0 / 3.0).ToString("0.0"), markFont,
                                                        markBrush, Xorigin - 45, Yorigin - (i + 3) * CorHeight / yrg - 8);
        }

        g.DrawString("电压/毫伏", markFont, markBrush, Xorigin + 5, Yorigin - CorHeight - 25);

        if (size < 2)
            return;

        //大格子为横坐标的10个单位
        double dT = 1.0 * (hData * hScale) / CorWidth;
        for (int i = 0; i < xrg; i++)
        {
            int x = Xorigin + CorWidth - (int)(i * xstep);
            x -= 40;
            int y = Yorigin + 5;
            // tstep is the time span of one major column, which equals hData * hScale / 10; that
            // is 250 with the defaults.
            int tstep = Convert.ToInt32(dT * xstep);

            // The newest time (size * 2) minus i columns, shown as seconds after dividing by 1000.
            // Example: 30000 samples give 59998 at the right edge and 59748 one line left; both
            // show as 00:00:59.
            int temp = size * 2 - i * tstep;

            int hours = 0;
            int mins = 0;
            int sec = temp / 1000;
            // Minutes and hours are carried only when needed. Example: 3723000 gives 3723 s, then
            // 62 min 3 s, then 01:02:03.
            if (sec >= 60)
            {
                mins = sec / 60;
                sec = sec % 60;
            }

            if (mins >= 60)
            {
                hours = mins / 60;
                mins = mins % 60;
            }
            string time = string.Format("{0:D2}", hours) + ":" + string.Format("{0:D2}", mins) + ":" + string.Format("{0:D2}", sec);

            g.DrawString(time, markFont, markBrush, x, y);

        }
    }


    Font markFont;
    Brush markBrush; //separate mark color with background
    protected void draw_hr(Graphics g)
    {
    }

    

    /// <summary>
    /// Unlike the CPainter0 handler, this one does not call update_hsb; it renews only the bitmap
    /// and the plot area.
    /// </summary>
    protected override void painter_SizeChanged(object sender, EventArgs e)
    {
        if (isTimer)
        {
            if (this.Width > 1 && this.Height > 1)
                renew_bitmap();
        }

        init_coord_para();
    }

    /// <summary>
    /// A green band covers the upper half of the top margin, 35 px with YdentUpper 70. The text is
    /// centred in a strip 50 px tall, so it runs 15 px below the band.
    /// </summary>
    protected void draw_caption(Graphics g)
    {
        
        //top draw a 100 * 50 area
        Brush brush = new SolidBrush(Color.Green);
        g.FillRectangle(brush,0, 0, this.Width, YdentUpper/2);

        int ydist = YdentUpper / 2+15;
      
        StringFormat sf  =new StringFormat();
        sf.Alignment = StringAlignment.Center;
        sf.LineAlignment = StringAlignment.Center;
        g.DrawString(info, infoFont, infoBrush, new Rectangle(0, 0, this.Width, ydist),sf);
        brush.Dispose();
        sf.Dispose();
    }

    int heart_rate = 0;
    bool pacing = true;
    int pace_counter = 0;

    Bitmap big_heart;
    protected void draw_heart(Graphics g)
    {
    }

    //external member attribute
    protected int hData = 500;
    /// <summary>
    /// The horizontal window is hData * hScale time units wide, and the vertical full scale is plus
    /// or minus vData * vScale.
    /// </summary>
    public int hScale = 5;
    protected double vData = 0.1;
    public int vScale = 30;


    HRV_alpha.Form1 parent;
    //constructor
    public CPainter1(int w, int h, bool isTimer, HRV_alpha.Form1 _parent)
        : base(w, h, isTimer)
    {
        // init_coord_para runs before init_graphics because the caption font size is taken from
        // YdentLower; the base constructor has already set Width and Height.
        init_coord_para();
        init_graphics();
        parent = _parent;
    }
   
  
}

public class GPainter : CPainter0
{
    protected Font cap_font;
    protected Font k_font8;
    protected Font k_font10;
    protected Brush cap_brush;

    //分离
    protected Pen gridPen;
    protected Pen   gridPen2;
    protected Font markFont;
    protected Brush markBrush;

    /// <summary>
    /// These are set by init_para; hData * hScale is the span that update_hsb uses to turn
    /// max_value into scroll pixels.
    /// </summary>
    protected int hData ;
    public int hScale ;

    protected double vData ;
    public int vScale ;

    public Button btn;

    /// <summary>
    /// Sets the tick to 211 ms, fills the parent and starts the timer at once; both timer steps do
    /// nothing when istimer is false. The button is created here but is not added to any control
    /// here.
    /// </summary>
    public GPainter(int w, int h,  bool istimer)
        : base(w, h, istimer)
    {
        setTimerInterval(211);

        // init_para is virtual, so a subclass's version runs here before that subclass's
        // constructor body; init_coord_para then reads the margins it set.
        init_para();

        init_coord_para();
        init_graphics();

        //sample
        toggleFill();
        enableTimer();


        //growing
        btn = new Button();
        btn.Size = new Size(50, 23);
        btn.Location = new Point(0, 0);
        btn.UseVisualStyleBackColor = true;
        btn.Text = "刷新";
        btn.Click += new EventHandler(btn_Click);
    }

    protected Analysis ext_data;
    
    public void init_ext(Analysis outside)
    {
        ext_data = outside;
    }

    protected virtual void btn_Click(object sender, EventArgs e)
    {
        
    }

    /// <summary>
    /// Defaults: 50 px margins on every side except 70 above, a span of 500 * 1 time units, and a
    /// full scale of 0.1 * 10.
    /// </summary>
    protected virtual void init_para()
    {
        XdentLeft = 50;
        XdentRight = 50;

        YdentUpper = 70;
        YdentLower = 50;

        hData = 500;
        hScale = 1;

        vData = 0.1;
        vScale = 10;
    }
    protected virtual void set_scale_value()
    {
    }

    //init painter's coordinates
    public override void init_coord_para()
    {
        Xorigin = XdentLeft;
        Yorigin = this.Height - YdentLower;
        CorWidth = this.Width - XdentLeft - XdentRight;
        CorHeight = this.Height - YdentLower - YdentUpper;
    }

    //初始多项绘图常量（资源）
    protected void init_graphics()
    {
        cap_brush = new SolidBrush(Color.Black);
        cap_font = new Font("华文楷体", 20);

        gridPen = new Pen(Color.FromArgb(0, 255, 255), 3);
        gridPen2 = new Pen(Color.FromArgb(0, 72, 72), 1);
        markFont = new Font("", 16);

        k_font8 = new Font("宋体", 8);
        k_font10 = new Font("宋体", 10);
        markBrush = new SolidBrush(Color.FromArgb(0, 255, 255));
    }

    //要封装一下题头头部基本元素的绘制。paint.caption
    protected void draw_caption(Graphics g,string cap)
    {

        //top draw a 100 * 50 area
        Brush brush = new SolidBrush(Color.Green);
        g.FillRectangle(brush, 0, 0, this.Width, YdentUpper / 2);

        int ydist = YdentUpper / 2 + 15;

        StringFormat sf = new StringFormat();
        sf.Alignment = StringAlignment.Center;
        sf.LineAlignment = StringAlignment.Center;
        g.DrawString(cap, cap_font, cap_brush, new Rectangle(0, 0, this.Width, ydist), sf);
        brush.Dispose();
        sf.Dispose();
    }

    protected int x_big_step = 20;
    protected int y_big_step = 6;
    /// <summary>
    /// Draws only the two axes with their arrowheads, each running noticelen past the plot area.
    /// </summary>
    protected virtual void draw_grid(Graphics g)
    {
        //画边框
        int noticelen = 20;
        int arrowlen = 12;
        int arrowhalf = 5;

        g.DrawLine(gridPen, Xorigin, Yorigin, Xorigin + CorWidth + noticelen, Yorigin);
        g.DrawLine(gridPen, Xorigin, Yorigin, Xorigin, Yorigin - CorHeight - noticelen);

        g.DrawLine(gridPen, Xorigin + CorWidth + noticelen, Yorigin,
                                      Xorigin + CorWidth + noticelen - arrowlen, Yorigin - arrowhalf);
        g.DrawLine(gridPen, Xorigin + CorWidth + noticelen, Yorigin,
                                      Xorigin + CorWidth + noticelen - arrowlen, Yorigin + arrowhalf);

        g.DrawLine(gridPen, Xorigin, Yorigin - CorHeight - noticelen,
                                      Xorigin + arrowhalf, Yorigin - CorHeight - noticelen + arrowlen);
        g.DrawLine(gridPen, Xorigin, Yorigin - CorHeight - noticelen,
                                      Xorigin - arrowhalf, Yorigin - CorHeight - noticelen + arrowlen);

        x_big_step = 20;
        y_big_step = 6;
    }
  
    /// <summary>
    /// Renews the bitmap and recomputes the plot area and scroll range, then resets margins and
    /// scales with init_para; the plot area therefore uses the margins held before that reset.
    /// </summary>
    protected void painter_SizeChanged(object sender, EventArgs e)
    {
        if (isTimer)
        {
            if(this.Width>1 && this.Height>1)
                renew_bitmap();
        }
        
        init_coord_para();
        update_hsb();
        init_para();
    }

    public override void update_hsb()
    {
        // ds_per_dm is pixels per time unit; the range is the pixel width of max_value units minus
        // one plot width. Example: CorWidth 700, hData 500 and hScale 1 give 1.4 px per unit, so
        // max_value 10000 gives 14000 - 700 = 13300.
        double ds_per_dm = CorWidth * 1.0 / (hData * hScale);
        double dm = CorWidth;

        int max = (int)(ds_per_dm * max_value - dm);
        hsb.Maximum = max;
        hsb.Minimum = 0;
    }

    //定制滚动接收外部变化
    protected override void hsb_Scroll(object sender, ScrollEventArgs e)
    {
        base.hsb_Scroll(sender, e);

        hsb_offset = hsb.Value;
    }

}
