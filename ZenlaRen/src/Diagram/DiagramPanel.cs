/*
 * Hosts a diagram document manager in a double-buffered WinForms panel and routes painting, mouse
 * and keyboard input to the manager, its document and the input processors. Changed areas are
 * collected as invalid rectangles in the smart-paint controller and repainted by SmartRefresh.
 * LockRefresh is a nesting counter that suppresses painting and collection until it falls back to
 * zero, then repaints the whole control. The manager's before and after active-document events
 * detach and reattach the panel, rebinding the processors and the TransformationChanged handler to
 * the current document. The parent is expected to be a scrollable Panel whose scroll range and
 * position this class sets.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenlaRen.Utility;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram
{
	#region ZenlaRenPanel

	///////////////////////////////////////////////////////////////////////
	// Class:		ZenlaRenPanel
	// 
	// Purpose:		Encapsulates a diagram editing surface.
	///////////////////////////////////////////////////////////////////////
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor(typeof(ZenlaRenPanelEditor), typeof(UITypeEditor))]
	[ToolboxItem(false)]
	public class ZenlaRenPanel : Panel, ICloneable, INRebindableParent
	{
		#region Fields

		/// <summary>
		/// The only serialized field; it owns the document, settings, unit converter and render
		/// surface descriptor used throughout this class.
		/// </summary>
		internal NDocumentManager m_Manager;

		[NonSerialized]
		internal int m_nLockRefresh;
		[NonSerialized]
		internal bool m_bAttachedToDocument;
		[NonSerialized]
		internal Point m_AutoScrollPos;
		[NonSerialized]
		internal NAutoScroller m_AutoScroller;
		[NonSerialized]
		internal NTextEditBox m_TextBox;
		[NonSerialized]
		internal NSmartPaintController m_SmartPaint;	
		[NonSerialized]
		[NChildField]
		internal NMouseProcessor m_MouseProcessor;
		[NonSerialized]
		[NChildField]
		internal NKeyboardProcessor m_KeyboardProcessor;
		#endregion
		#region Constructors
		public ZenlaRenPanel()
			: base()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.Selectable, true);
			
			TabStop = true;
			ResizeRedraw = true;
			
			m_Manager = new NDocumentManager(WindowsFormsType.WinForms);

			m_Manager.AfterActiveDocumentChange += new EventHandler(OnAfterActiveDocumentChange);
			m_Manager.BeforeActiveDocumentChange += new EventHandler(OnBeforeActiveDocumentChange);
			m_bAttachedToDocument = false;

			// A temporary Graphics supplies the screen DPI to the render surface and unit
			// converter before any paint uses them.
			Graphics g = CreateGraphics();

			m_Manager.m_RenderSurfaceDescriptor.DpiX = g.DpiX;
			m_Manager.m_RenderSurfaceDescriptor.DpiY = g.DpiY;
			m_Manager.m_UnitConverter.InitFromGraphics(g);

			g.Dispose();

			m_MouseProcessor = new NMouseProcessor();
			m_KeyboardProcessor = new NKeyboardProcessor();
			m_SmartPaint = new NSmartPaintController();
			m_TextBox = new NTextEditBox(this);
			m_TextBox.BorderStyle = BorderStyle.FixedSingle;
			m_AutoScroller = new NAutoScroller(this);
			m_AutoScrollPos = Point.Empty;

			// Runs after the processors are created, because it rebinds this panel's child fields,
			// and before the manager is reset.
			AttachToDocument();

			m_Manager.Reset();
		}
		#endregion
		#region Events
		public event EventHandler ContextMenuHide;
		#endregion

		#region ICloneable Members
		public object Clone()
		{
			NReflectorReplicator rr = new NReflectorReplicator();
			return (ZenlaRenPanel)rr.Replicate(this);
		}
		#endregion

		#region INRebindableParent Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool CanConvertTo(Type parentType)
		{
			if (parentType.IsInstanceOfType(this))
			{
				return true;
			}
			else
				return false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ConvertTo(Type parentType)
		{
			if (parentType.IsInstanceOfType(this))
			{
				return this;
			}
			else
				return null;
		}

		#endregion
		#region Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NMouseProcessor MouseProcessor
		{
			get
			{
				return m_MouseProcessor;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NKeyboardProcessor KeyboardProcessor
		{
			get
			{
				return m_KeyboardProcessor;
			}
		}

		[Browsable(false)]
		public NDocumentManager DocumentManager
		{
			get
			{
				return m_Manager;
			}
			set
			{
				if (m_bAttachedToDocument)
				{
					DetachFromDocument();
				}
				m_Manager.AfterActiveDocumentChange -= new EventHandler(OnAfterActiveDocumentChange);
				m_Manager.BeforeActiveDocumentChange -= new EventHandler(OnBeforeActiveDocumentChange);
				m_Manager = value;
				// A replacement manager is rebound to this panel, and its document events are
				// attached here.
				m_Manager.UpdateBackpointers(this);
				m_Manager.AfterActiveDocumentChange += new EventHandler(OnAfterActiveDocumentChange);
				m_Manager.BeforeActiveDocumentChange += new EventHandler(OnBeforeActiveDocumentChange);
				AttachToDocument();
			}
		}
		[Browsable(false)]
		public bool LockRefresh
		{
			get
			{
				return 	m_nLockRefresh != 0;
			}
			set
			{
				// Locks nest. Two true sets give 2; the first false gives 1 with no repaint; the
				// second gives 0 and triggers a full Refresh.
				if (value)
				{
					m_nLockRefresh++;
				}
				else
				{
					m_nLockRefresh--;
				}
				if (m_nLockRefresh == 0)
				{
					Refresh();
				}
			}
		}

		#endregion
		#region Paint Methods
		public virtual void SmartRefresh()
		{
			if (m_nLockRefresh != 0)
			{
				return;
			}
			// The document prepares for painting before the controller corrects the accumulated
			// rectangle; an empty result invalidates nothing.
			m_Manager.m_Document.BeforePaint();
			m_SmartPaint.CorrectInvalidRect();

			if (!m_SmartPaint.m_bEmptyInvalidRect)
			{
				// Ceiling rounds the float rectangle up to whole pixels, and Update paints the
				// invalidated area at once instead of waiting in the message queue.
				Invalidate(Rectangle.Ceiling(m_SmartPaint.m_InvalidRect.RectF));
				Update();
			}
		}
		#endregion
		#region Overrides

		public virtual void Reset()
		{
			// Zeroing the counter discards any outstanding locks, so the Refresh at the end is not
			// suppressed.
			m_nLockRefresh = 0;
			m_Manager.Reset();
			m_SmartPaint.Reset();
			m_SmartPaint.ResetCorrections();
			((Panel)Parent).AutoScrollPosition = new Point(0, 0);
			Refresh();
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The render surface follows the control size so the view's transformations can be
			// recomputed for it.
			m_Manager.m_RenderSurfaceDescriptor.Size = (SizeF)Size;
			m_Manager.Document.View.UpdateTransformations();
			
		}
		public override void Refresh()
		{
			// Clears pending smart-paint state before the full repaint, as OnPaint does after each
			// paint.
			m_SmartPaint.Reset();
			base.Refresh ();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			if (m_nLockRefresh != 0)
			{
				return;
			}
			m_Manager.m_RenderSurfaceDescriptor.CompareWithGraphics(e.Graphics);

			if (m_Manager.m_Settings.m_bUseAntialiasing)
			{
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			}
			else
			{
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			}
			if (m_SmartPaint.m_bRequestSmartPaint)
			{
				// For a partial paint the clip grows by 2 pixels on every side and is marked
				// dirty, so content along its edge is included. A clip of (10, 10, 50, 20) becomes
				// (8, 8, 54, 24).
				RectangleF clip = e.ClipRectangle;
				clip.Inflate(2, 2);
				m_Manager.m_Document.MakeDirtyByRect(new NGRectangle(clip));
			}
			m_Manager.Paint(e.Graphics, m_SmartPaint.m_bRequestSmartPaint);

			// Cleared after every paint, so the next paint is partial only if smart paint is
			// requested again.
			m_SmartPaint.Reset();

			base.OnPaint (e);
		}
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground (e);
			m_Manager.OnPaintBackground(e.Graphics);
		}
		protected override void WndProc(ref Message m)
		{
			try
			{
				switch(m.Msg)
				{
					case 0x21/*WmMouseActive*/:
						// Taking focus on mouse activation lets keyboard input reach the panel
						// after a click.
						if (!Focused)
						{
							Focus();
						}
						base.WndProc (ref m);
						break;
					case 0x125/*WmExitMenuLoop*/:
						base.WndProc (ref m);
						// Raised after default handling, with the message as sender and null event
						// arguments.
						if (ContextMenuHide != null)
						{
							ContextMenuHide.Invoke(m, null);
						}
						break;
					default:
						base.WndProc (ref m);
						break;
				}
			}
			catch(Exception)
			{
			}
		}

		#endregion

		#region Focus and Scroll Overrides
		protected override void OnEnter(EventArgs e)
		{
			m_AutoScrollPos = new Point(Location.X, Location.Y);

			base.OnEnter(e);
		}
		protected override void OnGotFocus(EventArgs e)
		{
			// Inside a preview host, the saved scroll position is not restored.
			if (Parent is ZenlaRen.Diagram.VisualInterface.ZenlaRenPreview)
			{
				base.OnGotFocus(e);
				return;
			}

			// Location in a scrolled parent is negative, but AutoScrollPosition takes positive
			// values: a location of (-120, -40) restores a scroll of (120, 40).
			Point pt = new Point(Math.Abs(m_AutoScrollPos.X), 
								 Math.Abs(m_AutoScrollPos.Y));

			((ScrollableControl)Parent).AutoScrollPosition = pt;
			
			base.OnGotFocus(e);
		}
		protected override void OnLostFocus(EventArgs e)
		{
			m_AutoScrollPos = new Point(Location.X, Location.Y);

			base.OnLostFocus (e);
		}

		#endregion

		#region Mouse Overrides
		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_MouseProcessor.OnMouseDown(e);

			base.OnMouseDown (e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			m_MouseProcessor.OnMouseMove(e);

			base.OnMouseMove (e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_MouseProcessor.OnMouseUp(e);

			base.OnMouseUp (e);
		}
		#endregion
		#region Keyboard and Shortcut Overrides
		protected override bool IsInputKey(Keys keyData)
		{
			// Marking these keys as input keys keeps focus navigation from consuming them, so they
			// reach OnKeyDown and the keyboard processor.
			switch(keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Escape:
				case Keys.Return:
				case Keys.Tab:
				case Keys.Alt:
				case Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift:
				case Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift:
				case Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift:
				case Keys.Back | Keys.Space | Keys.Shift:
				case Keys.LButton | Keys.Back | Keys.Control:	
					return true;
			}
			return base.IsInputKey (keyData);
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Shortcuts go to the keyboard processor only while the text box is hidden, so keys
			// typed into it are not taken as commands; true marks the key as handled.
			if (!m_TextBox.Visible && m_KeyboardProcessor.OnShortcutPreview(keyData))
			{
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// With keyboard interaction disabled the method returns before base, so KeyDown
			// subscribers do not see the key either.
			if(!m_Manager.WinFormDocument.Interactivity.m_bEnableKeyboard)
			{
				return;
			}		
			m_KeyboardProcessor.OnKeyDown(e);

			base.OnKeyDown (e);
		}
		#endregion		
		#region Internal methods
		internal void OnBeforeActiveDocumentChange(object sender, EventArgs e)
		{
			DetachFromDocument();
		}
		internal void OnAfterActiveDocumentChange(object sender, EventArgs e)
		{
			AttachToDocument();
		}
		internal void OnDocumentTransformationChanged(object sender, EventArgs e)
		{
			// A view transformation change closes the text editor without storing its text and
			// recomputes the scroll range.
			HideTextBox(false);
			UpdateScrollers();
		}		
		private void m_TextBox_TextChanged(object sender, EventArgs e)
		{
			// Subscribed only for AutoResize objects; the box takes the bounds the object reports
			// for the current text.
			m_TextBox.Bounds = Rectangle.Round(m_TextBox.m_EditedObject.GetTextBounds(m_TextBox.Text));
		}
		internal void AccumulateInvalidRect(RectangleF invalidRect)
		{
			// Rectangles are dropped while locked; releasing the last lock repaints the whole
			// control anyway.
			if (m_nLockRefresh != 0)
			{
				return;
			}
			m_SmartPaint.AccumulateRect(invalidRect);
		}
		internal void AccumulateInvalidRect(NGRectangle invalidRect)
		{
			if (m_nLockRefresh != 0)
			{
				return;
			}
			m_SmartPaint.AccumulateRect(invalidRect);
		}
		internal void ShowTextBox(NVisualObject obj)
		{
			// With text editing disabled, any open editor is closed instead.
			if (!m_Manager.WinFormDocument.Interactivity.m_bEnableTextEditing)
			{
				HideTextBox(false);
				return ;
			}
			obj.ApplyTextBoxProps(m_TextBox);
			m_TextBox.m_EditedObject = obj;
			m_TextBox.Visible = true;
			m_TextBox.Text = obj.BoxText;
			m_TextBox.SelectAll();
			m_TextBox.Focus();
			if (obj.AutoResize)
			{
				// Attached after the initial text is set, so loading that text does not resize the
				// box.
				m_TextBox.TextChanged += new EventHandler(m_TextBox_TextChanged);
			}				
		}
		internal void HideTextBox(bool bStoreText)
		{
			// The resize handler is removed under the same AutoResize test that added it.
			if (m_TextBox.m_EditedObject != null && m_TextBox.m_EditedObject.AutoResize)
			{
				m_TextBox.TextChanged -= new EventHandler(m_TextBox_TextChanged);
			}
			// True writes the edited text back to the object; false discards it.
			if (bStoreText && m_TextBox.m_EditedObject != null)
			{
				m_TextBox.m_EditedObject.BoxText = m_TextBox.Text;
			}
			m_TextBox.Visible = false;
			m_TextBox.m_EditedObject = null;
			m_TextBox.Size = new Size(0, 0);
		}
		internal void UpdateScrollers()
		{
			Panel pPanel = (Panel)Parent;

			if (pPanel == null)
				return;

			RectangleF workingRect = RectangleF.Empty;
			// Normal view always scrolls over the document's client rect. Page view scrolls over
			// the page's rect only in Normal page mode. Other styles leave the rectangle empty and
			// AutoScroll unchanged.
			switch(m_Manager.m_Document.m_View.m_ViewStyle)
			{
				case ViewStyle.Normal:
					pPanel.AutoScroll = true;
					workingRect = m_Manager.m_Document.GetClientRect();
					break;
				case ViewStyle.Page:
					pPanel.AutoScroll = m_Manager.m_Document.m_Page.m_PageMode == PageMode.Normal;
					workingRect = m_Manager.m_Document.m_Page.GetClientRect();				
					break;
			}
			if (pPanel.AutoScroll)
			{
				// The int casts truncate, so a 300.7 by 200.2 area gives a minimum scroll size of
				// 300 by 200.
				pPanel.AutoScrollMinSize = new Size((int)workingRect.Width, (int)workingRect.Height);
				pPanel.AutoScrollMargin = new Size(10, 10);
			}
		}

		internal void AttachToDocument()
		{
			m_bAttachedToDocument = true;

			NReflectorReplicator rr = new NReflectorReplicator();

			// The panel is both the object and the parent, so its child fields are rebound to it.
			rr.UpdateBackpointers(this, this);
		
			m_Manager.m_Document.TransformationChanged += new EventHandler(OnDocumentTransformationChanged);
		}

		/// <summary>
		/// Must run while m_Document is still the old document, which is why it is tied to
		/// BeforeActiveDocumentChange.
		/// </summary>
		internal void DetachFromDocument()
		{
			m_bAttachedToDocument = false;
			
			m_MouseProcessor.ClearBackpointers();
			m_KeyboardProcessor.ClearBackpointers();

			m_Manager.m_Document.TransformationChanged -= new EventHandler(OnDocumentTransformationChanged);
		}

		#endregion
	}
	#endregion
	#region ZenlaRenPanelEditor
	[EditorBrowsable(EditorBrowsableState.Never)]	
	internal class ZenlaRenPanelEditor : UITypeEditor
	{
		public ZenlaRenPanelEditor()
		{
           
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
		public override  object EditValue(ITypeDescriptorContext context,
			IServiceProvider provider, object inObj)
		{
			NObjectForm objectForm = new NObjectForm(true);
			objectForm.m_ObjectIn = inObj;
			if (objectForm.ShowDialog() == DialogResult.Cancel)
			{
				return inObj;
			}
			else
				return objectForm.m_ObjectOut;
		}
	}
	#endregion
}
