// Stand-in for DevExpress Diagram's items and document (DevExpress.Diagram.Core): the item types
// registered for loading, and the items with their serializable properties saved to and loaded
// from a diagram file. It touches no WPF type.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;

namespace DevExpress.Diagram.Core
{
    public class DiagramItem
    {
        /// <summary>
        /// The text that the item shows.
        /// </summary>
        [XtraSerializableProperty]
        public string Content { get; set; }
    }

    /// <summary>
    /// An item that holds items.
    /// </summary>
    public class DiagramContainer : DiagramItem
    {
        public ObservableCollection<DiagramItem> Items { get; } = new ObservableCollection<DiagramItem>();
    }

    /// <summary>
    /// The item types that a document may hold.
    /// </summary>
    public static class ItemTypeRegistrator
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>
        {
            { nameof(DiagramItem), typeof(DiagramItem) },
            { nameof(DiagramContainer), typeof(DiagramContainer) }
        };

        public static void Register(params Type[] itemTypes)
        {
            foreach (Type type in itemTypes)
            {
                types[type.Name] = type;
            }
        }

        internal static Type GetType(string name)
        {
            return types.TryGetValue(name, out Type type) ? type : throw new InvalidOperationException("Unknown diagram item type: " + name);
        }
    }

    /// <summary>
    /// A diagram file: the items in XML, each with its serializable properties, each value in the
    /// text that ObjectConverter makes of it, and a container's items nested in it.
    /// </summary>
    public static class DiagramDocument
    {
        public static void Save(IEnumerable<DiagramItem> items, string fileName)
        {
            new XDocument(new XElement("Diagram", items.Select(ToElement))).Save(fileName);
        }

        public static List<DiagramItem> Load(string fileName)
        {
            return XDocument.Load(fileName).Root.Elements("Item").Select(FromElement).ToList();
        }

        private static IEnumerable<PropertyInfo> SerializableProperties(Type type)
        {
            return type.GetProperties().Where(p => p.IsDefined(typeof(XtraSerializablePropertyAttribute)) && p.CanWrite);
        }

        private static XElement ToElement(DiagramItem item)
        {
            var element = new XElement("Item", new XAttribute("Type", item.GetType().Name));
            foreach (PropertyInfo property in SerializableProperties(item.GetType()))
            {
                object value = property.GetValue(item);
                if (value != null)
                {
                    element.Add(new XElement("Property", new XAttribute("Name", property.Name), ObjectConverter.Instance.ConvertToString(value)));
                }
            }
            if (item is DiagramContainer container)
            {
                element.Add(container.Items.Select(ToElement));
            }
            return element;
        }

        private static DiagramItem FromElement(XElement element)
        {
            Type type = ItemTypeRegistrator.GetType((string)element.Attribute("Type"));
            var item = (DiagramItem)Activator.CreateInstance(type);
            foreach (XElement value in element.Elements("Property"))
            {
                PropertyInfo property = type.GetProperty((string)value.Attribute("Name"));
                property?.SetValue(item, ObjectConverter.Instance.ConvertFromString(property.PropertyType, value.Value));
            }
            if (item is DiagramContainer container)
            {
                foreach (XElement child in element.Elements("Item"))
                {
                    container.Items.Add(FromElement(child));
                }
            }
            return item;
        }
    }
}
