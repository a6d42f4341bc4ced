/*
 * Sets up WinForms data binding from two property lambdas instead of name strings. Each lambda is
 * reduced to its member name, and any binding already on the control property is removed. A
 * formatted binding is then added that writes back to the model on every property change.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace DorlaTo.Common.Extension
{
    /// <summary>
    /// 控件属性与模型属性的数据绑定，例如 this.Bind(model, c => c.Name, m => m.Name)
    /// </summary>
    public static class ControlBindExtension
    {
        /// <summary>
        /// 把控件的属性绑定到模型的属性（控件属性改变时写回模型）；该控件属性原有的绑定被替换
        /// </summary>
        public static void Bind<TControl, TModel, TValue>(this TControl control, TModel model, Expression<Func<TControl, TValue>> controlProperty, Expression<Func<TModel, TValue>> modelProperty) where TControl : Control
        {
            string propertyName = MemberName(controlProperty);
            // DataBindings refuses a second binding for the same property, so the old one is taken
            // out first.
            Binding old = control.DataBindings[propertyName];
            if (old != null)
            {
                control.DataBindings.Remove(old);
            }
            // Formatting is enabled so values are converted between types. OnPropertyChanged
            // writes to the model on each change rather than on validation.
            control.DataBindings.Add(new Binding(propertyName, model, MemberName(modelProperty), true, DataSourceUpdateMode.OnPropertyChanged));
        }

        private static string MemberName(LambdaExpression property)
        {
            Expression body = property.Body;
            // A Convert node appears when the property type differs from TValue, e.g. an int
            // property read as object; unwrapping it reaches the member access.
            UnaryExpression convert = body as UnaryExpression;
            if (convert != null)
            {
                body = convert.Operand;
            }
            MemberExpression member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("需要一个属性，例如 c => c.Name", "property");
            }
            // Only the last member is used, so m => m.Address.City binds to City on the model
            // itself.
            return member.Member.Name;
        }
    }
}
