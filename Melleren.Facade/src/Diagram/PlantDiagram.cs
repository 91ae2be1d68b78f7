/*
 * Keeps a plant data model (the PlantDocument tables) and a ZenlaRen diagram document in step with
 * each other. The constructor builds a diagram document measured in millimetres and creates the
 * symbol and link collections. It then loads the saved diagram bytes from the row the subclass
 * supplies, applies default settings, rebuilds references against the model and only then
 * subscribes to events. Model events (row deletions, figure, layer, property and setting changes)
 * are passed to symbols and links and reported through AfterUpdate. Diagram events drive
 * auto-connect, auto-routing, bounds rules and the schema-modified flag, and UpdateDiagramRow
 * writes the diagram back into its row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.History;
using ZenlaRen.Utility;
using ZenlaRen.Standard;
using System.Drawing;
using System.IO;
using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using Melleren.Framework;
using System.IO.Compression;

namespace Melleren.Facade.Diagram {
	public abstract class PlantDiagram {
		#region Interne Felder
		protected internal PlantDocument m_PlantDoc;
		protected internal NWinFormDocument m_DiagramDoc;
		protected internal PlantSymbols m_PlantSymbols;
		protected internal PlantLinks m_PlantLinks;
		protected internal AutoRouter m_AutoRouter;
		protected internal AutoConnector m_AutoConnector;

		/// <summary>
		/// While true, FireAfterUpdate raises nothing; DeleteSelection sets it so that model
		/// deletions cascading through the row handlers do not raise AfterUpdate once per row, then
		/// fires once at the end.
		/// </summary>
		protected internal bool m_bSuppressAfterUpdateEvent = false;

		/// <summary>
		/// Row whose Document column holds the serialized diagram; fetched once in the constructor
		/// and used by LoadDiagramDoc, UpdateDiagramRow and DiagramType.
		/// </summary>
		internal DiagramRow m_DiagramRow;
		internal MacroText m_TextVars;
		#endregion

		#region Felder
		private bool m_bAnchorsVisible = false;
		private bool m_bAutoRoute = false;
		private bool m_bAutoConnect = false;
		/// <summary>
		/// Width-to-height ratio enforced in nDoc_BeforeBoundsChange when greater than zero; zero
		/// leaves bounds free.
		/// </summary>
		private float m_fBoundsRatio = 0;
		private bool m_bUseCommonLayerFigureValue = false;

		/// <summary>
		/// When false, every diagram bounds change is cancelled.
		/// </summary>
		private bool m_bAllowSizeBounds = true;

		/// <summary>
		/// Re-entrancy guard, because nDoc_BeforeBoundsChange assigns document.Bounds itself, and
		/// that assignment may raise the same event again.
		/// </summary>
		private bool inBeforeBoundsChange = false;
		#endregion

		#region Events
		public event EventHandler AfterUpdate;
		#endregion

		#region Constructor
		private PlantDiagram() { }
		/// <summary>
		/// Order matters: the diagram document exists before the collections and AutoConnector that
		/// receive it, the diagram row is fetched before LoadDiagramDoc reads it, and the handlers
		/// are attached last, so none of them run for changes made while loading.
		/// </summary>
		public PlantDiagram(PlantDocument plantDoc) {
			m_PlantDoc = plantDoc;
			m_DiagramDoc = CreateDiagramDocument();

			m_PlantSymbols = new PlantSymbols(this);
			m_PlantLinks = new PlantLinks(this);
			m_AutoRouter = new AutoRouter(this);
			m_AutoConnector = new AutoConnector(m_DiagramDoc, 8f);
			m_TextVars = new MacroText(m_PlantDoc);

			// GetDiagramRow is abstract and called from the base constructor, so the override runs
			// before the subclass constructor body and cannot rely on fields that body sets.
			m_DiagramRow = GetDiagramRow();

			LoadDiagramDoc();

			SubscribeEvents();
		}
		#endregion

		#region CreateDiagramDoc
		private NWinFormDocument CreateDiagramDocument() {
			NDocumentManager pDocManager = new ZenlaRen.Diagram.NDocumentManager();
			pDocManager.RenderSurfaceDescriptor = new NRenderSurfaceDescriptor(96, 96, System.Drawing.SizeF.Empty);
			pDocManager.UpdateBackpointers(null);
			pDocManager.Reset();
			pDocManager.Settings.MeasurementUnit = MeasurementUnit.Millimeter;

			return pDocManager.WinFormDocument;
		}
		#endregion

		#region DefaultDiagramSettings
		/// <summary>
		/// Runs after the stored document has been loaded, so these values replace any saved values
		/// for the same settings on every load. Links get a small solid black connector at the
		/// target end and a zero-size one at the source end.
		/// </summary>
		protected virtual void ApplyDefaultDiagramSettings() {
			m_DiagramDoc.AllowOutsideLinks = false;
			m_DiagramDoc.AllowOutsideNodes = false;

			m_DiagramDoc.Grid.Visible = true;
			m_DiagramDoc.Grid.Snap = true;

			m_DiagramDoc.View.ViewStyle = ViewStyle.Edit;
			m_DiagramDoc.View.ShowStatusBar = false;

			NBackplane pBackPlane = m_DiagramDoc.Links.DefaultLineProps.TextProperties.Backplane;

			pBackPlane.Visible = true;
			pBackPlane.Style = BackplaneStyle.Custom;
			pBackPlane.Inflate = new SizeF(20, 4);

			m_DiagramDoc.Links.DefaultLineProps.ToConnector.FillEffect.SetSolidColor(Color.Black);
			m_DiagramDoc.Links.DefaultLineProps.ToConnector.Border.Width = 0;
			m_DiagramDoc.Links.DefaultLineProps.ToConnector.Size = new SizeF(2, 2);
			m_DiagramDoc.Links.DefaultLineProps.FromConnector.Size = new SizeF(0, 0);
			m_DiagramDoc.Links.DefaultLineProps.FromConnector.Border.Width = 0;

			m_DiagramDoc.Links.DefaultLineProps.BridgeStyle = BridgeStyle.None;
		}
		#endregion

		#region LoadDiagramDoc
		/// <summary>
		/// Missing bytes skip loading and keep the fresh document; bytes that fail to load trigger
		/// Reset, so both cases end with the defaults applied below. History suspension is forced
		/// off during the load and restored in the finally block even if an exception escapes.
		/// </summary>
		private void LoadDiagramDoc() {
			bool oldInternalSuspend = m_DiagramDoc.History.InternalSuspend;

			try {
				m_DiagramDoc.History.InternalSuspend = false;

				if (!m_DiagramRow.IsDocumentNull()) {
					MemoryStream stream = new MemoryStream(m_DiagramRow.Document);
					if (!m_DiagramDoc.State.LoadFromStream(stream)) {
						// Document has probably been saved with another version of ZenlaRen --> use default values
						FWTrace.TraceError(
							"Fehler in nDoc.State.LoadFromStream(stream)" + Environment.NewLine +
							"   -> Vermutlich wurde das Diagramm mit einer anderen Version" + Environment.NewLine +
							"   -> der Diagramm-Komponente erstellt!" + Environment.NewLine +
							"   -> Das Diagramm wird mit den Vorgabewerten initialisiert.");
						m_DiagramDoc.Reset();
					}
				}

				ApplyDefaultDiagramSettings();

				// Referenzen (Links auf Shapes / Shapes im Layer etc.) neu aufbauen
				m_PlantSymbols.SyncDiagramWithModel();
				// References are rebuilt for symbols and links before either is refreshed, so the
				// refresh works on synchronized objects.
				m_PlantLinks.SyncDiagramWithModel();

				m_PlantSymbols.Refresh();
				m_PlantLinks.Refresh();
			} finally {
				m_DiagramDoc.History.InternalSuspend = oldInternalSuspend;
			}
		}
		#endregion

		#region EventHandling
		/// <summary>
		/// Each handler attached here has a matching removal in UnSubscribeEvents; keep the two
		/// lists identical when adding events.
		/// </summary>
		private void SubscribeEvents() {
			m_PlantDoc.Shape.RowDeleting += new DataRowChangeEventHandler(Shape_RowDeleting);
			m_PlantDoc.Flow.RowDeleting += new DataRowChangeEventHandler(Flow_RowDeleting);

			m_PlantDoc.Plant.ColumnChanged += new DataColumnChangeEventHandler(Plant_ColumnChanged);
			m_PlantDoc.Figure.FigureRowChanged += new FigureRowChangeEventHandler(Figure_FigureRowChanged);
			m_PlantDoc.Figure.FigureRowDeleted += new FigureRowChangeEventHandler(Figure_FigureRowDeleted);
			m_PlantDoc.Property.ColumnChanged += new DataColumnChangeEventHandler(Property_ColumnChanged);
			m_PlantDoc.AfterFigureValuesChanged += new EventHandler(PlantDoc_AfterFigureValuesChanged);
			m_PlantDoc.Layer.LayerRowChanged += new LayerRowChangeEventHandler(Layer_LayerRowChanged);
			m_PlantDoc.DocumentSettings.SettingChanged += new SettingChangedEventHandler(PlantDocumentSettingChanged);

			m_DiagramDoc.AfterAddObject += new VisualObjectEventHandler(nDoc_AfterAddObject);
			m_DiagramDoc.History.OperationRecorded += new EventHandler(History_OperationRecorded);
			m_DiagramDoc.Selection.ObjectSelected += new VisualObjectEventHandler(Selection_ObjectSelected);
			m_DiagramDoc.EndTrackingConnector += new ConnectorChangeEventHandler(nDoc_EndTrackingConnector);
			m_DiagramDoc.EndTranslateNode += new NodeChangeEventHandler(nDoc_EndMoveOrResizeNode);
			m_DiagramDoc.EndResizeNode += new NodeChangeEventHandler(nDoc_EndMoveOrResizeNode);
			m_DiagramDoc.BeforeBoundsChange += new BeforeBoundsChangeEventHandler(nDoc_BeforeBoundsChange);

			m_TextVars.SubscribeEvents();
			m_TextVars.MacrosResultsChanged += new EventHandler(m_TextVars_AfterUpdateVars);
		}
		/// <summary>
		/// Removal with new delegate instances works because delegates compare equal by target and
		/// method. Until this runs, the plant document's events hold references to this diagram.
		/// </summary>
		public void UnSubscribeEvents() {
			m_PlantDoc.Shape.RowDeleting -= new DataRowChangeEventHandler(Shape_RowDeleting);
			m_PlantDoc.Flow.RowDeleting -= new DataRowChangeEventHandler(Flow_RowDeleting);

			m_PlantDoc.Plant.ColumnChanged -= new DataColumnChangeEventHandler(Plant_ColumnChanged);
			m_PlantDoc.Figure.FigureRowChanged -= new FigureRowChangeEventHandler(Figure_FigureRowChanged);
			m_PlantDoc.Figure.FigureRowDeleted -= new FigureRowChangeEventHandler(Figure_FigureRowDeleted);
			m_PlantDoc.Property.ColumnChanged -= new DataColumnChangeEventHandler(Property_ColumnChanged);
			m_PlantDoc.AfterFigureValuesChanged -= new EventHandler(PlantDoc_AfterFigureValuesChanged);
			m_PlantDoc.Layer.LayerRowChanged -= new LayerRowChangeEventHandler(Layer_LayerRowChanged);
			m_PlantDoc.DocumentSettings.SettingChanged -= new SettingChangedEventHandler(PlantDocumentSettingChanged);

			m_DiagramDoc.AfterAddObject -= new VisualObjectEventHandler(nDoc_AfterAddObject);
			m_DiagramDoc.History.OperationRecorded -= new EventHandler(History_OperationRecorded);
			m_DiagramDoc.Selection.ObjectSelected -= new VisualObjectEventHandler(Selection_ObjectSelected);
			m_DiagramDoc.EndTrackingConnector -= new ConnectorChangeEventHandler(nDoc_EndTrackingConnector);
			m_DiagramDoc.EndTranslateNode -= new NodeChangeEventHandler(nDoc_EndMoveOrResizeNode);
			m_DiagramDoc.EndResizeNode -= new NodeChangeEventHandler(nDoc_EndMoveOrResizeNode);
			m_DiagramDoc.BeforeBoundsChange -= new BeforeBoundsChangeEventHandler(nDoc_BeforeBoundsChange);

			m_TextVars.UnSubscribeEvents();
			m_TextVars.MacrosResultsChanged -= new EventHandler(m_TextVars_AfterUpdateVars);
		}
		#endregion

		#region EventHandler
		/// <summary>
		/// Raised before the row leaves the table, so ShapeGuid is still readable; rows without a
		/// matching symbol are ignored.
		/// </summary>
		void Shape_RowDeleting(object sender, DataRowChangeEventArgs e) {
			if (e.Action == DataRowAction.Delete && e.Row is ShapeRow) {
				ShapeRow row = (ShapeRow)e.Row;
				if (m_PlantSymbols.ContainsKey(row.ShapeGuid)) {
					m_PlantSymbols.Remove(row.ShapeGuid);
				}
			}
		}
		void Flow_RowDeleting(object sender, DataRowChangeEventArgs e) {
			if (e.Action == DataRowAction.Delete && e.Row is FlowRow) {
				FlowRow row = (FlowRow)e.Row;
				if (m_PlantLinks.ContainsKey(row.FlowGuid)) {
					m_PlantLinks.Remove(row.FlowGuid);
				}
			}
		}
		/// <summary>
		/// Only changes to the selected period or the selected layer trigger a recalculation; other
		/// Plant columns are ignored.
		/// </summary>
		private void Plant_ColumnChanged(object sender, DataColumnChangeEventArgs e) {
			if (e.Column == m_PlantDoc.Plant.SelectedPeriodColumn || e.Column == m_PlantDoc.Plant.SelectedLayerColumn) {
				UpdateLinkOnFigureChanged();
			}
		}
		private void Layer_LayerRowChanged(object sender, LayerRowChangeEvent e) {
			if (e.Action == DataRowAction.Change || e.Action == DataRowAction.Add) {
				UpdateLinkOnFigureChanged();
			}
		}
		private void Figure_FigureRowDeleted(object sender, FigureRowChangeEvent e) {
			if (e.Action == DataRowAction.Delete) {
				// Auch Flüsse, deren Figure geloescht, aktualisieren, 
				// da ansonsten die modifizierten Daten nicht 
				// archiviert werden
				UpdateLinkOnFigureChanged();
			}
		}
		/// <summary>
		/// Only changes for the currently selected layer matter: a row without a layer key matches
		/// when no layer is selected (empty key), otherwise the keys must be equal. Example:
		/// selected key "A" and a row with LayerKey "B" causes no update.
		/// </summary>
		private void Figure_FigureRowChanged(object sender, FigureRowChangeEvent e) {
			if (e.Action == DataRowAction.Change || e.Action == DataRowAction.Add) {
				if (e.Row.IsLayerKeyNull()) {
					if (!(m_PlantDoc.SelcetedLayerKey.Length > 0)) {
						UpdateLinkOnFigureChanged();
					}
				} else {
					if (e.Row.LayerKey == m_PlantDoc.SelcetedLayerKey) {
						UpdateLinkOnFigureChanged();
					}
				}
			}
		}
		/// <summary>
		/// Detached rows and rows without a component id are skipped. The non-short-circuit | makes
		/// both symbols and links see the change even if the first already reports an update.
		/// </summary>
		private void Property_ColumnChanged(object sender, DataColumnChangeEventArgs e) {
			if (e.Row is PropertyRow) {
				PropertyRow pp = (PropertyRow)e.Row;
				if (pp.RowState != DataRowState.Detached && !pp.IsComponentIdNull()) {
					if (m_PlantSymbols.OnPropertyChanged(pp) | m_PlantLinks.OnPropertyChanged(pp)) {
						FireAfterUpdate();
					}
				}
			}
		}
		private void PlantDoc_AfterFigureValuesChanged(object sender, EventArgs e) {
			UpdateLinkOnFigureChanged();
		}
		private void m_TextVars_AfterUpdateVars(object sender, EventArgs e) {
			m_PlantLinks.OnAfterUpdateVars();
			m_PlantSymbols.OnAfterUpdateVars();
			FireAfterUpdate();
		}

		/// <summary>
		/// A newly added link is auto-connected first and routed afterwards, each only when its
		/// flag is on.
		/// </summary>
		private void nDoc_AfterAddObject(NDocument document, NVisualObjectEventArgs args) {
			if (args.VisualObject is NLink) {
				NLink link = (NLink)args.VisualObject;

				if (m_bAutoConnect) {
					m_AutoConnector.AutoConnect(link);
				}

				if (m_bAutoRoute) {
					m_AutoRouter.Route((NLineLink)link);
				}
			}
		}
		private void nDoc_EndTrackingConnector(NDocument document, NConnectorChangeEventArgs args) {
			if (m_bAutoConnect) {
				m_AutoConnector.AutoConnect(args.Connector);
			}
		}
		/// <summary>
		/// Only nodes whose UID belongs to a plant symbol are auto-connected after a move or
		/// resize.
		/// </summary>
		private void nDoc_EndMoveOrResizeNode(NDocument document, NNodeChangeEventArgs args) {
			if (m_bAutoConnect) {
				PlantSymbolBase plantSymbol;
				if ((plantSymbol = m_PlantSymbols.FindByGuid(args.Node.UID)) != null) {
					m_AutoConnector.AutoConnect(plantSymbol);
				}
			}
		}
		/// <summary>
		/// Any recorded history operation marks the schema as modified.
		/// </summary>
		private void History_OperationRecorded(object sender, EventArgs e) {
			m_PlantDoc.IsSchemaModified = true;
		}
		/// <summary>
		/// Guard against recursion: deselecting shapes inside the handler can raise ObjectSelected
		/// again, and those nested calls return at once. Exceptions are logged, not rethrown, and
		/// the flag is reset in finally.
		/// </summary>
		bool m_bProcessSelectEvents = true;
		private void Selection_ObjectSelected(NDocument document, NVisualObjectEventArgs args) {
			if (!m_bProcessSelectEvents)
				return;

			try {
				m_bProcessSelectEvents = false;

				if (!OnlyMoveableSubShapesSelected()) {
					m_PlantSymbols.DeselectMovableShapes();
					m_PlantLinks.DeselectMovableShapes();
				}
			} catch (Exception exp) {
				FWTrace.TraceException(exp);
			} finally {
				m_bProcessSelectEvents = true;
			}
		}
		/// <summary>
		/// With a ratio set, the changed side drives the other. Example: ratio 2 and a new width of
		/// 300 gives a height of 150; if only the height changes to 100, the width becomes 200. The
		/// adjusted bounds are assigned directly and the original change is cancelled. The schema
		/// is marked modified whenever resizing is allowed.
		/// </summary>
		private void nDoc_BeforeBoundsChange(NDocument document, NBeforeBoundsChangeEventArgs args) {
			if (inBeforeBoundsChange == true)
				return;

			try {
				inBeforeBoundsChange = true;

				if (!m_bAllowSizeBounds) {
					args.Cancel = true;
				} else {
					if (m_fBoundsRatio > 0) {
						if (document.Bounds.Width != args.Bounds.Width)
							args.Bounds.Height = args.Bounds.Width / m_fBoundsRatio;
						else if (document.Bounds.Height != args.Bounds.Height)
							args.Bounds.Width = args.Bounds.Height * m_fBoundsRatio;

						document.Bounds = args.Bounds;
						args.Cancel = true;
					}
					m_PlantDoc.IsSchemaModified = true;
				}
			} finally {
				inBeforeBoundsChange = false;
			}
		}
		private void PlantDocumentSettingChanged(PlantDocumentSettings settings, SettingsChangedEventArgs args) {
			// | rather than || so that both collections always receive the setting.
			if (m_PlantSymbols.OnSettingChanged(args.SettingItem) | m_PlantLinks.OnSettingChanged(args.SettingItem)) {
				FireAfterUpdate();
			}
		}
		#endregion

		#region Properties
		public PlantSymbols Symbols {
			get { return m_PlantSymbols; }
		}
		public PlantLinks Links {
			get { return m_PlantLinks; }
		}
		/// <summary>
		/// Link values are recalculated only when the value actually changes.
		/// </summary>
		public bool ShowSankey {
			get { return m_PlantLinks.ShowSankey; }
			set {
				if (m_PlantLinks.ShowSankey != value) {
					m_PlantLinks.ShowSankey = value;
					m_PlantLinks.UpdateFromFigureValue();
				}
			}
		}
		/// <summary>
		/// Changing the flag triggers a recalculation of link values from the figure data.
		/// </summary>
		public bool UseCommonLayerFigureValue {
			get { return m_bUseCommonLayerFigureValue; }
			set {
				if (m_bUseCommonLayerFigureValue != value) {
					m_bUseCommonLayerFigureValue = value;
					m_PlantLinks.UpdateFromFigureValue();
				}
			}
		}
		/// <summary>
		/// Symbols are updated before the field is stored, and only on a real change.
		/// </summary>
		public bool AnchorsVisible {
			get { return m_bAnchorsVisible; }
			set {
				if (m_bAnchorsVisible != value) {
					m_PlantSymbols.SetAnchorVisibility(value);
					m_bAnchorsVisible = value;
				}
			}
		}
		public bool AutoRoute {
			get { return m_bAutoRoute; }
			set {
				m_bAutoRoute = value;
			}
		}
		public bool AutoConnect {
			get { return m_bAutoConnect; }
			set {
				m_bAutoConnect = value;
			}
		}
		public NWinFormDocument DiagramDocument {
			get { return m_DiagramDoc; }
		}
		public PlantDocument PlantDocument {
			get { return m_PlantDoc; }
		}
		public bool AllowSizeBounds {
			get { return m_bAllowSizeBounds; }
			set { m_bAllowSizeBounds = value; }
		}
		/// <summary>
		/// Parses the stored name into the enum; a name that is not defined (the check is
		/// case-sensitive) falls back to Plant.
		/// </summary>
		public DiagramType DiagramType {
			get {
				if (Enum.IsDefined(typeof(DiagramType), m_DiagramRow.DiagramType))
					return (DiagramType)Enum.Parse(typeof(DiagramType), m_DiagramRow.DiagramType);
				else
					return DiagramType.Plant;
			}
		}
		protected float BoundsRatio {
			get { return m_fBoundsRatio; }
			set { m_fBoundsRatio = value; }
		}
		#endregion

		#region Methoden
		/// <summary>
		/// Returns how many selected nodes or links would be deleted; with tryOnly nothing is
		/// removed, only counted. Without edit permission it returns 0. Selected objects that match
		/// neither test are not counted.
		/// </summary>
		public int DeleteSelection(bool tryOnly) {
			int countSelection = 0;

			#region Wenn keine erforderlichen Rechte - Abbruch
			if (!Permissions.Current.EditSchema)
				return countSelection;
			#endregion

			try {
				m_bSuppressAfterUpdateEvent = true;

				foreach (NVisualObject v in m_DiagramDoc.Selection.GetSelected(VisualObjectMask.LinkOrNodeOrAnnotation)) {
					if (v is NShapeNode) {
						#region Node is a Shape
						// Shapes backed by a plant symbol are deleted through the model component;
						// the row deletion then removes the symbol via Shape_RowDeleting. Other
						// nodes are removed only from the diagram.
						if (m_PlantSymbols.ContainsKey(v.UID)) {
							# region Aus PlantDocument und Diagramm entfernen
							if (!tryOnly) {
								PlantSystem plantDoc = new PlantSystem(Permissions.Current);
								plantDoc.DeletePlantComponent(m_PlantSymbols[v.UID].ComponentRow);
							}
							#endregion
						} else {
							#region Aus Diagramm entfernen
							if (!tryOnly) {
								m_DiagramDoc.Nodes.Remove(v as NNode);
							}
							#endregion
						}

						countSelection++;
						#endregion
					} 
					else if (v is NLink) {
						#region Node is a Link
						if (m_PlantLinks.ContainsKey(v.UID)) {
							#region Aus PlantDocument und Diagramm entfernen
							if (!tryOnly) {
								PlantSystem plantDoc = new PlantSystem(Permissions.Current);
								plantDoc.DeletePlantComponent(m_PlantLinks[v.UID].ComponentRow);
							}
							#endregion
						} else {
							#region Aus Diagramm entfernen
							if (!tryOnly) {
								m_DiagramDoc.Links.Remove(v as NLink);
							}
							#endregion
						}

						countSelection++;
						#endregion
					}
				}
			} finally {
				m_bSuppressAfterUpdateEvent = false;
			}

			// Fired once for the whole batch, and only after the suppression flag is cleared.
			if (countSelection > 0 && !tryOnly)
				FireAfterUpdate();

			return countSelection;
		}
		/// <summary>
		/// Serializes the whole diagram state into the row's Document bytes. Returns false when
		/// there is no row or saving throws, with the error logged; the stream is closed in every
		/// case.
		/// </summary>
		public bool UpdateDiagramRow() {
			MemoryStream memstream = new MemoryStream();

			try {
				if (m_DiagramRow != null) {
					m_DiagramDoc.State.SaveToStream(memstream);
					m_DiagramRow.Document = memstream.ToArray();
					return true;
				} else {
					FWTrace.TraceError("Es konnte kein Diagrammdatensatz gefunden werden!");
					return false;
				}
			} catch (Exception e) {
				FWTrace.TraceException(e);
				return false;
			} finally {
				memstream.Close();
			}
		}
		public void PreparePrinting() {
			m_PlantSymbols.PreparePrinting();
		}
		/// <summary>
		/// Collects distinct plant links among the selected objects. onlyLinksSelected is true only
		/// when at least one was found and every selected node, link or annotation was a distinct
		/// plant link. Example: two plant links plus one node gives 3 against 2, so false.
		/// </summary>
		public List<PlantLinkBase> GetSelectedLinks(out bool onlyLinksSelected) {
			var countNodesOrLinks = 0;
			var selectedLinks = new List<PlantLinkBase>();

			foreach (NVisualObject v in m_DiagramDoc.Selection.GetSelected(VisualObjectMask.LinkOrNodeOrAnnotation)) {
				countNodesOrLinks++;
				if (v is NLink && m_PlantLinks.ContainsKey(v.UID) && !selectedLinks.Contains(m_PlantLinks[v.UID])) {
					selectedLinks.Add(m_PlantLinks[v.UID]);
				}
			}

			onlyLinksSelected = selectedLinks.Count > 0 && selectedLinks.Count == countNodesOrLinks;

			return selectedLinks;
		}
		#endregion

		#region Protected Internal Methods
		/// <summary>
		/// The single place that raises AfterUpdate; all handlers route through it so the
		/// suppression flag applies everywhere.
		/// </summary>
		protected internal void FireAfterUpdate() {
			if (!m_bSuppressAfterUpdateEvent && AfterUpdate != null) {
				AfterUpdate(this, new EventArgs());
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Links are recalculated before symbols, then one AfterUpdate is raised.
		/// </summary>
		private void UpdateLinkOnFigureChanged() {
			m_PlantLinks.UpdateFromFigureValue();
			m_PlantSymbols.UpdateFromFigureValue();
			FireAfterUpdate();
		}
		/// <summary>
		/// Returns false as soon as any selected object is not a movable sub-shape of a link or
		/// symbol. An empty selection also yields false, so Selection_ObjectSelected then deselects
		/// the movable shapes.
		/// </summary>
		private bool OnlyMoveableSubShapesSelected() {
			int countMoveableSubShapes = 0;
			foreach (NVisualObject v in m_DiagramDoc.Selection.GetSelected(VisualObjectMask.All)) {
				if (v.Selected) {
					if (v is NNode) {
						if (m_PlantLinks.IsMoveableSubShape((NNode)v) || m_PlantSymbols.IsMoveableSubShape((NNode)v)) {
							countMoveableSubShapes++;
							continue;
						}
					}
					return false;
				}
			}

			return countMoveableSubShapes > 0;
		}
		/// <summary>
		/// Supplies the diagram row; called once from the constructor, as noted there.
		/// </summary>
		protected abstract DiagramRow GetDiagramRow();
		#endregion
	}
}
