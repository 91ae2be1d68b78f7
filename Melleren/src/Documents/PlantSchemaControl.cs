/*
 * Shows one plant document as an editable diagram of one of three kinds, and connects user
 * settings, mouse, keyboard, tooltips and drag-and-drop to the diagram facade. It also serves the
 * host's IDocumentView calls (close, undo, print and so on). The constructor picks the facade,
 * takes its diagram document as this control's Document, then applies defaults and settings and
 * subscribes handlers; every later step reads Document or m_PlantDiagram. Dragging a library
 * symbol creates a temporary placeholder node that follows the mouse while undo history is
 * suspended; a drop replaces it with a real plant symbol. Closing unsubscribes every handler and
 * clears the references, so the control must not be used afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using ZenlaRen.Utility;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Standard;
using ZenlaRen.History;
using ZenlaRen.GraphicsCore;
using Obrotro.Reporting;

using Melleren.Reports;
using Melleren.Framework;
using Melleren.Command;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using Melleren.Properties;

namespace Melleren.Documents {
	/// <summary>
	/// Holds one UiPlantDocument and one PlantDiagram for its whole lifetime; both are set in the
	/// constructor and cleared only by OnClosingDocumentView.
	/// </summary>
	internal class PlantSchemaControl : ZenlaRenControl, IDocumentView {
		#region Construction and Initialization

		/// <summary>
		/// Any diagramType other than the three handled values throws ArgumentException before any
		/// field is set or any handler is attached.
		/// </summary>
		public PlantSchemaControl(UiPlantDocument doc, DiagramType diagramType) : base("8E2A3F07-DF23-494f-B19D-BCDF6C723003") {
			this.Dock = DockStyle.Fill;

			if (diagramType == DiagramType.EnergySchema)
				m_PlantDiagram = new Melleren.Facade.Diagram.PlantSchemaDiagram(doc);
			else if (diagramType == DiagramType.PlantBalance)
				m_PlantDiagram = new Melleren.Facade.Diagram.PlantBalanceDiagram(doc);
			else if (diagramType == DiagramType.EnergyFlow)
				m_PlantDiagram = new Melleren.Facade.Diagram.PlantEnergyDiagram(doc);
			else
				throw new System.ArgumentException("Neuer Diagrammtyp?");
			
			m_PlantDoc = doc;
			// Document has to be assigned before the calls below, because each of them reads or
			// writes Document.
			Document = m_PlantDiagram.DiagramDocument;
				
			InitControlDefaults();
			ApplyDiagramDocumentSettings();
			ApplyApplicationSettings();
			SubscribeEvents();
		}

		/// <summary>
		/// Clears the shortcut keys of the library's built-in commands so those keys no longer
		/// trigger them; Delete is handled instead in CommandManager_BeginProcessCmdKey.
		/// </summary>
		private void InitControlDefaults() {
			// Disable some default commands. We will replace these with own commands
			// in the 'SubscribeEvents' function.
			CommandManager.GetCommandByID(CommandID.DeleteSelection).Shortcut.Key = Keys.None;
			CommandManager.GetCommandByID(CommandID.FillColorDialog).Shortcut.Key = Keys.None;
			CommandManager.GetCommandByID(CommandID.LineColorDialog).Shortcut.Key = Keys.None;
			CommandManager.GetCommandByID(CommandID.ShowHideGrid).Shortcut.Key = Keys.None;
			CommandManager.GetCommandByID(CommandID.ZoomMinus).Shortcut.Key = Keys.None;
			CommandManager.GetCommandByID(CommandID.ZoomPlus).Shortcut.Key = Keys.None;
			CommandManager.GetCommandByID(CommandID.ZoomActual).Shortcut.Key = Keys.None;
			CommandManager.GetCommandByID(CommandID.ZoomToFit).Shortcut.Key = Keys.None;
			CommandManager.GetCommandByID(CommandID.ZoomToRect).Shortcut.Key = Keys.None;
		
			// Without AllowDrop the panel raises none of the drag events subscribed in
			// SubscribeEvents.
			DiagramPanel.AllowDrop = true;

			// Tooltip
			m_ToolTip.ReshowDelay = 0;
			// ReshowDelay 0 shows the next tip at once when the mouse moves to another object;
			// AutoPopDelay keeps a tip up for 60 seconds.
			m_ToolTip.AutoPopDelay = 60000;
		}

		private void ApplyDiagramDocumentSettings() {
			// The library's own context menus are enabled only when the application runs in debug
			// mode and a developer is logged on; the application's link menu is shown separately
			// by ShowContextMenu.
			Document.Interactivity.EnableContextMenues = m_App.Debug && m_App.Perms.IsDeveloperLoggedOn;
		}

		/// <summary>
		/// Copies the persisted user settings into grid, view, tooltip and facade once at start;
		/// Settings_PropertyChanged later reapplies a subset of them one property at a time.
		/// </summary>
		private void ApplyApplicationSettings() {
			// Grid settings
			Document.Grid.CellSize = Melleren.Properties.Settings.Default.Diagram_CellSize;
			Document.Grid.Style = Melleren.Properties.Settings.Default.Diagram_GridStyle;
			Document.Grid.Visible = Melleren.Properties.Settings.Default.Diagram_ShowGrid;
			Document.Grid.Snap = Melleren.Properties.Settings.Default.Diagram_GridSnap;
			Document.View.ShowRulers = Melleren.Properties.Settings.Default.Diagram_ShowRulers;
			// Tooltip Property in Dokument setzen
			m_ToolTip.Active = Melleren.Properties.Settings.Default.Diagram_ShowTooltip;
			// Links mit Pfeil anzeigen
			m_PlantDiagram.ShowSankey = Melleren.Properties.Settings.Default.Diagram_ShowSankey;
			// Anker anzeigen
			m_PlantDiagram.AnchorsVisible = Melleren.Properties.Settings.Default.Diagram_AnchorsVisible;
			// Implizites Snap aktiviert?
			m_PlantDiagram.AutoConnect = Melleren.Properties.Settings.Default.Diagram_AutoSnap;
			// Layout-Router (definiert Art der Verbindungslinien)
			m_PlantDiagram.AutoRoute = Melleren.Properties.Settings.Default.Diagram_AutoFlowStyle;
			// Interaktionsmodus
			SetInteractivity();
		}

		/// <summary>
		/// Every handler added here has a matching removal in UnSubscribeEvents. Settings.Default
		/// is static and outlives this control, so a handler left attached would keep the control
		/// referenced and reacting after it is closed.
		/// </summary>
		private void SubscribeEvents() {
			// Diagram update
			m_PlantDiagram.AfterUpdate += new System.EventHandler(m_PlantDiagram_AfterUpdate);

			// Settings update		
			Melleren.Properties.Settings.Default.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Settings_PropertyChanged);

			// Drag&Drop
			DiagramPanel.DragEnter += new DragEventHandler(DiagramPanel_DragEnter);
			DiagramPanel.DragOver += new DragEventHandler(DiagramPanel_DragOver);
			DiagramPanel.DragDrop += new DragEventHandler(DiagramPanel_DragDrop);
			DiagramPanel.DragLeave += new EventHandler(DiagramPanel_DragLeave);

			DiagramPanel.MouseMove += new MouseEventHandler(DiagramPanel_MouseMove);
			DiagramPanel.MouseDown += new MouseEventHandler(DiagramPanel_MouseDown);
			DiagramPanel.MouseUp += new MouseEventHandler(DiagramPanel_MouseUp);

			// Create Link
			this.Document.AfterAddObject += new VisualObjectEventHandler(Document_AfterAddObject);

			// Delete keyboard shortcut
			CommandManager.BeginProcessCmdKey += new EventHandler(CommandManager_BeginProcessCmdKey);
		}

		/// <summary>
		/// Removing with a newly created delegate works because delegates compare equal when they
		/// have the same target and method.
		/// </summary>
		private void UnSubscribeEvents() {
			// Unsubscribe events - VERY IMPORTANT
			m_PlantDiagram.AfterUpdate -= new System.EventHandler(m_PlantDiagram_AfterUpdate);

			Melleren.Properties.Settings.Default.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Settings_PropertyChanged);

			// Drag&Drop
			DiagramPanel.DragEnter -= new DragEventHandler(DiagramPanel_DragEnter);
			DiagramPanel.DragOver -= new DragEventHandler(DiagramPanel_DragOver);
			DiagramPanel.DragDrop -= new DragEventHandler(DiagramPanel_DragDrop);
			DiagramPanel.DragLeave -= new EventHandler(DiagramPanel_DragLeave);

			DiagramPanel.MouseMove -= new MouseEventHandler(DiagramPanel_MouseMove);
			DiagramPanel.MouseDown -= new MouseEventHandler(DiagramPanel_MouseDown);
			DiagramPanel.MouseUp -= new MouseEventHandler(DiagramPanel_MouseUp);

			// Create Link
			this.Document.AfterAddObject -= new VisualObjectEventHandler(Document_AfterAddObject);

			// Delete keyboard shortcut
			CommandManager.BeginProcessCmdKey -= new EventHandler(CommandManager_BeginProcessCmdKey);
		}
		#endregion //Construction and Initialization

		#region Event Handling

		//--------------------------------------------------------------------------------
		// Diagram updated (datarow)
		//--------------------------------------------------------------------------------
		private void m_PlantDiagram_AfterUpdate(object sender, EventArgs e) {
			// Repaints only when the control is visible, so hidden pages do not redraw on each
			// data update.
			if(Visible)
				Refresh();
		}

		//--------------------------------------------------------------------------------
		// Settings updated
		//--------------------------------------------------------------------------------
		private void Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			// Only the property names tested here have an effect; any other setting change is
			// ignored. The tooltip, interactivity and anchor changes take effect without an
			// explicit Refresh here.
			if(e.PropertyName == "Diagram_ShowTooltip") {
				// Tooltip aktivieren bzw. deaktivieren
				m_ToolTip.Active = Melleren.Properties.Settings.Default.Diagram_ShowTooltip;
			}
			else if(e.PropertyName == "Diagram_ShowSankey") {
				// Links mit Pfeil anzeigen
				m_PlantDiagram.ShowSankey = Melleren.Properties.Settings.Default.Diagram_ShowSankey;
				Refresh();
			}
			else if(e.PropertyName == "Diagram_ShowGrid_Intern") {
				// Grid anzeigen
				Document.Grid.Visible = Melleren.Properties.Settings.Default.Diagram_ShowGrid;
				Refresh();
			}
			else if(e.PropertyName == "Diagram_GridSnap") {
				// Grid zum Ziehen anzeigen (snaps)
				Document.Grid.Snap = Melleren.Properties.Settings.Default.Diagram_GridSnap;
				Refresh();
			}
			else if(e.PropertyName == "Diagram_Interactivity") {
				// Interaktionsmodus
				SetInteractivity();
			}
			else if(e.PropertyName == "Diagram_AnchorsVisible_Intern") {
				// Anker ein/ausblenden
				m_PlantDiagram.AnchorsVisible = Melleren.Properties.Settings.Default.Diagram_AnchorsVisible;
			}
		}

		//--------------------------------------------------------------------------------
		// Document.AfterAddObject
		//--------------------------------------------------------------------------------
		private void Document_AfterAddObject(NDocument document, NVisualObjectEventArgs args) {
			// Wenn Link hinzugefügt wird, einen PlantLink hinzufuegen
			if(args.VisualObject is NLink) {
				// Every NLink the library adds, for example one the user draws, is registered with
				// the facade as a plant link. Its definition is the first link of the symbol
				// library entry with the fixed Guid below.
				NLink nLink = (NLink)args.VisualObject;

				// Prozessdaten Shape holen
				Melleren.Common.Data.SymbolLibrary.Link symbol = m_App.Symbols[new Guid("f0fb7d5e-706e-4c3a-962a-ada20645bb37")].Links[0];

				// Link hinzufuegen
				m_PlantDiagram.Links.AddPlantLink(symbol, nLink);
			}
		}

		//--------------------------------------------------------------------------------
		// GetSelected
		//--------------------------------------------------------------------------------
		public object GetSelected() {
			// Picks one object by priority: the last selected link, else the last selected node,
			// else the last selected label. Its UID is looked up first among plant symbols and
			// then among plant links. Example: with one node and one link selected, the link is
			// looked up. Returns null when nothing matches.
			object selectedObj = null;

			// Sicherstellen, dass nur eine Selektion vorhanden ist
			NVisualObject lastSelected = Document.Selection.GetLastSelected(VisualObjectMask.NLink);
			if(lastSelected == null) {
				lastSelected = Document.Selection.GetLastSelected(VisualObjectMask.NNode);
			}
			if(lastSelected == null) {
				lastSelected = Document.Selection.GetLastSelected(VisualObjectMask.NLabel);
			}

			if(lastSelected != null) {
				selectedObj = m_PlantDiagram.Symbols.FindByGuid(lastSelected.UID);
				if(selectedObj != null)
					return selectedObj;

				selectedObj = m_PlantDiagram.Links.FindByGuid(lastSelected.UID);
				return selectedObj;
			}
			return selectedObj;
		}

		//--------------------------------------------------------------------------------
		// QueryDeleteSelection
		//--------------------------------------------------------------------------------
		public void QueryDeleteSelection() {
			// DeleteSelection(true) is a dry run that returns how many objects would be deleted.
			// The user is asked only when that count is above zero, and the real delete runs only
			// on Yes.
			if(DeleteSelection(true) > 0) {
				if(MellerenApplication.ShowYesNoQuestion(StringResources.MsgDeleteSelection, HelpId.NoHelpAvailiable) == DialogResult.Yes) {
					DeleteSelection(false);
				}
			}
		}

		//--------------------------------------------------------------------------------
		// DeleteSelection
		//--------------------------------------------------------------------------------
		public int DeleteSelection(bool tryOnly) {
			// tryOnly true reports the count for QueryDeleteSelection; false performs the deletion
			// in the facade.
			return m_PlantDiagram.DeleteSelection(tryOnly);
		}

		//--------------------------------------------------------------------------------
		// UpdateDiagram
		//--------------------------------------------------------------------------------
		public void UpdateDiagram() {
		}

		//--------------------------------------------------------------------------------
		// ApplyLinkStyle
		//--------------------------------------------------------------------------------
		public void ApplyLinkStyle(LineLinkStyle linkStyle) {
			// selNotEmpty comes from the facade. Styles are applied and the view repainted only
			// when at least one link is selected.
			bool selNotEmpty;
			List<PlantLinkBase> selectedLinks = m_PlantDiagram.GetSelectedLinks(out selNotEmpty);
			if(selNotEmpty) {
				foreach(Melleren.Facade.Diagram.PlantLinkBase link in selectedLinks) {
					// Anwendung
					link.ApplyStyle(linkStyle);
				}
				Refresh();
			}
		}
		
		#endregion //Event Handling

		#region Propertys
		public UiPlantDocument PlantDocument { get { return m_PlantDoc; } }
		public PlantDiagram Diagram { get { return m_PlantDiagram; } }

		internal bool GridSnap {
			get { return Document.Grid.Snap; }
			set {
				// Writes the grid snap flag only when the value changes.
				if(Document.Grid.Snap != value) {
					Document.Grid.Snap = value;
				}
			}
		}
		#endregion //Propertys

		#region Helper

		/// <summary>
		/// SetInteractivity
		/// </summary>
		private void SetInteractivity() {
			// Permission wins over the setting: without EditSchema the mode is always Readonly.
			// Otherwise the Flow setting gives Flow and any other value gives Standard.
			// StopDragDrop calls this again to restore the mode after a drag.
			if(!m_App.Perms.EditSchema) {
				// Nur lesbar
				Document.Interactivity.ActiveOperation = InteractivityOperation.Readonly;
			}
			else if(Melleren.Properties.Settings.Default.Diagram_Interactivity == DiagramInteractivity.Flow) {
				// Fluss - kein Snap
				Document.Interactivity.ActiveOperation = InteractivityOperation.Flow;
			}
			else {
				// Standard - Snap
				Document.Interactivity.ActiveOperation = InteractivityOperation.Standard;
			}
		}

		/// <summary>
		/// OnClosingDocumentView
		/// </summary>
		private bool OnClosingDocumentView() {
			// Jetzt das Diagrammfenster freigeben
			UnSubscribeEvents();
			// Detaches the facade's own handlers as well as this control's, before any reference
			// is cleared.
			m_PlantDiagram.UnSubscribeEvents();

			// Tooltip
			m_ToolTip.Active = false;
			// The tooltip is deactivated and its texts removed before it is disposed, so no
			// pending tip shows on a closed page.
			m_ToolTip.RemoveAll();
			m_ToolTip.Dispose();

			// Diese Seite wird geschlossen
			(Parent as DocumentPageBase).RemoveDocumentPage();

			// Referenzen entfernen
			m_App = null;
			// From here on m_App, m_PlantDiagram and m_ToolTip are null, so any handler or
			// IDocumentView call that uses them would throw. Returning true lets the host continue
			// closing. Parent must be a DocumentPageBase for the call above to succeed.
			m_PlantDoc = null;
			m_PlantDiagram = null;
			m_ToolTip = null;
			return true;
		}

		/// <summary>
		/// SelectSymbolsOnMouseDown
		/// </summary>
		/// <param name="e"></param>
		private void SelectSymbolsOnMouseDown(MouseEventArgs e) {
			// Verbindungen werden beim Zeichnen nicht ausgewählt
			if(Document.Interactivity.ActiveOperation == InteractivityOperation.Standard || Document.Interactivity.ActiveOperation == InteractivityOperation.Readonly) {
				// Runs only in Standard or Readonly mode. It hit-tests nodes at the mouse point
				// and handles only shapes the library itself will not select: non-selectable
				// NShapeNodes that belong to a plant symbol and have no connectors. Ctrl alone
				// toggles the selection, and any other key state selects. The event is then passed
				// to the mouse processor so the normal mouse handling still runs.
				NVisualObject shape = Document.GetFirstFromPoint(new PointF(e.X, e.Y), VisualObjectMask.NNode, false);
				// Nichtselektierbare Symbole werden ausgewählt 
				if(shape != null && !shape.Selectable) {
					if(shape is NShapeNode) {
						Melleren.Facade.Diagram.PlantSymbolBase symbol = m_PlantDiagram.Symbols.FindByGuid(shape.UID);
						if(symbol != null) {
							// Selektion nur fuer Symbol ohne Verbindung
							if(((NShapeNode)shape).GetConnectors().Count == 0) {
								if(ModifierKeys == Keys.Control)
									symbol.ShapeNode.Selected = !symbol.ShapeNode.Selected;
								else
									symbol.ShapeNode.Selected = true;
								// Hochreichen brauchen wir nicht, da Symbol mit Verbindungen
								// niemals hier ankommen.
								DiagramPanel.MouseProcessor.OnMouseDown(e);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Ermittelt aus der Mausposition die die Zeichenfläche relative Position.
		/// </summary>
		/// <returns></returns>
		private PointF GetPositionFromMouse(int mouseX, int mouseY, float width, float height) {
			// Screen to client coordinate
			Point point = new Point(mouseX, mouseY);
			// Drag events report screen coordinates, so the point is first made client-relative
			// and then mapped from view to model space. Subtracting half the size centres the node
			// on the cursor.
			point = DiagramPanel.PointToClient(point);

			// Transform into ZenlaRen Position
			PointF position = Document.Mapper.View2Model(new PointF(point.X, point.Y));
			position.X = position.X - (width / 2);
			position.Y = position.Y - (height / 2);

			// Nach Rundung aufs Grid ausrichten
			if(Document.Grid.Snap) {
				// Snaps to the nearest cell. Example: cell 10, width 20, model x 57 gives 57-10 =
				// 47, and Math.Round(4.7) = 5 gives x 50.
				position.X = ((float)Math.Round(position.X / Document.Grid.CellSize.Width)) * Document.Grid.CellSize.Width;
				position.Y = ((float)Math.Round(position.Y / Document.Grid.CellSize.Height)) * Document.Grid.CellSize.Height;
			}

			// Max Size
			float maxWidth = (float)(Math.Truncate(Document.Bounds.Width / Document.Grid.CellSize.Width) * Document.Grid.CellSize.Width);
			// The limits are the document bounds cut down to whole cells. Example: width 1005 with
			// cell 10 gives 1000, so a node 20 wide is clamped to x ≤ 980. The lower bound is
			// checked only when the upper one did not apply.
			float maxHeight = (float)(Math.Truncate(Document.Bounds.Height / Document.Grid.CellSize.Height) * Document.Grid.CellSize.Height);

			// Check, ausserhalb des Diagrams
			if(position.X > (maxWidth - width))
				position.X = maxWidth - width;
			else if(position.X < Document.Bounds.X)
				position.X = Document.Bounds.X;

			if(position.Y > (maxHeight - height))
				position.Y = maxHeight - height;
			else if(position.Y < Document.Bounds.Y)
				position.Y = Document.Bounds.Y;

			return position;
		}
		#endregion //Helper
	
		#region Events

		/// <summary>
		/// CommandManager_BeginProcessCmdKey
		/// </summary>
		private void CommandManager_BeginProcessCmdKey(object sender, EventArgs e) {
			// The pressed key arrives in sender. Plain Delete runs CmdDiagramDelete with true and
			// Shift+Delete with false; any other key or combination is ignored.
			if(sender is Keys) {
				Keys key = (Keys)sender;
				if(key == Keys.Delete) {
					new CmdDiagramDelete().Execute(true);
				}
				else if(key == (Keys.Delete | Keys.Shift)) {
					new CmdDiagramDelete().Execute(false);
				}
			}
		}

		/// <summary>
		/// DiagramPanel_MouseDown
		/// </summary>
		private void DiagramPanel_MouseDown(object sender, MouseEventArgs e) {
			// Mouse-down only adds the manual selection of unconnected, non-selectable symbols.
			SelectSymbolsOnMouseDown(e);
		}

		/// <summary>
		/// DiagramPanel_MouseUp
		/// </summary>
		private void DiagramPanel_MouseUp(object sender, MouseEventArgs e) {
			// On right button release the node under the cursor is selected if it is selectable
			// and not yet selected, then the panel is repainted. The context menu is requested for
			// any node hit, and ShowContextMenu decides whether one appears.
			if(e.Button == MouseButtons.Right) {
				// Wurde rechte Maus gedrueckt?
				NWinFormDocument document = m_PlantDiagram.DiagramDocument; 
				NVisualObject shape = document.GetFirstFromPoint(new PointF(e.X, e.Y), VisualObjectMask.NNode, false);
				if(shape != null) {
					if(shape.Selectable) {
						// Symbol selektieren (wenn noch nicht selektiert)
						if(!shape.Selected)
							document.Selection.Select(shape, false);
						// Neu Zeichnen
						DiagramPanel.SmartRefresh();
					}
					// Kontext-Menue anzeigen
					ShowContextMenu();
				}
			}
		}

		//--------------------------------------------------------------------------------
		// ShowContextMenu
		//--------------------------------------------------------------------------------
		private void ShowContextMenu() {
			// The link context menu appears only with EditSchema permission and only when at least
			// one link is selected. The returned list is discarded, and only the flag is used.
			if(!m_App.Perms.EditSchema) {
				return;
			}
			bool notempty;

			m_PlantDiagram.GetSelectedLinks(out notempty);
			if(notempty) {
				m_App.CtxLinks.Show(this);
			}
		}

		/// <summary>
		/// DiagramPanel_DragLeave
		/// </summary>
		private void DiagramPanel_DragLeave(object sender, EventArgs e) {
			// Dragvorgang beenden (manuell Abbrechen)
			StopDragDrop(SymbolLibrary.Symbol.Empty);
		}

		/// <summary>
		/// DiagramPanel_DragDrop
		/// </summary>
		private void DiagramPanel_DragDrop(object sender, DragEventArgs e) {
			// Drag&Drop Konvention -> Symbol als Drag Objekt
			if(e.Data.GetDataPresent(typeof(SymbolLibrary.Symbol))) {
				// A dropped symbol is passed on so StopDragDrop adds it; a drop without symbol
				// data only removes the placeholder.
				StopDragDrop((SymbolLibrary.Symbol)e.Data.GetData(typeof(SymbolLibrary.Symbol)));
			}
			else {
				StopDragDrop(SymbolLibrary.Symbol.Empty);
			}
		}

		/// <summary>
		/// DiagramPanel_DragOver
		/// </summary>
		private void DiagramPanel_DragOver(object sender, DragEventArgs e) {
			// Acts only while a placeholder exists, that is after DragEnter accepted the drag. The
			// placeholder is moved to the clamped, snapped position under the cursor.
			if(m_TempDragNode != null) {
				e.Effect = DragDropEffects.Copy; 
				m_TempDragNode.SetLocation(GetPositionFromMouse(e.X, e.Y, m_TempDragNode.Bounds.Width, m_TempDragNode.Bounds.Height));
				Refresh();
			}
		}

		/// <summary>
		/// DiagramPanel_DragEnter
		/// </summary>
		private void DiagramPanel_DragEnter(object sender, DragEventArgs e) {
			// Without EditSchema no placeholder is created, so DragOver and DragDrop do nothing
			// for that drag.
			if(!m_App.Perms.EditSchema) {
				return;
			}
			// Dragvorgang einleiten, nur wenn ein Symbol als Drag Objekt da ist
			if(m_TempDragNode == null && e.Data.GetDataPresent(typeof(SymbolLibrary.Symbol))) {
				// The m_TempDragNode check prevents a second placeholder if DragEnter fires again
				// before the drag ends.
				e.Effect = DragDropEffects.Copy;
				StartDragDrop((SymbolLibrary.Symbol)e.Data.GetData(typeof(SymbolLibrary.Symbol)), e.X, e.Y);
			}
		}

		private void DiagramPanel_MouseMove(object sender, MouseEventArgs e) {
			// Tooltips are skipped entirely when switched off in the settings, and hidden while a
			// library operation such as dragging is in progress.
			if(!m_ToolTip.Active) return;

			// Nur anzeigen, wenn kein Aktiver Modus
			if(Document.Interactivity.IsOperationActive) {
				HideTooltip();
				return;
			}
			NVisualObject pointedObj = Document.GetFirstFromPoint(e.Location, VisualObjectMask.NNode, false);

			// Symbol ?
			if(pointedObj != null) {
				// The object under the cursor is looked up as a plant symbol first and then as a
				// plant link; the tooltip is hidden when neither matches.
				Melleren.Facade.Diagram.PlantSymbolBase symbol = m_PlantDiagram.Symbols.FindByGuid(pointedObj.UID);
				if(symbol != null) {
					ShowTooltip(symbol.Name, symbol.Tooltip, e.Location);
					return;
				}
			}
			// Link ?
			if(pointedObj != null) {
				Melleren.Facade.Diagram.PlantLinkBase link = m_PlantDiagram.Links.FindByGuid(pointedObj.UID);
				if(link != null) {
					ShowTooltip(link.Name, link.Tooltip, e.Location);
					return;
				}
			}
			HideTooltip();
		}
		
		private void ShowTooltip(string title, string msg, System.Drawing.Point location) {
			
			// Location is a copy, so the 16-pixel offset only moves the tip away from the cursor
			// and does not change the caller's point.
			location.Offset(16, 16);
			// Title
			if(string.IsNullOrEmpty(title)) {
				// Title and text are written only when they differ, and an empty value clears the
				// current one.
				if(m_ToolTip.ToolTipTitle != null) { m_ToolTip.ToolTipTitle = null; }
			}
			else if(m_ToolTip.ToolTipTitle != title) m_ToolTip.ToolTipTitle = title;
			// Msg
			if(string.IsNullOrEmpty(msg)) {
				if(m_ToolTip.GetToolTip(this.DiagramPanel) != null) m_ToolTip.SetToolTip(this.DiagramPanel, null);
			}
			else if(m_ToolTip.GetToolTip(this.DiagramPanel) != msg) m_ToolTip.SetToolTip(this.DiagramPanel, msg);
			// Location
			if(m_ToolTipLocation != location) {
				// Show is called only when the location changes, so repeated MouseMove events at
				// the same point do not restart the 65-second display.
				m_ToolTipLocation = location;
				// Zeit der Anzeige 65sec
				m_ToolTip.Show(m_ToolTip.GetToolTip(this.DiagramPanel), DiagramPanel, m_ToolTipLocation, 65000);
			}
		}

		private void HideTooltip() {
			m_ToolTip.Hide(DiagramPanel);
		}
		
		/// <summary>
		/// True exactly while a drag placeholder exists.
		/// </summary>
		private bool InDragDrop { get { return (m_TempDragNode != null); } }

		#endregion

		#region Drag & Drop

		/// <summary>
		/// StartDragDrop
		/// </summary>
		private void StartDragDrop(SymbolLibrary.Symbol symbol, int mouseX, int mouseY) {
			// Undo history is suspended so adding and moving the temporary node are not recorded;
			// StopDragDrop turns it back on. The size falls back to 20×20 when the symbol has no
			// DragSize.
			if(m_TempDragNode== null) {
				// Undo history setzen
				Document.History.InternalSuspend = true;

				// Create new Shape
				float width = 20;
				float height = 20;
				if(symbol.DragSize != SizeF.Empty) {
					width = symbol.DragSize.Width;
					height = symbol.DragSize.Height;
				}
				// The position is computed with the same size that CreateDragDropNode uses, so the
				// node is centred on the cursor.
				CreateDragDropNode(symbol, GetPositionFromMouse(mouseX, mouseY, width, height));
				Refresh();
			}
		}

		/// <summary>
		/// CreateDragDropNode
		/// </summary>
		private void CreateDragDropNode(SymbolLibrary.Symbol symbol, PointF position) {
			// Size
			float width = 20;
			float height = 20;
			if(symbol.DragSize != SizeF.Empty) {
				width = symbol.DragSize.Width;
				height = symbol.DragSize.Height;
			}
			// Must be in Line with PlantSchemaDiagram.Symbols...
			m_TempDragNode = Document.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(position, new SizeF(width, height))); 
			
			// Bild des Symbols anzeigen
			if(symbol.DragImage != null)
				m_TempDragNode.FillEffect.SetBitmap((Bitmap)symbol.DragImage);
			else
				m_TempDragNode.FillEffect.SetBitmap((Bitmap)symbol.Image64x64);

			//Symbol mit Faktor stauchen
			m_TempDragNode.FillEffect.Mapping.MapLayout = MapLayout.Stretch;
		}
		
		/// <summary>
		/// StopDragDrop
		/// </summary>
		/// <param name="symbol"></param>
		private void StopDragDrop(SymbolLibrary.Symbol symbol) {
			// Does nothing without a placeholder, so a DragLeave or DragDrop with no drag in
			// progress does nothing. The position is read before removal, and history is resumed
			// only after removal, so only the real symbol added below is recorded.
			if(m_TempDragNode == null) return;
			PointF pos = m_TempDragNode.Bounds.Location;
			Document.Nodes.Remove(m_TempDragNode);
			m_TempDragNode = null;
			Document.History.InternalSuspend = false;
			// Symbol.Empty means cancel: nothing is added. The new node is selected only when the
			// interactivity setting is Standard.
			if(!symbol.Equals(SymbolLibrary.Symbol.Empty)) {
				// Add Shape to Document
				NShapeNode node = this.m_PlantDiagram.Symbols.AddPlantSymbol(symbol, pos);
				if(Melleren.Properties.Settings.Default.Diagram_Interactivity == DiagramInteractivity.Standard) {
					// Select last added
					Document.Selection.Select(node, false);
				}
			}
			SetInteractivity();
		}

		#endregion

		/// <summary>
		/// GetReportFilePath
		/// </summary>
		private string GetReportFilePath() {
			// Title is shortened to 100 characters, using the "~~~" marker, and an empty title
			// falls back to the document key. Example: title "Boiler" gives "Boiler (" + the
			// PlantSchema text + ")" plus the report extension in the temp folder.
			// GetUniqueFileName keeps an existing file from being overwritten.
			string path = StringUtil.LimitLength(m_PlantDoc.Title, 100, "~~~");
			if(path.Length == 0)
				path = m_PlantDoc.Key.ToString();

			path = path + " (" + StringResources.PlantSchema + ")";
			path = FileSystem.BuildValidFileName(path);
			path = Path.GetTempPath() + path + AlyFiles.DefaultReportExtension;
			path = FileSystem.GetUniqueFileName(path);
			return path;
		}

		/// <summary>
		/// GetTemplateFilePath
		/// </summary>
		private string GetTemplateFilePath() {
			// Schemadiagramme haben unterschiedliche Druckvorlagen
			if(m_PlantDiagram.DiagramType == DiagramType.EnergyFlow) {
				// Only EnergyFlow diagrams use EnergySchema.xrtp; EnergySchema and PlantBalance
				// diagrams both use PlantSchema.xrtp.
				return Application.StartupPath + @"\Reports\EnergySchema.xrtp";
			}			
			return Application.StartupPath + @"\Reports\PlantSchema.xrtp";
		}

		/// <summary>
		/// Print
		/// </summary>
		private void Print() {
			// Datei ermitteln
			string filePath = GetReportFilePath();
			// Vorlage ermitteln
			string templateFile = GetTemplateFilePath();
			// The report is built from the template first and then published as PDF to the temp
			// path before it is opened.
			PlantSchemaReport report = new PlantSchemaReport(m_App.Perms, m_PlantDiagram);
			report.BuildReport(templateFile);
			report.Publish(filePath, ReportFormat.PDF);
			OpenWithPdfREader(filePath);
		}

		/// <summary>
		/// Opens a PDF File with the associated viewer
		/// </summary>
		/// <param name="fileName">FileA.pdf</param>
		private void OpenWithPdfREader(string fileName) {
			// ProcessStartInfo with just a file name opens it through the shell file association.
			// Any failure is shown to the user instead of propagating to the print command.
			try {
				Process pdfRead = new Process(); // Process Objekt erzeugen
				ProcessStartInfo si = new ProcessStartInfo(fileName); // Mit Feilnamen initialisieren 
				pdfRead.StartInfo = si; // StartInfoanhängen
				pdfRead.Start(); // PDF starten...
			}
			catch(Exception ex) {
				MellerenApplication.ShowException("Fehler bei PDF Anzeige!", ex);
			}
		}

		/// <summary>
		/// SubscribeEvents
		/// </summary>
		void IDocumentView.SubscribeEvents(IDocument doc) {
		}

		/// <summary>
		/// The control wires its events in its own SubscribeEvents from the constructor; both
		/// interface hooks do nothing.
		/// </summary>
		void IDocumentView.UnsubscribeEvents(IDocument doc) {
		}

		/// <summary>
		/// UpdateDocument
		/// IDocument documentUpdate
		/// </summary>
		bool IDocumentView.UpdateDocument(IDocument doc) {
			if(doc is UiPlantDocument) {
				// A different plant document returns true without work. Only this control's own
				// document refreshes the diagram row.
				return (doc == m_PlantDoc) ? m_PlantDiagram.UpdateDiagramRow() : true;
			}
			// A non-plant document is logged as a warning and reported as failure.
			FWTrace.TraceWarning(string.Format("PlantShemaControl ->  UpdateDocument called with '{0}' instead of '{1}'", doc.GetType(), typeof(UiPlantDocument)));
			return false;
		}

		/// <summary>
		/// Propertys
		/// </summary>
		IDocument IDocumentView.Document { get { return m_PlantDoc; } }

		bool IDocumentView.Close(IDocument doc) {
			// Only this control's own document triggers teardown; closing any other document
			// returns true at once.
			return (doc == m_PlantDoc) ? OnClosingDocumentView() : true;
		}

		/// <summary>
		/// Undo
		/// </summary>
		bool IDocumentView.CanUndo() {
			// Undo and redo use the library history, which excludes drag placeholders because
			// history is suspended during a drag.
			return Document.History.CanUndo();
		}
		void IDocumentView.Undo() {
			Document.History.Undo();
		}

		/// <summary>
		/// Redo
		/// </summary>
		bool IDocumentView.CanRedo() {
			return Document.History.CanRedo();
		}
		void IDocumentView.Redo() {
			Document.History.Redo();
		}

		/// <summary>
		/// Cut
		/// </summary>
		bool IDocumentView.CanCut() {
			// Cut, copy, paste and Excel export are reported as unavailable, and their actions are
			// empty.
			return false;
		}
		void IDocumentView.Cut() {
		}

		/// <summary>
		/// Copy
		/// </summary>
		bool IDocumentView.CanCopy() {
			return false;
		}
		void IDocumentView.Copy() {
		}

		/// <summary>
		/// Paste
		/// </summary>
		bool IDocumentView.CanPaste() {
			return false;
		}
		void IDocumentView.Paste() {
		}

		/// <summary>
		/// Print
		/// </summary>
		bool IDocumentView.CanPrint() {
			// Printing is always offered, and it goes through the PDF report path in Print.
			return true;
		}
		void IDocumentView.Print() {
			Print();
		}

		/// <summary>
		/// ExportToExcel
		/// </summary>
		bool IDocumentView.CanExportToExcel() {
			return false;
		}
		void IDocumentView.ExportToExcel() {
		}

		#region Member

		private UiPlantDocument m_PlantDoc = null;
		private PlantDiagram m_PlantDiagram = null;
		/// <summary>
		/// Non-null exactly between StartDragDrop and StopDragDrop.
		/// </summary>
		private NShapeNode m_TempDragNode = null;
		/// <summary>
		/// Taken once from MellerenApplication.Current when the control is created.
		/// </summary>
		private MellerenApplication m_App = MellerenApplication.Current;
		// Tooltip object
		private ToolTip m_ToolTip = new ToolTip();
		/// <summary>
		/// Last location passed to ToolTip.Show, used to skip repeated Show calls at the same
		/// point.
		/// </summary>
		private System.Drawing.Point m_ToolTipLocation = Point.Empty;
		#endregion //Member
	}
}
