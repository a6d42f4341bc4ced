// Stand-in for the LightDataAccess library (not available from any package registry here).
// Only what the project calls: IDataReader.ToObjects<T>, DbConnection.InsertObject and
// DbConnection.UpdateObject, mapping public properties/fields of an object to columns of the
// same name (parameterized SQL).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace LightDataAccess
{
    public static class DataAccessExtensions
    {
        /// <summary>
        /// Reads every row of the reader into a new T, setting the public property or field named
        /// like each column (case-insensitive) unless it is in excludeFields.
        /// </summary>
        public static IEnumerable<T> ToObjects<T>(this IDataReader reader, string readerName, string[] excludeFields, ObjectsChangeTracker changeTracker)
        {
            var members = new MemberInfo[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                members[i] = FindMember(typeof(T), reader.GetName(i), excludeFields);
            }
            while (reader.Read())
            {
                T obj = Activator.CreateInstance<T>();
                for (int i = 0; i < members.Length; i++)
                {
                    if (members[i] == null) continue;
                    object value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    SetValue(members[i], obj, value);
                }
                yield return obj;
            }
        }

        /// <summary>
        /// INSERT of the object's mapped members into tableName. Returns the affected row count.
        /// </summary>
        public static int InsertObject(this DbConnection conn, object obj, string tableName, DbSettings dbSettings, string[] includeFields, string[] excludeFields)
        {
            var members = GetMappedMembers(obj.GetType(), includeFields, excludeFields);
            using (DbCommand command = conn.CreateCommand())
            {
                command.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})",
                    tableName,
                    string.Join(",", members.Select(m => dbSettings.QuoteName(m.Name))),
                    string.Join(",", members.Select(m => dbSettings.ParamPrefix + m.Name)));
                foreach (var m in members)
                {
                    AddParameter(command, dbSettings.ParamPrefix + m.Name, GetValue(m, obj));
                }
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// UPDATE of the object's mapped members (all but the id fields) in the row whose id
        /// fields equal the object's. Returns the affected row count.
        /// </summary>
        public static int UpdateObject(this DbConnection conn, object obj, string tableName, string[] idFieldNames, string[] includeFields, string[] excludeFields, ObjectsChangeTracker changeTracker, DbSettings dbSettings)
        {
            var members = GetMappedMembers(obj.GetType(), includeFields, excludeFields);
            var ids = members.Where(m => idFieldNames.Contains(m.Name, StringComparer.OrdinalIgnoreCase)).ToList();
            var values = members.Where(m => !ids.Contains(m)).ToList();
            using (DbCommand command = conn.CreateCommand())
            {
                command.CommandText = string.Format("UPDATE {0} SET {1} WHERE {2}",
                    tableName,
                    string.Join(",", values.Select(m => dbSettings.QuoteName(m.Name) + "=" + dbSettings.ParamPrefix + m.Name)),
                    string.Join(" AND ", ids.Select(m => dbSettings.QuoteName(m.Name) + "=" + dbSettings.ParamPrefix + m.Name)));
                foreach (var m in members)
                {
                    AddParameter(command, dbSettings.ParamPrefix + m.Name, GetValue(m, obj));
                }
                return command.ExecuteNonQuery();
            }
        }

        private static void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter p = command.CreateParameter();
            p.ParameterName = name;
            p.Value = value ?? DBNull.Value;
            command.Parameters.Add(p);
        }

        private static List<MemberInfo> GetMappedMembers(Type type, string[] includeFields, string[] excludeFields)
        {
            var result = new List<MemberInfo>();
            foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.CanRead && p.GetIndexParameters().Length == 0 && IsMapped(p.Name, p.PropertyType, includeFields, excludeFields))
                    result.Add(p);
            }
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (IsMapped(f.Name, f.FieldType, includeFields, excludeFields))
                    result.Add(f);
            }
            return result;
        }

        private static bool IsMapped(string name, Type type, string[] includeFields, string[] excludeFields)
        {
            if (excludeFields != null && excludeFields.Contains(name, StringComparer.OrdinalIgnoreCase)) return false;
            if (includeFields != null && !includeFields.Contains(name, StringComparer.OrdinalIgnoreCase)) return false;
            return IsSimpleType(type);
        }

        private static bool IsSimpleType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(byte[]) || type == typeof(Guid);
        }

        private static MemberInfo FindMember(Type type, string name, string[] excludeFields)
        {
            if (excludeFields != null && excludeFields.Contains(name, StringComparer.OrdinalIgnoreCase)) return null;
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            PropertyInfo p = type.GetProperty(name, flags);
            if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) return p;
            return type.GetField(name, flags);
        }

        private static object GetValue(MemberInfo member, object obj)
        {
            var p = member as PropertyInfo;
            return p != null ? p.GetValue(obj, null) : ((FieldInfo)member).GetValue(obj);
        }

        private static void SetValue(MemberInfo member, object obj, object value)
        {
            var p = member as PropertyInfo;
            Type type = p != null ? p.PropertyType : ((FieldInfo)member).FieldType;
            object converted = ConvertTo(value, type);
            if (p != null) p.SetValue(obj, converted, null);
            else ((FieldInfo)member).SetValue(obj, converted);
        }

        private static object ConvertTo(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value)) return value;
            if (target.IsEnum) return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (target == typeof(Guid)) return new Guid(value.ToString());
            if (target == typeof(byte[]) && value is string) return System.Text.Encoding.UTF8.GetBytes((string)value);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
