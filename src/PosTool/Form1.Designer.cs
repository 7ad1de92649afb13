using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace serial
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.checkedlistboxFileList = new serial.myCheckedListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DeleteSelItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteAllItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelDnStatus = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.progressbarDown = new System.Windows.Forms.ProgressBar();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnCom = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.drpLanguage = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.drpFlow = new System.Windows.Forms.ComboBox();
            this.drpParity = new System.Windows.Forms.ComboBox();
            this.drpStopBits = new System.Windows.Forms.ComboBox();
            this.drpDataBits = new System.Windows.Forms.ComboBox();
            this.drpBaudRate = new System.Windows.Forms.ComboBox();
            this.drpComList = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(20, 45);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(665, 548);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.checkedlistboxFileList);
            this.tabPage1.Controls.Add(this.labelDnStatus);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.progressbarDown);
            this.tabPage1.Controls.Add(this.btnBrowse);
            this.tabPage1.Controls.Add(this.btnCom);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(4);
            this.tabPage1.Size = new System.Drawing.Size(657, 519);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "固件下载";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 169);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(75, 15);
            this.label10.TabIndex = 7;
            this.label10.Text = "文件列表:";
            // 
            // checkedlistboxFileList
            // 
            this.checkedlistboxFileList.CheckOnClick = true;
            this.checkedlistboxFileList.ContextMenuStrip = this.contextMenuStrip1;
            this.checkedlistboxFileList.FormattingEnabled = true;
            this.checkedlistboxFileList.Location = new System.Drawing.Point(20, 191);
            this.checkedlistboxFileList.Margin = new System.Windows.Forms.Padding(4);
            this.checkedlistboxFileList.Name = "checkedlistboxFileList";
            this.checkedlistboxFileList.Size = new System.Drawing.Size(617, 164);
            this.checkedlistboxFileList.TabIndex = 6;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeleteSelItemToolStripMenuItem,
            this.DeleteAllItemToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(182, 52);
            // 
            // DeleteSelItemToolStripMenuItem
            // 
            this.DeleteSelItemToolStripMenuItem.Name = "DeleteSelItemToolStripMenuItem";
            this.DeleteSelItemToolStripMenuItem.Size = new System.Drawing.Size(181, 24);
            this.DeleteSelItemToolStripMenuItem.Text = "DeleteSelItem";
            this.DeleteSelItemToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeleteSelItem);
            // 
            // DeleteAllItemToolStripMenuItem
            // 
            this.DeleteAllItemToolStripMenuItem.Name = "DeleteAllItemToolStripMenuItem";
            this.DeleteAllItemToolStripMenuItem.Size = new System.Drawing.Size(181, 24);
            this.DeleteAllItemToolStripMenuItem.Text = "DeleteAllItem";
            this.DeleteAllItemToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeleteAllItem);
            // 
            // labelDnStatus
            // 
            this.labelDnStatus.AutoSize = true;
            this.labelDnStatus.Location = new System.Drawing.Point(17, 481);
            this.labelDnStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDnStatus.Name = "labelDnStatus";
            this.labelDnStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelDnStatus.Size = new System.Drawing.Size(39, 15);
            this.labelDnStatus.TabIndex = 5;
            this.labelDnStatus.Text = "    ";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(104, 169);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(113, 15);
            this.label8.TabIndex = 3;
            this.label8.Text = "[支持多选下载]";
            // 
            // progressbarDown
            // 
            this.progressbarDown.Location = new System.Drawing.Point(20, 448);
            this.progressbarDown.Margin = new System.Windows.Forms.Padding(4);
            this.progressbarDown.Name = "progressbarDown";
            this.progressbarDown.Size = new System.Drawing.Size(617, 21);
            this.progressbarDown.TabIndex = 4;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(377, 379);
            this.btnBrowse.Margin = new System.Windows.Forms.Padding(4);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(113, 48);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "选择文件";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnCom
            // 
            this.btnCom.Location = new System.Drawing.Point(516, 379);
            this.btnCom.Margin = new System.Windows.Forms.Padding(4);
            this.btnCom.Name = "btnCom";
            this.btnCom.Size = new System.Drawing.Size(121, 48);
            this.btnCom.TabIndex = 2;
            this.btnCom.Text = "开始下载";
            this.btnCom.UseVisualStyleBackColor = true;
            this.btnCom.Click += new System.EventHandler(this.btnCom_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(20, 20);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(617, 132);
            this.textBox1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(4);
            this.tabPage2.Size = new System.Drawing.Size(657, 519);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "通讯设置";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Click += new System.EventHandler(this.tabPage2_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.drpLanguage);
            this.groupBox2.Location = new System.Drawing.Point(25, 306);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(545, 125);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "语言选择";
            // 
            // drpLanguage
            // 
            this.drpLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpLanguage.FormattingEnabled = true;
            this.drpLanguage.Items.AddRange(new object[] {
            "中文/Chinese",
            "英文/English"});
            this.drpLanguage.Location = new System.Drawing.Point(193, 52);
            this.drpLanguage.Margin = new System.Windows.Forms.Padding(4);
            this.drpLanguage.Name = "drpLanguage";
            this.drpLanguage.Size = new System.Drawing.Size(160, 23);
            this.drpLanguage.TabIndex = 0;
            this.drpLanguage.SelectedIndexChanged += new System.EventHandler(this.drpLanguage_SelectedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.drpFlow);
            this.groupBox1.Controls.Add(this.drpParity);
            this.groupBox1.Controls.Add(this.drpStopBits);
            this.groupBox1.Controls.Add(this.drpDataBits);
            this.groupBox1.Controls.Add(this.drpBaudRate);
            this.groupBox1.Controls.Add(this.drpComList);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(25, 24);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(615, 264);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "通讯设置";
            // 
            // drpFlow
            // 
            this.drpFlow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpFlow.FormattingEnabled = true;
            this.drpFlow.Items.AddRange(new object[] {
            "Null",
            "Xon/Xoff",
            "HardWare"});
            this.drpFlow.Location = new System.Drawing.Point(435, 190);
            this.drpFlow.Margin = new System.Windows.Forms.Padding(4);
            this.drpFlow.Name = "drpFlow";
            this.drpFlow.Size = new System.Drawing.Size(160, 23);
            this.drpFlow.TabIndex = 23;
            // 
            // drpParity
            // 
            this.drpParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpParity.FormattingEnabled = true;
            this.drpParity.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even",
            "Mark",
            "Space"});
            this.drpParity.Location = new System.Drawing.Point(140, 190);
            this.drpParity.Margin = new System.Windows.Forms.Padding(4);
            this.drpParity.Name = "drpParity";
            this.drpParity.Size = new System.Drawing.Size(160, 23);
            this.drpParity.TabIndex = 22;
            // 
            // drpStopBits
            // 
            this.drpStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpStopBits.FormattingEnabled = true;
            this.drpStopBits.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.drpStopBits.Location = new System.Drawing.Point(435, 119);
            this.drpStopBits.Margin = new System.Windows.Forms.Padding(4);
            this.drpStopBits.Name = "drpStopBits";
            this.drpStopBits.Size = new System.Drawing.Size(160, 23);
            this.drpStopBits.TabIndex = 21;
            // 
            // drpDataBits
            // 
            this.drpDataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpDataBits.FormattingEnabled = true;
            this.drpDataBits.Items.AddRange(new object[] {
            "8",
            "7",
            "6"});
            this.drpDataBits.Location = new System.Drawing.Point(140, 119);
            this.drpDataBits.Margin = new System.Windows.Forms.Padding(4);
            this.drpDataBits.Name = "drpDataBits";
            this.drpDataBits.Size = new System.Drawing.Size(160, 23);
            this.drpDataBits.TabIndex = 20;
            // 
            // drpBaudRate
            // 
            this.drpBaudRate.FormattingEnabled = true;
            this.drpBaudRate.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "43000",
            "56000",
            "57600",
            "115200"});
            this.drpBaudRate.Location = new System.Drawing.Point(435, 48);
            this.drpBaudRate.Margin = new System.Windows.Forms.Padding(4);
            this.drpBaudRate.Name = "drpBaudRate";
            this.drpBaudRate.Size = new System.Drawing.Size(160, 23);
            this.drpBaudRate.TabIndex = 19;
            // 
            // drpComList
            // 
            this.drpComList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpComList.FormattingEnabled = true;
            this.drpComList.Location = new System.Drawing.Point(140, 48);
            this.drpComList.Margin = new System.Windows.Forms.Padding(4);
            this.drpComList.Name = "drpComList";
            this.drpComList.Size = new System.Drawing.Size(160, 23);
            this.drpComList.TabIndex = 18;
            this.drpComList.SelectedValueChanged += new System.EventHandler(this.drpComList_SelectedValueChanged);
            this.drpComList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.drpComList_MouseClick);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(315, 198);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(105, 15);
            this.label6.TabIndex = 17;
            this.label6.Text = "流控位";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(20, 198);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(105, 15);
            this.label5.TabIndex = 16;
            this.label5.Text = "校验位";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(315, 127);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 15);
            this.label4.TabIndex = 15;
            this.label4.Text = "停止位";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(20, 127);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 15);
            this.label3.TabIndex = 14;
            this.label3.Text = "数据位";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(315, 56);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 15);
            this.label2.TabIndex = 13;
            this.label2.Text = "波特率";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 56);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 15);
            this.label1.TabIndex = 12;
            this.label1.Text = "选择串口";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 11);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(91, 15);
            this.label7.TabIndex = 2;
            this.label7.Text = "POS文件下载";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(699, 629);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "POS_Tool 1.0.2";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public enum DownLoadStage
        {
            DownLoadInit,
            DownLoadShake,
            DownLoadRequest,
            DownLoadDone,
            DownLoadExit
        }
        private delegate void AsyncSend(byte[] data, int length);
        private delegate void Asyncshow(int status,int value);
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox drpLanguage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox drpFlow;
        private System.Windows.Forms.ComboBox drpParity;
        private System.Windows.Forms.ComboBox drpStopBits;
        private System.Windows.Forms.ComboBox drpDataBits;
        private System.Windows.Forms.ComboBox drpBaudRate;
        private System.Windows.Forms.ComboBox drpComList;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCom;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.ProgressBar progressbarDown;
        private System.Windows.Forms.Label labelDnStatus;
        private myCheckedListBox checkedlistboxFileList;
        private System.Windows.Forms.Label label10;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem DeleteSelItemToolStripMenuItem;
        private ToolStripMenuItem DeleteAllItemToolStripMenuItem;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
    }
}
