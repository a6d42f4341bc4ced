using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Controls.CustomButton;

namespace DorlaTo.BlackBord
{
    public partial class FrmBlackbord
    {
        /// <summary>
        ///     初始化窗体
        /// </summary>
        private void InitializeComponent()
        {
            pboxbottomright = new PictureBox();
            
            pboxrightmiddle = new PictureBox();
            
            pboxTopright = new PictureBox();
            
            panel1 = new Panel();
            
            pnlclose = new Panel();
            
            btnNormal = new PictureButtonEx();
            
            pbtnmin = new PictureButtonEx();
            
            btnSize = new PictureButtonEx();
            
            btnClose = new PictureButtonEx();
            
            pboxTopleft = new PictureBox();
            
            pboxTopmiddle = new Panel();
            
            lblbordTile = new Label();
            
            pboxbottomleft = new PictureBox();
            
            pboxleftmiddle = new PictureBox();
            
            pnlbottommiddle = new Panel();
            
            btnThum = new ImageButton();
            
            btnSave = new ImageButton();
            
            btnList = new ImageButton();
            
            btnClear = new ImageButton();
            
            btnClearchar = new PictureButtonEx();
            
            pboxBbList = new PictureButtonEx();
            
            pboxSave = new PictureButtonEx();
            
            btnrule = new ImageButton();
            
            btnsanjiao = new ImageButton();
            
            btnliangjiaoqi = new ImageButton();
            
            btnpen = new PictureButtonEx();
            
            btnbanca = new PictureButtonEx();
            
            pnlFanYe = new Panel();            
            btnnext = new PictureButtonEx();
            
            btnPro = new PictureButtonEx();
            
            pnlFanYeLeft = new Panel();
            
            btnnextLeft = new PictureButtonEx();
            
            btnProLeft = new PictureButtonEx();
            
            pnlcontent = new Panel();
            
            pnlThum = new Panel();
            
            pboxbottom = new PictureBox();
            
            pboxright = new PictureBox();            
            pictureButtonEx6 = new PictureButton();            
            pictureButtonEx5 = new PictureButton();
            
            _pboxCurrer = new PictureBox();
            
            _mainpnl = new TransPanelEx();            
            label1 = new Label();
            
            ((System.ComponentModel.ISupportInitialize)(pboxbottomright)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pboxrightmiddle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pboxTopright)).BeginInit();
            panel1.SuspendLayout();
            pnlclose.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(btnNormal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pbtnmin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pboxTopleft)).BeginInit();
            pboxTopmiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pboxbottomleft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pboxleftmiddle)).BeginInit();
            pnlbottommiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(btnClearchar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pboxBbList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pboxSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnbanca)).BeginInit();
            pnlFanYe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(btnnext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnPro)).BeginInit();
            pnlFanYeLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(btnnextLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnProLeft)).BeginInit();
            pnlcontent.SuspendLayout();
            pnlThum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pboxbottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pboxright)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureButtonEx6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureButtonEx5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pboxCurrer)).BeginInit();
            _mainpnl.SuspendLayout();
            SuspendLayout();
            // 
            // pboxbottomright
            // 
            pboxbottomright.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pboxbottomright.Location = new Point(840, 544);
            pboxbottomright.Name = "pboxbottomright";
            pboxbottomright.Size = new Size(60, 60);
            pboxbottomright.TabIndex = 16;
            pboxbottomright.TabStop = false;
            // 
            // pboxrightmiddle
            // 
            pboxrightmiddle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            pboxrightmiddle.Location = new Point(840, 60);
            pboxrightmiddle.Name = "pboxrightmiddle";
            pboxrightmiddle.Size = new Size(60, 484);
            pboxrightmiddle.TabIndex = 18;
            pboxrightmiddle.TabStop = false;
            // 
            // pboxTopright
            // 
            pboxTopright.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pboxTopright.Location = new Point(840, 0);
            pboxTopright.Name = "pboxTopright";
            pboxTopright.Size = new Size(60, 60);
            pboxTopright.TabIndex = 14;
            pboxTopright.TabStop = false;
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.Controls.Add(pnlclose);
            panel1.Location = new Point(706, 504);
            panel1.Name = "panel1";
            panel1.Size = new Size(149, 100);
            panel1.TabIndex = 21;
            // 
            // pnlclose
            // 
            pnlclose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pnlclose.BackColor = Color.Transparent;
            pnlclose.Controls.Add(btnNormal);
            pnlclose.Controls.Add(pbtnmin);
            pnlclose.Controls.Add(btnSize);
            pnlclose.Controls.Add(btnClose);
            pnlclose.Location = new Point(15, 62);
            pnlclose.Name = "pnlclose";
            pnlclose.Size = new Size(133, 24);
            pnlclose.TabIndex = 4;
            // 
            // btnNormal
            // 
            btnNormal.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnNormal.Cursor = Cursors.Hand;
            btnNormal.DialogResult = DialogResult.None;
            btnNormal.DisenabledImage = null;
            btnNormal.DownImage = null;
            btnNormal.HoverImage = null;
            btnNormal.Location = new Point(57, 0);
            btnNormal.Mode = false;
            btnNormal.Name = "btnNormal";
            btnNormal.NormalImage = null;
            btnNormal.Selected = false;
            btnNormal.SelectedImage = null;
            btnNormal.Size = new Size(20, 20);
            btnNormal.TabIndex = 4;
            btnNormal.TabStop = false;
            btnNormal.Visible = false;
            // 
            // pbtnmin
            // 
            pbtnmin.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pbtnmin.Cursor = Cursors.Hand;
            pbtnmin.DialogResult = DialogResult.None;
            pbtnmin.DisenabledImage = null;
            pbtnmin.DownImage = null;
            pbtnmin.HoverImage = null;
            pbtnmin.Location = new Point(17, 0);
            pbtnmin.Mode = false;
            pbtnmin.Name = "pbtnmin";
            pbtnmin.NormalImage = null;
            pbtnmin.Selected = false;
            pbtnmin.SelectedImage = null;
            pbtnmin.Size = new Size(20, 20);
            pbtnmin.TabIndex = 3;
            pbtnmin.TabStop = false;
            // 
            // btnSize
            // 
            btnSize.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSize.Cursor = Cursors.Hand;
            btnSize.DialogResult = DialogResult.None;
            btnSize.DisenabledImage = null;
            btnSize.DownImage = null;
            btnSize.HoverImage = null;
            btnSize.Location = new Point(58, 0);
            btnSize.Mode = false;
            btnSize.Name = "btnSize";
            btnSize.NormalImage = null;
            btnSize.Selected = false;
            btnSize.SelectedImage = null;
            btnSize.Size = new Size(20, 20);
            btnSize.TabIndex = 2;
            btnSize.TabStop = false;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Cursor = Cursors.Hand;
            btnClose.DialogResult = DialogResult.None;
            btnClose.DisenabledImage = null;
            btnClose.DownImage = null;
            btnClose.HoverImage = null;
            btnClose.Location = new Point(99, -1);
            btnClose.Mode = false;
            btnClose.Name = "btnClose";
            btnClose.NormalImage = null;
            btnClose.Selected = false;
            btnClose.SelectedImage = null;
            btnClose.Size = new Size(20, 20);
            btnClose.TabIndex = 0;
            btnClose.TabStop = false;
            // 
            // pboxTopleft
            // 
            pboxTopleft.Location = new Point(0, 0);
            pboxTopleft.Name = "pboxTopleft";
            pboxTopleft.Size = new Size(60, 60);
            pboxTopleft.TabIndex = 13;
            pboxTopleft.TabStop = false;
            // 
            // pboxTopmiddle
            // 
            pboxTopmiddle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pboxTopmiddle.Controls.Add(lblbordTile);
            pboxTopmiddle.Location = new Point(60, 0);
            pboxTopmiddle.Name = "pboxTopmiddle";
            pboxTopmiddle.Size = new Size(780, 60);
            pboxTopmiddle.TabIndex = 15;
            // 
            // lblbordTile
            // 
            lblbordTile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblbordTile.BackColor = Color.Transparent;
            lblbordTile.Font = new Font("微软雅黑", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
            lblbordTile.ForeColor = Color.FromArgb(72, 40, 15);
            lblbordTile.Location = new Point(25, 8);
            lblbordTile.Name = "lblbordTile";
            lblbordTile.Size = new Size(729, 23);
            lblbordTile.TabIndex = 0;
            lblbordTile.Text = "label1";
            lblbordTile.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pboxbottomleft
            // 
            pboxbottomleft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            pboxbottomleft.Location = new Point(0, 544);
            pboxbottomleft.Name = "pboxbottomleft";
            pboxbottomleft.Size = new Size(60, 60);
            pboxbottomleft.TabIndex = 17;
            pboxbottomleft.TabStop = false;
            // 
            // pboxleftmiddle
            // 
            pboxleftmiddle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            pboxleftmiddle.Location = new Point(0, 60);
            pboxleftmiddle.Name = "pboxleftmiddle";
            pboxleftmiddle.Size = new Size(60, 484);
            pboxleftmiddle.TabIndex = 19;
            pboxleftmiddle.TabStop = false;
            // 
            // pnlbottommiddle
            // 
            pnlbottommiddle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            pnlbottommiddle.Controls.Add(btnThum);
            pnlbottommiddle.Controls.Add(btnSave);
            pnlbottommiddle.Controls.Add(btnList);
            pnlbottommiddle.Controls.Add(btnClear);
            pnlbottommiddle.Controls.Add(btnClearchar);
            pnlbottommiddle.Controls.Add(pboxBbList);
            pnlbottommiddle.Controls.Add(pboxSave);
            pnlbottommiddle.Controls.Add(btnrule);
            pnlbottommiddle.Controls.Add(btnsanjiao);
            pnlbottommiddle.Controls.Add(btnliangjiaoqi);
            pnlbottommiddle.Controls.Add(btnpen);
            pnlbottommiddle.Controls.Add(btnbanca);
            pnlbottommiddle.Location = new Point(60, 504);
            pnlbottommiddle.Name = "pnlbottommiddle";
            pnlbottommiddle.Size = new Size(646, 100);
            pnlbottommiddle.TabIndex = 20;
            // 
            // btnThum
            // 
            btnThum.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnThum.BackColor = Color.Transparent;
            btnThum.Cursor = Cursors.Hand;
            btnThum.IsSelected = false;
            btnThum.Location = new Point(573, 4);
            btnThum.Name = "btnThum";
            btnThum.Size = new Size(73, 73);
            btnThum.TabIndex = 16;
            btnThum.TabStop = false;
            btnThum.Text = "pictureButtonEx2";
            // 
            // btnSave
            // 
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnSave.BackColor = Color.Transparent;
            btnSave.Cursor = Cursors.Hand;
            btnSave.IsSelected = false;
            btnSave.Location = new Point(446, 7);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(64, 68);
            btnSave.TabIndex = 15;
            btnSave.TabStop = false;
            btnSave.Text = "pictureButtonEx2";
            // 
            // btnList
            // 
            btnList.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnList.BackColor = Color.Transparent;
            btnList.Cursor = Cursors.Hand;
            btnList.IsSelected = false;
            btnList.Location = new Point(510, 4);
            btnList.Name = "btnList";
            btnList.Size = new Size(67, 71);
            btnList.TabIndex = 14;
            btnList.TabStop = false;
            // 
            // btnClear
            // 
            btnClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnClear.BackColor = Color.Transparent;
            btnClear.Cursor = Cursors.Hand;
            btnClear.IsSelected = false;
            btnClear.Location = new Point(387, -2);
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(59, 83);
            btnClear.TabIndex = 12;
            btnClear.TabStop = false;
            btnClear.Text = "pictureButtonEx2";
            // 
            // btnClearchar
            // 
            btnClearchar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClearchar.DialogResult = DialogResult.None;
            btnClearchar.DisenabledImage = null;
            btnClearchar.DownImage = null;
            btnClearchar.HoverImage = null;
            btnClearchar.Location = new Point(405, 67);
            btnClearchar.Mode = false;
            btnClearchar.Name = "btnClearchar";
            btnClearchar.NormalImage = null;
            btnClearchar.Selected = false;
            btnClearchar.SelectedImage = null;
            btnClearchar.Size = new Size(35, 19);
            btnClearchar.TabIndex = 1;
            btnClearchar.TabStop = false;
            btnClearchar.Text = "pictureButtonEx1";
            btnClearchar.Visible = false;
            // 
            // pboxBbList
            // 
            pboxBbList.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pboxBbList.DialogResult = DialogResult.None;
            pboxBbList.DisenabledImage = null;
            pboxBbList.DownImage = null;
            pboxBbList.HoverImage = null;
            pboxBbList.Location = new Point(560, 46);
            pboxBbList.Mode = false;
            pboxBbList.Name = "pboxBbList";
            pboxBbList.NormalImage = null;
            pboxBbList.Selected = false;
            pboxBbList.SelectedImage = null;
            pboxBbList.Size = new Size(35, 19);
            pboxBbList.TabIndex = 9;
            pboxBbList.TabStop = false;
            pboxBbList.Text = "列表";
            pboxBbList.Visible = false;
            // 
            // pboxSave
            // 
            pboxSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pboxSave.DialogResult = DialogResult.None;
            pboxSave.DisenabledImage = null;
            pboxSave.DownImage = null;
            pboxSave.HoverImage = null;
            pboxSave.Location = new Point(579, 21);
            pboxSave.Mode = false;
            pboxSave.Name = "pboxSave";
            pboxSave.NormalImage = null;
            pboxSave.Selected = false;
            pboxSave.SelectedImage = null;
            pboxSave.Size = new Size(35, 19);
            pboxSave.TabIndex = 7;
            pboxSave.TabStop = false;
            pboxSave.Text = "保存";
            pboxSave.Visible = false;
            // 
            // btnrule
            // 
            btnrule.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnrule.BackColor = Color.Transparent;
            btnrule.Cursor = Cursors.Hand;
            btnrule.IsSelected = false;
            btnrule.Location = new Point(131, 29);
            btnrule.Name = "btnrule";
            btnrule.Size = new Size(88, 46);
            btnrule.TabIndex = 4;
            btnrule.TabStop = false;
            btnrule.Text = "pictureButtonEx1";
            // 
            // btnsanjiao
            // 
            btnsanjiao.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnsanjiao.BackColor = Color.Transparent;
            btnsanjiao.Cursor = Cursors.Hand;
            btnsanjiao.IsSelected = false;
            btnsanjiao.Location = new Point(219, 9);
            btnsanjiao.Name = "btnsanjiao";
            btnsanjiao.Size = new Size(78, 66);
            btnsanjiao.TabIndex = 5;
            btnsanjiao.TabStop = false;
            btnsanjiao.Text = "pictureButtonEx2";
            // 
            // btnliangjiaoqi
            // 
            btnliangjiaoqi.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnliangjiaoqi.BackColor = Color.Transparent;
            btnliangjiaoqi.Cursor = Cursors.Hand;
            btnliangjiaoqi.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            btnliangjiaoqi.IsSelected = false;
            btnliangjiaoqi.Location = new Point(297, 15);
            btnliangjiaoqi.Name = "btnliangjiaoqi";
            btnliangjiaoqi.Size = new Size(90, 60);
            btnliangjiaoqi.TabIndex = 6;
            btnliangjiaoqi.TabStop = false;
            btnliangjiaoqi.Text = "pictureButtonEx3";
            // 
            // btnpen
            // 
            btnpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnpen.BackColor = Color.Transparent;
            btnpen.Cursor = Cursors.Hand;
            btnpen.DialogResult = DialogResult.None;
            btnpen.DisenabledImage = null;
            btnpen.DownImage = null;
            btnpen.HoverImage = null;
            btnpen.Location = new Point(79, 39);
            btnpen.Mode = false;
            btnpen.Name = "btnpen";
            btnpen.NormalImage = null;
            btnpen.Selected = false;
            btnpen.SelectedImage = null;
            btnpen.Size = new Size(53, 37);
            btnpen.TabIndex = 3;
            btnpen.TabStop = false;
            // 
            // btnbanca
            // 
            btnbanca.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnbanca.BackColor = Color.Transparent;
            btnbanca.Cursor = Cursors.Hand;
            btnbanca.DialogResult = DialogResult.None;
            btnbanca.DisenabledImage = null;
            btnbanca.DownImage = null;
            btnbanca.HoverImage = null;
            btnbanca.Location = new Point(1, 18);
            btnbanca.Mode = false;
            btnbanca.Name = "btnbanca";
            btnbanca.NormalImage = null;
            btnbanca.Selected = false;
            btnbanca.SelectedImage = null;
            btnbanca.Size = new Size(78, 64);
            btnbanca.TabIndex = 2;
            btnbanca.TabStop = false;
            // 
            // pnlFanYe
            // 
            pnlFanYe.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pnlFanYe.BackColor = Color.FromArgb(58, 114, 93);
            pnlFanYe.Controls.Add(btnnext);
            pnlFanYe.Controls.Add(btnPro);
            pnlFanYe.Location = new Point(798, 388);
            pnlFanYe.Name = "pnlFanYe";
            pnlFanYe.Size = new Size(58, 114);
            pnlFanYe.TabIndex = 22;
            // 
            // btnnext
            // 
            btnnext.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnnext.BackColor = Color.FromArgb(58, 114, 93);
            btnnext.Cursor = Cursors.Hand;
            btnnext.DialogResult = DialogResult.None;
            btnnext.DisenabledImage = null;
            btnnext.DownImage = null;
            btnnext.HoverImage = null;
            btnnext.Location = new Point(14, 65);
            btnnext.Mode = false;
            btnnext.Name = "btnnext";
            btnnext.NormalImage = null;
            btnnext.Selected = false;
            btnnext.SelectedImage = null;
            btnnext.Size = new Size(30, 30);
            btnnext.TabIndex = 17;
            btnnext.TabStop = false;
            // 
            // btnPro
            // 
            btnPro.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnPro.BackColor = Color.FromArgb(58, 114, 93);
            btnPro.Cursor = Cursors.Hand;
            btnPro.DialogResult = DialogResult.None;
            btnPro.DisenabledImage = null;
            btnPro.DownImage = null;
            btnPro.HoverImage = null;
            btnPro.Location = new Point(14, 16);
            btnPro.Mode = false;
            btnPro.Name = "btnPro";
            btnPro.NormalImage = null;
            btnPro.Selected = false;
            btnPro.SelectedImage = null;
            btnPro.Size = new Size(30, 30);
            btnPro.TabIndex = 16;
            btnPro.TabStop = false;
            // 
            // pnlFanYeLeft
            // 
            pnlFanYeLeft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            pnlFanYeLeft.BackColor = Color.FromArgb(58, 114, 93);
            pnlFanYeLeft.Controls.Add(btnnextLeft);
            pnlFanYeLeft.Controls.Add(btnProLeft);
            pnlFanYeLeft.Location = new Point(45, 388);
            pnlFanYeLeft.Name = "pnlFanYeLeft";
            pnlFanYeLeft.Size = new Size(58, 114);
            pnlFanYeLeft.TabIndex = 22;
            // 
            // btnnextLeft
            // 
            btnnextLeft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnnextLeft.BackColor = Color.FromArgb(58, 114, 93);
            btnnextLeft.Cursor = Cursors.Hand;
            btnnextLeft.DialogResult = DialogResult.None;
            btnnextLeft.DisenabledImage = null;
            btnnextLeft.DownImage = null;
            btnnextLeft.HoverImage = null;
            btnnextLeft.Location = new Point(14, 65);
            btnnextLeft.Mode = false;
            btnnextLeft.Name = "btnnextLeft";
            btnnextLeft.NormalImage = null;
            btnnextLeft.Selected = false;
            btnnextLeft.SelectedImage = null;
            btnnextLeft.Size = new Size(30, 30);
            btnnextLeft.TabIndex = 17;
            btnnextLeft.TabStop = false;
            // 
            // btnProLeft
            // 
            btnProLeft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnProLeft.BackColor = Color.FromArgb(58, 114, 93);
            btnProLeft.Cursor = Cursors.Hand;
            btnProLeft.DialogResult = DialogResult.None;
            btnProLeft.DisenabledImage = null;
            btnProLeft.DownImage = null;
            btnProLeft.HoverImage = null;
            btnProLeft.Location = new Point(14, 16);
            btnProLeft.Mode = false;
            btnProLeft.Name = "btnProLeft";
            btnProLeft.NormalImage = null;
            btnProLeft.Selected = false;
            btnProLeft.SelectedImage = null;
            btnProLeft.Size = new Size(30, 30);
            btnProLeft.TabIndex = 16;
            btnProLeft.TabStop = false;
            // 
            // pnlcontent
            // 
            pnlcontent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlcontent.Controls.Add(pnlbottommiddle);
            pnlcontent.Controls.Add(_mainpnl);
            pnlcontent.Controls.Add(panel1);
            pnlcontent.Controls.Add(pboxbottomright);
            pnlcontent.Controls.Add(pboxTopleft);
            pnlcontent.Controls.Add(pboxrightmiddle);
            pnlcontent.Controls.Add(pboxTopmiddle);
            pnlcontent.Controls.Add(pboxTopright);
            pnlcontent.Controls.Add(pboxbottomleft);
            pnlcontent.Controls.Add(pboxleftmiddle);
            pnlcontent.Location = new Point(0, 0);
            pnlcontent.Name = "pnlcontent";
            pnlcontent.Size = new Size(900, 600);
            pnlcontent.TabIndex = 23;
            // 
            // pnlThum
            // 
            pnlThum.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            pnlThum.BackColor = Color.FromArgb(58, 114, 93);
            pnlThum.Controls.Add(pboxbottom);
            pnlThum.Controls.Add(pboxright);
            pnlThum.Location = new Point(33, 51);
            pnlThum.Name = "pnlThum";
            pnlThum.Size = new Size(146, 450);
            pnlThum.TabIndex = 23;
            pnlThum.Visible = false;
            // 
            // pboxbottom
            // 
            pboxbottom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pboxbottom.Location = new Point(3, 443);
            pboxbottom.Name = "pboxbottom";
            pboxbottom.Size = new Size(139, 6);
            pboxbottom.SizeMode = PictureBoxSizeMode.StretchImage;
            pboxbottom.TabIndex = 6;
            pboxbottom.TabStop = false;
            // 
            // pboxright
            // 
            pboxright.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            pboxright.Location = new Point(140, 5);
            pboxright.Name = "pboxright";
            pboxright.Size = new Size(6, 430);
            pboxright.SizeMode = PictureBoxSizeMode.StretchImage;
            pboxright.TabIndex = 5;
            pboxright.TabStop = false;
            // 
            // pictureButtonEx6
            // 
            pictureButtonEx6.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pictureButtonEx6.DialogResult = DialogResult.None;
            pictureButtonEx6.DisenabledImage = null;
            pictureButtonEx6.DownImage = null;
            pictureButtonEx6.HoverImage = null;
            pictureButtonEx6.Location = new Point(729, 427);
            pictureButtonEx6.Mode = false;
            pictureButtonEx6.Name = "pictureButtonEx6";
            pictureButtonEx6.NormalImage = null;
            pictureButtonEx6.Selected = false;
            pictureButtonEx6.SelectedImage = null;
            pictureButtonEx6.Size = new Size(35, 19);
            pictureButtonEx6.TabIndex = 12;
            pictureButtonEx6.TabStop = false;
            pictureButtonEx6.Text = "下一页";
            // 
            // pictureButtonEx5
            // 
            pictureButtonEx5.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pictureButtonEx5.DialogResult = DialogResult.None;
            pictureButtonEx5.DisenabledImage = null;
            pictureButtonEx5.DownImage = null;
            pictureButtonEx5.HoverImage = null;
            pictureButtonEx5.Location = new Point(729, 480);
            pictureButtonEx5.Mode = false;
            pictureButtonEx5.Name = "pictureButtonEx5";
            pictureButtonEx5.NormalImage = null;
            pictureButtonEx5.Selected = false;
            pictureButtonEx5.SelectedImage = null;
            pictureButtonEx5.Size = new Size(35, 19);
            pictureButtonEx5.TabIndex = 12;
            pictureButtonEx5.TabStop = false;
            pictureButtonEx5.Text = "上一页";
            // 
            // _pboxCurrer
            // 
            _pboxCurrer.BackColor = Color.Transparent;
            _pboxCurrer.Location = new Point(133, 136);
            _pboxCurrer.Name = "_pboxCurrer";
            _pboxCurrer.Size = new Size(174, 174);
            _pboxCurrer.TabIndex = 23;
            _pboxCurrer.TabStop = false;
            _pboxCurrer.Visible = false;
            // 
            // _mainpnl
            // 
            _mainpnl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _mainpnl.BackColor = Color.FromArgb(58, 114, 93);
            _mainpnl.BackgroundImageLayout = ImageLayout.Stretch;
            _mainpnl.Controls.Add(label1);
            _mainpnl.Location = new Point(34, 48);
            _mainpnl.Name = "_mainpnl";
            _mainpnl.Size = new Size(827, 509);
            _mainpnl.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(670, 495);
            label1.Name = "label1";
            label1.Size = new Size(41, 12);
            label1.TabIndex = 0;
            label1.Text = "label1";
            // 
            // FrmBlackbord
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(58, 114, 93);
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(900, 600);
            Controls.Add(_pboxCurrer);
            Controls.Add(pnlThum);
            Controls.Add(pnlFanYe);
            Controls.Add(pnlFanYeLeft);
            Controls.Add(pnlcontent);
            Controls.Add(pictureButtonEx6);
            Controls.Add(pictureButtonEx5);
            DoubleBuffered = true;
            Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            FormBorderStyle = FormBorderStyle.None;
            MinimumSize = new Size(900, 600);
            Name = "FrmBlackbord";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "黑板";
            WindowState = FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(pboxbottomright)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pboxrightmiddle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pboxTopright)).EndInit();
            panel1.ResumeLayout(false);
            pnlclose.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(btnNormal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pbtnmin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pboxTopleft)).EndInit();
            pboxTopmiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pboxbottomleft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pboxleftmiddle)).EndInit();
            pnlbottommiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(btnClearchar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pboxBbList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pboxSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnbanca)).EndInit();
            pnlFanYe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(btnnext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnPro)).EndInit();
            pnlFanYeLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(btnnextLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnProLeft)).EndInit();
            pnlcontent.ResumeLayout(false);
            pnlThum.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pboxbottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pboxright)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureButtonEx6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureButtonEx5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pboxCurrer)).EndInit();
            _mainpnl.ResumeLayout(false);
            _mainpnl.PerformLayout();
            ResumeLayout(false);
        }
    }
}
