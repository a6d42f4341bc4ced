/*
 * Raises PropertyChanged with a name taken from a lambda rather than from a string literal.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DorlaTo.Common.Extension
{
    /// <summary>
    /// 属性修改事件的触发
    /// </summary>
    public static class PropertyChangedExtension
    {
        /// <summary>
        /// 以表达式所取成员的名字触发事件，例如 handler.Notify(() => Title) 的属性名为 "Title"；
        /// 成员属于某个对象时以该对象为事件发送者
        /// </summary>
        public static void Notify(this PropertyChangedEventHandler handler, Expression<Func<object>> property)
        {
            // A null handler means no subscribers, so nothing is raised.
            if (handler == null || property == null)
            {
                return;
            }
            Expression body = property.Body;
            // A value-type member must be boxed for Func<object>, which wraps the member access in
            // a Convert node; that node is stripped here.
            if (body.NodeType == ExpressionType.Convert || body.NodeType == ExpressionType.ConvertChecked)
            {
                body = ((UnaryExpression)body).Operand;
            }
            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("表达式必须取一个成员", "property");
            }
            object sender = null;
            // For () => Title inside a class, the member's expression is the captured this, so
            // that object becomes the sender; a static member leaves it null. The lambda is
            // compiled on every call to get that object.
            if (member.Expression != null)
            {
                sender = Expression.Lambda<Func<object>>(Expression.Convert(member.Expression, typeof(object))).Compile()();
            }
            handler(sender, new PropertyChangedEventArgs(member.Member.Name));
        }
    }
}
