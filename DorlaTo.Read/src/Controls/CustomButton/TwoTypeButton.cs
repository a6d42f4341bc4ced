/*
 * Makes the shop's TwoTypeButton available in the reader namespace; the only thing it adds is a
 * constructor that passes the container to the base.
 */
using System.ComponentModel;

namespace DorlaTo.Read.Controls.CustomButton
{
    /// <summary>
    /// 页签按钮：书城的两态按钮（普通图、选中图、分组单选、下划线）
    /// </summary>
    public class TwoTypeButton : DorlaTo.Shop.Controls.TwoTypeButton
    {
        public TwoTypeButton(IContainer container)
            : base(container)
        {
        }
    }
}
