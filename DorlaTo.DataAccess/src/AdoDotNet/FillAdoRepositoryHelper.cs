/*
 * Builds one batched SQL text for the fill table, made of a delete followed by one insert per row.
 * Its values are added to a parameter list owned by the caller. GetAddSql relies on DeleteListSql
 * to add the @id{i} parameters, which both the delete and the inserts then share. Parameter names
 * depend only on the row's position, so one list should hold the parameters of a single generated
 * statement.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;
using DorlaTo.Model.Database;

namespace DorlaTo.DataAccess.AdoDotNet
{
    /// <summary>
    /// fill 表的批量SQL：值作为参数加入 parameters（第i行为 @id{i}、@type{i} ...）
    /// </summary>
    public class FillAdoRepositoryHelper
    {
        /// <summary>
        /// 先删除列表中的ID，再逐行插入
        /// </summary>
        public string GetAddSql(IList<fill> models, IList<SQLiteParameter> parameters)
        {
            StringBuilder strSql = new StringBuilder();
            // This step also adds every @id{i} parameter to the list. The loop below adds none of
            // its own, so without it the inserts would reference @id{i} parameters that do not
            // exist.
            strSql.Append(DeleteListSql(models, parameters));
            for (int i = 0; i < models.Count; i++)
            {
                var item = models[i];
                // For two models the text becomes the delete, then inserts using
                // @id0…@resource_id0 and @id1…@resource_id1. Each row's placeholders match the
                // parameters added just after.
                strSql.AppendFormat("insert into fill(id,type,direction,start_clr,end_clr,resource_id) values (@id{0},@type{0},@direction{0},@start_clr{0},@end_clr{0},@resource_id{0});", i);
                parameters.Add(new SQLiteParameter("@type" + i, item.type));
                parameters.Add(new SQLiteParameter("@direction" + i, item.direction));
                parameters.Add(new SQLiteParameter("@start_clr" + i, item.start_clr));
                parameters.Add(new SQLiteParameter("@end_clr" + i, item.end_clr));
                parameters.Add(new SQLiteParameter("@resource_id" + i, item.resource_id));
            }
            return strSql.ToString();
        }

        /// <summary>
        /// 删除列表中各ID的行；列表为空时不删除任何行
        /// </summary>
        public string DeleteListSql(IList<fill> models, IList<SQLiteParameter> parameters)
        {
            var ids = new List<string>();
            for (int i = 0; i < models.Count; i++)
            {
                ids.Add("@id" + i);
                parameters.Add(new SQLiteParameter("@id" + i, models[i].id));
            }
            // For two models this returns "delete from fill where id in (@id0,@id1);". With no
            // models it is "in ()", which SQLite accepts and which matches no row.
            return "delete from fill where id in (" + string.Join(",", ids) + ");";
        }
    }
}
