namespace SELBERO.GraphicEditor.Utils
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Xml;

    /// <summary>
    /// Marks a property that XmlUtil.WriteProperties writes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class XmlSerializableAttribute : Attribute
    {
    }

    internal static class XmlUtil
    {
        /// <summary>
        /// Writes each public property marked [XmlSerializable] as an attribute of the current
        /// element, its value in the invariant text form of the property type's converter (e.g.
        /// "True", "1.5", "Blue", "1, 1", "Lines").
        /// </summary>
        public static void WriteProperties(object obj, XmlWriter wr)
        {
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.IsDefined(typeof(XmlSerializableAttribute), true))
                {
                    object value = property.GetValue(obj, null);
                    TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                    wr.WriteAttributeString(property.Name, converter.ConvertToInvariantString(value));
                }
            }
        }
    }
}
