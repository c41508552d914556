/*
 * Wraps four UtilSettings getter and setter pairs as properties that hold no state of their own. A
 * PropertyGrid bound to an instance reads UtilSettings each time it displays, and writes each edit
 * straight through. The Settings category groups all four in the grid.
 */
using System.ComponentModel;

namespace InfoGraphX
{
    class ProxySettings
    {
        public ProxySettings()
        {
        }

        [CategoryAttribute("Settings")]
        public bool ShowMiniMap
        {
            get { return UtilSettings.GetMiniMapToggle(); }
            set { UtilSettings.SetMiniMapToggle(value); }
        }

        [CategoryAttribute("Settings")]
        public bool ShowSideBar
        {
            get { return UtilSettings.GetSideBarToggle(); }
            set { UtilSettings.SetSideBarToggle(value); }
        }

        [CategoryAttribute("Settings")]
        public bool AutoSize
        {
            get { return UtilSettings.GetAutoSize(); }
            set { UtilSettings.SetAutoSize(value); }
        }

        [CategoryAttribute("Settings")]
        public UtilSettings.MouseWheelToggle MouseWheelBehavior 
        {
            get { return UtilSettings.GetMouseWheelBehavior(); }
            set { UtilSettings.SetMouseWheelBehavior(value); }
        }
    }
}
