/*
 * Sets up the blackboard form's toolbar look by giving its page-turn panels, buttons and two
 * picture boxes their embedded resource images. Each button first gets an empty caption and a
 * transparent back color, then one image per visual state through the SetImage extension, whose
 * lambda names the state property to fill. The eraser and pen fill Image and DownImage, the
 * measuring-tool and file buttons fill PushedImage instead, and the page-turn buttons fill
 * DownImage with a separate down picture. The method ends by marking the pen button selected and
 * setting the thumbnail corner pictures, so the designer-created controls must already exist when
 * it is called, or the first member access throws.
 */
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Common.Res;
using DorlaTo.Common.Extension;

namespace DorlaTo.BlackBord
{
    /// <summary>
    /// 黑板窗体
    /// </summary>
    public partial class FrmBlackbord : Form
    {
        /// <summary>
        /// 初始化黑板的图标
        /// </summary>
        private void InitImageToolBar()
        {
            // 翻页的背景图标
            pnlFanYe.SetImage(t => t.BackgroundImage, ImageResource.blackbord_pageturnbg);
            // The right and left page-turn panels share one background resource, so both sides
            // look the same.
            pnlFanYeLeft.SetImage(t => t.BackgroundImage, ImageResource.blackbord_pageturnbg);

            //板擦
            btnbanca.Text = "";
            // With the caption cleared above and a transparent back color here, only the state
            // image shows and the parent shows through around it.
            btnbanca.BackColor = Color.Transparent;

            // The eraser uses the plain picture for Image, DownImage and NormalImage, and the
            // highlighted one for HoverImage and SelectedImage, so a selected eraser looks like a
            // hovered one.
            btnbanca.SetImage(t => t.Image, ImageResource.blackbord_clear);
            btnbanca.SetImage(t => t.HoverImage, ImageResource.blackbord_clearh);
            btnbanca.SetImage(t => t.DownImage, ImageResource.blackbord_clear);
            btnbanca.SetImage(t => t.NormalImage, ImageResource.blackbord_clear);
            btnbanca.SetImage(t => t.SelectedImage, ImageResource.blackbord_clearh);

            // BringToFront moves the button to the top of its parent's z-order, so overlapping
            // sibling controls do not cover it.
            btnbanca.BringToFront();

            //换笔
            btnpen.Text = "";
            btnpen.BackColor = Color.Transparent;

            // The pen follows the eraser's five-state pattern; its highlighted penh picture marks
            // both hover and selection.
            btnpen.SetImage(t => t.Image, ImageResource.blackbord_pen);
            btnpen.SetImage(t => t.HoverImage, ImageResource.blackbord_penh);
            btnpen.SetImage(t => t.DownImage, ImageResource.blackbord_pen);
            btnpen.SetImage(t => t.NormalImage, ImageResource.blackbord_pen);
            btnpen.SetImage(t => t.SelectedImage, ImageResource.blackbord_penh);

            btnpen.BringToFront();

            //量角器
            btnliangjiaoqi.Text = "";
            btnliangjiaoqi.BackColor = Color.Transparent;

            // The protractor has no DownImage; PushedImage gives its pressed look, and
            // SelectedImage reuses the up picture, so selection alone does not change how it
            // looks.
            btnliangjiaoqi.SetImage(t => t.HoverImage, ImageResource.blackbord_liangjiaoqi_over);
            btnliangjiaoqi.SetImage(t => t.PushedImage, ImageResource.blackbord_liangjiaoqi_over);
            btnliangjiaoqi.SetImage(t => t.NormalImage, ImageResource.blackbord_liangjiaoqi_up);
            btnliangjiaoqi.SetImage(t => t.SelectedImage, ImageResource.blackbord_liangjiaoqi_up);

            btnliangjiaoqi.BringToFront();
            //尺子
            btnrule.Text = "";
            btnrule.BackColor = Color.Transparent;

            // The ruler uses the protractor's pattern: the over picture for hover and push, the up
            // picture for normal and selected.
            btnrule.SetImage(t => t.HoverImage, ImageResource.blackbord_rule_over);
            btnrule.SetImage(t => t.PushedImage, ImageResource.blackbord_rule_over);
            btnrule.SetImage(t => t.NormalImage, ImageResource.blackbord_rule_up);
            btnrule.SetImage(t => t.SelectedImage, ImageResource.blackbord_rule_up);

            btnrule.BringToFront();
            //三角板
            btnsanjiao.Text = "";
            btnsanjiao.BackColor = Color.Transparent;

            btnsanjiao.SetImage(t => t.HoverImage, ImageResource.blackbord_sanjiao_over);
            btnsanjiao.SetImage(t => t.PushedImage, ImageResource.blackbord_sanjiao_over);
            btnsanjiao.SetImage(t => t.NormalImage, ImageResource.blackbord_sanjiao_up);
            btnsanjiao.SetImage(t => t.SelectedImage, ImageResource.blackbord_sanjiao_up);
            //清空
            btnClear.Text = "";
            btnClear.BackColor = Color.Transparent;

            // The clear, save, list and thumbnail buttons also pair a highlighted picture for
            // hover and push with the up picture for normal and selected.
            btnClear.SetImage(t => t.HoverImage, ImageResource.blackbord_delete_over);
            btnClear.SetImage(t => t.PushedImage, ImageResource.blackbord_delete_over);
            btnClear.SetImage(t => t.NormalImage, ImageResource.blackbord_delete_up);
            btnClear.SetImage(t => t.SelectedImage, ImageResource.blackbord_delete_up);
            //保存
            btnSave.Text = "";
            btnSave.BackColor = Color.Transparent;

            btnSave.SetImage(t => t.HoverImage, ImageResource.blackbord_save_selected);
            btnSave.SetImage(t => t.PushedImage, ImageResource.blackbord_save_selected);
            btnSave.SetImage(t => t.NormalImage, ImageResource.blackbord_save_up);
            btnSave.SetImage(t => t.SelectedImage, ImageResource.blackbord_save_up);

            //列表
            btnList.Text = "";
            btnList.BackColor = Color.Transparent;

            btnList.SetImage(t => t.HoverImage, ImageResource.blackbord_list_selected);
            btnList.SetImage(t => t.PushedImage, ImageResource.blackbord_list_selected);
            btnList.SetImage(t => t.NormalImage, ImageResource.blackbord_list_up);
            btnList.SetImage(t => t.SelectedImage, ImageResource.blackbord_list_up);

            //缩略图
            btnThum.Text = "";
            btnThum.BackColor = Color.Transparent;

            btnThum.SetImage(t => t.HoverImage, ImageResource.blackbord_thum_thum_selected);
            btnThum.SetImage(t => t.PushedImage, ImageResource.blackbord_thum_thum_selected);
            btnThum.SetImage(t => t.NormalImage, ImageResource.blackbord_thum_thum_up);
            btnThum.SetImage(t => t.SelectedImage, ImageResource.blackbord_thum_thum_up);

            //上一页
            btnPro.Text = "";
            btnPro.BackColor = Color.Transparent;

            // Page-turn buttons set DownImage to its own down picture, so they show three looks:
            // up, over and down.
            btnPro.SetImage(t => t.HoverImage, ImageResource.blackbord_pageturnPro_over);
            btnPro.SetImage(t => t.DownImage, ImageResource.blackbord_pageturnPro_down);
            btnPro.SetImage(t => t.NormalImage, ImageResource.blackbord_pageturnPro_up);
            btnPro.SetImage(t => t.SelectedImage, ImageResource.blackbord_pageturnPro_up);

            //下一页
            btnnext.Text = "";
            btnnext.BackColor = Color.Transparent;

            btnnext.SetImage(t => t.HoverImage, ImageResource.blackbord_pageturnNext_over);
            btnnext.SetImage(t => t.DownImage, ImageResource.blackbord_pageturnNext_down);
            btnnext.SetImage(t => t.NormalImage, ImageResource.blackbord_pageturnNext_up);
            btnnext.SetImage(t => t.SelectedImage, ImageResource.blackbord_pageturnNext_up);

            //上一页
            btnProLeft.Text = "";
            btnProLeft.BackColor = Color.Transparent;

            // The left-side previous and next buttons reuse the right-side resources exactly, so
            // both sets look alike.
            btnProLeft.SetImage(t => t.HoverImage, ImageResource.blackbord_pageturnPro_over);
            btnProLeft.SetImage(t => t.DownImage, ImageResource.blackbord_pageturnPro_down);
            btnProLeft.SetImage(t => t.NormalImage, ImageResource.blackbord_pageturnPro_up);
            btnProLeft.SetImage(t => t.SelectedImage, ImageResource.blackbord_pageturnPro_up);

            //下一页
            btnnextLeft.Text = "";
            btnnextLeft.BackColor = Color.Transparent;

            btnnextLeft.SetImage(t => t.HoverImage, ImageResource.blackbord_pageturnNext_over);
            btnnextLeft.SetImage(t => t.DownImage, ImageResource.blackbord_pageturnNext_down);
            btnnextLeft.SetImage(t => t.NormalImage, ImageResource.blackbord_pageturnNext_up);
            btnnextLeft.SetImage(t => t.SelectedImage, ImageResource.blackbord_pageturnNext_up);

            // Runs after every image above has been assigned, so the pen's highlighted
            // SelectedImage is already in place when the pen starts as the selected tool.
            btnpen.Selected = true;

            // The two picture boxes get the thumbnail's right and bottom corner pictures through
            // the same SetImage extension, filling their Image property.
            pboxright.SetImage(t => t.Image, ImageResource.blackbord_thum_ttright);
            pboxbottom.SetImage(t => t.Image, ImageResource.blackbord_thum_trigthbottom);
        }
    }
}
