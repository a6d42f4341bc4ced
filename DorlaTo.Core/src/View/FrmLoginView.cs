/*
 * Shows a topmost login window for a LoginViewModel and passes the user's input and the login
 * result between the window and the view model. The constructor builds the controls and chooses
 * branch-specific titles, layout and images through InvokeBranchMethod and
 * XMlHelperForVType.Instance.BranchType. It then subscribes the event handlers. Load styles the
 * window and hides the splash; OnShown binds controls to the view model, fills the account list
 * and preselects the last account. The view model's Logining and Logined events lock the login
 * button and then close the form with a DialogResult or show an error. On dispose, images are
 * released and the handlers added in RegisterEvent are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Res;
using DorlaTo.Model;
using DorlaTo.Model.Database;
using DorlaTo.Core.VModel;
using DorlaTo.Common.XmlHelper;
using System.ComponentModel;
using DorlaTo.Book.CustomControl;
using System.Drawing;
using System.Linq.Expressions;
using DorlaTo.Common.Global;
using DorlaTo.Common.Controls.CustomCombox;
using DorlaTo.Platform.Util;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Platform.Core.App;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Miscellaneous;



namespace DorlaTo.Core.View
{
    /// <summary>
    /// lblTitle, pnlTitle, pnlButtons, btnMax, ViewModel and CommandManager come from
    /// LoginViewDesign. The constructor hands the view model to that base before any control of
    /// this class exists.
    /// </summary>
    public class FrmLoginView : LoginViewDesign
    {
        //自测测评的密码提示标签，动态生成
        private Label lblpasswordmsg;
        /// <summary>
        /// Filled in BindingCombox after the form is shown, with accounts already trimmed at the
        /// first dot; it stays null before that or when the repository returns none.
        /// </summary>
        private IEnumerable<app_user> users;
        /// <summary>
        /// Created in InitializeComponent, where regionBuilder1 is constructed with it;
        /// Dispose(bool) disposes it.
        /// </summary>
        private IContainer components;

        #region 重写注册ShowWithActive
        //显示窗口，不激活，不获得焦点，台式机有效
        private const int TOPMOST = 8;

        /// <summary>
        /// WinForms reads CreateParams when the window handle is created, so the topmost style
        /// belongs to the window from creation rather than being applied afterwards.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 8 is the Win32 WS_EX_TOPMOST extended style, so the window is created above
                // non-topmost windows.
                cp.ExStyle |= TOPMOST;

                return cp;
            }
        }

        /// <summary>
        /// Returning true shows the form without taking activation or focus from the active window.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 窗体按照ShowWithActivation=false格式化显示
        /// </summary>
        protected virtual void ShowTopMost()
        {
            //设置窗口可见性
            if (WindowState == FormWindowState.Minimized)
            {
                // A minimized form is restored first. Making it visible and toggling TopMost does
                // not by itself take it out of the minimized state.
                WindowState = FormWindowState.Normal;
            }
            this.Visible = true;
            // Setting TopMost to true and then back to its previous value raises the window in the
            // z-order while leaving the property unchanged.
            bool topMost = this.TopMost;
            this.TopMost = true;
            this.TopMost = topMost;
        }

        /// <summary>
        /// NativeMethods.WM_SHOWME restores and raises the window through ShowTopMost. Every other
        /// message goes through the normal window procedure.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // This custom message is handled entirely here and is not passed to the base window
            // procedure.
            if (m.Msg == NativeMethods.WM_SHOWME)
            {
                //将主窗口移动到最上层
                ShowTopMost();
                return;
            }
            base.WndProc(ref m);
        }
        #endregion
        /// <summary>
        /// Runs last in the constructor, after InitialForm. The pixel shift in SetBtnVisb therefore
        /// also applies to any position that the branch setTitle method has already changed.
        /// </summary>
        private void Setresource()
        {
            SetBtnVisb();
            

        }

        /// <summary>
        /// Reads four product resource values: head-image visibility, a horizontal offset and two
        /// HTML colour strings. FrmLoginView_Load later hides llbActivie unconditionally, so after
        /// loading only picImage keeps the HeadIco_login value.
        /// </summary>
        private void SetBtnVisb()
        {
            bool showHead = GlobalVariant.Instance.ProductProject.Resource.HeadIco_login;
            picImage.Visible = showHead;
            llbActivie.Visible = showHead;

            // Point_login moves every listed control left by that many pixels. A value of 30 moves
            // lblAccount from X 154 to 124, and a negative value moves controls right. The shift
            // adds to the current position, so running this a second time would move the controls
            // again.
            int offset = GlobalVariant.Instance.ProductProject.Resource.Point_login;
            lblAccount.Location = new Point(lblAccount.Location.X - offset, lblAccount.Location.Y);
            lblPassword.Location = new Point(lblPassword.Location.X - offset, lblPassword.Location.Y);
            pnlAccount.Location = new Point(pnlAccount.Location.X - offset, pnlAccount.Location.Y);
            pnlPassword.Location = new Point(pnlPassword.Location.X - offset, pnlPassword.Location.Y);
            llbPassword.Location = new Point(llbPassword.Location.X - offset, llbPassword.Location.Y);
            chkAuto.Location = new Point(chkAuto.Location.X - offset, chkAuto.Location.Y);
            chkPassword.Location = new Point(chkPassword.Location.X - offset, chkPassword.Location.Y);

            // FromHtml accepts strings such as "#1E90FF" or a colour name. One value colours both
            // the link's text and link colour, and one border colour is shared by both input
            // panels.
            llbPassword.ForeColor = ColorTranslator.FromHtml(GlobalVariant.Instance.ProductProject.Resource.lblPasswordColor_login);
            llbPassword.LinkColor = ColorTranslator.FromHtml(GlobalVariant.Instance.ProductProject.Resource.lblPasswordColor_login);
            pnlAccount.BorderColor = ColorTranslator.FromHtml(GlobalVariant.Instance.ProductProject.Resource.bordaccountColor_login);
            pnlPassword.BorderColor = ColorTranslator.FromHtml(GlobalVariant.Instance.ProductProject.Resource.bordaccountColor_login);
        }

        /// <summary>
        /// Uses the "moduleCore" log4net logger for load, account selection, account removal and
        /// window-button messages.
        /// </summary>
        private ILog _logger = log4net.LogManager.GetLogger("moduleCore");

        /// <summary>
        /// The view model goes to the base class and is read here through ViewModel. Each set-up
        /// step below depends on the controls from InitializeComponent, and several depend on the
        /// step before them.
        /// </summary>
        public FrmLoginView(LoginViewModel vm)
            : base(vm)
        {

            // Must come first, because every later step in the constructor reads or changes
            // designer-created controls.
            InitializeComponent();

            // Registers the form and the login and close buttons with ButtonExtension under fixed
            // keys, before any handler is attached.
            RecordRegister();

            // Branch titles, layout changes and images are applied here, before Setresource shifts
            // the controls; in the designer this step returns early.
            InitialForm();

            // Load is subscribed here, before the form is shown, so FrmLoginView_Load runs on
            // first display.
            RegisterEvent();

            SetDoubleBuffer();

            SetProxyVisible();

            Setresource();


        }
        private void SetProxyVisible()
        {
            // Hidden unless the proxyEnable setting is true; a missing key counts as false.
            btnProxy.Visible = ConfigAppSettingsHelper.GetBooleanValue("proxyEnable", false);
        }

        /// <summary>
        /// Runs once the form is disposed. Images are cleared first, then RemoveEvent removes every
        /// handler, including this one.
        /// </summary>
        private void FrmLoginView_Disposed(object sender, EventArgs e)
        {
            DisposeImage();

            RemoveEvent();
        }

        /// <summary>
        /// Runs once before the form first appears. It restyles controls that the designer and
        /// InitialForm set up and resets the error area.
        /// </summary>
        private void FrmLoginView_Load(object sender, EventArgs e)
        {

            _logger.Info("显示登录窗体开始");

            btnLogin.BackColor = System.Drawing.Color.FromArgb(90, 184, 238);
            lblTitle.Visible = false;//若不在此隐藏，表格切换时登录界面原标题会出现一下
            llbActivie.Visible = false;
            llbRegister.Visible = false;
            lblTitle.BackColor = System.Drawing.Color.FromArgb(0, 139, 255);
            // The product resource colour replaces the fixed blue assigned at the top of this
            // method.
            btnLogin.BackColor = ColorTranslator.FromHtml(DorlaTo.Common.Global.GlobalVariant.Instance.ProductProject.Resource.btnloginColor_login);
            // The corners are drawn with a radius of 8 instead of the designer's 16.
            curvedPanel1.LowerLeftCornerRadius = 8;
            curvedPanel1.LowerRightCornerRadius = 8;
            curvedPanel1.UpperLeftCornerRadius = 8;
            curvedPanel1.UpperRightCornerRadius = 8;
            // Builds the window icon from a bitmap resource through its icon handle.
            Icon = Icon.FromHandle(ImageResource.core_setup_logo.GetHicon());
            // The designer gives lblError a sample message, so it is hidden and emptied before the
            // user sees the form.
            lblError.Visible = false;
            lblError.Text = "";



            cmbAccount.SetFocus();

            // The splash goes away once the login form is ready; ViewModel_Logined shows it again
            // after a successful login.
            ViewModel.HideSplash();

            // ShowWithoutActivation is true, so the form does not come forward by itself;
            // ShowTopMost restores and raises it.
            ShowTopMost();

            _logger.Info("显示登录窗体完成");
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The bindings and the account list are loaded only once the window has been shown, so
            // the repository query does not delay the first paint.
            BindingAction();
        }

        private void BindingAction()
        {
            // The bindings are set up before the combo is filled. They already exist when
            // BindingLoginUser writes the account, the password and the check boxes.
            BindingAsyc();

            BindingCombox();

            // Must run after BindingCombox, because GetLoginUser searches the users list that
            // BindingCombox fills; in the reverse order no saved account would ever be found.
            BindingLoginUser();
        }
     
        #region 找回密码分支方法
        /// <summary>
        /// Which ShowZhaoMIMa variant is used depends on the product project. This class never
        /// calls the suffixed variants directly, so their names must stay as they are.
        /// </summary>
        private void ShowZhaoMIMaMethod()
        {
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "ShowZhaoMIMa");
        }

        /// <summary>
        /// Default variant: a click on the recovery link runs the view model's passwordClick
        /// command.
        /// </summary>
        private void ShowZhaoMIMa()
        {
            this.CommandManager.Bind(this.ViewModel.passwordClick, llbPassword, "Click");
        }

        private void ShowZhaoMIMa_belrotro()
        {
            this.CommandManager.Bind(this.ViewModel.passwordClick, llbPassword, "Click");
        }

        /// <summary>
        /// The two test branches open the target stored in the alvoriozhaimima app setting through
        /// the shell instead of running a view model command.
        /// </summary>
        private void ShowZhaoMIMa_alvorioselftest()
        {
            //使用新的找回密码的链接
            llbPassword.Click += new EventHandler(llbPassword_Click);
        }

        private void ShowZhaoMIMa_alvorioteachtest()
        {
            //使用新的找回密码的链接
            llbPassword.Click += new EventHandler(llbPassword_Click);
        }

        private void llbPassword_Click(object sender, EventArgs e)
        {
            // Process.Start passes the configured string to the shell, which opens it with
            // whatever handler is registered for it.
            System.Diagnostics.Process.Start(DorlaTo.Common.CharHelper.ConfigAppSettingsHelper.GetStringValue("alvoriozhaimima", ""));
        }
        #endregion
        #region 原来的root分支方法
        /// <summary>
        /// As with ShowZhaoMIMa, the suffixed setTitle methods have no direct callers here, so keep
        /// their names unchanged.
        /// </summary>
        private void setTitleMethod()
        {
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "setTitle");
        }

        /// <summary>
        /// Chooses the title text from BranchType and writes the same string to lblTitle and to the
        /// window caption; an unknown branch gets the V3 title.
        /// </summary>
        private void setTitle()
        {
            if (XMlHelperForVType.Instance.BranchType == "gardetro")
            {
                lblTitle.Text = "星辰优课智慧教学系统";
                this.Text = "星辰优课智慧教学系统";
            }
            else if (XMlHelperForVType.Instance.BranchType == "common4x")
            {
                lblTitle.Text = "优课智慧教学系统";
                this.Text = "优课智慧教学系统";
            }
            else if (XMlHelperForVType.Instance.BranchType == "caldario")
            {
                lblTitle.Text = "数字化教学应用系统";
                this.Text = "数字化教学应用系统";
                // The caldario branch also hides the password recovery link.
                this.llbPassword.Visible = false;
            }
            else if (XMlHelperForVType.Instance.BranchType == "cysavel")
            {
                lblTitle.Text = "启明优课智慧教学系统";
                this.Text = "启明优课智慧教学系统";
            }
            else
            {
                lblTitle.Text = "优课智慧教学系统V3";
                this.Text = "优课智慧教学系统V3";
            }
        }

        /// <summary>
        /// Teach-test layout: the labels are hidden and a prompt inside the account combo takes
        /// their place. The fields are whitened and widened, and ShowPasswordMsg adds a password
        /// placeholder.
        /// </summary>
        private void setTitle_alvorioteachtest()
        {
            lblTitle.Text = "优课教学测评系统";
            this.Text = "优课教学测评系统";
            //隐藏账号、密码标签
            lblAccount.Visible = false;
            lblPassword.Visible = false;

            // content is the combo's prompt text; this value replaces the designer's longer
            // prompt.
            cmbAccount.content = "账号";
            

            //颜色与位置调整
            pnlAccount.BackColor = Color.White;
            pnlPassword.BackColor = Color.White;
            txtPassword.BackColor = Color.White;
            cmbAccount.BackColor = Color.White;

            // The widths grow before ShowPasswordMsg runs, so the placeholder label sized from
            // cmbAccount picks up the extra 20 pixels.
            pnlAccount.Size = new Size(200, 26);
            pnlPassword.Size = new Size(200, 26);
            cmbAccount.Width += 20;
            txtPassword.Width += 20;

            // Keeps the recovery link beside the widened fields. SetBtnVisb later subtracts the
            // Point_login offset from this new position.
            llbPassword.Location = new Point(llbPassword.Location.X + 20, llbPassword.Location.Y);



            ShowPasswordMsg();


        }
        /// <summary>
        /// Follows the same layout steps as setTitle_alvorioteachtest; only the title text differs.
        /// </summary>
        private void setTitle_alvorioselftest()
        {
            lblTitle.Text = "优课学习自测系统";
            this.Text = "优课学习自测系统";
            //隐藏账号、密码标签
            lblAccount.Visible = false;
            lblPassword.Visible = false;

            cmbAccount.content = "账号";


            //颜色与位置调整
            pnlAccount.BackColor = Color.White;
            pnlPassword.BackColor = Color.White;
            txtPassword.BackColor = Color.White;
            cmbAccount.BackColor = Color.White;

            pnlAccount.Size = new Size(200, 26);
            pnlPassword.Size = new Size(200, 26);
            cmbAccount.Width += 20;
            txtPassword.Width += 20;

            llbPassword.Location = new Point(llbPassword.Location.X + 20, llbPassword.Location.Y);



            ShowPasswordMsg();


        }

        #endregion
        /// <summary>
        /// 自测测评 密码提示
        /// </summary>
        private void ShowPasswordMsg()
        {

            // Only the two test-branch setTitle methods create this label. In every other branch
            // lblpasswordmsg stays null, which BindingLoginUser checks before using it.
            lblpasswordmsg = new Label();
            lblpasswordmsg.AutoSize = false;
            lblpasswordmsg.Visible = false;
            // Sized from cmbAccount so the placeholder lines up with the account field; it sits
            // inside pnlPassword at (1,6) over the text box.
            lblpasswordmsg.Size = new Size(cmbAccount.Width, cmbAccount.Height - 5);
            lblpasswordmsg.Text = "密码";
            lblpasswordmsg.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            // The light grey text marks the label as a placeholder rather than entered text.
            lblpasswordmsg.ForeColor = System.Drawing.Color.FromArgb(184, 184, 184);
            lblpasswordmsg.Location = new System.Drawing.Point(1, 6);
            lblpasswordmsg.Click += lblpasswordmsg_Click;
            pnlPassword.Controls.Add(lblpasswordmsg);

            // With these handlers, an empty password box is swapped for the placeholder both while
            // the user types and when focus leaves.
            txtPassword.TextChanged += txtPassword_TextChanged;
            txtPassword.LostFocus += txtPassword_LostFocus;




        }

        void txtPassword_LostFocus(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty here, so a password of spaces still shows the
            // placeholder and hides the box.
            if (string.IsNullOrEmpty(txtPassword.Text.Trim()))
            {
                lblpasswordmsg.Visible = true;
                txtPassword.Visible = false;
            }
            else
            {
                txtPassword.Visible = true;
                lblpasswordmsg.Visible = false;
            }
        }

        /// <summary>
        /// Also runs when code sets the text. A remembered password filled in brings the box back,
        /// and clearing the password on an account change brings the placeholder back.
        /// </summary>
        void txtPassword_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtPassword.Text.Trim()))
            {
                lblpasswordmsg.Visible = true;
                txtPassword.Visible = false;
            }
            else
            {
                txtPassword.Visible = true;
                lblpasswordmsg.Visible = false;
            }
        }

        void lblpasswordmsg_Click(object sender, EventArgs e)
        {
            // Clicking the placeholder is the only way back to the hidden text box when the
            // password is empty.
            lblpasswordmsg.Visible = false;
            txtPassword.Visible = true;
        }


        /// <summary>
        /// Connects the controls to the view model: the text and check box values through
        /// ViewModel.Bind, and the link and button clicks through CommandManager. The recovery link
        /// is wired here too, through ShowZhaoMIMaMethod.
        /// </summary>
        private void BindingAsyc()
        {

            cmbAccount.SetBinding(ViewModel);

            // SaveLastAccount later stores ViewModel.Account, so the account written to the config
            // is the one bound from this combo.
            ViewModel.Bind(cmbAccount, t => t.TextValue, vm => vm.Account);

            ViewModel.Bind(txtPassword, t => t.Text, vm => vm.Password);

            ViewModel.Bind(chkAuto, t => t.Checked, vm => vm.Auto);

            ViewModel.Bind(chkPassword, t => t.Checked, vm => vm.RemberPassword);

            this.CommandManager.Bind(this.ViewModel.loginClick, btnLogin, "Click");

            this.CommandManager.Bind(this.ViewModel.registerClick, llbRegister, "Click");

            ShowZhaoMIMaMethod();


            this.CommandManager.Bind(this.ViewModel.activieClick, this.llbActivie, "Click");
        }

        private void SetDoubleBuffer()
        {
            // DoubleBuffer takes effect only together with UserPaint and AllPaintingInWmPaint, so
            // these three flags are set together.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            this.SetStyle(ControlStyles.UserPaint, true);

            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Sets images, the combo look and the window size, then the branch title. A branch method
        /// can therefore override any of these, as the test branches do with the panel sizes.
        /// </summary>
        private void InitialForm()
        {
            // In the designer the method returns before loading images and running branch lookups,
            // so the form can still open there.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                
                return;
            }
            InitialImage();

            pnlButtons.Visible = false;//隐藏标题栏的关闭最大化等按钮
            lblTitle.Visible = true;

            // With 26-pixel items, a 150-pixel drop-down shows about five full rows. This replaces
            // the designer values of 300 and 30.
            cmbAccount.DropDownHeight = 150;

            cmbAccount.ItemHeight = 26;

            cmbAccount.ItemPadding = new Padding(2, 1, 2, 1);

            cmbAccount.SelectItemHeight = 36;

            cmbAccount.SelectColor = Color.FromArgb(2, 138, 224);

            cmbAccount.OwnerControl = pnlAccount;

            // This replaces the designer client size of 452 by 300 with a fixed outer size.
            this.Size = new Size(460, 310);

            // The product project picks which setTitle variant runs. lblTitle.Text, read on the
            // next line, holds whatever title that variant set.
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "setTitle");
            // Only the label text passes through ReviseTitle; the window caption keeps the text
            // set by the branch.
            lblTitle.Text = TitleHelper.ReviseTitle(lblTitle.Text);
        }

        /// <summary>
        /// Fills the account drop-down from the repository. It runs from OnShown, so the list stays
        /// empty until the window is on screen; a null result leaves users null and the combo
        /// empty.
        /// </summary>
        private void BindingCombox()
        {
            users = ViewModel.Repository.GetUsersByCriteria(null);

            if (users != null)
            {
                foreach (var user in users)
                {
                    // Trimming changes the account on the loaded user objects themselves, so
                    // GetLoginUser, the removal check and the drop-down all compare against the
                    // part before the first dot. For example, "stu01.K7" becomes "stu01", and an
                    // account without a dot stays as it is.
                    if(user.account.Contains("."))//由于用户账号是后面.C0C0E0的形式。只获取.之前的为列表中的账号
                        user.account = user.account.Substring(0, user.account.IndexOf("."));
                    // The app_user is stored as the item's tag. The selection and removal handlers
                    // read it back from e.Tag as an app_user.
                    cmbAccount.AddItem(user.id, user.Image, user.account, user, null, null);
                }
            }
        }

        /// <summary>
        /// 绑定登录的用户
        /// </summary>
        private void BindingLoginUser()
        {
            // Shows the already logged-in GlobalVariant.Instance.User if there is one. Otherwise
            // it shows the list entry that matches SystemConfig's last login account.
            app_user user = GlobalVariant.Instance.User;

            if (user == null)
            {
                // The auto-login and remember-password boxes are enabled only when no user is
                // logged in yet; the other path leaves them as they are.
                chkAuto.Enabled = true;

                chkPassword.Enabled = true;

                user = ViewModel.LastLogingUser;//自动登录时的获取最后登录的用户

                // Looks up the list entry whose trimmed account equals
                // SystemConfig.LastLoginUserAccount.
                user = GetLoginUser();

                if (user != null)
                {
                    BindingLoginUser(user);
                }
                else if (lblpasswordmsg != null && string.IsNullOrEmpty(txtPassword.Text.Trim()))//显示自测测评的密码框
                {
                    // With no matching user and an empty box, the test branches start with the
                    // placeholder showing instead of the text box.
                    lblpasswordmsg.Visible = true;
                    txtPassword.Visible = false;
                }

            }
            else
            {
                BindingLoginUser(user);
            }
        }

        private app_user GetLoginUser()
        {
            if (users != null)
            {
                foreach (var user in users)
                {
                    // Returns the first exact match on the trimmed account, or null when the list
                    // is null or nothing matches.
                    if (user.account == GlobalVariant.Instance.SystemConfig.LastLoginUserAccount)
                    {
                        return user;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Fills the account, the avatar, the check boxes and, when remembered, the password for
        /// one user; a null user changes nothing.
        /// </summary>
        private void BindingLoginUser(app_user user)
        {
            if (user == null)
            {
                return;
            }

            // The last account from the system config wins; the user's own account is used only
            // when that value is missing or empty.
            if (GlobalVariant.Instance.SystemConfig != null)
            {
                cmbAccount.TextValue = GlobalVariant.Instance.SystemConfig.LastLoginUserAccount;
            }


            if (string.IsNullOrEmpty(cmbAccount.TextValue))
            {
                cmbAccount.TextValue = user.account;
            }

            picImage.SetImage(t => t.Image, user.Image);

            // This method can only turn chkAuto on; a false flag leaves the box as it was.
            if (user.auto_login.FromDatabaseLong())
            {
                chkAuto.Checked = true;
            }

            // The stored password is decrypted into the box only when the user's remember flag is
            // set; otherwise the box keeps its text.
            if (user.remember_password.FromDatabaseLong())
            {
                //解密密码
                txtPassword.Text = LoginViewModel.DecropyPassword(user.password);

                chkPassword.Checked = true;
            }
        }

        /// <summary>
        /// Handles the result string from the view model's Logined event after each attempt,
        /// whether it succeeded or not.
        /// </summary>
        void ViewModel_Logined(string obj)
        {
            // Logined may be raised off the UI thread; the call is re-posted to the UI thread and
            // this invocation stops, so controls are only touched there.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(ViewModel_Logined), new object[] { obj });
                return;
            }
            // Clears the warning icon from an earlier failed attempt before the new outcome is
            // shown.
            this.pctError.Visible = false;
            this.pctError.SetImage(p => p.Image, null);
            // The view model reports "cancel", "ok", or anything else, which is treated as a login
            // error whose text comes from ErrorMessage.
            if (obj == "cancel")
            {
                DialogResult = DialogResult.Cancel;

                Close();
            }
            else if (obj == "ok")
            {
                // DialogResult is set before Close, so the code that showed the form can read OK,
                // or Cancel in the branch above.
                DialogResult = DialogResult.OK;

                Close();

                // Logged after Close with the login button's name, the current time, the account
                // text from the combo and the address from getLocalIP.
                MyApp.Facade.BusLayer().UserAction.AddUserAction(btnLogin.Name, DateTime.Now, "LoginAccount",
                    new ValueKeyPair("LoginAccountUsername", cmbAccount.TextValue), new ValueKeyPair("LoginIP", getLocalIP()));

                ViewModel.ShowSplash();

                // The saved value is what GetLoginUser matches the next time BindingLoginUser
                // runs.
                SaveLastAccount();
            }
            else
            {
                lblError.Visible = true;

                lblError.Text = ViewModel.ErrorMessage;

                this.pctError.Visible = true;
                this.pctError.SetImage(p => p.Image, global::DorlaTo.Common.Res.ImageResource.core_login_warn);


            }

            // Runs for every outcome, undoing the disable done in ViewModel_Logining. Any new
            // branch that returns early must also re-enable the button, or the login stays locked.
            btnLogin.Enabled = true;
        }

        public string getLocalIP()
        {

            // Resolves the machine's own host name to its address list.
            System.Net.IPAddress[] ipList = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName()).AddressList;

            // Records the first entry of the host's address list as the login IP.
            return ipList[0].ToString();
        }

        private void SaveLastAccount()
        {
            if (GlobalVariant.Instance.SystemConfig != null)
            {
                // Stores ViewModel.Account, which GetLoginUser later compares exactly against the
                // trimmed accounts to preselect this user.
                GlobalVariant.Instance.SystemConfig.LastLoginUserAccount = ViewModel.Account;
            }
        }

        /// <summary>
        /// Handles Logining: clears any earlier error text so it does not stay on screen during the
        /// new attempt.
        /// </summary>
        private void ViewModel_Logining(string obj)
        {
            // Disables the button so a second click cannot start another login while one is
            // running; ViewModel_Logined turns it back on.
            btnLogin.Enabled = false;

            lblError.Visible = false;

            lblError.Text = "";
        }

        /// <summary>
        /// Runs when the user picks a saved account; every field is refilled from the app_user held
        /// as the item's tag.
        /// </summary>
        private void cmbAccount_ItemSelectedChanging(object sender, ComboItemEvnetArgs e)
        {
            app_user user = e.Tag as app_user;

            // The box is cleared first so an account without a remembered password never keeps the
            // previous user's password.
            txtPassword.Text = "";

            cmbAccount.TextValue = user.account;

            // Both boxes follow the stored flags in either direction, unlike BindingLoginUser,
            // which only turns them on.
            chkAuto.Checked = user.auto_login.FromDatabaseLong();

            chkPassword.Checked = user.remember_password.FromDatabaseLong();

            picImage.SetImage(t => t.Image, user.Image);

            // chkPassword was just set from remember_password, so the stored password is decrypted
            // only for users who chose to remember it.
            if (chkPassword.Checked)
            {
                //解密密码
                txtPassword.Text = LoginViewModel.DecropyPassword(user.password);
            }

            _logger.InfoFormat("选择用户:{0}", user.account);
        }

        /// <summary>
        /// Handles cmbAccount.TextContentChanged and reacts only when the account text becomes
        /// empty.
        /// </summary>
        private void cmbAccount_TextChanging(object sender, EventArgs e)
        {
            // An empty account resets the avatar to the default app_user image and clears the
            // password. Non-empty edits leave both unchanged.
            if (cmbAccount.TextValue.Length == 0)
            {
                picImage.SetImage(t => t.Image, new app_user().Image);//没有登录过的账号头像为默认头像

                txtPassword.Text = "";
            }
        }

        /// <summary>
        /// Runs when an account is deleted from the drop-down. The view model removes it from
        /// storage, and the fields are reset if they showed that account.
        /// </summary>
        private void cmbAccount_ItemRemoved(object sender, ComboItemEvnetArgs e)
        {
            app_user user = e.Tag as app_user;

            try
            {
                // A failed removal is only reported in lblError; the fields below are still
                // cleared if they show the removed account.
                ViewModel.RemoveUser(user);
            }
            catch (Exception ex)
            {
                lblError.Visible = true;

                lblError.Text = ex.Message;
            }

            // Compared with the trimmed account, since BindingCombox changed user.account when
            // loading.
            if (user.account == cmbAccount.TextValue)
            {
                cmbAccount.TextValue = "";

                txtPassword.Text = "";

                // Resets to the same default avatar that InitialImage sets, not to the new
                // app_user image used in cmbAccount_TextChanging.
                picImage.SetImage(t => t.Image, global::DorlaTo.Common.Res.ImageResource.core_login_people_1);
            }


            _logger.InfoFormat("删除用户:{0}", user.account);
        }

        #region Form事件

        /// <summary>
        /// Closes with DialogResult.Cancel, the same result the view model's "cancel" outcome
        /// produces.
        /// </summary>
        private void picClose_Click(object sender, EventArgs e)
        {


            _logger.InfoFormat("退出应用程序");

            DialogResult = DialogResult.Cancel;

            Close();
        }

        private void picMin_Click(object sender, EventArgs e)
        {

            _logger.InfoFormat("最小化登录窗体");

            WindowState = FormWindowState.Minimized;
        }
        #endregion

        private void RecordRegister()
        {
            ButtonExtension.FormLifeRecord(this, "FrmLogin");

            ButtonExtension.RegisterTimeRecord(btnLogin, "btnLoginEnable");

            ButtonExtension.RegisterTimeRecord(picClose, "btnLoginCancel");
        }

        /// <summary>
        /// Assigns every skin image: the panel background depends on BranchType and the rest are
        /// the same for all branches. DisposeImage clears the same list, so any image added here
        /// needs a matching null there.
        /// </summary>
        private void InitialImage()
        {
            DebugString("加载login图片资源");

            // Unknown branch types fall back to the same background as "common".
            switch (XMlHelperForVType.Instance.BranchType)
            {
                case "belrotro":
                    curvedPanel1.SetImage(t => t.FillImage, ImageResource.belrotro_sbj);
                    break;
                case "common":
                    curvedPanel1.SetImage(t => t.FillImage, ImageResource.core_login_bj);
                    break;
                case "common4x"://正式班系列
                    curvedPanel1.SetImage(t => t.FillImage, ImageResource.common4x_bj);
                    break;
                case "cysavel":
                    curvedPanel1.SetImage(t => t.FillImage, ImageResource.cysavel_img_core_login_bj);
                    break;
                case "caldario":
                    curvedPanel1.SetImage(t => t.FillImage, ImageResource.caldario_img_core_login_bj);
                    break;
                case "gardetro":
                    curvedPanel1.SetImage(t => t.FillImage, ImageResource.Gardetro_Sbg);
                    break;
                default:
                    curvedPanel1.SetImage(t => t.FillImage, ImageResource.core_login_bj);
                    break;
            }
            
            

            // The default avatar stays until BindingLoginUser or an account selection replaces it.
            picImage.SetImage(t => t.Image, ImageResource.core_login_people_1);

            // Each image button gets a normal, a pushed and a hover image.
            picClose.SetImage(t => t.NormalImage, ImageResource.core_login_close_up);

            picClose.SetImage(t => t.PushedImage, ImageResource.core_login_close_down);

            picClose.SetImage(t => t.HoverImage, ImageResource.core_login_close_over);

            picMin.SetImage(t => t.NormalImage, ImageResource.core_login_min_up);

            picMin.SetImage(t => t.PushedImage, ImageResource.core_login_min_down);

            picMin.SetImage(t => t.HoverImage, ImageResource.core_login_min_over);

            btnLogin.SetImage(t => t.NormalImage, ImageResource.core_main_lod_up);

            btnLogin.SetImage(t => t.DownImage, ImageResource.core_main_lod_down);

            btnLogin.SetImage(t => t.HoverImage, ImageResource.core_main_lod_over);

            btnLogin.SetImage(t => t.SelectedImage, ImageResource.core_main_lod_up);

            cmbAccount.SetImage(t => t.CloseHosverImage, ImageResource.core_login_cmb_close_down);

            cmbAccount.SetImage(t => t.CloseNormalImage, ImageResource.core_login_cmb_close_down);

            cmbAccount.SetImage(t => t.DropDownHosverImage, ImageResource.core_login_cmb_drop_over);

            cmbAccount.SetImage(t => t.DropDownNormalImage, ImageResource.core_login_cmb_drop_down);

            cmbAccount.SetImage(t => t.DropDownUpImage, ImageResource.core_login_cmb_drop_up);
        }

        /// <summary>
        /// Called from the Disposed handler and sets every image slot filled in InitialImage back
        /// to null.
        /// </summary>
        private void DisposeImage()
        {
            DebugString("释放login图片资源");

            // Mirrors the images assigned in InitialImage so the controls release their references
            // when the form is disposed.
            curvedPanel1.SetImage(t => t.FillImage, null);

            picImage.SetImage(t => t.Image, null);

            picClose.SetImage(t => t.NormalImage, null);

            picClose.SetImage(t => t.PushedImage, null);

            picClose.SetImage(t => t.HoverImage, null);

            picMin.SetImage(t => t.NormalImage, null);

            picMin.SetImage(t => t.PushedImage, null);

            picMin.SetImage(t => t.HoverImage, null);

            btnLogin.SetImage(t => t.NormalImage, null);

            btnLogin.SetImage(t => t.DownImage, null);

            btnLogin.SetImage(t => t.HoverImage, null);

            btnLogin.SetImage(t => t.SelectedImage, null);

            cmbAccount.SetImage(t => t.CloseHosverImage, null);

            cmbAccount.SetImage(t => t.CloseNormalImage, null);

            cmbAccount.SetImage(t => t.DropDownHosverImage, null);

            cmbAccount.SetImage(t => t.DropDownNormalImage, null);

            cmbAccount.SetImage(t => t.DropDownUpImage, null);
        }

        /// <summary>
        /// Called once from the constructor. Calling it again would add each handler a second time,
        /// so each one would run twice per event.
        /// </summary>
        private void RegisterEvent()
        {
            // Every subscription here must have a matching removal in RemoveEvent. Otherwise the
            // view model keeps a reference to this form after it is disposed.
            ViewModel.Logining += ViewModel_Logining;

            ViewModel.Logined += ViewModel_Logined;

            this.picClose.Click += picClose_Click;

            this.picMin.Click += picMin_Click;

            this.cmbAccount.ItemSelectedChanging += cmbAccount_ItemSelectedChanging;

            this.cmbAccount.ItemRemoved += cmbAccount_ItemRemoved;

            this.cmbAccount.TextContentChanged += cmbAccount_TextChanging;

            this.Load += FrmLoginView_Load;

            this.Disposed += FrmLoginView_Disposed;
        }

        private void RemoveEvent()
        {
            // Mirrors RegisterEvent; it runs from the Disposed handler, which also unsubscribes
            // itself.
            ViewModel.Logining -= ViewModel_Logining;

            ViewModel.Logined -= ViewModel_Logined;

            this.picClose.Click -= picClose_Click;

            this.picMin.Click -= picMin_Click;

            this.cmbAccount.ItemSelectedChanging -= cmbAccount_ItemSelectedChanging;

            this.cmbAccount.ItemRemoved -= cmbAccount_ItemRemoved;

            this.cmbAccount.TextContentChanged -= cmbAccount_TextChanging;

            this.Load -= FrmLoginView_Load;

            this.Disposed -= FrmLoginView_Disposed;
        }

        private static void DebugString(string str)
        {
        }

        /// <summary>
        /// When called from Dispose() rather than a finalizer, the components container is disposed
        /// before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Visual Studio 生成的代码

        private void button1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Designer layout: all login controls sit inside curvedPanel1 and the two bordered input
        /// panels, and AcceptButton makes Enter click btnLogin. Several values set here are
        /// overridden at runtime: combo heights, padding and form size in InitialForm, corner radii
        /// in Load, and panel sizes in the test branches.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.curvedPanel1 = new Microsoft.Samples.CurvedPanel();
            this.pctError = new System.Windows.Forms.PictureBox();
            this.llbActivie = new System.Windows.Forms.LinkLabel();
            this.btnProxy = new System.Windows.Forms.Button();
            this.picClose = new DorlaTo.Common.Controls.CustomButton.ImageButton();
            this.picMin = new DorlaTo.Common.Controls.CustomButton.ImageButton();
            this.pnlAccount = new DorlaTo.Common.Controls.BorderPanel();
            this.cmbAccount = new DorlaTo.Common.Controls.CustomCombox.StateCombobox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            this.llbPassword = new System.Windows.Forms.LinkLabel();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.lblAccount = new System.Windows.Forms.Label();
            this.chkPassword = new System.Windows.Forms.CheckBox();
            this.btnLogin = new DorlaTo.Common.Controls.CustomButton.ButtonEx();
            this.llbRegister = new System.Windows.Forms.LinkLabel();
            this.lblError = new System.Windows.Forms.Label();
            this.pnlPassword = new DorlaTo.Common.Controls.BorderPanel();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.regionBuilder1 = new Microsoft.Samples.RegionBuilder(this.components);
            this.pnlButtons.SuspendLayout();
            this.curvedPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctError)).BeginInit();
            this.pnlAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.pnlPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(236)))), ((int)(((byte)(254)))));
            this.lblTitle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.Location = new System.Drawing.Point(18, 15);
            this.lblTitle.Size = new System.Drawing.Size(53, 12);
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(236)))), ((int)(((byte)(254)))));
            this.pnlButtons.Location = new System.Drawing.Point(600, 8);
            this.pnlButtons.Visible = false;
            this.btnMax.Visible = false;
            // 
            // curvedPanel1
            // 
            this.curvedPanel1.AddToFormRegion = true;
            this.curvedPanel1.BackColor = System.Drawing.Color.Transparent;
            this.curvedPanel1.BottomMargin = 6;
            this.curvedPanel1.Controls.Add(this.pctError);
            this.curvedPanel1.Controls.Add(this.llbActivie);
            this.curvedPanel1.Controls.Add(this.btnProxy);
            this.curvedPanel1.Controls.Add(this.picClose);
            this.curvedPanel1.Controls.Add(this.picMin);
            this.curvedPanel1.Controls.Add(this.pnlAccount);
            this.curvedPanel1.Controls.Add(this.lblPassword);
            this.curvedPanel1.Controls.Add(this.chkAuto);
            this.curvedPanel1.Controls.Add(this.llbPassword);
            this.curvedPanel1.Controls.Add(this.picImage);
            this.curvedPanel1.Controls.Add(this.lblAccount);
            this.curvedPanel1.Controls.Add(this.chkPassword);
            this.curvedPanel1.Controls.Add(this.btnLogin);
            this.curvedPanel1.Controls.Add(this.llbRegister);
            this.curvedPanel1.Controls.Add(this.lblError);
            this.curvedPanel1.Controls.Add(this.pnlPassword);
            this.curvedPanel1.FillColor = System.Drawing.SystemColors.Control;
            this.curvedPanel1.FillTransparency = 1D;
            this.curvedPanel1.ForeColor = System.Drawing.Color.Gray;
            this.curvedPanel1.FormBehavior = Microsoft.Samples.FormBehaviors.FormMove;
            this.curvedPanel1.Location = new System.Drawing.Point(-1, -1);
            this.curvedPanel1.LowerLeftCornerRadius = 16;
            this.curvedPanel1.LowerRightCornerRadius = 16;
            this.curvedPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.curvedPanel1.Name = "curvedPanel1";
            this.curvedPanel1.RightMargin = 4;
            this.curvedPanel1.Size = new System.Drawing.Size(454, 304);
            this.curvedPanel1.TabIndex = 1;
            this.curvedPanel1.TopMargin = 6;
            this.curvedPanel1.UpperLeftCornerRadius = 16;
            this.curvedPanel1.UpperRightCornerRadius = 16;
            // 
            // pctError
            // 
            this.pctError.Location = new System.Drawing.Point(46, 243);
            this.pctError.Name = "pctError";
            this.pctError.Size = new System.Drawing.Size(34, 34);
            this.pctError.TabIndex = 50;
            this.pctError.TabStop = false;
            this.pctError.Visible = false;
            // 
            // llbActivie
            // 
            this.llbActivie.AutoSize = true;
            this.llbActivie.BackColor = System.Drawing.Color.Transparent;
            this.llbActivie.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.llbActivie.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(107)))), ((int)(((byte)(168)))));
            this.llbActivie.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.llbActivie.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(107)))), ((int)(((byte)(168)))));
            this.llbActivie.Location = new System.Drawing.Point(367, 142);
            this.llbActivie.Name = "llbActivie";
            this.llbActivie.Size = new System.Drawing.Size(53, 12);
            this.llbActivie.TabIndex = 49;
            this.llbActivie.TabStop = true;
            this.llbActivie.Text = "激活帐号";
            this.llbActivie.Visible = false;
            // 
            // btnProxy
            // 
            this.btnProxy.Location = new System.Drawing.Point(83, 269);
            this.btnProxy.Name = "btnProxy";
            this.btnProxy.Size = new System.Drawing.Size(75, 23);
            this.btnProxy.TabIndex = 48;
            this.btnProxy.Text = "代理";
            this.btnProxy.UseVisualStyleBackColor = true;
            this.btnProxy.Visible = false;
            this.btnProxy.Click += new System.EventHandler(this.button1_Click);
            // 
            // picClose
            // 
            this.picClose.BackColor = System.Drawing.Color.Transparent;
            this.picClose.IsSelected = false;
            this.picClose.Location = new System.Drawing.Point(407, 8);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(36, 21);
            this.picClose.TabIndex = 47;
            this.picClose.TabStop = false;
            this.picClose.Text = "imageButton2";
            // 
            // picMin
            // 
            this.picMin.BackColor = System.Drawing.Color.Transparent;
            this.picMin.IsSelected = false;
            this.picMin.Location = new System.Drawing.Point(369, 8);
            this.picMin.Name = "picMin";
            this.picMin.Size = new System.Drawing.Size(36, 21);
            this.picMin.TabIndex = 46;
            this.picMin.TabStop = false;
            this.picMin.Text = "imageButton1";
            // 
            // pnlAccount
            // 
            this.pnlAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(238)))), ((int)(((byte)(251)))));
            this.pnlAccount.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(153)))), ((int)(((byte)(198)))));
            this.pnlAccount.BorderWidth = 1;
            this.pnlAccount.Controls.Add(this.cmbAccount);
            this.pnlAccount.ForeColor = System.Drawing.Color.Transparent;
            this.pnlAccount.Location = new System.Drawing.Point(200, 135);
            this.pnlAccount.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAccount.Name = "pnlAccount";
            this.pnlAccount.Size = new System.Drawing.Size(160, 26);
            this.pnlAccount.TabIndex = 0;
            this.pnlAccount.TabStop = true;
            this.pnlAccount.UseCustomDraw = true;
            // 
            // cmbAccount
            // 
            this.cmbAccount.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.cmbAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(238)))), ((int)(((byte)(251)))));
            this.cmbAccount.CausesValidation = false;
            this.cmbAccount.CloseHosverImage = null;
            this.cmbAccount.CloseNormalImage = null;
            this.cmbAccount.content = "用户名/手机/邮箱";
            this.cmbAccount.DropDownHeight = 300;
            this.cmbAccount.DropDownHosverImage = null;
            this.cmbAccount.DropDownNormalImage = null;
            this.cmbAccount.DropDownUpImage = null;
            this.cmbAccount.DropDownVisible = true;
            this.cmbAccount.DropDownWidth = 0;
            this.cmbAccount.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmbAccount.ForeColor = System.Drawing.Color.Black;
            this.cmbAccount.ItemHeight = 30;
            this.cmbAccount.ItemPadding = new System.Windows.Forms.Padding(2, 1, 5, 2);
            this.cmbAccount.Location = new System.Drawing.Point(2, 2);
            this.cmbAccount.Margin = new System.Windows.Forms.Padding(0);
            this.cmbAccount.Name = "cmbAccount";
            this.cmbAccount.OwnerControl = null;
            this.cmbAccount.PasswordChar = '\0';
            this.cmbAccount.SelectColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(138)))), ((int)(((byte)(224)))));
            this.cmbAccount.SelectItemHeight = 0;
            this.cmbAccount.Size = new System.Drawing.Size(156, 22);
            this.cmbAccount.TabIndex = 1;
            this.cmbAccount.TextValue = "";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPassword.ForeColor = System.Drawing.Color.Black;
            this.lblPassword.Location = new System.Drawing.Point(154, 174);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(42, 14);
            this.lblPassword.TabIndex = 31;
            this.lblPassword.Text = "密码:";
            // 
            // chkAuto
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.BackColor = System.Drawing.Color.Transparent;
            this.chkAuto.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkAuto.ForeColor = System.Drawing.Color.Black;
            this.chkAuto.Location = new System.Drawing.Point(303, 210);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new System.Drawing.Size(72, 16);
            this.chkAuto.TabIndex = 5;
            this.chkAuto.Text = "自动登录";
            this.chkAuto.UseVisualStyleBackColor = false;
            // 
            // llbPassword
            // 
            this.llbPassword.AutoSize = true;
            this.llbPassword.BackColor = System.Drawing.Color.Transparent;
            this.llbPassword.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.llbPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(107)))), ((int)(((byte)(168)))));
            this.llbPassword.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.llbPassword.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(107)))), ((int)(((byte)(168)))));
            this.llbPassword.Location = new System.Drawing.Point(367, 175);
            this.llbPassword.Name = "llbPassword";
            this.llbPassword.Size = new System.Drawing.Size(53, 12);
            this.llbPassword.TabIndex = 38;
            this.llbPassword.TabStop = true;
            this.llbPassword.Text = "找回密码";
            // 
            // picImage
            // 
            this.picImage.BackColor = System.Drawing.Color.Transparent;
            this.picImage.Location = new System.Drawing.Point(46, 132);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(90, 89);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picImage.TabIndex = 30;
            this.picImage.TabStop = false;
            // 
            // lblAccount
            // 
            this.lblAccount.AutoSize = true;
            this.lblAccount.BackColor = System.Drawing.Color.Transparent;
            this.lblAccount.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAccount.ForeColor = System.Drawing.Color.Black;
            this.lblAccount.Location = new System.Drawing.Point(154, 141);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(42, 14);
            this.lblAccount.TabIndex = 32;
            this.lblAccount.Text = "帐号:";
            // 
            // chkPassword
            // 
            this.chkPassword.AutoSize = true;
            this.chkPassword.BackColor = System.Drawing.Color.Transparent;
            this.chkPassword.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkPassword.ForeColor = System.Drawing.Color.Black;
            this.chkPassword.Location = new System.Drawing.Point(203, 210);
            this.chkPassword.Name = "chkPassword";
            this.chkPassword.Size = new System.Drawing.Size(72, 16);
            this.chkPassword.TabIndex = 4;
            this.chkPassword.Text = "记住密码";
            this.chkPassword.UseVisualStyleBackColor = false;
            // 
            // btnLogin
            // 
            this.btnLogin.AutoSize = true;
            this.btnLogin.BackColor = System.Drawing.Color.White;
            this.btnLogin.DownBackColor = System.Drawing.Color.White;
            this.btnLogin.DownFontColor = System.Drawing.Color.Black;
            this.btnLogin.DownImage = null;
            this.btnLogin.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(184)))), ((int)(((byte)(238)))));
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(184)))), ((int)(((byte)(238)))));
            this.btnLogin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(184)))), ((int)(((byte)(238)))));
            this.btnLogin.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(184)))), ((int)(((byte)(238)))));
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnLogin.ForeColor = System.Drawing.Color.Black;
            this.btnLogin.HandleEvent = true;
            this.btnLogin.HoverFontColor = System.Drawing.Color.Black;
            this.btnLogin.HoverImage = null;
            this.btnLogin.IsDefault1 = false;
            this.btnLogin.Location = new System.Drawing.Point(347, 253);
            this.btnLogin.Mode = false;
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.NormalBackColor = System.Drawing.Color.White;
            this.btnLogin.NormalFontColor = System.Drawing.Color.Black;
            this.btnLogin.NormalImage = null;
            this.btnLogin.Selected = false;
            this.btnLogin.SelectedFontColor = System.Drawing.Color.Black;
            this.btnLogin.SelectedImage = null;
            this.btnLogin.Size = new System.Drawing.Size(74, 28);
            this.btnLogin.TabIndex = 6;
            this.btnLogin.Text = "登 录";
            this.btnLogin.UseVisualStyleBackColor = false;
            // 
            // llbRegister
            // 
            this.llbRegister.AutoSize = true;
            this.llbRegister.BackColor = System.Drawing.Color.Transparent;
            this.llbRegister.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.llbRegister.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(107)))), ((int)(((byte)(168)))));
            this.llbRegister.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.llbRegister.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(107)))), ((int)(((byte)(168)))));
            this.llbRegister.Location = new System.Drawing.Point(367, 142);
            this.llbRegister.Name = "llbRegister";
            this.llbRegister.Size = new System.Drawing.Size(53, 12);
            this.llbRegister.TabIndex = 37;
            this.llbRegister.TabStop = true;
            this.llbRegister.Text = "注册帐号";
            this.llbRegister.Visible = false;
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.BackColor = System.Drawing.Color.Transparent;
            this.lblError.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(88, 253);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(113, 12);
            this.lblError.TabIndex = 40;
            this.lblError.Text = "您输入的密码错误！";
            // 
            // pnlPassword
            // 
            this.pnlPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(238)))), ((int)(((byte)(251)))));
            this.pnlPassword.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(153)))), ((int)(((byte)(194)))));
            this.pnlPassword.BorderWidth = 1;
            this.pnlPassword.Controls.Add(this.txtPassword);
            this.pnlPassword.ForeColor = System.Drawing.Color.Transparent;
            this.pnlPassword.Location = new System.Drawing.Point(200, 168);
            this.pnlPassword.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPassword.Name = "pnlPassword";
            this.pnlPassword.Size = new System.Drawing.Size(160, 26);
            this.pnlPassword.TabIndex = 2;
            this.pnlPassword.TabStop = true;
            this.pnlPassword.UseCustomDraw = true;
            // 
            // txtPassword
            // 
            this.txtPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(238)))), ((int)(((byte)(251)))));
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPassword.CausesValidation = false;
            this.txtPassword.Font = new System.Drawing.Font("宋体", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtPassword.ForeColor = System.Drawing.Color.Black;
            this.txtPassword.Location = new System.Drawing.Point(3, 9);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(0);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.ShortcutsEnabled = false;
            this.txtPassword.Size = new System.Drawing.Size(156, 10);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // regionBuilder1
            // 
            this.regionBuilder1.MakeFormRegion = true;
            this.regionBuilder1.ParentForm = this;
            // 
            // FrmLoginView
            // 
            this.AcceptButton = this.btnLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(452, 300);
            this.Controls.Add(this.curvedPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLoginView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.SetChildIndex(this.pnlTitle, 0);
            this.Controls.SetChildIndex(this.curvedPanel1, 0);
            this.Controls.SetChildIndex(this.pnlButtons, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.pnlButtons.ResumeLayout(false);
            this.curvedPanel1.ResumeLayout(false);
            this.curvedPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctError)).EndInit();
            this.pnlAccount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.pnlPassword.ResumeLayout(false);
            this.pnlPassword.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Every control field below is assigned in InitializeComponent, which must therefore run
        /// before any other method reads them.
        /// </summary>
        private DorlaTo.Common.Controls.CustomCombox.StateCombobox cmbAccount;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.LinkLabel llbRegister;
        private DorlaTo.Common.Controls.CustomButton.ButtonEx btnLogin;
        private System.Windows.Forms.CheckBox chkPassword;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.PictureBox picImage;
        private System.Windows.Forms.LinkLabel llbPassword;
        private System.Windows.Forms.CheckBox chkAuto;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private DorlaTo.Common.Controls.BorderPanel pnlPassword;
        private DorlaTo.Common.Controls.BorderPanel pnlAccount;
        /// <summary>
        /// Declared protected, unlike the other controls, so classes derived from this form can
        /// reach the curved panel and the region builder.
        /// </summary>
        protected Microsoft.Samples.CurvedPanel curvedPanel1;
        protected Microsoft.Samples.RegionBuilder regionBuilder1;
        private DorlaTo.Common.Controls.CustomButton.ImageButton picClose;
        private DorlaTo.Common.Controls.CustomButton.ImageButton picMin;
        private System.Windows.Forms.Button btnProxy;
        private System.Windows.Forms.LinkLabel llbActivie;
        private System.Windows.Forms.PictureBox pctError;

        #endregion

    }
}
