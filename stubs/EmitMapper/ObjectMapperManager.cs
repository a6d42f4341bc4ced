// Stand-in for the EmitMapper library (not served by any package registry here): only the members
// the project calls. A mapper copies the public fields and readable/writable properties that the
// source and destination types share by name and type.
using System;
using System.Linq;
using System.Reflection;

namespace EmitMapper
{
    public class ObjectMapperManager
    {
        public static ObjectMapperManager DefaultInstance { get; } = new ObjectMapperManager();

        public ObjectsMapper<TFrom, TTo> GetMapper<TFrom, TTo>()
        {
            return new ObjectsMapper<TFrom, TTo>();
        }
    }

    public class ObjectsMapper<TFrom, TTo>
    {
        public TTo Map(TFrom from)
        {
            return Map(from, Activator.CreateInstance<TTo>());
        }

        public TTo Map(TFrom from, TTo to)
        {
            if (from == null)
            {
                return to;
            }
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            foreach (var source in typeof(TFrom).GetFields(flags))
            {
                var target = typeof(TTo).GetField(source.Name, flags);
                if (target != null && !target.IsInitOnly && target.FieldType == source.FieldType)
                {
                    target.SetValue(to, source.GetValue(from));
                }
            }
            foreach (var source in typeof(TFrom).GetProperties(flags).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var target = typeof(TTo).GetProperty(source.Name, flags);
                if (target != null && target.CanWrite && target.PropertyType == source.PropertyType)
                {
                    target.SetValue(to, source.GetValue(from, null), null);
                }
            }
            return to;
        }
    }
}
