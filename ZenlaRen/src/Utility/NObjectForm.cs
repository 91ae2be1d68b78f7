/*
 * Edits one object inside a form. The caller sets m_ObjectIn, and optionally m_ExplicitParent or a
 * control through SetUserControl. UpdateFromInObject clones the input into m_Object and shows
 * either the object's own user control or a PropertyGrid bound to the clone. UpdateOutObject, run
 * by the OK button, pulls the control's edits back into m_Object and clones it into m_ObjectOut. A
 * top-level form runs the load step from its Load event, while an embedded form relies on its host
 * to call it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaRen.Utility
{
    [ EditorBrowsable( EditorBrowsableState.Never ), ToolboxItem( false ) ]
    public class NObjectForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The caller's object; it is read only to make the working clone held in m_Object.
		/// </summary>
		public object m_ObjectIn;
		public object m_Object;
		/// <summary>
		/// Stays null until UpdateOutObject runs, so a cancelled dialog leaves it null.
		/// </summary>
		public object m_ObjectOut;
		public INRebindableParent m_ExplicitParent;

        private bool m_bTopLevel;

        public NUserControlBase m_UserControl;

        private System.Windows.Forms.PropertyGrid PropertyGrid;

        private System.Windows.Forms.GroupBox EditAreaSeparator;

        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;

        private System.Windows.Forms.Panel ObjectPanel;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panelButtons;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// With bTopLevel false, the form is meant to be embedded. The OK/Cancel panel is hidden,
		/// and Load does not populate it.
		/// </summary>
		public NObjectForm(bool bTopLevel)
		{
            // TopLevel false is what lets the form be added as a child inside another control.
            SetTopLevel(bTopLevel);
            m_bTopLevel = bTopLevel;
            InitializeComponent();

			m_ObjectIn = null;
			m_Object = null;
			m_ObjectOut = null;
            m_ExplicitParent = null;

            // Clears the designer's "NObjectForm" text, so the type-name caption fallback in
            // UpdateFromInObject applies unless a user control supplies a caption.
            Text = "";
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

                // Disposes the held user control, including one passed in through SetUserControl,
                // so the form owns it.
                if ( m_UserControl != null )
                    m_UserControl.Dispose();

			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NObjectForm));
            this.EditAreaSeparator = new System.Windows.Forms.GroupBox();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ObjectPanel = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // EditAreaSeparator
            // 
            this.EditAreaSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditAreaSeparator.Location = new System.Drawing.Point(7, 7);
            this.EditAreaSeparator.Name = "EditAreaSeparator";
            this.EditAreaSeparator.Size = new System.Drawing.Size(447, 3);
            this.EditAreaSeparator.TabIndex = 28;
            this.EditAreaSeparator.TabStop = false;
            this.EditAreaSeparator.Text = "EditAreaSeparator";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(297, 19);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.TabIndex = 26;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(379, 19);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.TabIndex = 27;
            this.ButtonCancel.Text = "Cancel";
            // 
            // ObjectPanel
            // 
            this.ObjectPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ObjectPanel.Location = new System.Drawing.Point(0, 0);
            this.ObjectPanel.Name = "ObjectPanel";
            this.ObjectPanel.Size = new System.Drawing.Size(462, 297);
            this.ObjectPanel.TabIndex = 29;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.ButtonOK);
            this.panelButtons.Controls.Add(this.ButtonCancel);
            this.panelButtons.Controls.Add(this.EditAreaSeparator);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 298);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(462, 49);
            this.panelButtons.TabIndex = 30;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 297);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(462, 1);
            this.splitter1.TabIndex = 31;
            this.splitter1.TabStop = false;
            // 
            // NObjectForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(462, 347);
            this.Controls.Add(this.ObjectPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NObjectForm";
            this.ShowInTaskbar = false;
            this.Text = "NObjectForm";
            this.Load += new System.EventHandler(this.NObjectForm_Load);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion






        /// <summary>
        /// Must run before UpdateFromInObject for the reuse branch to be taken. A null argument
        /// throws at the Dock assignment.
        /// </summary>
        public void SetUserControl(NUserControlBase userControl)
        {
            m_UserControl = userControl;
            m_UserControl.Dock = DockStyle.Fill;
            ObjectPanel.Controls.Add(m_UserControl);
        }

		/// <summary>
		/// Works on a clone of m_ObjectIn, so the input stays untouched until OK. m_ObjectIn must
		/// implement ICloneable, or the cast throws InvalidCastException.
		/// </summary>
		public void UpdateFromInObject()
		{
            if (!m_bTopLevel)
            {
                panelButtons.Enabled = false;
                panelButtons.Visible = false;
                // With a zero size, the bottom-docked panel takes no space, and ObjectPanel fills
                // the whole form.
                panelButtons.Size = new Size(0, 0);
            }

			if ( m_ObjectIn == null )
				return;

			m_Object = ( ( ICloneable ) m_ObjectIn ).Clone();
			// The clone is re-pointed at the explicit parent so that edits see the right context.
			if ( m_ExplicitParent != null && m_Object is INRebindable )
				( m_Object as INRebindable ).UpdateBackpointers( m_ExplicitParent );

			String strCaption = Text;

			// When a control was supplied through SetUserControl, it is reused, and the panel is
			// not cleared.
			if ( m_UserControl != null )
			{
				m_UserControl.UpdateFromObject( m_Object );
				strCaption = m_UserControl.GetCaption();
			}
			else
			{

				// Clear only detaches any earlier controls and does not dispose them.
				ObjectPanel.Controls.Clear();

				if ( m_Object is INUserControlSupport )
				{
					m_UserControl = ( ( INUserControlSupport ) m_Object ).GetUserControl();
					m_UserControl.Dock = DockStyle.Fill;
					ObjectPanel.Controls.Add( m_UserControl );
					m_UserControl.UpdateFromObject( m_Object );
                    strCaption = m_UserControl.GetCaption();
				}
				else
				{
					// no UserControl, so try to use a basic PropertyGrid as UI
					PropertyGrid = new PropertyGrid();
					PropertyGrid.Dock = DockStyle.Fill;
					PropertyGrid.SelectedObject = m_Object;
					ObjectPanel.Controls.Add( PropertyGrid );
					PropertyGrid.Refresh();
				}

				// Falls back to a caption built from the type name when neither the control nor
				// Text supplies one.
				if ( strCaption.Length == 0 )
					strCaption = m_Object.GetType().ToString() + " Object Editor";
			}


			Text = strCaption;

        }

		/// <summary>
		/// Clones again on OK. This keeps m_ObjectOut separate from the instance the UI is still
		/// bound to. The UpdateObject call runs whenever m_UserControl is set, whether through
		/// SetUserControl or because m_Object is INUserControlSupport.
		/// </summary>
		public void UpdateOutObject()
		{
			if ( m_Object == null )
				return;

			// Passed by ref so the control can replace m_Object with a different instance before
			// the clone.
			if ( m_UserControl != null )
				m_UserControl.UpdateObject( ref m_Object );

			m_ObjectOut = ( ( ICloneable ) m_Object ).Clone();
		}

        /// <summary>
        /// Only a top-level form loads itself. An embedded host must call UpdateFromInObject.
        /// </summary>
        private void NObjectForm_Load(object sender, System.EventArgs e)
        {
            if (m_bTopLevel)
            {
                UpdateFromInObject();
            }
        }


        private void ButtonOK_Click(object sender, System.EventArgs e)
        {
            // ButtonOK's DialogResult is OK, so a modal caller sees OK and can then read
            // m_ObjectOut.
            UpdateOutObject();
        }

	}

}
