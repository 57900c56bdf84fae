// Stand-in for the Silverlight 1.1 XAML reader: builds the element tree of a XAML text from this assembly's classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlReader
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Element names are the classes of this assembly.
        private static readonly Dictionary<string, Type> Types = typeof(XamlReader).Assembly.GetTypes()
            .Where(type => type.IsSubclassOf(typeof(DependencyObject))).ToDictionary(type => type.Name);

        internal static DependencyObject Load(string xaml)
        {
            return Create(XElement.Parse(xaml), null);
        }

        private static DependencyObject Create(XElement element, object root)
        {
            // The element is matched by its local name alone, with its XML namespace ignored.
            return Fill((DependencyObject)Activator.CreateInstance(Types[element.Name.LocalName]), element, root);
        }

        // Sets the element's attributes and children on target; an event attribute calls root's method of that name.
        internal static DependencyObject Fill(DependencyObject target, XElement element, object root)
        {
            root = root ?? target;
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName;
                EventInfo handled = target.GetType().GetEvent(name);
                if (name == "Name")
                {
                    target.Name = attribute.Value;
                }
                else if (name.Contains('.'))
                {
                    string[] owner = name.Split('.');
                    DependencyProperty property = (DependencyProperty)Types[owner[0]].GetField(owner[1] + "Property").GetValue(null);
                    target.SetValue(property, Convert(attribute.Value, property.Type));
                }
                else if (handled != null)
                {
                    MethodInfo method = root.GetType().GetMethod(attribute.Value, Members);
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, root, method));
                }
                else if (name != "Class")
                {
                    PropertyInfo property = target.GetType().GetProperty(name);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }
            foreach (XElement child in element.Elements())
            {
                // An Owner.Property element fills that property; any other is a child.
                string[] owner = child.Name.LocalName.Split('.');
                IList list = (IList)target.GetType().GetProperty(owner.Length == 2 ? owner[1] : "Children").GetValue(target);
                foreach (XElement item in owner.Length == 2 ? child.Elements() : new[] { child })
                {
                    list.Add(Create(item, root));
                }
            }
            return target;
        }

        private static object Convert(string value, Type type)
        {
            if (type == typeof(double)) return double.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type == typeof(Uri)) return new Uri(value, UriKind.RelativeOrAbsolute);
            if (type == typeof(Color)) return ParseColor(value);
            if (type == typeof(Brush)) return new SolidColorBrush(ParseColor(value));
            return value;
        }

        // #RRGGBB or #AARRGGBB
        private static Color ParseColor(string value)
        {
            // Only hex forms parse here, so a named color such as Red makes uint.Parse throw,
            // whereas the plug-in's XAML also accepts named colors.
            uint argb = uint.Parse(value.TrimStart('#'), NumberStyles.HexNumber);
            if (value.Length == 7) argb |= 0xFF000000;
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }
}
