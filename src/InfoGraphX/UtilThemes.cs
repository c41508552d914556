using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace InfoGraphX
{
    /// <summary>
    /// Themes: a Theme element with Diagram, Notes and Links sections. Each element in a section
    /// is named like a property of ProxyDatagram, ProxyNotes or ProxyLinks and holds its value as
    /// the property grid writes it, e.g. &lt;GridColor&gt;LightGray&lt;/GridColor&gt;.
    /// </summary>
    public static class UtilThemes
    {
        /// <summary>
        /// Each value goes through the proxy's setter, read by the property's own TypeConverter.
        /// A broken theme shows its error and keeps the values read before it.
        /// </summary>
        public static void Load(string path)
        {
            try
            {
                XmlDocument theme = new XmlDocument();
                theme.Load(path);
                foreach (XmlNode section in theme.DocumentElement.ChildNodes)
                {
                    object proxy = GetProxy(section.Name);
                    if (proxy == null)
                    {
                        continue;
                    }
                    foreach (XmlNode setting in section.ChildNodes)
                    {
                        PropertyDescriptor property = TypeDescriptor.GetProperties(proxy)[setting.Name];
                        if (property != null)
                        {
                            property.SetValue(proxy, property.Converter.ConvertFromInvariantString(setting.InnerText.Trim()));
                        }
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        static object GetProxy(string section)
        {
            switch (section)
            {
                case "Diagram":
                    return new ProxyDatagram();
                case "Notes":
                    return new ProxyNotes();
                case "Links":
                    return new ProxyLinks();
                default:
                    return null;
            }
        }
    }
}
