using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;

namespace DorlaTo.Common.Extension
{
    /// <summary>
    /// 控件图片属性扩展：给控件的图片属性换图，并释放换下来的旧图片。
    /// </summary>
    public static class ControlImageExtension
    {
        /// <summary>
        /// 设置控件的图片属性，例如 picImage.SetImage(t => t.Image, img)
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="property">选择要设置的图片属性</param>
        /// <param name="image">新图片，null 表示清除</param>
        public static void SetImage<T>(this T control, Expression<Func<T, Image>> property, Image image) where T : Control
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            PropertyInfo info = GetProperty(property);

            if (control.InvokeRequired)
            {
                control.Invoke(new Action(() => Assign(control, info, image)));
                return;
            }
            Assign(control, info, image);
        }

        private static void Assign(Control control, PropertyInfo info, Image image)
        {
            Image old = info.GetValue(control, null) as Image;
            if (ReferenceEquals(old, image))
            {
                return;
            }

            // The new image goes in first, so the control never paints with the old one after it
            // has been disposed. The caller hands the image over: the control owns it from now on,
            // and it is disposed when it is replaced (passing null releases it).
            info.SetValue(control, image, null);

            if (old != null)
            {
                old.Dispose();
            }
        }

        private static PropertyInfo GetProperty(LambdaExpression property)
        {
            Expression body = property.Body;
            // t => t.SomeBitmap arrives wrapped in a conversion to Image.
            UnaryExpression convert = body as UnaryExpression;
            if (convert != null)
            {
                body = convert.Operand;
            }

            MemberExpression member = body as MemberExpression;
            PropertyInfo info = member == null ? null : member.Member as PropertyInfo;
            if (info == null || !info.CanRead || !info.CanWrite)
            {
                throw new ArgumentException("需要一个可读写的图片属性，例如 t => t.Image", "property");
            }
            return info;
        }
    }
}
