/*
 * A drop-down style list of the user's classes, built once in the constructor as a stack of flat
 * buttons. Clicking a button raises ClassComboBoxItemEvent with that class's number and name; the
 * control never changes which button is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Model.ServerModel;

namespace DorlaTo.PersonalCenter
{
    /// <summary>
    /// 班级下拉列表：每个班级一个按钮（Text为班级名称，Tag为班级号），当前班级为选中状态
    /// </summary>
    public class ClassComboBoxUC : UserControl
    {
        private const int ItemHeight = 30;

        /// <summary>
        /// 点击了某个班级
        /// </summary>
        public event EventHandler<ClassComboBoxItemEventArg> ClassComboBoxItemEvent;

        /// <param name="classes">加入的班级</param>
        /// <param name="tag">当前班级的班级号</param>
        public ClassComboBoxUC(List<JoinClassNameAndNum> classes, string tag)
        {
            // classes must not be null; an empty list gives no buttons and a height of 0.
            BackColor = Color.White;
            // Docked to the top in reverse order, so the first class ends up at the top.
            for (int i = classes.Count - 1; i >= 0; i--)
            {
                // The button whose class number equals tag starts selected; if none matches, none
                // is selected.
                ButtonEx item = new ButtonEx
                {
                    Dock = DockStyle.Top,
                    Height = ItemHeight,
                    FlatStyle = FlatStyle.Flat,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel),
                    Cursor = Cursors.Hand,
                    NormalFontColor = Color.FromArgb(85, 85, 85),
                    SelectedFontColor = Color.FromArgb(52, 110, 167),
                    Text = classes[i].class_name,
                    Tag = classes[i].class_num,
                    Selected = classes[i].class_num == tag
                };
                item.FlatAppearance.BorderSize = 0;
                item.Click += Item_Click;
                Controls.Add(item);
            }
            // Sized to fit every button exactly: 3 classes give 3 × 30 = 90 pixels.
            Height = classes.Count * ItemHeight;
        }

        private void Item_Click(object sender, EventArgs e)
        {
            ButtonEx item = (ButtonEx)sender;
            // Copying the handler first means an unsubscribe between the check and the call cannot
            // lead to a call on null.
            EventHandler<ClassComboBoxItemEventArg> handler = ClassComboBoxItemEvent;
            if (handler != null)
            {
                // Tag holds the class number set in the constructor.
                handler(this, new ClassComboBoxItemEventArg { Sender = item, Classnum = item.Tag.ToString(), Classname = item.Text });
            }
        }
    }
}
