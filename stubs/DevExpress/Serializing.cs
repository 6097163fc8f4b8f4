// Stand-in for DevExpress's serializing helpers (DevExpress.Utils.Serializing): the registry of
// converters that turn property values into the text of a saved document and back.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.Utils.Serializing
{
    /// <summary>
    /// Marks a property that a diagram document keeps.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute
    {
    }
}

namespace DevExpress.Utils.Serializing.Helpers
{
    public interface IOneTypeObjectConverter
    {
        Type Type { get; }
        string ToString(object obj);
        object FromString(string str);
    }

    /// <summary>
    /// Converts a value through the converter registered for its type, else through its type
    /// converter.
    /// </summary>
    public class ObjectConverter
    {
        private readonly Dictionary<Type, IOneTypeObjectConverter> converters = new Dictionary<Type, IOneTypeObjectConverter>();

        public static ObjectConverter Instance { get; } = new ObjectConverter();

        public void RegisterConverter(IOneTypeObjectConverter converter)
        {
            converters[converter.Type] = converter;
        }

        public string ConvertToString(object value)
        {
            return converters.TryGetValue(value.GetType(), out IOneTypeObjectConverter converter)
                ? converter.ToString(value)
                : TypeDescriptor.GetConverter(value.GetType()).ConvertToString(null, CultureInfo.InvariantCulture, value);
        }

        public object ConvertFromString(Type type, string text)
        {
            return converters.TryGetValue(type, out IOneTypeObjectConverter converter)
                ? converter.FromString(text)
                : TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, text);
        }
    }
}
