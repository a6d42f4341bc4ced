// Stand-in for CoolCode.Data.Linq.ConditionBuilder (not available from any package registry
// here). Only what the project calls: Build(Expression), Condition and Arguments.
// Condition is a SQL WHERE text with {n} placeholders; Arguments holds the matching values
// already written as SQL literals (strings quoted), because AdoRepository fills the
// placeholders with string.Format. A null argument stays null (AdoRepository turns " = {n}"
// into " is null "). LIKE patterns are written as '%'+{n}+'%'; AdoRepository removes the "'+'".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;

namespace CoolCode.Data.Linq
{
    public class ConditionBuilder
    {
        private readonly List<object> _arguments = new List<object>();

        /// <summary>
        /// WHERE text with {n} placeholders
        /// </summary>
        public string Condition { get; private set; }

        /// <summary>
        /// Values for the placeholders, as SQL literals
        /// </summary>
        public object[] Arguments { get; private set; }

        public void Build(Expression expression)
        {
            _arguments.Clear();
            Condition = TranslateCondition(expression);
            Arguments = _arguments.ToArray();
        }

        /// <summary>
        /// An expression in a true/false position: a bare bool column becomes "(col = 1)".
        /// </summary>
        private string TranslateCondition(Expression e)
        {
            if (IsColumn(e) && (Nullable.GetUnderlyingType(e.Type) ?? e.Type) == typeof(bool))
                return "(" + Translate(e) + " = 1)";
            return Translate(e);
        }

        private string Translate(Expression e)
        {
            if (!DependsOnParameter(e))
                return AddArgument(Evaluate(e));

            switch (e.NodeType)
            {
                case ExpressionType.AndAlso:
                case ExpressionType.OrElse:
                    {
                        var b = (BinaryExpression)e;
                        string op = e.NodeType == ExpressionType.AndAlso ? "AND" : "OR";
                        return "(" + TranslateCondition(b.Left) + " " + op + " " + TranslateCondition(b.Right) + ")";
                    }
                case ExpressionType.Equal:
                case ExpressionType.NotEqual:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                    return TranslateComparison((BinaryExpression)e);
                case ExpressionType.Not:
                    return "(NOT " + TranslateCondition(((UnaryExpression)e).Operand) + ")";
                case ExpressionType.Convert:
                case ExpressionType.ConvertChecked:
                    return Translate(((UnaryExpression)e).Operand);
                case ExpressionType.MemberAccess:
                    // Column names are bracketed: some (e.g. app_user_config.group) are SQL keywords.
                    if (IsColumn(e))
                        return "[" + ((MemberExpression)e).Member.Name + "]";
                    break;
                case ExpressionType.Call:
                    return TranslateCall((MethodCallExpression)e);
            }
            throw new NotSupportedException("不支持的查询条件: " + e);
        }

        private string TranslateComparison(BinaryExpression b)
        {
            // Comparing with null gives IS NULL / IS NOT NULL.
            bool leftNull = !DependsOnParameter(b.Left) && Evaluate(b.Left) == null;
            bool rightNull = !DependsOnParameter(b.Right) && Evaluate(b.Right) == null;
            if ((leftNull || rightNull) && (b.NodeType == ExpressionType.Equal || b.NodeType == ExpressionType.NotEqual))
            {
                string column = Translate(leftNull ? b.Right : b.Left);
                return "(" + column + (b.NodeType == ExpressionType.Equal ? " IS NULL)" : " IS NOT NULL)");
            }

            string op;
            switch (b.NodeType)
            {
                case ExpressionType.Equal: op = "="; break;
                case ExpressionType.NotEqual: op = "<>"; break;
                case ExpressionType.GreaterThan: op = ">"; break;
                case ExpressionType.GreaterThanOrEqual: op = ">="; break;
                case ExpressionType.LessThan: op = "<"; break;
                default: op = "<="; break;
            }
            return "(" + Translate(b.Left) + " " + op + " " + Translate(b.Right) + ")";
        }

        private string TranslateCall(MethodCallExpression m)
        {
            if (m.Method.DeclaringType == typeof(string) && m.Object != null && m.Arguments.Count == 1)
            {
                switch (m.Method.Name)
                {
                    case "Contains":
                        return "(" + Translate(m.Object) + " LIKE '%'+" + Translate(m.Arguments[0]) + "+'%')";
                    case "StartsWith":
                        return "(" + Translate(m.Object) + " LIKE " + Translate(m.Arguments[0]) + "+'%')";
                    case "EndsWith":
                        return "(" + Translate(m.Object) + " LIKE '%'+" + Translate(m.Arguments[0]) + ")";
                    case "Equals":
                        return "(" + Translate(m.Object) + " = " + Translate(m.Arguments[0]) + ")";
                }
            }
            if (m.Method.Name == "Equals" && m.Object != null && m.Arguments.Count == 1)
                return "(" + Translate(m.Object) + " = " + Translate(m.Arguments[0]) + ")";
            throw new NotSupportedException("不支持的查询方法: " + m.Method.Name);
        }

        private static bool IsColumn(Expression e)
        {
            var member = e as MemberExpression;
            return member != null && member.Expression != null && member.Expression.NodeType == ExpressionType.Parameter;
        }

        private string AddArgument(object value)
        {
            _arguments.Add(ToSqlLiteral(value));
            return "{" + (_arguments.Count - 1) + "}";
        }

        private static object ToSqlLiteral(object value)
        {
            if (value == null) return null;
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is Enum) return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            if (value is DateTime) value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            else if (!(value is string) && !(value is char) && value is IFormattable)
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return "'" + value.ToString().Replace("'", "''") + "'";
        }

        private static object Evaluate(Expression e)
        {
            var constant = e as ConstantExpression;
            if (constant != null) return constant.Value;
            return Expression.Lambda<Func<object>>(Expression.Convert(e, typeof(object))).Compile()();
        }

        private static bool DependsOnParameter(Expression e)
        {
            var finder = new ParameterFinder();
            finder.Visit(e);
            return finder.Found;
        }

        private class ParameterFinder : ExpressionVisitor
        {
            public bool Found;

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found = true;
                return node;
            }
        }
    }
}
