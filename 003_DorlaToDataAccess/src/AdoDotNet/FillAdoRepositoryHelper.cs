using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DorlaTo.Model.Database;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// fill 表的批量SQL（与其它 *AdoRepositoryHelper 一样生成SQL文本）：
    /// 文本值加单引号（其中的单引号加倍），数值不加引号，null 写 NULL
    /// </summary>
    public class FillAdoRepositoryHelper
    {
        /// <summary>
        /// 先删除列表中的ID，再逐行插入
        /// </summary>
        public string GetAddSql(IList<fill> models)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(DeleteListSql(models));
            foreach (var item in models)
            {
                strSql.AppendFormat("insert into fill(id,type,direction,start_clr,end_clr,resource_id) values ({0},{1},{2},{3},{4},{5});",
                    Text(item.id), Number(item.type), Number(item.direction), Number(item.start_clr), Number(item.end_clr), Text(item.resource_id));
            }
            return strSql.ToString();
        }

        /// <summary>
        /// 删除列表中各ID的行；列表为空时不删除任何行
        /// </summary>
        public string DeleteListSql(IList<fill> models)
        {
            var ids = new List<string>();
            foreach (var item in models)
            {
                ids.Add(Text(item.id));
            }
            return "delete from fill where id in (" + string.Join(",", ids) + ");";
        }

        private static string Text(string value)
        {
            return value == null ? "NULL" : "'" + value.Replace("'", "''") + "'";
        }

        private static string Number(long? value)
        {
            return value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : "NULL";
        }
    }
}
