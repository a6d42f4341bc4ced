/*
 * Reflection-based XML conversion for value objects. ConvertToXml writes a root element named by
 * GetTableName, with one child per public field holding that field's value. ConvertToVo reads such
 * a tree back, recognizes only the resource root, and parses each child according to the matching
 * field's type.
 */
namespace DorlaTo.Model.ResModel.Vo
{
    using System.Linq;
    using System.Xml.Linq;

    using DorlaTo.Model.Database;

    public class VoConvert
    {
        /// <summary>
        /// The private constructor leaves only the static methods usable.
        /// </summary>
        private VoConvert()
        { 
        
        }

        public static XElement ConvertToXml(ValueObject vo)
        {
            XElement voNode = new XElement(vo.GetTableName());
            var type = vo.GetType();
            var fields = type.GetFields(); 
            foreach (var field in fields)
            {
                string filedName = field.Name;
                object value = field.GetValue(vo);
                XElement fieldNode = new XElement(filedName);
                // A null field still gets an empty element, so reading it back gives "" rather
                // than null.
                if (value != null)
                {
                    fieldNode.SetValue(value);
                }
                voNode.Add(fieldNode);
            }

            var xml = voNode.ToString();
            return voNode;
        }

        public static ValueObject ConvertToVo(XElement root)
        {
            if (root == null)
            {
                return null;
            }
            ValueObject vo = new ValueObject();
            string voName = root.Name.ToString();
            switch (voName)
            {
                case "resource":
                    vo = new ResourceVo();
                    break;
                default:
                    // Any other root name returns a plain ValueObject with nothing filled in.
                    return vo;
            }

            int childNodeCount = root.Elements().Count();
            for (int i = 0; i < childNodeCount; i++)
            {
                XElement childNode = root.Elements().ElementAt(i);
                var field = vo.GetType().GetField(childNode.Name.ToString());
                string value = childNode.Value;
                string type = field.FieldType.ToString();
                // Int, bool and double text is parsed with System.Convert, so "true" becomes true
                // and "3" becomes 3; all other fields are assigned the raw text.
                switch (type)
                { 
                    case "System.Int32":
                        field.SetValue(vo, System.Convert.ToInt32(childNode.Value));
                        break;
                    case "System.Boolean":
                        field.SetValue(vo, System.Convert.ToBoolean(childNode.Value));
                        break;
                    case "System.Double":
                        field.SetValue(vo, System.Convert.ToDouble(childNode.Value));
                        break;
                    default:
                        field.SetValue(vo, childNode.Value);
                        break;
                }
            }
            return vo;
        }
    }
}
