using System;
using System.Linq;
using System.Xml;

namespace ElreRix
{
    /// <summary>
    /// Helpers to extract strongly-type property values from ObjectContent instances.
    /// </summary>
    public static class ElreRixPropertyHelper
    {
        /// <summary>
        /// Gets the value of a specific property with the specified type from an ObjectContent object.
        /// </summary>
        /// <typeparam name="T">The strongly-typed value of the specified property.</typeparam>
        /// <returns>A property value or default(T)</returns>
        public static T GetPropertyValueOrDefault<T>(this ObjectContent objectContent, string propertyName)
        {
            // A null object or an empty property set gives default(T): null for reference types,
            // zero or the first enum member for value types.
            if (objectContent == null || objectContent.propSet == null || objectContent.propSet.Length == 0)
                return default(T);

            return GetPropertyValueOrDefault<T>(objectContent.propSet, propertyName);
        }

        /// <summary>
        /// Gets the value of a specific property with the specified type.
        /// </summary>
        /// <typeparam name="T">The strongly-typed value of the specified property.</typeparam>
        /// <returns>A property value or default(T)</returns>
        public static T GetPropertyValueOrDefault<T>(this DynamicProperty[] propSet, string propertyName)
        {
            // The name is matched ignoring case, and only the first match is used. An entry with a
            // null name would throw here.
            var matchingProperty = propSet.FirstOrDefault(p => p.name.Equals(propertyName, StringComparison.InvariantCultureIgnoreCase));
            if (matchingProperty == null || matchingProperty.val == null)
                return default(T);

            var value = matchingProperty.val;
            var valueType = value.GetType();
            var destType = typeof(T);

            // For simple values like int, string, bool, et cetera, we'll be able to do a
            // straight cast and return the data without hassle.
            if (valueType == destType || valueType.IsSubclassOf(destType))
                return (T)value;

            // If the value was eaten by a XmlNode[], Widen it back out into the data with the annotated type.
            if (destType.IsValueType == false && value is XmlNode[])
            {
                var structNodes = value as XmlNode[];
                // The only shape handled is exactly two nodes: a "type" attribute followed by a
                // text node. Any other shape gives default(T).
                if (structNodes.Length == 2)
                {
                    var typeNode = structNodes[0] as XmlAttribute;
                    if (typeNode != null && typeNode.LocalName != null)
                    {
                        var bodyNode = structNodes[1] as XmlText;
                        if (bodyNode != null && typeNode.LocalName.Equals("type", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var nodeTypeName = typeNode.InnerText;
                            // Type.GetType only resolves names that can be found from this
                            // context, so a name it cannot resolve gives default(T).
                            var nodeTypeZero = Type.GetType(nodeTypeName);
                            if (nodeTypeZero != null)
                            {
                                var innerData = bodyNode.InnerText;
                                try
                                {
                                    // Expects the named type to have a constructor that takes one
                                    // string. A failure here, or a cast to T that does not fit, is
                                    // ignored and gives default(T).
                                    var castResult = Activator.CreateInstance(nodeTypeZero, innerData);
                                    return (T)castResult;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }

            return default(T);
        }

    }
}
