// Stand-in for the diagram library's XML form, written from this program's calls alone. The same
// form serves the files, the undo snapshots and the clipboard. Each value is an attribute named
// after the property that holds it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using MindFusion.Drawing;
using Brush = MindFusion.Drawing.Brush;
using Pen = MindFusion.Drawing.Pen;
using SolidBrush = MindFusion.Drawing.SolidBrush;

namespace MindFusion.Diagramming
{
    static class DiagramXml
    {
        static readonly string[] DiagramProperties = {
            "Bounds", "AutoResize", "MeasureUnit", "AllowSelfLoops", "DynamicLinks", "EnableStyledText",
            "NodesExpandable", "BackBrush", "BackgroundImage", "BackgroundImageAlign", "ShowGrid", "GridColor",
            "GridStyle", "GridSizeX", "GridSizeY", "AdjustmentHandlesSize", "Font", "TextColor", "TextFormat",
            "ShapeText", "ShapeBrush", "ShapePen", "DefaultShape", "LinkBrush", "LinkPen", "LinkHeadShape",
            "LinkHeadShapeSize", "LinkStyle", "LinkSegments" };

        // An item writes those that its type has.
        static readonly string[] ItemProperties = {
            "Bounds", "Text", "HyperLink", "Pen", "Brush", "Font", "TextColor", "TextFormat", "Shape", "Image",
            "ImageAlign", "PolygonalTextLayout", "EnableStyledText", "RotateImage", "AutoShrink", "MinimumSize",
            "CaptionHeight", "Margin", "HeadPen", "HeadShape", "HeadShapeSize", "Style", "TextStyle",
            "SegmentCount", "Dynamic" };

        internal static XElement Save(Diagram diagram)
        {
            XElement root = Write(new XElement("Diagram"), diagram, DiagramProperties);
            root.Add(SaveItems(diagram.Items));
            return root;
        }

        /// <summary>
        /// Links refer to their ends, and nodes to their group's main node and their box, by
        /// their place in the list; a reference out of the list is left out.
        /// </summary>
        internal static XElement SaveItems(IList<DiagramItem> items)
        {
            XElement list = new XElement("Items");
            foreach (DiagramItem item in items)
            {
                XElement element = Write(new XElement(item.GetType().Name), item, ItemProperties);
                DiagramLink link = item as DiagramLink;
                DiagramNode node = item as DiagramNode;
                if (link != null)
                {
                    element.SetAttributeValue("Origin", items.IndexOf(link.origin));
                    element.SetAttributeValue("Destination", items.IndexOf(link.destination));
                }
                if (node != null && node.MasterGroup != null && items.Contains(node.MasterGroup.MainItem))
                    element.SetAttributeValue("Master", items.IndexOf(node.MasterGroup.MainItem));
                if (node != null && items.Contains(node.container))
                    element.SetAttributeValue("Container", items.IndexOf(node.container));
                list.Add(element);
            }
            return list;
        }

        internal static void Load(Diagram diagram, XElement root)
        {
            diagram.Selection.Clear();
            diagram.Items.Clear();
            Read(root, diagram);
            LoadItems(diagram, root.Element("Items") ?? new XElement("Items"), 0, 0);
        }

        /// <summary>
        /// Adds the listed items to the diagram, their nodes moved by dx, dy.
        /// </summary>
        internal static List<DiagramItem> LoadItems(Diagram diagram, XElement list, float dx, float dy)
        {
            List<DiagramItem> items = new List<DiagramItem>();
            List<XElement> elements = list.Elements().ToList();
            foreach (XElement element in elements)
            {
                DiagramItem item;
                switch (element.Name.LocalName)
                {
                    case "ShapeNode": item = new ShapeNode(); break;
                    case "ContainerNode": item = new ContainerNode(); break;
                    case "DiagramLink": item = new DiagramLink(); break;
                    default: throw new XmlException("Unknown diagram item " + element.Name);
                }
                diagram.Add(item);
                Read(element, item);
                items.Add(item);
            }
            for (int i = 0; i < items.Count; i++)
            {
                XElement element = elements[i];
                DiagramLink link = items[i] as DiagramLink;
                DiagramNode node = items[i] as DiagramNode;
                if (link != null)
                {
                    link.origin = (DiagramNode)items[(int)element.Attribute("Origin")];
                    link.destination = (DiagramNode)items[(int)element.Attribute("Destination")];
                }
                if (node == null)
                    continue;
                node.Offset(dx, dy);
                if (element.Attribute("Master") != null)
                    node.AttachTo((DiagramNode)items[(int)element.Attribute("Master")], AttachToNode.Subordinate);
                if (element.Attribute("Container") != null)
                    ((ContainerNode)items[(int)element.Attribute("Container")]).Add(node, false);
                node.Update();
            }
            return items;
        }

        static XElement Write(XElement element, object owner, string[] names)
        {
            foreach (string name in names)
            {
                PropertyInfo property = owner.GetType().GetProperty(name);
                object value = property == null ? null : property.GetValue(owner, null);
                if (value != null)
                    element.SetAttributeValue(name, ToText(value));
            }
            return element;
        }

        static void Read(XElement element, object owner)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                PropertyInfo property = owner.GetType().GetProperty(attribute.Name.LocalName);
                if (property != null && property.CanWrite)
                    property.SetValue(owner, FromText(property.PropertyType, attribute.Value), null);
            }
        }

        static string ToText(object value)
        {
            Pen pen = value as Pen;
            SolidBrush brush = value as SolidBrush;
            Image image = value as Image;
            Shape shape = value as Shape;
            StringFormat format = value as StringFormat;
            if (pen != null)
                return Join(pen.Color, pen.Width, pen.DashStyle);
            if (brush != null)
                return Join(brush.Color);
            if (shape != null)
                return shape.Id;
            if (format != null)
                return Join(format.Alignment, format.LineAlignment, format.Trimming);
            if (value is RectangleF)
            {
                RectangleF box = (RectangleF)value;
                return Join(box.X, box.Y, box.Width, box.Height);
            }
            if (value is SizeF)
                return Join(((SizeF)value).Width, ((SizeF)value).Height);
            if (image == null)
                return Join(value);
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        static object FromText(Type type, string text)
        {
            string[] parts = text.Split(';');
            if (type == typeof(Pen))
                return new Pen(Parse<Color>(parts[0]), Parse<float>(parts[1])) { DashStyle = Parse<DashStyle>(parts[2]) };
            if (type == typeof(Brush))
                return new SolidBrush(Parse<Color>(text));
            if (type == typeof(Shape))
                return Shape.FromId(text);
            if (type == typeof(StringFormat))
                return new StringFormat { Alignment = Parse<StringAlignment>(parts[0]), LineAlignment = Parse<StringAlignment>(parts[1]), Trimming = Parse<StringTrimming>(parts[2]) };
            if (type == typeof(RectangleF))
                return new RectangleF(Parse<float>(parts[0]), Parse<float>(parts[1]), Parse<float>(parts[2]), Parse<float>(parts[3]));
            if (type == typeof(SizeF))
                return new SizeF(Parse<float>(parts[0]), Parse<float>(parts[1]));
            if (type == typeof(Image))
                return Image.FromStream(new MemoryStream(Convert.FromBase64String(text)));
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }

        static string Join(params object[] values)
        {
            return string.Join(";", values.Select(v => TypeDescriptor.GetConverter(v).ConvertToInvariantString(v)));
        }

        static T Parse<T>(string text)
        {
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
        }
    }
}
