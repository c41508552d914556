/*
 * Holds the app-wide settings (mini map, side bar, auto-size and mouse wheel mode) in static
 * fields. Each setter applies its change to the UI at once through Project or UtilDatagram. Save
 * writes the settings to Settings.xml in the project folder; Load reads them back through the same
 * setters, so loading also applies them. The file path is rebuilt from Project.Folder() on every
 * Save and Load. If the file is missing, Load does nothing and the defaults stay.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MindFusion.Diagramming;

namespace InfoGraphX
{
    public static class UtilSettings
    {
        #region Variables
        public enum MouseWheelToggle
        {
            Zoom = 0,
            Scroll = 1,
        }
        /// <summary>
        /// Empty until AssignFileName runs, which happens at the start of both Save and Load.
        /// </summary>
        private static string fileName = "";
        private static bool showMiniMap = true;
        private static bool showSideBar = true;
        private static bool autoSize = true;
        private static MouseWheelToggle mouseWheelBehavior = MouseWheelToggle.Zoom;
        #endregion
		#region AutoSize
		/// <summary>
		/// The field is refreshed from the diagram on every call, so the diagram's current state
		/// wins over any value stored earlier.
		/// </summary>
		public static bool GetAutoSize()
		{
			autoSize = UtilDatagram.GetDatagramAutoSize ();
			return UtilSettings.autoSize;
		}
		/// <summary>
		/// The two branches cover both values, so this stores the flag and passes the same value to
		/// the diagram.
		/// </summary>
		public static void SetAutoSize(bool _autoSize)
		{
			autoSize = _autoSize;
			if (!autoSize) {
				UtilDatagram.SetDatagramAutoSize (false);
			} else if (autoSize == true) {
				UtilDatagram.SetDatagramAutoSize (true);
			}
		}
		#endregion
		#region MiniMap
		public static bool GetMiniMapToggle()
		{
			return UtilSettings.showMiniMap;
		}
        /// <summary>
        /// The field is stored before the UI call, so the getter reports the new value even if
        /// showing or hiding fails.
        /// </summary>
        public static void SetMiniMapToggle(bool _showMiniMap)
        {
            showMiniMap = _showMiniMap;
            if (!showMiniMap)
            {
                Project.HideMiniMap();
            }
            else if (showMiniMap == true)
            {
                Project.ShowMiniMap();
            }
        }
        #endregion
        #region SideBar
        public static bool GetSideBarToggle()
        {
            return UtilSettings.showSideBar;
        }
        public static void SetSideBarToggle(bool _showSideBar)
        {
            showSideBar = _showSideBar;
            if (!showSideBar)
            {
                Project.HideSideBar();
            }
            else if (showSideBar == true)
            {
                Project.ShowSideBar();
            }
        }
        #endregion
        #region Mouse Wheel Behavior
        public static MouseWheelToggle GetMouseWheelBehavior()
        {
            return mouseWheelBehavior;
        }
        /// <summary>
        /// Zoom installs EventsDatagram.MouseWheel and Scroll installs MouseWheelScroll. The field
        /// is updated only after installing succeeds, because a throw skips that assignment and
        /// shows the message instead.
        /// </summary>
        public static void SetMouseWheelBehavior(MouseWheelToggle toggle)
        {
            try
            {
                if (toggle == MouseWheelToggle.Zoom)
                {
                    MouseEventHandler _mouseWheel = new MouseEventHandler(EventsDatagram.MouseWheel);
                    UtilDatagram.SetMouseWheelBehavior(_mouseWheel);
                }
                else if (toggle == MouseWheelToggle.Scroll)
                {
                    MouseEventHandler _mouseWheelScroll = new MouseEventHandler(EventsDatagram.MouseWheelScroll);
                    UtilDatagram.SetMouseWheelBehavior(_mouseWheelScroll);
                }
                mouseWheelBehavior = toggle;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        #endregion
        #region InfoGraphFile
        private static void AssignFileName()
        {
            // Joined with a backslash, so a folder of C:\proj gives C:\proj\Settings.xml.
            fileName = Project.Folder() + @"\Settings.xml";
        }
        public static void Save()
        {
            AssignFileName();
            WriteXML();
        }
        public static void Load()
        {
            AssignFileName();
            if (!File.Exists(fileName))
            {
                return;
            }
            ReadXML();
        }
        #endregion
        #region ReadWrite
        /// <summary>
        /// Writes one Settings root with one child per setting. Booleans are written as True or
        /// False and the wheel mode as its enum name; the newlines only lay the file out line by
        /// line. AutoSize is read from the live diagram through GetAutoSize, not from the field.
        /// There is no try here, so errors reach the caller of Save.
        /// </summary>
        private static void WriteXML()
        {
            using (XmlWriter xmlWriter = XmlWriter.Create(fileName))
            {
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteWhitespace("\n");
                xmlWriter.WriteStartElement("Settings");
                xmlWriter.WriteWhitespace("\n");
                xmlWriter.WriteElementString("ShowMiniMap", UtilSettings.showMiniMap.ToString());
                xmlWriter.WriteWhitespace("\n");
                xmlWriter.WriteElementString("ShowSideBar", UtilSettings.showSideBar.ToString());
                xmlWriter.WriteWhitespace("\n");
				xmlWriter.WriteElementString("AutoSize", UtilSettings.GetAutoSize().ToString());
				xmlWriter.WriteWhitespace("\n");
                xmlWriter.WriteElementString("MouseWheelBehavior", UtilSettings.mouseWheelBehavior.ToString());
                xmlWriter.WriteWhitespace("\n");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
            }
        }
        /// <summary>
        /// Walks every node. On a known start element, Read() moves to its text node, whose Value
        /// is parsed and passed to the matching setter, so settings are applied in file order.
        /// Unknown elements are skipped. Boolean.Parse accepts the True and False that WriteXML
        /// writes; a bad value throws, the message is shown, and later settings in the file are not
        /// applied.
        /// </summary>
        private static void ReadXML()
        {
            try
            {
                using (XmlReader xmlReader = XmlReader.Create(fileName))
                {
                    while (xmlReader.Read())
                    {
                        if (xmlReader.IsStartElement())
                        {
                            switch (xmlReader.Name)
                            {
                                case "ShowMiniMap":
                                    if (xmlReader.Read())
                                    {
                                        string _ShowMiniMap = xmlReader.Value.Trim();
                                        bool ShowMiniMap = Boolean.Parse(_ShowMiniMap);
                                        UtilSettings.SetMiniMapToggle(ShowMiniMap);
                                    }
                                    break;
                                case "ShowSideBar":
                                    if (xmlReader.Read())
                                    {
                                        string _ShowSideBar = xmlReader.Value.Trim();
                                        bool ShowSideBar = Boolean.Parse(_ShowSideBar);
                                        UtilSettings.SetSideBarToggle(ShowSideBar);
                                    }
                                    break;
								case "AutoSize":
									if (xmlReader.Read())
									{
										string _AutoSize = xmlReader.Value.Trim();
										bool AutoSize = Boolean.Parse(_AutoSize);
										UtilSettings.SetAutoSize(AutoSize);
									}
									break;
								case "MouseWheelBehavior":
                                    if (xmlReader.Read())
                                    {
                                        string _mouseWheelBehavior = xmlReader.Value.Trim();
                                        MouseWheelToggle mouseWheelBehavior = MouseWheelToggle.Zoom;
                                        // Any text other than exactly Scroll, including a missing
                                        // or misspelled value, falls back to Zoom.
                                        if (_mouseWheelBehavior == "Scroll")
                                        {
                                            mouseWheelBehavior = MouseWheelToggle.Scroll;
                                        }
                                        UtilSettings.SetMouseWheelBehavior(mouseWheelBehavior);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        #endregion
        #region FileAssociation
        public static bool CheckFileExtension()
        {
            return true;
        }
        public static void AssociateFileExtension()
        {
        }
        public static void UnassociateFileExtension()
        {
        }
        #endregion
    }
}
