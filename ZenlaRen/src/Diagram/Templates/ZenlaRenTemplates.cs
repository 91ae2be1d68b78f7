/*
 * Builds a family-tree diagram in a document: two parent shapes side by side with a line between
 * them, and a row of children below, each linked to both parents. The base class holds the layout
 * settings (start point, spacing, node size) and wraps creation in start/end update pairs that
 * lock panel refresh and open or close a history batch. Callers either use
 * CreateTemplate(document) or call StartUpdate(panel), Update(panel) and EndUpdate(panel) in that
 * order. On the panel path, m_bSelectAll decides whether the document is cleared, whether a batch
 * is opened, and how the created objects are fitted and selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.Templates
{
    public class ZenlaRenTemplateBase
    {
        #region Public Properties
        
        /// <summary>
        /// When true, the panel path converts the start point, deselects, opens a batch, selects
        /// what it creates and inflate-fits; when false, it clears the document and exact-fits
        /// without a batch.
        /// </summary>
        internal bool    m_bSelectAll;
        internal PointF  m_InitialPosition;
        internal SizeF   m_Spacing;
        internal SizeF   m_NodeSize;
        internal int     m_nSubTemplateIndex;
        internal bool    m_bClearCurruntDiagram;
        /// <summary>
        /// Cursor saved by StartUpdate(panel) while the wait cursor is shown; EndUpdate(panel)
        /// restores it and resets this field to null.
        /// </summary>
        private Cursor   m_curCursor;

        #endregion

        #region Constructors 

        /// <summary>
        /// Defaults: start at 0,0, spacing 10 by 10, nodes 20 by 18, with SelectAll and clearing
        /// both off.
        /// </summary>
        public ZenlaRenTemplateBase()
        {
            m_InitialPosition = new PointF(0, 0);
            m_Spacing = new SizeF(10, 10);
            m_NodeSize = new SizeF(20, 18);
            
            m_bClearCurruntDiagram = false;
            m_bSelectAll = false;
            m_nSubTemplateIndex = 0;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Updates the inidces of the subtemplates.
        /// </summary>
        internal virtual int SubTemplateIndex
        {
            get { return m_nSubTemplateIndex; }
            set { m_nSubTemplateIndex = value; }
        }

        #region Gets or sets the SelectAll flag

        /// <summary>
        /// Obtains or specifies if the create perform SelectAll operation (to clear
        /// the current document, to inflate template visual objects, to select created
        /// template, to perform BatchOperation)on document.
        /// </summary>
        internal bool SelectAllObjects
        {
            get { return m_bSelectAll; }
            set { m_bSelectAll = value; }
        }

        #endregion

        #region Gets or sets initial position in the template

        /// <summary>
        /// This is the left top point where will be placed
        /// first template visual object.
        /// Note that these values should be measured in document units.
        /// </summary>
        public PointF InitialPosition
        {
            get { return m_InitialPosition; }
            set { m_InitialPosition = value; }
        }

        #endregion

        #region Gets or sets spacing between template visual nodes

        public SizeF Spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        #endregion

        #region Gets or sets default nodes size

        public SizeF NodesSize
        {
            get { return m_NodeSize; }
            set { m_NodeSize = value; }
        }

        #endregion

        #region Start update/end update functions

        /// <summary>
        /// Must be paired with EndUpdate(document), which closes the history batch opened here and
        /// unlocks refresh in the reverse order.
        /// </summary>
        internal virtual void StartUpdate(NDocument document)
        {
            document.m_Manager.m_DiagramPanel.LockRefresh = true;
            document.m_History.StartBatch(NDocumentHistory.s_sCreateTemplate);
        }

        internal virtual void EndUpdate(NDocument document)
        {
            document.m_History.EndBatch();
            document.m_Manager.m_DiagramPanel.LockRefresh = false;
        }

        internal virtual void StartUpdate(ZenlaRenPanel control)
       {
            // The cursor is swapped only when a current cursor exists, so m_curCursor stays null
            // otherwise and EndUpdate leaves the cursor alone.
            if (Cursor.Current != null)
            {
                m_curCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
            }
            control.LockRefresh = true;
            
            // Without SelectAll, the document is cleared and no history batch is started.
            // EndUpdate(ZenlaRenPanel) matches this by ending the batch only when m_bSelectAll is
            // true.
            if (m_bSelectAll == false)
            {
                control.m_Manager.m_Document.Clear();
                return;
            }
            // With SelectAll set, clearing is optional and governed by m_bClearCurruntDiagram.
            if (m_bClearCurruntDiagram == true)
            {
                control.m_Manager.m_Document.Clear();
            }

            // This replaces any caller-set InitialPosition with 5,5 in inches, converted into the
            // document's unit. Storing and restoring the converter keeps its previous conversion
            // for later users.
            m_InitialPosition = new PointF(5, 5);
            NMeasureUnitConverter converter = control.m_Manager.m_Document.m_Manager.m_UnitConverter;
            converter.StoreConvertion();
            converter.SetConvertion(MeasurementUnit.Inch, control.m_Manager.m_Document.MeasurementUnit);
            converter.ConvertPoint(ref m_InitialPosition);
            converter.RestoreConvertion();

            // Clearing the selection first means the selections made during creation start from
            // empty.
            control.m_Manager.m_Document.Selection.DeselectAll(VisualObjectMask.All);

            control.m_Manager.m_Document.m_History.StartBatch(NDocumentHistory.s_sCreateTemplate);
        }

        /// <summary>
        /// Does nothing here; derived templates override it to build into the panel's document
        /// between StartUpdate and EndUpdate.
        /// </summary>
        internal virtual void Update(ZenlaRenPanel control)
        {
        }

        internal virtual void EndUpdate(ZenlaRenPanel control)
        {
            // Only the SelectAll path opened a history batch, so only it ends one here.
            if ( m_bSelectAll == true)
            {
                control.m_Manager.m_Document.InflateFitObjects(
                    VisualObjectMask.All, false);
                control.m_Manager.m_Document.m_History.EndBatch();
            }
            else
            {
                control.m_Manager.m_Document.ExactFitObjects(
                    VisualObjectMask.All, false);
            }
            control.LockRefresh = false;
            if (m_curCursor != null)
            {
                Cursor.Current = m_curCursor;
                m_curCursor = null;
            }
        }
        #endregion

        #region Koeficients operations
        public virtual string GetDescription()
		{
			return "Write some descriprion.";
		}
        #endregion

		#region Template Creation

		public virtual void CreateTemplate(NDocument document)
		{
		}
		#endregion

        #endregion
    }


/*
 * ------------------------------------------------------------
 * ---------- N  F A M I L Y  -  T R E E  -  T E M P L A T E --
 * ------------------------------------------------------------
 */

public class NFamilyTreeTemplate : ZenlaRenTemplateBase
    {

        #region Member variables

            /// <summary>
            /// Kept equal to m_nSubTemplateIndex by both the SubTemplateIndex and SubTemplate
            /// setters.
            /// </summary>
            internal FamilyTreeSubTemplates  m_SubStyle;
            /// <summary>
            /// Number of child nodes to draw; defaults to 2 and ChildrenCount rejects negatives.
            /// </summary>
            internal int   m_nChildrenCount;
        #endregion
        #region Constructors /destructor

        public NFamilyTreeTemplate()
        {
            m_SubStyle = FamilyTreeSubTemplates.SimpleFamilyTree;
            m_nChildrenCount = 2;
        }
        #endregion
        #region Koeficients operations
        #region Gets or sets the subtemplates
        /// <summary>
        /// Updates the inidces of the subtemplates.
        /// </summary>
        internal override int SubTemplateIndex
        {
            get
            {
                return m_nSubTemplateIndex;
            }
            set
            {
                m_nSubTemplateIndex = value;
                // Keeps the enum in step with the index so both views agree.
                m_SubStyle = (FamilyTreeSubTemplates) value;
            }
        }
        /// <summary>
        /// Returns or specifies wich subtemplate will be created.
        /// </summary>
        public FamilyTreeSubTemplates SubTemplate
        {
            get
            {
                return m_SubStyle;
            }
            set
            {
                m_SubStyle = value;
                m_nSubTemplateIndex = (int) value;
            }
        }
        #endregion
        #region Id of children

        /// <summary>
        /// Gets or sets the number of children in the family.
        /// </summary>
        public int ChildrenCount
        {
            get
            {
                return m_nChildrenCount;
            }
            set
            {
                // Zero is allowed; then only the two parents and their connecting line are drawn.
                if (value < 0)
                {
                    throw (new ArgumentOutOfRangeException("The value must be >= 0"));
                }
                m_nChildrenCount = value;
            }
        }

        #endregion
        #endregion
        #region SubTemplates
        #region Simple Family

        private void CreateSimpleFamily(NDocument document)
        {
            ArrayList ChildList = new ArrayList();
            // -- calculating the width of the childs
            float childWidth = m_nChildrenCount * m_NodeSize.Width + (m_nChildrenCount - 1) * m_Spacing.Width;


            // The child row spans childWidth; for example, 3 children of width 20 with spacing 10
            // give 3*20 + 2*10 = 80.
            PointF position = m_InitialPosition;
            // The parent pair spans 2*20 + 10 = 50, so with 3 children the parents shift right by
            // (80 - 50)/2 = 15 to sit centred. With one or two children there is no shift.
            if (m_nChildrenCount > 2)
            {
                position.X += (childWidth - 2 * m_NodeSize.Width - m_Spacing.Width) / 2;
            }

            RectangleF rect = new RectangleF(position, m_NodeSize);
            // Mother is placed first on the left; position then moves one node plus one gap right
            // for Father.
            NShapeNode Parent2 = document.Nodes.AddShape(rect);
            position.X += m_NodeSize.Width + m_Spacing.Width;

            rect.Location = position;
            NShapeNode Parent1 = document.Nodes.AddShape(rect);
            Parent1.Text = "Father";
            Parent2.Text = "Mother";
            NLink tlp = document.Links.AddLine(LineLinkStyle.Line, Parent2, Parent1);
            if (m_bSelectAll == true)
            {
                document.m_Selection.Select(tlp, true);
            }
            
            ChildList.Add(Parent2);
            ChildList.Add(Parent1);


            // -- calculate the starting position of the chlids
            position.X = m_InitialPosition.X;
            // The children start back at the initial X, one node height plus one spacing below the
            // parents.
            position.Y += m_NodeSize.Height + m_Spacing.Height;
            rect.Location = position;

            // -- middle point between two parents
            PointF m1 = new PointF(),m2 = new PointF();
            // Shared bend points sit one and two thirds of the way down the vertical gap. For
            // example, Y 5, height 18 and spacing 10 give m1.Y 26.33 and m2.Y 29.67. Their X is
            // half a spacing left of Father's left edge, midway between the two parents.
            m1.Y = m_InitialPosition.Y + m_NodeSize.Height + m_Spacing.Height / 3;
            m2.Y = m1.Y + m_Spacing.Height / 3;
            m1.X = m2.X = Parent1.m_Bounds.m_Model.RectF.X - m_Spacing.Width / 2;


            for (int i = 1; i <= m_nChildrenCount; i++)
            {
                NNode child = document.Nodes.AddShape(rect);
                ((NShapeNode)child).Text = "Child " + i.ToString();
                ChildList.Add(child);

                NLink lnk1 = document.Links.AddLine(LineLinkStyle.VHVHV, Parent1, child);
                if (m_bSelectAll == true)
                {
                    document.m_Selection.Select(lnk1, true);
                }

                NLink lnk2 = document.Links.AddLine(LineLinkStyle.VHVHV, Parent2, child);
                if (m_bSelectAll == true)
                {
                    document.m_Selection.Select(lnk2, true);
                }

                // Overwriting points 2 and 3 of both VHVHV links with the same m1 and m2 makes
                // every child's two links meet at one common junction below the parents.
                lnk1.Points[2] = m1;
                lnk1.Points[3] = m2;
                lnk2.Points[2] = m1;
                lnk2.Points[3] = m2;

                // -- calculate the position of the next child
                position.X += m_NodeSize.Width + m_Spacing.Width;
                rect.Location = position;
            }

            if (m_bSelectAll == true)
            {
                // Adds the parents and children to the selection; the links were already selected
                // one by one as they were created.
                document.m_Selection.SelectVisualObjects(ChildList);
            }
        }

        #endregion

        /// <summary>
        /// Panel path: only SimpleFamilyTree builds anything, and any other sub-style adds nothing.
        /// </summary>
        internal override void Update(ZenlaRenPanel control)
        {
            switch(m_SubStyle)
            {
                case FamilyTreeSubTemplates.SimpleFamilyTree:
                    CreateSimpleFamily(control.m_Manager.m_Document);
                    break;
            }
        }
        public override string GetDescription()
        {
            // Stays null for sub-styles the switch does not handle. For a count of 1 the result is
            // "Simple family with two parents and \n1 child."
            string descr = null;
            switch (m_SubStyle)
            {
                case FamilyTreeSubTemplates.SimpleFamilyTree:
                    descr = "Simple family with two parents and " + 
                        "\n" + m_nChildrenCount.ToString();
                    descr += (m_nChildrenCount == 1)? " child." : " children.";
                    break;

            }
            return (descr);
        }
        #endregion

        #region Template Creation
        /// <summary>
        /// The build runs inside StartUpdate(document) and EndUpdate(document), so it is one
        /// history batch. The build uses whatever m_bSelectAll is currently set.
        /// </summary>
        public override void CreateTemplate(NDocument document)
        {
            StartUpdate(document);
            switch(m_SubStyle)
            {
                case FamilyTreeSubTemplates.SimpleFamilyTree:
                    CreateSimpleFamily(document);
                    break;
            }
            EndUpdate(document);
        }
        #endregion
    }
}
