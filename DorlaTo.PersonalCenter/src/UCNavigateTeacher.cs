/*
 * Drives the teacher's class-space side panel. It loads the user's joined classes from
 * ClassSpaceSvrManager, shows the first one in lblclasscombox, and turns each menu click into a
 * relative page path that SetParams(string) appends to WebClient.MainboUri and loads in the host's
 * WebBrowser1. The class list is fetched either on a BackgroundWorker (DoWork fetches,
 * RunWorkerCompleted rebuilds the UI) or synchronously, and the shared JoinClassresult field
 * carries it between those steps. The host must assign UCClassRoom and WebBrowser1 before
 * InitialData or any navigation, since both are dereferenced there. Click handlers are attached in
 * OnLoad outside design mode, and they and all skin images are released when the control is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using DorlaTo.Common;
using DorlaTo.Common.Res;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Global;
using DorlaTo.ICore.IUserAtionRec;
using DorlaTo.Model.ServerModel;
using DorlaTo.ModelService;
using DorlaTo.Platform.ICore;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.PersonalCenter.View;

namespace DorlaTo.PersonalCenter
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class UCNavigateTeacher : UserControl, IUCNavigateClass
    {
        /// <summary>
        /// The control that last triggered a class navigation; showOrigion uses it to deselect the
        /// matching class button and then clears it.
        /// </summary>
        private  Control CurrentSelected = null;
        
        /// <summary>
        /// Per-class buttons built by ShowJoinClassresult and AddClass; AddClass, DeleteClass and
        /// EditeClass find entries by comparing btnPublished.Tag with a class number.
        /// </summary>
        List<UCNavigateBtn> UCNavigateBtnList = new List<UCNavigateBtn>();

        /// <summary>
        /// Pop-up form for switching classes; created on each dropdown click and set back to null
        /// when it loses activation.
        /// </summary>
        private FrmComboBox _cboxclass;
        private ClassComboBoxUC _classComboBoxUC;
        /// <summary>
        /// A new worker is created on every ShowMyClasses call, and earlier workers are not
        /// cancelled.
        /// </summary>
        BackgroundWorker DateWorker;
        
        #region 构造函数

        /// <summary>
        /// InitializeComponent must run first, because SetBtnVisb and the head-click wiring touch
        /// designer-created controls.
        /// </summary>
        public UCNavigateTeacher()
        {
            InitializeComponent();
            IUserActionService = FacadeExtension.BusLayer(MyApp.Facade).UserAction;
            Setresource();
            this.SetHeadClickMethod();
        }
        
        private void Setresource() {
            SetBtnVisb();
        }

        /// <summary>
        /// Each of the four menu buttons takes its Visible value from a flag on the product
        /// project's resource set, so a product can hide menu entries without code changes.
        /// </summary>
        private void SetBtnVisb() {
            this.btnClassmanage.Visible = GlobalVariant.Instance.ProductProject.Resource.btnWenDa_ClassVisible;
            this.btnClassNote.Visible = GlobalVariant.Instance.ProductProject.Resource.btnShare_ClassVisible;
            this.btnClassShares.Visible = GlobalVariant.Instance.ProductProject.Resource.btnNote_ClassVisible;
            this.btnclassQU.Visible = GlobalVariant.Instance.ProductProject.Resource.btnWenDa_ClassVisible;
        }
        /// <summary>
        /// Hands this control and the method name SetHeadClick to the product project's
        /// InvokeBranchMethod. None of the SetHeadClick methods below is called directly in this
        /// file, and every one of them except the empty variant attaches pbxUserHead_Click.
        /// </summary>
        private void SetHeadClickMethod() {
            GlobalVariant.Instance.ProductProject.InvokeBranchMethod(this, "SetHeadClick", new object[0]);
        }
        private void SetHeadClick() {
            pbxUserHead.Click += new EventHandler(this.pbxUserHead_Click);
        }
        private void SetHeadClick_belrotro(){
            this.pbxUserHead.Click += new System.EventHandler(this.pbxUserHead_Click);
        }
        private void SetHeadClick_alvorioselftest()
        {
            this.pbxUserHead.Click += new System.EventHandler(this.pbxUserHead_Click);
        }
        /// <summary>
        /// When this variant runs, no click handler is attached, so clicking the avatar does
        /// nothing.
        /// </summary>
        private void SetHeadClick_alvorioteachtest()
        {
        }
        #endregion

        #region 属性

        /// <summary>
        /// Class number used as the classNum query value by the sharing and announcement pages; if
        /// it is null, the concatenated URL carries an empty classNum.
        /// </summary>
        public string SelectClassNum { get; set; }
        public string SelectClassName { get; set; }
        public UCClassRoom UCClassRoom { get; set; }
        public WebBrowserExt WebBrowser1 { get; set; }
        
        IUserActionService IUserActionService { get; set; }
        #endregion

        #region 方法
        /// <summary>
        /// Main navigation path: it checks for class membership, hooks up script callbacks, builds
        /// the absolute URL and loads or reloads it. It ends by resetting all menu highlights, so
        /// callers that want a highlighted button call SetSelelctbackColor after it.
        /// </summary>
        private void SetParams(string param)
        {
            if (typeof(System.EventArgs).IsInstanceOfType(param))
            {
                return;
            }
            // A browser that the host has already disposed must not be navigated, so nothing at
            // all happens in that case, not even the highlight reset.
            if (WebBrowser1.IsDisposed) { return;}
            if (String.Empty != param.ToString())
            {
                bool isCreateClass = false;
                // The create and join pages are allowed without any class. They reload
                // JoinClassresult synchronously, and the join page also rebuilds the label and
                // buttons, which itself navigates through lblclasscombox_Click before this call
                // continues.
                if (param.Contains("getOrgName.do"))
                {
                    isCreateClass = true;
                    GetJoinClassresult();
                }
                if (param.Contains("searchClass.do"))
                {
                    isCreateClass = true;
                    GetJoinClassresult();
                    ShowJoinClassresult();
                }
                // Reads JoinClassresult.result, so the class list must already have been fetched,
                // for example by InitialData's worker. With no cached classes it asks the server
                // again before deciding.
                if (JoinClassresult.result.Count == 0&&!isCreateClass )
                {
                    JoinClassNameAndNumResult JoinClassNameAndNumResult = new ClassSpaceSvrManager().GetJoinClassNameAndNumResult(GlobalVariant.Instance.User.id);
                    if(JoinClassNameAndNumResult ==null ||JoinClassNameAndNumResult.result.Count==0)
                    {
                        // With no class on the server either, the user gets a notice and is sent
                        // straight to the join dialog, and the method returns without navigating.
                        using (MessageBoxDlg msgDlg = new MessageBoxDlg())
                        {
                            msgDlg.InitialData("没有加入班级，请先加入班级！", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);
                            msgDlg.StartPosition = FormStartPosition.CenterParent; 
                            msgDlg.ShowDialog();

                            btnPublish_Click(this.btnJionClass,null);
                            this.btnJionClass.Selected = true;
                            SetbackColor();
                        }
                        return;
                    }
                    else
                    {
                        // The server reports classes the cached list lacks, so an asynchronous
                        // refresh starts and navigation continues with the requested page.
                        this.ShowMyClasses();
                    }
                }
                // WebBrowser.ObjectForScripting exposes this object to page script as
                // window.external, which is why the class is ComVisible. The ScriptManager gets a
                // back-reference so page script can call into this control.
                ScriptManager scriptManger = new ScriptManager();
                scriptManger.UCNavigateTeacher = this;
                this.WebBrowser1.ObjectForScripting = scriptManger;
                // Plain concatenation: a base of "X/" with the path "class/getAllQA.do" gives
                // "X/class/getAllQA.do", so paths here never start with a slash.
                string param1 = string.Format("{0}{1}", WebClient.MainboUri.ToString(), param);
                UCClassRoom.HideNoJionClass();
                // An identical URL is refreshed rather than navigated. Most paths carry a
                // paramNewpage tick value and so always differ; the tick-less create and join
                // paths used by NavigatClass and SetParams(object) are the ones that reach
                // Refresh.
                if (WebBrowser1.Url != null && WebBrowser1.Url.ToString() == param1) { WebBrowser1.Refresh(); }
                else
                {
                    WebBrowser1.Navigate(param1);
                }
                WebBrowser1.BringToFront();
            }
            SetbackColor();
            // Moves focus to textBox1, a borderless 1×2 pixel box, so no visible button keeps the
            // focus rectangle.
            textBox1.Focus();
        }
        
        /// <summary>
        /// Click handler for a per-class button. Only the clicked entry stays selected, the class
        /// page for its Tag number is opened, and ShowCurrentClass then refreshes the list and
        /// navigates again through lblclasscombox_Click.
        /// </summary>
        private void btnPublished_Click(object sender,EventArgs e)
        {
            showOrigion(sender as ButtonEx);
            foreach (UCNavigateBtn btnbtn in UCNavigateBtnList)
            {
                if (btnbtn.btnPublished != sender)
                {
                    btnbtn.Seleceted = false;
                }
                else
                {
                    btnbtn.Seleceted = true;
                }
            }
            CurrentSelected = sender as Control;
            // Example: Tag "1001" gives
            // "class/getClassInfoByClassNum.do?classNum=1001&paramNewpage=<ticks>".
            SetParams("class/getClassInfoByClassNum.do?classNum=" + CurrentSelected.Tag.ToString() + "&paramNewpage=" + DateTime.Now.Ticks);
            IUserActionService.AddUserActionTime("classSpace_ShowClass");
            this.ShowCurrentClass(CurrentSelected.Text.Trim(), CurrentSelected.Tag.ToString());
        }

        /// <summary>
        /// Clears every selection except the clicked button's. Passing null, or a sender that is
        /// not a ButtonEx, deselects both create and join as well as the current class button.
        /// </summary>
        private void showOrigion(ButtonEx clickBtn) {
            if (clickBtn!=btnCreateClass&&btnCreateClass.Selected) {
                btnCreateClass.Selected = false;
            }

            if (clickBtn != btnJionClass && btnJionClass.Selected)
            {
                btnJionClass.Selected = false;
            }

            //状态变更
            if (CurrentSelected != null)
            {
                foreach (UCNavigateBtn btnbtn in UCNavigateBtnList)
                {
                    if (btnbtn.btnPublished == CurrentSelected)
                    {
                        btnbtn.Seleceted = false;
                        btnbtn.btnPublished.Selected = false;
                    }
                }
                CurrentSelected = null;
            }
        }

        private void pnlTitle_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Attached to this control's own Paint in the designer. It draws a one-pixel line two
        /// pixels in from the right edge: at the designed width of 229 that is x = 227, from top to
        /// bottom.
        /// </summary>
        private void pnlClasses_Paint(object sender, PaintEventArgs e)
        {
            Control c = sender as Control;
            e.Graphics.DrawLine(new Pen(Color.FromArgb(170, 200, 224), 1), c.Width - 2, 0, c.Width - 2, c.Height);
        }
       
        #endregion

        #region Events

        /// <summary>
        /// In design mode, images, user data and event wiring are skipped so the designer does not
        /// hit GlobalVariant or the resource set.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
            {
                InitialImage();
                this.pbxUserHead.Image = GlobalVariant.Instance.User.Image;

                lblUserName.Text = GlobalVariant.Instance.User.name;
                this.RegisterEvents();
            }
            // The create button is hidden in every mode and the join button moves from (120,5) to
            // the create button's (5,6). Create is therefore only marked selected in code, through
            // SetPage, NavigatClass or SetParams(object).
            this.btnCreateClass.Visible = false;
            this.btnJionClass.Location = new Point(btnCreateClass.Location.X, btnCreateClass.Location.Y);
        }

        /// <summary>
        /// Fills each skin image slot. DisposeImage clears the same slots in the same order, so a
        /// new slot added here needs a matching null assignment there.
        /// </summary>
        private void InitialImage() { 
            //窗体背景
            this.SetImage<UCNavigateTeacher>((t) => t.BackgroundImage, ImageResource.classspace_classbg);
            //创建班级按钮
            //normal
            this.btnCreateClass.SetImage<ButtonEx>((t) => t.NormalImage, ImageResource.classspace_Newclass_up);
            //over
            this.btnCreateClass.SetImage<ButtonEx>((t) => t.HoverImage, ImageResource.classspace_Newclass_over);
            //down
            this.btnCreateClass.SetImage<ButtonEx>((t) => t.DownImage, ImageResource.classspace_Newclass_down);
            //selected
            this.btnCreateClass.SetImage<ButtonEx>((t) => t.SelectedImage, ImageResource.classspace_Newclass_up);

            //加入班级按钮
            //normal
            this.btnJionClass.SetImage<ButtonEx>((t) => t.NormalImage, ImageResource.classspace_Addclass_up);
            //over
            this.btnJionClass.SetImage<ButtonEx>((t) => t.HoverImage, ImageResource.classspace_Addclass_over);
            //down
            this.btnJionClass.SetImage<ButtonEx>((t) => t.DownImage, ImageResource.classspace_Addclass_down);
            //selected
            this.btnJionClass.SetImage<ButtonEx>((t) => t.SelectedImage, ImageResource.classspace_Addclass_down);
            //创建班级背景
            this.pnlcreateclassbg.SetImage<Panel>((t) => t.BackgroundImage, ImageResource.classspace_createclassbg);

            //班级列表区域
            //pnlheadbg班级小区头背景
            this.pnlheadbg.SetImage<Panel>((t) => t.BackgroundImage, ImageResource.classspace_headerbg);
            //pboxclasscombox班级下拉列表
            this.pboxclasscombox.SetImage<PictureBox>((t) => t.Image, ImageResource.classspace_classarrow);

            //班级管理列表
            //班级管理按钮
            //normal
            this.btnClassmanage.SetImage<ButtonEx>((t) => t.NormalImage, ImageResource.classspace_classmanage_up);
            //over
            this.btnClassmanage.SetImage<ButtonEx>((t) => t.HoverImage, ImageResource.classspace_classmanage_selected);
            //down
            this.btnClassmanage.SetImage<ButtonEx>((t) => t.DownImage, ImageResource.classspace_classmanage_selected);
            //selected
            this.btnClassmanage.SetImage<ButtonEx>((t) => t.SelectedImage, ImageResource.classspace_classmanage_selected);
            //班级公告按钮
            //normal
            this.btnClassNote.SetImage<ButtonEx>((t) => t.NormalImage, ImageResource.classspace_classnote_up);
            //over
            this.btnClassNote.SetImage<ButtonEx>((t) => t.HoverImage, ImageResource.classspace_classnote_selected);
            //down
            this.btnClassNote.SetImage<ButtonEx>((t) => t.DownImage, ImageResource.classspace_classnote_selected);
            //selected
            this.btnClassNote.SetImage<ButtonEx>((t) => t.SelectedImage, ImageResource.classspace_classnote_selected);
            //班级问答按钮
            //normal
            this.btnclassQU.SetImage<ButtonEx>((t) => t.NormalImage, ImageResource.classspace_classquestion_up);
            //over
            this.btnclassQU.SetImage<ButtonEx>((t) => t.HoverImage, ImageResource.classspace_classquestion_selected);
            //down
            this.btnclassQU.SetImage<ButtonEx>((t) => t.DownImage, ImageResource.classspace_classquestion_selected);
            //selected
            this.btnclassQU.SetImage<ButtonEx>((t) => t.SelectedImage, ImageResource.classspace_classquestion_selected);
            //班级共享按钮
            //normal
            this.btnClassShares.SetImage<ButtonEx>((t) => t.NormalImage, ImageResource.classspace_classshare_up);
            //over
            this.btnClassShares.SetImage<ButtonEx>((t) => t.HoverImage, ImageResource.classspace_classshare_selecte);
            //down
            this.btnClassShares.SetImage<ButtonEx>((t) => t.DownImage, ImageResource.classspace_classshare_selecte);
            //selected
            this.btnClassShares.SetImage<ButtonEx>((t) => t.SelectedImage, ImageResource.classspace_classshare_selecte);


            //分割符
            this.pnlSpilts.SetImage<Panel>((t) => t.BackgroundImage, ImageResource.classspace_pnlspilts);
        }
        /// <summary>
        /// Run from the Disposed handler so the controls release their skin images together with
        /// this control.
        /// </summary>
        private void DisposeImage()
        {
            //窗体背景
            this.SetImage<UCNavigateTeacher>((t) => t.BackgroundImage, null);
            //创建班级按钮
            //normal
            this.btnCreateClass.SetImage<ButtonEx>((t) => t.NormalImage, null);
            //over
            this.btnCreateClass.SetImage<ButtonEx>((t) => t.HoverImage, null);
            //down
            this.btnCreateClass.SetImage<ButtonEx>((t) => t.DownImage, null);
            //selected
            this.btnCreateClass.SetImage<ButtonEx>((t) => t.SelectedImage, null);

            //加入班级按钮
            //normal
            this.btnJionClass.SetImage<ButtonEx>((t) => t.NormalImage, null);
            //over
            this.btnJionClass.SetImage<ButtonEx>((t) => t.HoverImage, null);
            //down
            this.btnJionClass.SetImage<ButtonEx>((t) => t.DownImage, null);
            //selected
            this.btnJionClass.SetImage<ButtonEx>((t) => t.SelectedImage, null);
            //创建班级背景
            this.pnlcreateclassbg.SetImage<Panel>((t) => t.BackgroundImage, null);

            //班级列表区域
            //pnlheadbg班级小区头背景
            this.pnlheadbg.SetImage<Panel>((t) => t.BackgroundImage, null);
            //pboxclasscombox班级下拉列表
            this.pboxclasscombox.SetImage<PictureBox>((t) => t.Image, null);

            //班级管理列表
            //班级管理按钮
            //normal
            this.btnClassmanage.SetImage<ButtonEx>((t) => t.NormalImage, null);
            //over
            this.btnClassmanage.SetImage<ButtonEx>((t) => t.HoverImage, null);
            //down
            this.btnClassmanage.SetImage<ButtonEx>((t) => t.DownImage, null);
            //selected
            this.btnClassmanage.SetImage<ButtonEx>((t) => t.SelectedImage, null);
            //班级公告按钮
            //normal
            this.btnClassNote.SetImage<ButtonEx>((t) => t.NormalImage, null);
            //over
            this.btnClassNote.SetImage<ButtonEx>((t) => t.HoverImage, null);
            //down
            this.btnClassNote.SetImage<ButtonEx>((t) => t.DownImage, null);
            //selected
            this.btnClassNote.SetImage<ButtonEx>((t) => t.SelectedImage, null);
            //班级问答按钮
            //normal
            this.btnclassQU.SetImage<ButtonEx>((t) => t.NormalImage, null);
            //over
            this.btnclassQU.SetImage<ButtonEx>((t) => t.HoverImage, null);
            //down
            this.btnclassQU.SetImage<ButtonEx>((t) => t.DownImage, null);
            //selected
            this.btnclassQU.SetImage<ButtonEx>((t) => t.SelectedImage, null);
            //班级共享按钮
            //normal
            this.btnClassShares.SetImage<ButtonEx>((t) => t.NormalImage, null);
            //over
            this.btnClassShares.SetImage<ButtonEx>((t) => t.HoverImage, null);
            //down
            this.btnClassShares.SetImage<ButtonEx>((t) => t.DownImage, null);
            //selected
            this.btnClassShares.SetImage<ButtonEx>((t) => t.SelectedImage, null);


            //分割符
            this.pnlSpilts.SetImage<Panel>((t) => t.BackgroundImage, null);
        }

        /// <summary>
        /// The avatar's parent is pnlheadbg, so hovering recolors the whole header block behind the
        /// avatar and the name labels.
        /// </summary>
        private void pbxUserHead_MouseEnter(object sender, EventArgs e)
        {
            this.pbxUserHead.Parent.BackColor = Color.FromArgb(0, 131, 243);
        }

        private void pbxUserHead_MouseLeave(object sender, EventArgs e)
        {
            this.pbxUserHead.Parent.BackColor = Color.FromArgb(215, 215, 215);
        }
        #endregion

        #region IClassNavigate Members
        /// <summary>
        /// Public entry point for showing the panel. The class fetch runs in the background while
        /// the no-class view is shown right away. When the worker finishes, the first class is
        /// picked, and its navigation calls HideNoJionClass.
        /// </summary>
        public void InitialData()
        {
            ShowMyClasses();
            showOrigion(null);
            UCClassRoom.ShowNoJionClass();
        }

        private void ShowMyClasses()
        {
            // BackgroundWorker raises RunWorkerCompleted through the synchronization context that
            // was current when RunWorkerAsync was called, so when started from the UI thread,
            // ShowJoinClassresult can touch controls.
            DateWorker = new BackgroundWorker();
            DateWorker.DoWork += new DoWorkEventHandler(DateWorker_DoWork);
            DateWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DateWorker_RunWorkerCompleted);
            DateWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Runs on a pool thread and only fills JoinClassresult; no control is touched here.
        /// </summary>
        void DateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            GetJoinClassresult();
        }

        void DateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ShowJoinClassresult();
        }
        /// <summary>
        /// Shared result of the last class-list fetch, written by GetJoinClassresult from either
        /// the worker or the UI thread and read by most handlers.
        /// </summary>
        JoinClassNameAndNumResult JoinClassresult;

        void GetJoinClassresult()
        {
            ClassSpaceSvrManager api = new ClassSpaceSvrManager();
            JoinClassresult = api.GetJoinClassNameAndNumResult(GlobalVariant.Instance.User.id);
        }

        
        /// <summary>
        /// Rebuilds the class selector from JoinClassresult. The first entry fills the label, both
        /// tags and SelectClassName, then navigation starts through lblclasscombox_Click and the
        /// loop stops.
        /// </summary>
        void ShowJoinClassresult()
        {
            UCNavigateBtnList.Clear();
            
            if (JoinClassresult != null)
            {
                pboxclasscombox.Visible = true;
                int i = 0;
                //显示班级
                foreach (JoinClassNameAndNum JoinClassName in JoinClassresult.result)
                {
                    if (i == 0)
                    {
                        this.lblclasscombox.Text = JoinClassName.class_name;
                        this.lblclasscombox.Tag = JoinClassName.class_num;
                        this.btnClassmanage.Tag = JoinClassName.class_num;
                        this.pboxclasscombox.Tag = JoinClassName.class_num;
                        this.SelectClassName = JoinClassName.class_name;
                        lblclasscombox_Click(this.btnClassmanage, null);
                        break;
                    }
                    else
                    {
                        UCNavigateBtn ucbtn = new UCNavigateBtn();
                        ucbtn.BackColor = Color.FromArgb(206, 231, 253);
                        ucbtn.Dock = DockStyle.Top;
                        ucbtn.Location = new Point(0, 0);
                        ucbtn.Seleceted = false;
                        ucbtn.Size = new Size(204, 34);
                        ucbtn.Tag = JoinClassName;
                        ucbtn.btnPublished.Text = JoinClassName.class_name;
                        ucbtn.btnPublished.Tag = JoinClassName.class_num;
                        if (JoinClassName.s_creator_id == GlobalVariant.Instance.User.id)
                        {
                            ucbtn.pbxbtnPublished.Image = ImageResource.classspace_self_great;
                        }
                        else
                        {
                            ucbtn.pbxbtnPublished.Image = ImageResource.classspace_self_add;
                        }
                        ucbtn.btnPublished.Click += new EventHandler(btnPublished_Click);
                        UCNavigateBtnList.Add(ucbtn);
                    }
                    i++;
                }
            }
            // A null result or an empty list shows the placeholder text, hides the dropdown arrow,
            // clears both tags and shows the no-class view. The null check comes first so .result
            // is not read on null.
            if (JoinClassresult == null || JoinClassresult.result.Count == 0)
            {
                this.lblclasscombox.Text = "暂无班级";
                pboxclasscombox.Visible = false;
                this.lblclasscombox.Tag =null;
                this.btnClassmanage.Tag = null;
                SetbackColor();
                lblclasscombox.Cursor = Cursors.Default;
                UCClassRoom.ShowNoJionClass();
            }
            pnlClassesHight();

            if (lblclasscombox.Text.Trim() != "")
            {
                lblclasscombox.Cursor = Cursors.Hand;
            }
        }

        //班级选择栏
        private void lblclasscombox_Click(object sender, EventArgs e)
        {
            // Wired to btnClassmanage.Click and also called with btnClassmanage as sender. It
            // opens the class info page for the sender's Tag, with an empty classNum when there is
            // no tag, and then highlights the sender after SetParams has reset all highlights.
            this.btnClassmanage.BackColor = Color.Transparent;
            this.showOrigion(sender as ButtonEx);
            this.CurrentSelected = sender as Control;
            if (CurrentSelected.Tag != null)
            {
                SetParams("class/getClassInfoByClassNum.do?classNum=" + CurrentSelected.Tag.ToString() + "&paramNewpage=" + DateTime.Now.Ticks);
            }
            else
            {
                SetParams("class/getClassInfoByClassNum.do?classNum=&paramNewpage=" + DateTime.Now.Ticks);

            }
            IUserActionService.AddUserActionTime("classSpace_ShowClass");
            SetSelelctbackColor(sender);
            if (CurrentSelected != null)
                SelectClassNum = CurrentSelected.Tag.ToString();
        }

        //加入班级
        private void btnPublish_Click(object sender, EventArgs e)
        {
            // Wired to both the create and the join buttons. Each clears its own Selected state,
            // opens its dialog modally, and only afterwards lets showOrigion reset the other
            // selections.
            if (JoinClassresult != null && JoinClassresult.result.Count > 0){
                UCClassRoom.HideNoJionClass();
            }
            if (sender == this.btnCreateClass)
            {
                // Creating a class requires a non-blank user name; otherwise only a warning
                // appears.
                if (GlobalVariant.Instance.User.name != null && GlobalVariant.Instance.User.name.Trim() != "")
                {
                    this.textBox1.Focus();
                    this.btnCreateClass.Selected = false;
                    FrmCreateClass FrmCreateClass = new FrmCreateClass(IUserActionService);
                    // Once the dialog reports a new class, frmCreateClass_ClassJoinEvent opens
                    // that class.
                    FrmCreateClass.ClassJoinEvent += new System.EventHandler<ClassComboBoxItemEventArg>(frmCreateClass_ClassJoinEvent);
                    FrmCreateClass.ShowDialog();
                }
                else
                {
                    MessageBoxDlg MessageBoxDlg = new MessageBoxDlg();
                    MessageBoxDlg.InitialData("请您先填写真实姓名,重新登录后创建班级!", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Warning);
                    MessageBoxDlg.ShowDialog();
                }
            }
            else
            {
                this.textBox1.Focus();
                this.btnJionClass.Selected = false;
                FrmJoin FrmJoin = new FrmJoin(IUserActionService);
                FrmJoin.ShowDialog();
            }
            string s = (sender as Control).Name;
            showOrigion(sender as ButtonEx);
        }

        /// <summary>
        /// Opens the new class page and then updates the label and list. ShowCurrentClass navigates
        /// once more through lblclasscombox_Click with a fresh tick value.
        /// </summary>
        void frmCreateClass_ClassJoinEvent(object sender, ClassComboBoxItemEventArg e) {
            
            SetParams("class/getClassInfoByClassNum.do?classNum=" + e.Classnum + "&paramNewpage=" + DateTime.Now.Ticks);
            IUserActionService.AddUserActionTime("classSpace_ShowClass");

            this.ShowCurrentClass(e.Classname, e.Classnum);
        }
         
        /// <summary>
        /// Type 1 opens the create-class page and any other value opens the join page. Example:
        /// SetPage(1) loads "class/getOrgName.do?paramNewpage=&lt;ticks&gt;" and logs
        /// classSpace_CreateClass.
        /// </summary>
        public void SetPage(int type)
        {
            UCClassRoom.HideNoJionClass();
            Object sender = null;

            if (type == 1)
            {
                //新建班级
                sender = this.btnCreateClass;
                SetParams("class/getOrgName.do?paramNewpage=" + DateTime.Now.Ticks);
                IUserActionService.AddUserActionTime("classSpace_CreateClass");
            }
            else
            {
                //加入班级
                sender = this.btnJionClass;
                SetParams("class/searchClass.do?paramNewpage=" + DateTime.Now.Ticks);
                IUserActionService.AddUserActionTime("classSpace_JoinClass");
            }
                String name = (sender as Control).Name;
                showOrigion(sender as ButtonEx);
        }

        //增加班级
        public void AddClass(string class_name, string class_num)
        {
            foreach (UCNavigateBtn ucbtn in UCNavigateBtnList)
            {
                if(ucbtn.btnPublished.Tag.ToString()==class_num){
                    return;
                }
            }
            UCNavigateBtn ucbtn1 = new UCNavigateBtn();
            ucbtn1.BackColor = Color.FromArgb(206, 231, 253);
            ucbtn1.Dock = DockStyle.Top;
            ucbtn1.Location = new Point(0, 0);
            ucbtn1.Seleceted = false;
            ucbtn1.Size = new Size(204, 34);
            ucbtn1.Tag = class_name;
            ucbtn1.btnPublished.Text = class_name;
            ucbtn1.btnPublished.Tag = class_num;
            ucbtn1.btnPublished.Click += new EventHandler(btnPublished_Click);
            ucbtn1.pbxbtnPublished.Image = ImageResource.classspace_self_great;
            UCNavigateBtnList.Add(ucbtn1);

            btnPublished_Click(ucbtn1.btnPublished, null);
            pnlClassesHight();
        }

        //当前高度
        private void pnlClassesHight()
        { 
            // Because MixHightShow returns 0, a parent height is below it only if negative, so the
            // control normally matches its parent; a parent of 600 gives Height 600. Parent must
            // be non-null when this runs.
            if (this.Parent.Height < MixHightShow)
            {
                this.Height = MixHightShow;
            }
            else
            {
                this.Height = this.Parent.Height;
            }
        }
        //最小高度
        public int MixHightShow
        {
            // Minimum height used by pnlClassesHight, fixed at 0.
            get
            {
                return 0;
            }
        }

        //切换控制按钮
        public void NavigatClass(string param) {
            // Only "addClass" is handled; any other value does nothing. The tick-less path means
            // repeated calls reload the same page.
            switch (param)
            {
                case "addClass":
                    SetParams("class/getOrgName.do");
                    btnJionClass.Selected = false;
                    btnCreateClass.Selected = true;
                    break;
                
            }
        }
        //解散班级
        public void DeleteClass(string class_num)
        {
            // Removes the first button with the given class number, then reloads and rebuilds the
            // class list synchronously, which opens the first remaining class. The join dialog
            // opens only after that, so the page behind it is already updated.
            UCNavigateBtn dele = null;
            foreach (UCNavigateBtn ucbtn in UCNavigateBtnList)
            {
                if (ucbtn.btnPublished.Tag.ToString() == class_num)
                {
                    dele =ucbtn;
                    break;
                } 
            }
            if (dele!=null)
            {
                UCNavigateBtnList.Remove(dele);
            }

            pnlClassesHight();

            this.textBox1.Focus();
            this.btnJionClass.Selected = false;
            FrmJoin FrmJoin = new FrmJoin(IUserActionService);
            GetJoinClassresult();
            ShowJoinClassresult();
            FrmJoin.ShowDialog();
        }
        //编辑班级
        public void EditeClass(string class_num,string class_name) {
            // Renames only the matching list button; lblclasscombox and SelectClassName keep their
            // old text.
            foreach (UCNavigateBtn ucbtn in UCNavigateBtnList)
            {
                if (ucbtn.btnPublished.Tag.ToString() == class_num)
                {
                    ucbtn.btnPublished.Text =class_name;
                    break;
                }
            }
            
        }
        /// <summary>
        /// Inside this class a string argument binds to the more specific private
        /// SetParams(string). Outside, that overload is not accessible, so external callers reach
        /// this one even with a string. Empty input does nothing; "createclass" and "joinclass"
        /// open their pages, and any other value only clears the selection.
        /// </summary>
        public void SetParams(object param)
        {
            if (param.ToString() == "")
            { 
                return;
            }
            showOrigion(null);
            if (param.ToString() == "createclass")
            {
                SetParams("class/getOrgName.do");
                btnJionClass.Selected = false;
                btnCreateClass.Selected = true;
            }
            else if (param.ToString() == "joinclass")
            {
                SetParams("class/searchClass.do");
                btnJionClass.Selected = true;
            }
        }
        /// <summary>
        /// Reloads the class list from scratch through InitialData.
        /// </summary>
        private void lblMyClasses_Click(object sender, EventArgs e)
        {
            InitialData();
        }
        
        /// <summary>
        /// Opens class sharing for the current SelectClassNum and highlights the clicked button
        /// after SetParams has reset the others.
        /// </summary>
        private void lblClassShare_Click(object sender, EventArgs e)
        {
            this.btnClassShares.BackColor = Color.Transparent;
            showOrigion(sender as ButtonEx);
            SetParams("class/getClassSharingManage.do?paramNewpage=" + DateTime.Now.Ticks + "&classNum=" + SelectClassNum);
            IUserActionService.AddUserActionTime("classSpace_ClassSharing");
            SetSelelctbackColor(sender);
        }
        //班级问答
        private void labclassquestion_Click(object sender, EventArgs e)
        {
            // showclassqaList ends by simulating a click on its "all" entry, so pressing the Q&A
            // button opens the unfiltered question list.
            this.btnclassQU.BackColor = Color.Transparent;
            showclassqaList();
            SetSelelctbackColor(sender);
        }

        private void showclassqaList()
        {
            UCNavigateBtn ucbtn1 = new UCNavigateBtn();
            ucbtn1.BackColor = Color.FromArgb(206, 231, 253);
            ucbtn1.Dock = DockStyle.Top;
            ucbtn1.Location = new Point(0, 0);
            ucbtn1.Seleceted = false;
            ucbtn1.Size = new Size(204, 34);
            ucbtn1.Tag = null;
            ucbtn1.btnPublished.Text = "我的回答";
            ucbtn1.btnPublished.Tag = "myA";
            ucbtn1.btnPublished.Click += new EventHandler(btnQa_Click);

            UCNavigateBtn ucbtn2 = new UCNavigateBtn();
            ucbtn2.BackColor = Color.FromArgb(206, 231, 253);
            ucbtn2.Dock = DockStyle.Top;
            ucbtn2.Location = new Point(0, 0);
            ucbtn2.Seleceted = false;
            ucbtn2.Size = new Size(204, 34);
            ucbtn2.Tag = null;
            ucbtn2.btnPublished.Text = "我的提问";
            ucbtn2.btnPublished.Tag = "myQ";
            ucbtn2.btnPublished.Click += new EventHandler(btnQa_Click);

            UCNavigateBtn ucbtn3 = new UCNavigateBtn();
            ucbtn3.BackColor = Color.FromArgb(206, 231, 253);
            ucbtn3.Dock = DockStyle.Top;
            ucbtn3.Location = new Point(0, 0);
            ucbtn3.Seleceted = false;
            ucbtn3.Size = new Size(204, 34);
            ucbtn3.Tag = null;
            ucbtn3.btnPublished.Text =  "全部问答";
            ucbtn3.btnPublished.Tag = "";
            ucbtn3.btnPublished.Click += new EventHandler(btnQa_Click);
            btnQa_Click(ucbtn3.btnPublished, null);
        }

        /// <summary>
        /// Maps the entry's Tag to a filter: "" opens all questions, "myQ" adds sType=myQ and "myA"
        /// adds sType=myA; any other tag leaves the page unchanged.
        /// </summary>
        void btnQa_Click(object sender, EventArgs e)
        {
            switch (((Button)sender).Tag.ToString())
            { 
                case "":
                    SetParams("class/getAllQA.do?paramNewpage=" + DateTime.Now.Ticks);
                    break;
                case "myQ":
                    SetParams("class/getAllQA.do?sType=myQ&paramNewpage=" + DateTime.Now.Ticks);
                    break;
                case "myA":
                    SetParams("class/getAllQA.do?sType=myA&paramNewpage=" + DateTime.Now.Ticks);
                    break; 
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the announcements page for the current SelectClassNum, logs it and highlights the
        /// clicked button.
        /// </summary>
        private void lblClassActivity_Click(object sender, EventArgs e)
        {
            this.btnClassNote.BackColor = Color.Transparent;
            showOrigion(sender as ButtonEx);
            SetParams("class/getClassAnnByClassNum.do?paramNewpage=" + DateTime.Now.Ticks + "&classNum=" + SelectClassNum);
            IUserActionService.AddUserActionTime("classSpace_ClassAnn");
            SetSelelctbackColor(sender);
        }

        #endregion

        /// <summary>
        /// Asks the main view service from the Unity container to switch to the module named
        /// "modulePersonal".
        /// </summary>
        private void pbxUserHead_Click(object sender, EventArgs e)
        {
            string containerName = "modulePersonal";
            MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>().PerformClick(containerName);
        }

        /// <summary>
        /// Shared by the class label and the arrow picture. The dropdown opens only when real
        /// classes exist and there is more than one, because with a single class there is nothing
        /// to switch to. Reading JoinClassresult.result requires a completed fetch.
        /// </summary>
        private void lblclasscomboxPanel_Click(object sender, EventArgs e)
        {
            if (lblclasscombox.Text.Trim() == "暂无班级")
            {
                return;
            }

            if (JoinClassresult.result.Count <= 1)
            {
                return;
            }

            // The sender is either the label or the arrow, and both carry the current class number
            // in Tag. If the Label cast throws, the PictureBox cast is used instead.
            string tag = "";
            try
            {
                tag = ((Label)sender).Tag.ToString();
            }
            catch (Exception)
            {
                tag = ((PictureBox)sender).Tag.ToString();
            }
            _cboxclass = new FrmComboBox();

            _cboxclass._ctrl = lblclasscombox;

            #region" Events "

            _cboxclass.Deactivate += new EventHandler(_cboxclass_Deactivate);

            #endregion

            // The list control gets every joined class plus the current number, and the pop-up
            // takes its height so no empty space remains. The form is shown non-modally and is
            // closed again by _cboxclass_Deactivate.
            _classComboBoxUC = new ClassComboBoxUC(JoinClassresult.result, tag);
            _classComboBoxUC.ClassComboBoxItemEvent += new EventHandler<ClassComboBoxItemEventArg>(_classComboBoxUC_ClassComboBoxItemEvent);
            _cboxclass.Height = _classComboBoxUC.Height;
            _classComboBoxUC.Dock = DockStyle.Fill; ;
            _cboxclass.Controls.Add(_classComboBoxUC);
            _cboxclass.Show();
        }

        void _classComboBoxUC_ClassComboBoxItemEvent(object sender, ClassComboBoxItemEventArg e)
        {

            // e.Sender is the ButtonEx picked in the list, and its Tag holds that class's number.
            // The label, both tags and the selection properties are updated before the navigation.
            ButtonEx btnbtn = (ButtonEx)e.Sender;
            this.lblclasscombox.Text = btnbtn.Text;
            this.lblclasscombox.Tag = btnbtn.Tag.ToString();
            this.btnClassmanage.Tag = btnbtn.Tag.ToString();
            this.SelectClassName = btnbtn.Text;
            this.SelectClassNum = btnbtn.Tag.ToString();
            lblclasscombox_Click(this.btnClassmanage, null);
            // The list control is disposed right after a pick; the pop-up form itself is closed
            // later, when it loses activation.
            _classComboBoxUC.Dispose();
            _classComboBoxUC = null;

        }

        /// <summary>
        /// Refetches JoinClassresult synchronously without rebuilding the buttons, points the label
        /// and the manage button at the given class and opens it. SelectClassNum is set again
        /// afterwards to the same value that lblclasscombox_Click already stored.
        /// </summary>
        private void ShowCurrentClass(String classname,String classnum)
        {
            //刷新班级列表
            GetJoinClassresult();
            lblclasscombox.Text = classname;
            lblclasscombox.Tag = classnum;
            this.btnClassmanage.Tag = classnum;
            lblclasscombox_Click(this.btnClassmanage, null);
            SelectClassNum = classnum;
            SelectClassName = classname;
        }

        //初始化班级菜单设置
        private void SetbackColor()
        {
            // Resets all four menu buttons to their unselected look and state; SetSelelctbackColor
            // is the counterpart for one button.
            this.SetItemBackcolor();
            
            btnClassShares.Selected = false;
            btnclassQU.Selected = false;
            btnClassNote.Selected = false;
            btnClassmanage.Selected = false;
        }

        private void SetItemBackcolor()
        {
            this.btnClassmanage.BackColor =  Color.Transparent ;
            this.btnClassNote.BackColor = Color.Transparent;
            this.btnclassQU.BackColor = Color.Transparent;
            this.btnClassShares.BackColor = Color.Transparent;

            // Unselected buttons are 223 wide, which ends where pnlSpilts starts at x = 223. A
            // selected button grows to 229 (223 + 6) and covers the divider.
            this.btnClassNote.Width = 223;
            this.btnclassQU.Width = 223;
            this.btnClassmanage.Width = 223; 
            this.btnClassShares.Width = 223;

            this.btnClassmanage.ForeColor = Color.FromArgb(85, 85, 85);
            this.btnClassNote.ForeColor = Color.FromArgb(85, 85, 85);
            this.btnclassQU.ForeColor = Color.FromArgb(85, 85, 85);
            this.btnClassShares.ForeColor = Color.FromArgb(85, 85, 85);

            // Refresh repaints at once, so the old highlight disappears before the next page
            // loads.
            this.Refresh();
        }

        private void SetSelelctbackColor(Object sender)
        {
            // The sender must be a ButtonEx; callers pass either btnClassmanage or the menu button
            // that was clicked.
            ButtonEx btn = (ButtonEx)sender;
            btn.Width = 229;
             
            btn.BackColor = Color.FromArgb(52, 110, 167);
            btn.Selected = true;
        }

        /// <summary>
        /// Mirrors RegisterEvents. A new delegate for the same target and method compares equal, so
        /// -= removes the subscription added there.
        /// </summary>
        private void UnRegisterEvents()
        {
            this.btnClassShares.Click -= new EventHandler(this.lblClassShare_Click);
            this.btnclassQU.Click -= new EventHandler(this.labclassquestion_Click);
            this.btnClassNote.Click -= new EventHandler(this.lblClassActivity_Click);
            this.btnClassmanage.Click -= new EventHandler(this.lblclasscombox_Click);
            lblclasscombox.Click -= new EventHandler(lblclasscomboxPanel_Click);
            pboxclasscombox.Click -= new EventHandler(lblclasscomboxPanel_Click);
            if (_classComboBoxUC!=null)
            {
                _classComboBoxUC.ClassComboBoxItemEvent -= new EventHandler<ClassComboBoxItemEventArg>(_classComboBoxUC_ClassComboBoxItemEvent);
            }
            this.Disposed-= new EventHandler(UCNavigateTeacher_Disposed);
        }

        /// <summary>
        /// Called from OnLoad outside design mode. Subscribing Disposed here ensures that images
        /// and handlers are released with the control.
        /// </summary>
        private void RegisterEvents()
        {
            this.btnClassShares.Click += new EventHandler(this.lblClassShare_Click);
            this.btnclassQU.Click += new EventHandler(this.labclassquestion_Click);
            this.btnClassNote.Click += new EventHandler(this.lblClassActivity_Click);
            this.btnClassmanage.Click += new EventHandler(this.lblclasscombox_Click);
            lblclasscombox.Click += new EventHandler(lblclasscomboxPanel_Click);
            pboxclasscombox.Click += new EventHandler(lblclasscomboxPanel_Click);

            this.Disposed += new EventHandler(UCNavigateTeacher_Disposed);
        }

        #region" Events "

        /// <summary>
        /// Controls.Clear detaches the list control first, so closing the non-modal form, which
        /// disposes it, does not dispose that control along with it. The handler also unsubscribes
        /// itself and drops the reference so the next click builds a fresh pop-up.
        /// </summary>
        void _cboxclass_Deactivate(object sender, EventArgs e)
        {
            _cboxclass.Controls.Clear();
            _cboxclass.Visible = false;
            _cboxclass.Deactivate -= new EventHandler(_cboxclass_Deactivate);
            _cboxclass.Close();
            _cboxclass = null;
        }

        #endregion
        /// <summary>
        /// Clears the skin image slots first and then removes the handlers that RegisterEvents
        /// attached, including this one.
        /// </summary>
        void UCNavigateTeacher_Disposed(object sender, EventArgs e)
        {
            DisposeImage();
            UnRegisterEvents();
        }
    }
}
