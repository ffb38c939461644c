/*
 * Edits ECG acquisition settings, keeps them in File\HRV.xml under the startup folder, and sends
 * them to the device as one 23-byte packet through fc1.SendProtecol. The constructor fills each
 * combo box with ComboxItem entries (a shown label plus a code), then xmlLoad restores the
 * controls by label; if loading fails, fixed default indices are used. Apply first checks the
 * device link and the sample time, then rewrites the XML from the selected items and calls
 * SetupSave, which builds the packet from the current controls. Reset writes a default XML, sets
 * the controls to the same defaults and sends them the same way. The filter-settings box enables
 * or disables the drift and mains-filter controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace HRV_alpha
{
    public class frmSetup : Form
    {
        FTDIClass fc;
        /// <summary>
        /// Set to true only after a successful Apply send; Reset leaves it unchanged.
        /// </summary>
        public bool boolSetup = false;
        /// <summary>
        /// Holds the xmlLoad result; false makes the constructor apply its default indices.
        /// </summary>
        bool bl;
        /// <summary>
        /// Device link used for the linkDevice check, the bSignalProcessing flag and the packet
        /// send.
        /// </summary>
        public FTDIClass fc1;

        private ComboBox comZy;
        private ComboBox comSd;
        private Label label1;
        private Label label2;
        private Label label4;
        private Label label5;
        private Label label6;
        private ComboBox comLeadSel;
        private ComboBox comSignal;
        private CheckBox checklbSet;
        private CheckBox checkDrift;
        private CheckBox checkLb;
        private CheckBox checkJxReset;
        private CheckBox checkHeartRate;
        private ComboBox comDrift;
        private ComboBox comlb;
        private Button btnReset;
        private Button btnApply;
        private Button btnCancel;
        private TextBox txtSampleTime;
        private CheckBox checkDJ;
        private CheckBox ChBoxDeal;
        private IContainer components = null;

        /// <summary>
        /// The combo items must exist before xmlLoad runs, because loading selects entries by
        /// matching their label text.
        /// </summary>
        public frmSetup(FTDIClass fc)
        {
            InitializeComponent();
            fc1 = fc;
            comSd.Items.Add(new frmSetup.ComboxItem("12.5mm/s", "12.5"));
            comSd.Items.Add(new frmSetup.ComboxItem("25mm/s", "25"));
            comSd.Items.Add(new frmSetup.ComboxItem("50mm/s", "50"));  
            comZy.Items.Add(new frmSetup.ComboxItem("5mm/mV", "5"));
            comZy.Items.Add(new frmSetup.ComboxItem("10mm/mV", "10"));
            comZy.Items.Add(new frmSetup.ComboxItem("20mm/mV", "20"));
            comZy.Items.Add(new frmSetup.ComboxItem("50mm/mV", "50"));
            comLeadSel.Items.Add(new frmSetup.ComboxItem("I","1"));
            comLeadSel.Items.Add(new frmSetup.ComboxItem("II", "2"));
            comLeadSel.Items.Add(new frmSetup.ComboxItem("III", "3"));
            comLeadSel.Items.Add(new frmSetup.ComboxItem("avR", "4"));
            comLeadSel.Items.Add(new frmSetup.ComboxItem("avL", "5"));
            comLeadSel.Items.Add(new frmSetup.ComboxItem("avF", "6"));
            comLeadSel.Items.Add(new frmSetup.ComboxItem("V1", "7"));
            comSignal.Items.Add(new frmSetup.ComboxItem("心电信号", "心电信号"));
            comSignal.Items.Add(new frmSetup.ComboxItem("校准信号", "校准信号"));
            comDrift.Items.Clear();
            // Builds 21 drift entries from 0.0s to 2.0s in steps of 0.1s; the value is the index
            // i, so it is the time in tenths of a second, e.g. i = 10 gives label "1.0s" and code
            // "10".
            for (int i = 0; i < 21; i++)
            {
                double s = Convert.ToDouble(i) / 10;
                string q = s.ToString("0.0") + "s";
                comDrift.Items.Add(new frmSetup.ComboxItem(q, i.ToString()));
            }
            comlb.Items.Add(new frmSetup.ComboxItem("50Hz", "50"));
            comlb.Items.Add(new frmSetup.ComboxItem("60Hz", "60"));
            bl = xmlLoad();
            // Only the combo boxes and text box get defaults here; any checkbox set before a load
            // error keeps that value. Index 1 of comDrift is 0.1s and index 2 of comZy is 20mm/mV.
            if (bl == false)
            {
                comlb.SelectedIndex = 0;
                comSd.SelectedIndex = 0;
                comDrift.SelectedIndex = 1;
                txtSampleTime.Text = "10";
                comSignal.SelectedIndex = 0;
                comLeadSel.SelectedIndex = 1;
                comZy.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// Walks every node of the file, remembers the name of the last element start, and applies
        /// the next text node to the control of that name; returns true only when the whole file
        /// was read without an exception, false when the file is missing or reading fails.
        /// </summary>
        private bool xmlLoad()
        {
            bool b;
            // Avoids a doubled separator: a startup path already ending in a backslash, such as a
            // drive root, gets "File\HRV.xml", any other path gets "\File\HRV.xml".
            string xmlPath = Application.StartupPath + (Application.StartupPath.ToString().Substring(Application.StartupPath.Length - 1, 1) == "\\" ? "File\\HRV.xml" : "\\File\\HRV.xml");
            if (File.Exists(xmlPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Malformed XML is caught below, so the constructor falls back to the defaults.
                XmlNodeReader xmlNodeReader = null;
                string strNodeType = "";
                try
                {
                    xmlDoc.Load(xmlPath);
                    xmlNodeReader = new XmlNodeReader(xmlDoc);
                    while (!xmlNodeReader.EOF)
                    {
                        xmlNodeReader.Read();
                        switch (xmlNodeReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                strNodeType = xmlNodeReader.Name;
                                break;
                            case XmlNodeType.Text:
                                switch (strNodeType)
                                {
                                    case "comSd":
                                        comSd.Text = xmlNodeReader.Value;
                                        break;
                                    // The sample-rate element is written to the file but not
                                    // restored to any control.
                                    case "comSamplePl":
                                        break;
                                    case "comZy":
                                        comZy.Text = xmlNodeReader.Value;
                                        break;
                                    case "comLeadSel":
                                        comLeadSel.Text = xmlNodeReader.Value;
                                        break;
                                    case "comSignal":
                                        comSignal.Text = xmlNodeReader.Value;
                                        break;
                                    case "txtSampleTime":
                                        txtSampleTime.Text = xmlNodeReader.Value;
                                        break;
                                    case "comDrift":
                                        comDrift.Text = xmlNodeReader.Value;
                                        break;
                                    case "comlb":
                                        comlb.Text = xmlNodeReader.Value;
                                        break;
                                    case "checklbSet":
                                        // Convert.ToBoolean accepts only "true" or "false" text in
                                        // any letter case; anything else throws and drops into the
                                        // catch, so the load reports false.
                                        checklbSet.Checked = Convert.ToBoolean(xmlNodeReader.Value);
                                        break;
                                    case "checkDrift":
                                        checkDrift.Checked = Convert.ToBoolean(xmlNodeReader.Value);
                                        break;
                                    case "checkLb":
                                        checkLb.Checked = Convert.ToBoolean(xmlNodeReader.Value);
                                        break;
                                    case "checkJxReset":
                                        checkJxReset.Checked = Convert.ToBoolean(xmlNodeReader.Value);
                                        break;
                                    case "checkHeartRate":
                                        checkHeartRate.Checked = Convert.ToBoolean(xmlNodeReader.Value);
                                        break;
                                    case "checkDJ":
                                        checkDJ.Checked = Convert.ToBoolean(xmlNodeReader.Value);
                                        break;
                                    case "SignalProcessing":
                                        ChBoxDeal.Checked = Convert.ToBoolean(xmlNodeReader.Value);
                                        break;
                                }
                                break;
                        }
                    }
                    xmlNodeReader.Close();
                    b = true;
                }
                catch (Exception ex)
                {
                    if (xmlNodeReader != null)
                    {
                        xmlNodeReader.Close();
                    }
                    MessageBox.Show("" + ex.Message.ToString(), "xmlLoad_Error");
                    b = false;
                }
            }
            else
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// Needed as well as the CheckedChanged handler: when the loaded value is false, Checked
        /// does not change, no CheckedChanged event fires, and the four controls would stay
        /// enabled.
        /// </summary>
        private void frmSetup_Load(object sender, EventArgs e)
        {
            if (checklbSet.Checked == true)
            {
                checkDrift.Enabled = true;
                comDrift.Enabled = true;
                checkLb.Enabled = true;
                comlb.Enabled = true;
            }
            else
            {
                checkDrift.Enabled = false;
                comDrift.Enabled = false;
                checkLb.Enabled = false;
                comlb.Enabled = false;
            }
        }

        /// <summary>
        /// Does not check fc1.linkDevice before SetupSave sends the packet, unlike Apply.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            string foldPath = Application.StartupPath + "\\File";
            if (!Directory.Exists(foldPath))
            {
                DirectoryInfo folder = Directory.CreateDirectory(foldPath);
                if (!folder.Exists)
                {
                    MessageBox.Show("创建文件夹File 失败!");
                    return;
                }
            } 
            // Same path rule as in xmlLoad, so reset, apply and load all use one file.
            string xmlPath = Application.StartupPath + (Application.StartupPath.ToString().Substring(Application.StartupPath.Length - 1, 1) == "\\" ? "File\\HRV.xml" : "\\File\\HRV.xml");
            try
            {
                if (File.Exists(xmlPath))
                {
                    // The old file is deleted first so the writer starts from an empty file.
                    File.Delete(xmlPath);
                }
                XmlTextWriter xmlDoc = new XmlTextWriter(xmlPath, System.Text.Encoding.GetEncoding("UTF-8"));
                xmlDoc.Formatting = Formatting.Indented;
                // The declaration is written raw as single-quoted text rather than produced by the
                // writer.
                xmlDoc.WriteRaw("<?xml version='1.0' encoding='utf-8' ?>");
                xmlDoc.WriteStartElement("Settings");
                xmlDoc.WriteElementString("comSd", "12.5mm/s");
                xmlDoc.WriteElementString("comSamplePl", "1500Hz");
                xmlDoc.WriteElementString("comZy", "10mm/mV");
                xmlDoc.WriteElementString("comLeadSel", "II");
                xmlDoc.WriteElementString("comSignal", "心电信号");
                xmlDoc.WriteElementString("txtSampleTime", "10");
                xmlDoc.WriteElementString("checklbSet", "false");
                xmlDoc.WriteElementString("checkDrift", "false");
                xmlDoc.WriteElementString("checkLb", "false");
                xmlDoc.WriteElementString("checkJxReset", "false");
                xmlDoc.WriteElementString("checkHeartRate", "false");
                xmlDoc.WriteElementString("checkDJ", "false");
                xmlDoc.WriteElementString("comDrift", "1.0s");
                xmlDoc.WriteElementString("comlb", "50Hz");
                xmlDoc.WriteElementString("SignalProcessing", "true");
                xmlDoc.WriteEndElement();
                xmlDoc.Close();


                // The controls are set by display text, which must match an existing item label
                // for SelectedItem to change.
                comSd.Text = "12.5mm/s";
                comZy.Text = "10mm/mV";
                comLeadSel.Text = "II";
                comSignal.Text = "心电信号";
                txtSampleTime.Text = "10";
                checklbSet.Checked = false;
                checkDrift.Checked = false;
                checkLb.Checked = false;
                checkJxReset.Checked = false;
                checkHeartRate.Checked = false;
                checkDJ.Checked = false;
                comDrift.Text = "1.0s";
                comlb.Text = "50Hz";
                // Signal processing is on by default, matching the "true" written to the file
                // above.
                ChBoxDeal.Checked = true;
                // The file is written before the send, so a failed send still leaves the defaults
                // on disk and in the controls.
                if (SetupSave() == true)
                {
                    MessageBox.Show("恢复默认设置成功！");
                }
                else
                {
                    MessageBox.Show("恢复默认设置失败！");
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("应用失败！" + "\r\n" + " 原因: " + ex.Message, "提示");
            }
        }
        /// <summary>
        /// Checks run in order: the device link first, then the sample time; the file is written
        /// and the packet sent only when both pass.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            int sampleTime;
            if (fc1.linkDevice == false)
            {
                MessageBox.Show("硬件连接失败，请连接设备！");
            }
            else if (!int.TryParse(txtSampleTime.Text, out sampleTime) || sampleTime < 10)
            {
                MessageBox.Show("导联采样时间不能小于10s");
            }
            else
            {
                string foldPath = Application.StartupPath + "\\File";
                if (!Directory.Exists(foldPath))
                {
                    DirectoryInfo folder = Directory.CreateDirectory(foldPath);
                    if (!folder.Exists)
                    {
                        MessageBox.Show("创建文件夹File 失败!");
                        return;
                    }
                }
                string xmlPath = Application.StartupPath + (Application.StartupPath.ToString().Substring(Application.StartupPath.Length - 1, 1) == "\\" ? "File\\HRV.xml" : "\\File\\HRV.xml");
                XmlTextWriter xmlDoc = null;
                try
                {
                    if (File.Exists(xmlPath))
                    {
                        File.Delete(xmlPath);
                    }
                    xmlDoc = new XmlTextWriter(xmlPath, System.Text.Encoding.GetEncoding("UTF-8"));
                    xmlDoc.Formatting = Formatting.Indented;
                    xmlDoc.WriteRaw("<?xml version='1.0' encoding='utf-8' ?>");
                    xmlDoc.WriteStartElement("Settings");
                    // The item label, not its code, is stored, because xmlLoad restores each combo
                    // by setting its Text.
                    xmlDoc.WriteElementString("comSd", ((frmSetup.ComboxItem)comSd.SelectedItem).Text);
                    // Reset writes "1500Hz" for this element and Apply writes "1500"; the loader
                    // reads neither.
                    xmlDoc.WriteElementString("comSamplePl", "1500");
                    xmlDoc.WriteElementString("comZy", ((frmSetup.ComboxItem)comZy.SelectedItem).Text);
                    xmlDoc.WriteElementString("comLeadSel", ((frmSetup.ComboxItem)comLeadSel.SelectedItem).Text);
                    xmlDoc.WriteElementString("comSignal", ((frmSetup.ComboxItem)comSignal.SelectedItem).Text);
                    xmlDoc.WriteElementString("txtSampleTime", txtSampleTime.Text);
                    xmlDoc.WriteElementString("checklbSet", checklbSet.Checked ? "true" : "false");
                    xmlDoc.WriteElementString("checkDrift", checkDrift.Checked ? "true" : "false");
                    xmlDoc.WriteElementString("checkLb", checkLb.Checked ? "true" : "false");
                    xmlDoc.WriteElementString("checkJxReset", checkJxReset.Checked ? "true" : "false");
                    xmlDoc.WriteElementString("checkHeartRate", checkHeartRate.Checked ? "true" : "false");
                    xmlDoc.WriteElementString("checkDJ", checkDJ.Checked ? "true" : "false");
                    xmlDoc.WriteElementString("comDrift", ((frmSetup.ComboxItem)comDrift.SelectedItem).Text);
                    xmlDoc.WriteElementString("comlb", ((frmSetup.ComboxItem)comlb.SelectedItem).Text);
                    xmlDoc.WriteElementString("SignalProcessing", ChBoxDeal.Checked ? "true" : "false");
                    xmlDoc.WriteEndElement();
                    xmlDoc.Close();
                    // The file already holds the new settings when the send runs, so a failed send
                    // leaves them on disk while boolSetup stays false.
                    if (SetupSave() == true)
                    {
                        boolSetup = true;
                        MessageBox.Show("应用成功！");
                    }
                    else
                    {
                        MessageBox.Show("应用失败！");
                    }
                }
                catch (Exception ex)
                {
                    // A file left half written is closed and dropped, so the next load takes the
                    // defaults.
                    if (xmlDoc != null && xmlDoc.WriteState != WriteState.Closed)
                    {
                        xmlDoc.Close();
                        File.Delete(xmlPath);
                    }
                    MessageBox.Show("应用失败！"+"\r\n"+" 原因: "+ex.Message, "提示");
                }
            }

        }
        /// <summary>
        /// Reads the current controls into bytes, fills a fixed 23-byte frame, sets its checksum
        /// byte and sends it; returns false only when SendProtecol reports failure.
        /// </summary>
        private bool SetupSave()
        {
            // Sent at packet[5] whatever the settings are.
            byte ByteTx_SR = 0x0A;
            byte ByteTx_LeadSel = 0;
            // The calibration signal sends lead code 0; the ECG signal sends the code of
            // comLeadSel.
            if (comSignal.Text == "校准信号")
            {
                ByteTx_LeadSel = 0x00;
            }
            else ByteTx_LeadSel = Convert.ToByte(((frmSetup.ComboxItem)comLeadSel.SelectedItem).Values);
            byte ByteTx_Rst = 0X00;
            if (checkJxReset.Checked == true)
            {
                ByteTx_Rst = 0x01;
            }
            byte ByteTx_DJ = 0X00;
            if (checkDJ.Checked == true)
            {
                ByteTx_DJ = 0x01;
            }
            byte ByteTx_DrfitSw = 0X00;
            // The drift time is read even when the drift switch is off; e.g. "1.0s" sends 10, and
            // the switch byte alone is 0.
            byte ByteTx_Drift = Convert.ToByte(((frmSetup.ComboxItem)comDrift.SelectedItem).Values);
            if (checkDrift.Checked == true)
            {
                ByteTx_DrfitSw = 0x01;
            }
            byte ByteTx_LbSw = 0x00;
            // The mains-filter code "50" or "60" is sent as 0x32 or 0x3C.
            byte ByteTx_LbValue = Convert.ToByte(((frmSetup.ComboxItem)comlb.SelectedItem).Values);
            if (checkLb.Checked == true)
            {
                ByteTx_LbSw = 0x01;
            }
            // This flag is set on fc1 before the send and is not part of the packet, so it changes
            // even when the send fails.
            if (ChBoxDeal.Checked == true)
            {
                fc1.bSignalProcessing = true;
            }
            else fc1.bSignalProcessing = false;

            string buf = "";
            // Layout: [0..1] 0x55 header, [5] fixed 0x0A, [6] lead, [7] electrode-off detection,
            // [8] baseline reset, [12] filter switch, [13] filter frequency, [14] drift switch,
            // [15] drift time, [20] checksum, [21..22] 0xAA trailer.
            byte[] packet ={  0x55,0x55,0x01, 0x01, 0x00, ByteTx_SR, ByteTx_LeadSel, ByteTx_DJ, ByteTx_Rst,
                            0x00, 0x00,0x00, ByteTx_LbSw, ByteTx_LbValue, ByteTx_DrfitSw, ByteTx_Drift,0x00,0x00, 0x00,0x00,
                            0x4E,0xAA, 0xAA};
            // Worked example for ECG lead II, all switches off, 50Hz and drift 10:
            // 1+1+0x0A+2+50+10 = 74, so packet[20] becomes 0x4A.
            byte checkSum = 0;

            // The checksum covers packet[2] through packet[19]: the two leading 0x55 bytes and the last
            // three bytes are left out. The (byte) cast wraps on overflow, so the sum stays within
            // 0..255.
            for (int i = 2; i < packet.Length - 3; i++)
            {
                checkSum = (byte)(checkSum + packet[i]);
            }
            // Only the low byte of the sum goes into packet[20], the slot just before the two 0xAA
            // bytes; the seed value written there is overwritten here, so it never reaches the
            // device. The loop already keeps checkSum in one byte, so "% 0x100" changes nothing.
            packet[20] = Convert.ToByte(checkSum % 0x100);
            if (fc1.SendProtecol(packet, ref buf) == false)
            {
                return false;
            }
            // Blocks the calling UI thread for 10 ms after a successful send before reporting
            // success.
            System.Threading.Thread.Sleep(10);
            return true;

        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Lets through only digits and backspace; text pasted into the box is not filtered here.
        /// </summary>
        private void txtSampleTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b' && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Turning the filter-settings box on or off enables or disables the drift and mains-filter
        /// controls together.
        /// </summary>
        private void checklbSet_CheckedChanged(object sender, EventArgs e)
        {
            if (checklbSet.Checked == true)
            {
                checkDrift.Enabled = true;
                comDrift.Enabled = true;
                checkLb.Enabled = true;
                comlb.Enabled = true;
            }
            else
            {
                checkDrift.Enabled = false;
                comDrift.Enabled = false;
                checkLb.Enabled = false;
                comlb.Enabled = false;
            }
        }

        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires every event handler the form relies on: the filter checkbox
        /// change, the three button clicks, the sample-time key filter and form Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetup));
            this.comZy = new System.Windows.Forms.ComboBox();
            this.comSd = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comLeadSel = new System.Windows.Forms.ComboBox();
            this.comSignal = new System.Windows.Forms.ComboBox();
            this.checklbSet = new System.Windows.Forms.CheckBox();
            this.checkDrift = new System.Windows.Forms.CheckBox();
            this.checkLb = new System.Windows.Forms.CheckBox();
            this.checkJxReset = new System.Windows.Forms.CheckBox();
            this.checkHeartRate = new System.Windows.Forms.CheckBox();
            this.comDrift = new System.Windows.Forms.ComboBox();
            this.comlb = new System.Windows.Forms.ComboBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtSampleTime = new System.Windows.Forms.TextBox();
            this.checkDJ = new System.Windows.Forms.CheckBox();
            this.ChBoxDeal = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // comZy
            // 
            this.comZy.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comZy.FormattingEnabled = true;
            this.comZy.Location = new System.Drawing.Point(161, 77);
            this.comZy.Name = "comZy";
            this.comZy.Size = new System.Drawing.Size(113, 24);
            this.comZy.TabIndex = 8;
            // 
            // comSd
            // 
            this.comSd.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comSd.FormattingEnabled = true;
            this.comSd.Location = new System.Drawing.Point(161, 35);
            this.comSd.Name = "comSd";
            this.comSd.Size = new System.Drawing.Size(113, 24);
            this.comSd.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(67, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 9;
            this.label1.Text = "走纸速度：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(67, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 9;
            this.label2.Text = "信号增益：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(67, 125);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 9;
            this.label4.Text = "导联选择：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(67, 169);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 16);
            this.label5.TabIndex = 9;
            this.label5.Text = "信号模式：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(12, 207);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(160, 16);
            this.label6.TabIndex = 9;
            this.label6.Text = "导联采样时间（S）：";
            // 
            // comLeadSel
            // 
            this.comLeadSel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comLeadSel.FormattingEnabled = true;
            this.comLeadSel.Location = new System.Drawing.Point(161, 125);
            this.comLeadSel.Name = "comLeadSel";
            this.comLeadSel.Size = new System.Drawing.Size(113, 24);
            this.comLeadSel.TabIndex = 11;
            // 
            // comSignal
            // 
            this.comSignal.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comSignal.FormattingEnabled = true;
            this.comSignal.Location = new System.Drawing.Point(161, 166);
            this.comSignal.Name = "comSignal";
            this.comSignal.Size = new System.Drawing.Size(113, 24);
            this.comSignal.TabIndex = 12;
            // 
            // checklbSet
            // 
            this.checklbSet.AutoSize = true;
            this.checklbSet.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checklbSet.Location = new System.Drawing.Point(319, 34);
            this.checklbSet.Name = "checklbSet";
            this.checklbSet.Size = new System.Drawing.Size(91, 20);
            this.checklbSet.TabIndex = 14;
            this.checklbSet.Text = "滤波设置";
            this.checklbSet.UseVisualStyleBackColor = true;
            this.checklbSet.CheckedChanged += new System.EventHandler(this.checklbSet_CheckedChanged);
            // 
            // checkDrift
            // 
            this.checkDrift.AutoSize = true;
            this.checkDrift.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkDrift.Location = new System.Drawing.Point(351, 58);
            this.checkDrift.Name = "checkDrift";
            this.checkDrift.Size = new System.Drawing.Size(179, 20);
            this.checkDrift.TabIndex = 14;
            this.checkDrift.Text = "基线漂移仰制（s）：";
            this.checkDrift.UseVisualStyleBackColor = true;
            // 
            // checkLb
            // 
            this.checkLb.AutoSize = true;
            this.checkLb.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkLb.Location = new System.Drawing.Point(351, 87);
            this.checkLb.Name = "checkLb";
            this.checkLb.Size = new System.Drawing.Size(155, 20);
            this.checkLb.TabIndex = 14;
            this.checkLb.Text = "工频滤波（Hz）：";
            this.checkLb.UseVisualStyleBackColor = true;
            // 
            // checkJxReset
            // 
            this.checkJxReset.AutoSize = true;
            this.checkJxReset.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkJxReset.Location = new System.Drawing.Point(319, 114);
            this.checkJxReset.Name = "checkJxReset";
            this.checkJxReset.Size = new System.Drawing.Size(91, 20);
            this.checkJxReset.TabIndex = 14;
            this.checkJxReset.Text = "基线重置";
            this.checkJxReset.UseVisualStyleBackColor = true;
            // 
            // checkHeartRate
            // 
            this.checkHeartRate.AutoSize = true;
            this.checkHeartRate.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkHeartRate.Location = new System.Drawing.Point(319, 145);
            this.checkHeartRate.Name = "checkHeartRate";
            this.checkHeartRate.Size = new System.Drawing.Size(123, 20);
            this.checkHeartRate.TabIndex = 14;
            this.checkHeartRate.Text = "显示实时心率";
            this.checkHeartRate.UseVisualStyleBackColor = true;
            // 
            // comDrift
            // 
            this.comDrift.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comDrift.FormattingEnabled = true;
            this.comDrift.Location = new System.Drawing.Point(517, 56);
            this.comDrift.Name = "comDrift";
            this.comDrift.Size = new System.Drawing.Size(126, 24);
            this.comDrift.TabIndex = 15;
            // 
            // comlb
            // 
            this.comlb.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comlb.FormattingEnabled = true;
            this.comlb.Location = new System.Drawing.Point(517, 84);
            this.comlb.Name = "comlb";
            this.comlb.Size = new System.Drawing.Size(126, 24);
            this.comlb.TabIndex = 16;
            // 
            // btnReset
            // 
            this.btnReset.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.Location = new System.Drawing.Point(34, 269);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(121, 39);
            this.btnReset.TabIndex = 17;
            this.btnReset.Text = "恢复默认设置";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnApply
            // 
            this.btnApply.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnApply.Location = new System.Drawing.Point(374, 269);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(114, 39);
            this.btnApply.TabIndex = 18;
            this.btnApply.Text = "应用";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new System.Drawing.Point(527, 269);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(99, 39);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtSampleTime
            // 
            this.txtSampleTime.Location = new System.Drawing.Point(161, 205);
            this.txtSampleTime.Name = "txtSampleTime";
            this.txtSampleTime.Size = new System.Drawing.Size(112, 21);
            this.txtSampleTime.TabIndex = 20;
            this.txtSampleTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSampleTime_KeyPress);
            // 
            // checkDJ
            // 
            this.checkDJ.AutoSize = true;
            this.checkDJ.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkDJ.Location = new System.Drawing.Point(319, 175);
            this.checkDJ.Name = "checkDJ";
            this.checkDJ.Size = new System.Drawing.Size(123, 20);
            this.checkDJ.TabIndex = 21;
            this.checkDJ.Text = "电极脱落侦测";
            this.checkDJ.UseVisualStyleBackColor = true;
            // 
            // ChBoxDeal
            // 
            this.ChBoxDeal.AutoSize = true;
            this.ChBoxDeal.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ChBoxDeal.Location = new System.Drawing.Point(319, 207);
            this.ChBoxDeal.Name = "ChBoxDeal";
            this.ChBoxDeal.Size = new System.Drawing.Size(91, 20);
            this.ChBoxDeal.TabIndex = 22;
            this.ChBoxDeal.Text = "信号处理";
            this.ChBoxDeal.UseVisualStyleBackColor = true;
            // 
            // frmSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(685, 319);
            this.Controls.Add(this.ChBoxDeal);
            this.Controls.Add(this.checkDJ);
            this.Controls.Add(this.txtSampleTime);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.comlb);
            this.Controls.Add(this.comDrift);
            this.Controls.Add(this.checkHeartRate);
            this.Controls.Add(this.checkJxReset);
            this.Controls.Add(this.checkLb);
            this.Controls.Add(this.checkDrift);
            this.Controls.Add(this.checklbSet);
            this.Controls.Add(this.comSignal);
            this.Controls.Add(this.comLeadSel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comZy);
            this.Controls.Add(this.comSd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "心电图采集参数设置";
            this.Load += new System.EventHandler(this.frmSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Pairs a shown label with a code string: the label is what the combo shows and what the
        /// XML stores, the code is what SetupSave converts to a packet byte.
        /// </summary>
        public class ComboxItem
        {
            private string text;
            private string values;
            public string Text
            {
                get { return text; }
                set { text = value; }
            }
            public string Values
            {
                get { return values; }
                set { values = value; }
            }

            public ComboxItem(string _Text, string _Values)
            {
                Text = _Text;
                Values = _Values;
            }
            /// <summary>
            /// Returning the label makes the combo show it and lets setting the combo's Text select
            /// the matching item.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }
    }
}
