/*
 * A WinForms panel that holds the data of one form field as plain public fields, along with any
 * nested child panels, and raises its change events only when a caller asks it to.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PTTools.Control
{
    public class PtPanel : Panel
    {
        public string ID = "";
        public string Title = "";
        public string Value = "";
        public string VText = "";
        public string Type = "";
        public string SubmitStr = "";
        public Dictionary<string, string> ColorPic = new Dictionary<string, string>();
        public bool Required = false;
        public event EventHandler ValueChanged;
        public List<PtPanel> SubPtPanel = new List<PtPanel>();
        /// <summary>
        /// Setting Value does not raise ValueChanged; callers assign the field and then call this
        /// method, which does nothing when no handler is attached.
        /// </summary>
        public void RefreshValue()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }
        public event EventHandler SubPanelChanged;
        public void RefreshSubPanel()
        {
            if (SubPanelChanged != null)
            {
                SubPanelChanged(this, new EventArgs());
            }
        }
    }
}
