/*
 * Registers the application's panels and gives typed access to the single content, trace and
 * property panels. From a Janus dock panel it finds the hosted IPanel, looked for as the first
 * child of the dock panel's first child, and asks it to commit its input when the dock panel is
 * deactivated or when input must be applied.
 */
using System;
using System.Collections.Generic;
using Janus.Windows.UI.Dock;

namespace Melleren.Panels
{
    internal class PanelManager 
    {
        private List<IPanel> panels = new List<IPanel>();
        private ContentPanel contentPanel = null;
        private TracePanel tracePanel = null;
        private PropertyPanel propertyPanel = null;

        /// <summary>
        /// Content, trace and property panels may each be added once; a second one throws
        /// ApplicationException before it reaches the list. Other IPanel types are added without a
        /// limit.
        /// </summary>
        public void AddPanel(IPanel panel)
        {
            if (panel is ContentPanel)
            {
                if (this.contentPanel != null)
                {
                    throw new ApplicationException("Only one content panel may be added.");
                }
                this.contentPanel = (ContentPanel)panel;
            }
            else if (panel is TracePanel)
            {
                if (this.tracePanel != null)
                {
                    throw new ApplicationException("Only one trace panel may be added.");
                }
                this.tracePanel = (TracePanel)panel;
            }
            else if (panel is PropertyPanel)
            {
                if (this.propertyPanel != null)
                {
                    throw new ApplicationException("Only one property panel may be added.");
                }
                this.propertyPanel = (PropertyPanel)panel;
            }
                this.panels.Add(panel);
        }

        internal ContentPanel ContentPanel
        {
            get
            {
                return this.contentPanel;
            }
        }

        internal TracePanel TracePanel
        {
            get
            {
                return this.tracePanel;
            }
        }

        internal PropertyPanel PropertyPanel
        {
            get
            {
                return this.propertyPanel;
            }
        }

     /// <summary>
     /// Mirrors the Parent.Parent lookup in the panels' UIPanel property; returns null when either
     /// level has no child or the control found is not an IPanel.
     /// </summary>
     private   IPanel GetPanel(UIPanelBase  panel)
        {
            if (panel.Controls.Count > 0 && panel.Controls[0].Controls.Count > 0 && panel.Controls[0].Controls[0] is IPanel)
            {
                return panel.Controls[0].Controls[0] as IPanel;
            }
            return null;
        }

        internal void OnPlanelActivate(UIPanelBase panel)
        {
        }

        /// <summary>
        /// Leaving a panel commits its input; the result of UpdateData is ignored here.
        /// </summary>
        internal void OnPlanelDeactivate(UIPanelBase panel)
        {
            IPanel p = GetPanel(panel);
            if (p != null)
            {
                p.UpdateData();
            }
        }

        /// <summary>
        /// Returns the active panel's UpdateData result; true when no dock panel is active or it
        /// hosts no IPanel, so callers can go on.
        /// </summary>
        internal bool ApplyInput()
        {
            UIPanelBase p = MellerenApplication.Current.MainForm.ActiveUIPanel;
            if (p == null) return true;
            IPanel ip = GetPanel(p);
            if (ip == null) return true;
            return ip.UpdateData();
        }

        

    }
}
