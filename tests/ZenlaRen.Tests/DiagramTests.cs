/*
 * Tests the diagram library through the calls the program makes. Documents are built without a
 * control by NewDocument, then saved and loaded through State streams, copied and pasted, undone,
 * laid out, routed and exported to bitmaps. Other tests use the control, its CommandManager and
 * the modal dialogs it opens, showing forms and pumping messages with Application.DoEvents. Each
 * test builds its own document or control, and forms are disposed by using blocks. Binary state
 * from unknown types must not be deserialized by any load path, and a test checks this with a
 * counting class.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Format;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Utility;
using Xunit;

namespace ZenlaRen.Tests {
	/// <summary>The diagram library's jobs as the program reaches them (the Facade's PlantDiagram, the reports' image builders).</summary>
	public class DiagramTests {
		// as the Facade's MacroText and the reports' DiagramImageBuilder create a document without a control
		static NWinFormDocument NewDocument() {
			NDocumentManager manager = new NDocumentManager();
			// A 96 dpi surface is set before UpdateBackpointers and Reset; the unit is then
			// millimetres, so every rectangle in these tests is in mm.
			manager.RenderSurfaceDescriptor = new NRenderSurfaceDescriptor(96f, 96f, new SizeF());
			manager.UpdateBackpointers(null);
			manager.Reset();
			manager.Settings.MeasurementUnit = MeasurementUnit.Millimeter;
			return manager.WinFormDocument;
		}

		[Fact]
		public void DocumentWithShapesAndALinkIsSavedAndLoadedAgain() {
			NWinFormDocument doc = NewDocument();
			NShapeNode a = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(10, 10, 20, 10));
			NShapeNode b = doc.Nodes.AddShape(ShapeStyle.Ellipse, new RectangleF(60, 40, 20, 10));
			NLineLink link = doc.Links.AddLine(LineLinkStyle.HorizontalVertical, a, b);
			MemoryStream stream = new MemoryStream();
			// SaveToStream and LoadFromStream report success as a bool rather than throwing.
			Assert.True(doc.State.SaveToStream(stream));

			NWinFormDocument loaded = NewDocument();
			// The stream is at its end after saving, so it is rewound before loading.
			stream.Position = 0;
			Assert.True(loaded.State.LoadFromStream(stream));
			Assert.Equal(2, loaded.Nodes.Count);
			Assert.Equal(1, loaded.Links.Count);
			NLineLink link2 = (NLineLink)loaded.Links[0];
			// HV is read back where HorizontalVertical was stored, so the two names compare equal
			// and the style survives the round trip.
			Assert.Equal(LineLinkStyle.HV, link2.Style);
			Assert.Equal(link.UID, link2.UID);
			Assert.Equal(a.UID, link2.GetFromNode().UID);
			// Nodes load in their saved order, so index 1 is b.
			Assert.Equal(b.Bounds, ((NNode)loaded.Nodes[1]).Bounds);

			// a document written when the library was split into several assemblies: the same
			// bytes under an older assembly name (of the same length, so the stream stays valid)
			string sName = typeof(NDocument).Assembly.FullName;
			string sOld = "ZenlaRen.Std, Version=3.1" + sName.Substring(sName.IndexOf(", Culture"));
			Assert.Equal(sName.Length, sOld.Length);
			byte[] bytes = stream.ToArray();
			// Code page 28591 maps each byte to one character and back, so after the replace every
			// other byte of the stream is unchanged.
			string sBytes = System.Text.Encoding.GetEncoding(28591).GetString(bytes);
			// The name must be present, or the replace would change nothing and the load below
			// would prove nothing.
			Assert.Contains(sName, sBytes);
			byte[] old = System.Text.Encoding.GetEncoding(28591).GetBytes(sBytes.Replace(sName, sOld));
			NWinFormDocument fromOld = NewDocument();
			// Loading still succeeds with the older assembly name in the stream.
			Assert.True(fromOld.State.LoadFromStream(new MemoryStream(old)));
			Assert.Equal(2, fromOld.Nodes.Count);
			Assert.Equal(link.UID, ((NLink)fromOld.Links[0]).UID);
		}

		// a class of this assembly, counted whenever saved data creates it
		[Serializable]
		class Restored {
			internal static int s_Count;
			/// <summary>
			/// OnDeserialized runs after the formatter has created an instance, so s_Count counts
			/// every creation from saved data.
			/// </summary>
			[OnDeserialized] void Count(StreamingContext context) { s_Count++; }
		}

		[Fact]
		public void SavedDataHoldingATypeFromElsewhereIsNotCreated() {
			MemoryStream stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, new Restored());
			byte[] bytes = stream.ToArray();
			// The document load returns false instead of creating the foreign type.
			Assert.False(NewDocument().State.LoadFromStream(new MemoryStream(bytes)));
			// the same bytes as a pasted selection, in the form the clipboard carries it
			SerializationInfo info = new SerializationInfo(typeof(NDocumentEntityCloner), new FormatterConverter());
			// BitConverter.ToString gives hyphen-separated hex pairs; removing the hyphens gives
			// the plain hex the BinaryState element holds.
			info.AddValue("StringMap", "<State><StateSize>" + bytes.Length + "</StateSize><BinaryState>" + BitConverter.ToString(bytes).Replace("-", "") + "</BinaryState></State>");
			new NDocumentEntityCloner(info, new StreamingContext());
			// and as a toolbar state
			Assert.ThrowsAny<SerializationException>(() => new ZenlaRen.UIControls.CommandBars.NCommandBar().LoadState(new MemoryStream(bytes)));
			// A count of zero shows that none of the three paths created the object.
			Assert.Equal(0, Restored.s_Count);
		}

		[Fact]
		public void ControlOffersTheCommandsTheProgramTurnsOff() {
			// the program's PlantSchemaControl: key constructor, then the commands whose shortcuts it clears
			using (ZenlaRenControl control = new ZenlaRenControl("8E2A3F07-DF23-494f-B19D-BCDF6C723003")) {
				foreach (CommandID id in new[] { CommandID.DeleteSelection, CommandID.FillColorDialog, CommandID.LineColorDialog,
						CommandID.ShowHideGrid, CommandID.ZoomMinus, CommandID.ZoomPlus, CommandID.ZoomActual, CommandID.ZoomToFit, CommandID.ZoomToRect })
					Assert.NotNull(control.CommandManager.GetCommandByID(id).Shortcut);
				NView view = control.Document.View;
				// ZoomPlus sets the zoom to 150, and ZoomActual then returns it to 100.
				Assert.True(control.CommandManager.GetCommandByID(CommandID.ZoomPlus).Execute(null));
				Assert.Equal(150, view.Zoom);
				Assert.True(control.CommandManager.GetCommandByID(CommandID.ZoomActual).Execute(null));
				Assert.Equal(100, view.Zoom);
				// nothing selected: nothing to zoom to
				Assert.False(control.CommandManager.GetCommandByID(CommandID.ZoomToRect).Execute(null));

				// shown on a form, as the program's document page: rulers, status bar and document paint
				using (System.Windows.Forms.Form form = new System.Windows.Forms.Form()) {
					control.Dock = System.Windows.Forms.DockStyle.Fill;
					form.Controls.Add(control);
					form.Show();
					System.Windows.Forms.Application.DoEvents();
					Assert.True(control.CommandManager.GetCommandByID(CommandID.ZoomToFit).Execute(null));
					Assert.True(view.Zoom < 100);
					// The control is removed first, because disposing a form disposes its child
					// controls; the outer using disposes the control.
					form.Controls.Remove(control);
				}
			}
		}

		[Fact]
		public void AlignLeftsLinesUpTheSelectedShapes() {
			using (ZenlaRenControl control = new ZenlaRenControl("8E2A3F07-DF23-494f-B19D-BCDF6C723003")) {
				NShapeNode a = control.Document.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(10, 10, 20, 10));
				NShapeNode b = control.Document.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(40, 40, 20, 10));
				control.Document.Selection.SelectAll(VisualObjectMask.Node);
				// With both nodes selected, the command gives them the same left edge.
				Assert.True(control.CommandManager.GetCommandByID(CommandID.ID_ALIGN_LEFTS).Execute(null));
				Assert.Equal(a.Bounds.Left, b.Bounds.Left);
			}
		}

		[Fact]
		public void EditorOptionsAndWizardDialogsOpen() {
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			using (ZenlaRenControl control = new ZenlaRenControl("8E2A3F07-DF23-494f-B19D-BCDF6C723003")) {
				form.Controls.Add(control);
				form.Show();
				NShapeNode a = control.Document.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(10, 10, 20, 10));
				NShapeNode b = control.Document.Nodes.AddShape(ShapeStyle.Ellipse, new RectangleF(60, 40, 20, 10));
				NLineLink link = control.Document.Links.AddLine(a, b);
				// each modal dialog is closed by the timer once it shows
				ArrayList shown = new ArrayList();
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 300;
				// Each tick closes at most one visible form other than the host and records its
				// caption. The modal loop of each dialog keeps processing timer messages, so every
				// dialog gets closed.
				timer.Tick += delegate {
					foreach (System.Windows.Forms.Form open in System.Windows.Forms.Application.OpenForms)
						if (open != form && open.Visible) { shown.Add(open.Text); open.Close(); return; }
				};
				timer.Start();
				// ShowEditor returns false when its dialog is closed without confirming.
				Assert.False(a.ShowEditor());	// closed, i.e. cancelled
				Assert.False(link.ShowEditor());
				Assert.True(control.CommandManager.GetCommandByID(CommandID.ID_DIAGRAM_OPTIONS).Execute(null));
				Assert.True(control.CommandManager.GetCommandByID(CommandID.ID_WIZARD).Execute(null));
				timer.Stop();
				// The captions are listed in the order the dialogs opened.
				Assert.Equal(new[] { "Shape Node Editor", "Line Link Editor", "Diagram Options", "Diagram Wizard" }, shown.ToArray());
			}
		}

		[Fact]
		public void OptionComboListsEachValueOnceAtItsIndex() {
			// the options dialog reads (DocumentBoundsMode)combo.SelectedIndex; the enum has aliases
			System.Windows.Forms.ComboBox combo = new System.Windows.Forms.ComboBox();
			// One item is added per distinct value, even where enum names share a value. The
			// expected index is the number of Inflate, because the dialog casts the index back to
			// the enum.
			NSystem.FillComboFromEnum(combo, DocumentBoundsMode.Automatic, typeof(DocumentBoundsMode), false);
			Assert.Equal(3, combo.Items.Count);
			Assert.Equal((int)DocumentBoundsMode.Inflate, combo.SelectedIndex);
		}

		[Fact]
		public void MoveIsUndoneAndRedone() {
			NWinFormDocument doc = NewDocument();
			NShapeNode a = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(10, 10, 20, 10));
			// Moving by (15, 5) takes the location from (10, 10) to (25, 15); Undo and Redo switch
			// between those two points.
			a.Translate(new SizeF(15, 5));
			Assert.Equal(new PointF(25, 15), a.Bounds.Location);
			doc.History.Undo();
			Assert.Equal(new PointF(10, 10), a.Bounds.Location);
			doc.History.Redo();
			Assert.Equal(new PointF(25, 15), a.Bounds.Location);
		}

		[Fact]
		public void TreeLayoutPlacesChildrenBelowTheirParent() {
			NWinFormDocument doc = NewDocument();
			NShapeNode root = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(50, 50, 10, 10));
			NShapeNode left = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(0, 0, 10, 10));
			NShapeNode right = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(5, 5, 10, 10));
			doc.Links.AddLine(root, left);
			doc.Links.AddLine(root, right);
			doc.ApplyTreeLayout(PredefinedTreeLayoutType.TopBottomAlignmentLayout);
			Assert.True(left.Bounds.Top > root.Bounds.Bottom);
			Assert.Equal(left.Bounds.Top, right.Bounds.Top);
			Assert.False(left.Bounds.IntersectsWith(right.Bounds));
			// the parent stands centred over its children
			float childrenCentre = (Math.Min(left.Bounds.Left, right.Bounds.Left) + Math.Max(left.Bounds.Right, right.Bounds.Right)) / 2;
			Assert.Equal(childrenCentre, root.Bounds.Left + root.Bounds.Width / 2, 1);
		}

		[Fact]
		public void ImageExportDrawsTheDocumentIntoABitmap() {
			NWinFormDocument doc = NewDocument();
			// With the bounds set, the bitmap covers 50 x 30 mm: 50 / 25.4 * 96 is about 189
			// pixels wide.
			doc.Bounds = new RectangleF(0, 0, 50, 30);
			NShapeNode a = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(10, 10, 30, 10));
			a.FillEffect.SetSolidColor(Color.Red);
			NImageExport export = new NImageExport(doc);
			export.DpiX = 96f;
			export.DpiY = 96f;
			export.ExportedContent = ExportedDocumentContent.AllObjects;
			export.PixelFormat = PixelFormat.Format24bppRgb;
			Bitmap bmp = export.RenderToBitmap();
			// 50 x 30 mm at 96 dpi
			Assert.InRange(bmp.Width, 185, 195);
			// The bitmap's centre is at (25, 15) mm, which lies inside the red shape spanning 10
			// to 40 by 10 to 20 mm.
			Color centre = bmp.GetPixel(bmp.Width / 2, bmp.Height / 2);
			Assert.Equal(Color.Red.ToArgb(), centre.ToArgb());
		}

		[Fact]
		public void LinkAddedWithTheDeclaredDefaultNullTextIsDrawn() {
			NWinFormDocument doc = NewDocument();
			NShapeNode a = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(10, 10, 20, 10));
			NShapeNode b = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(60, 40, 20, 10));
			doc.Links.DefaultLineProps.Text = null;
			doc.Links.AddLine(a, b);
			NImageExport export = new NImageExport(doc);
			export.ExportedContent = ExportedDocumentContent.AllObjects;
			// Rendering completes and yields a bitmap even though the link text is null.
			Assert.NotNull(export.RenderToBitmap());
		}

		[Fact]
		public void OrthogonalLinkRoutesBetweenTwoShapesWithHorizontalAndVerticalSegments() {
			NWinFormDocument doc = NewDocument();
			NShapeNode a = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(0, 0, 20, 10));
			NShapeNode b = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(60, 40, 20, 10));
			// as the Facade's PlantDiagram: the link ends where its connectors sit
			doc.Links.DefaultLineProps.FromConnector.Size = new SizeF(0, 0);
			doc.Links.DefaultLineProps.ToConnector.Size = new SizeF(0, 0);
			NLineLink link = doc.Links.AddLine(LineLinkStyle.Orthogonal, a, b);
			link.Reroute();
			NLinkPointCollection pts = link.Points;
			Assert.True(pts.Count >= 3);
			for (int i = 1; i < pts.Count; i++)
				Assert.True(Math.Abs(pts[i].X - pts[i - 1].X) < 0.01 || Math.Abs(pts[i].Y - pts[i - 1].Y) < 0.01);
			// the route starts on the first shape and ends on the second
			Assert.True(RectangleF.Inflate(a.Bounds, 0.5f, 0.5f).Contains(pts[0]));
			Assert.True(RectangleF.Inflate(b.Bounds, 0.5f, 0.5f).Contains(pts[pts.Count - 1]));
		}

		[Fact]
		public void SelectionIsCopiedAndPastedAsNewObjects() {
			NWinFormDocument doc = NewDocument();
			NShapeNode a = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(10, 10, 20, 10));
			NShapeNode b = doc.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(60, 10, 20, 10));
			doc.Links.AddLine(a, b);
			// Nothing is selected yet, so there is nothing to copy.
			Assert.False(doc.Clipboard.CanCopy());
			doc.Selection.SelectAll(VisualObjectMask.Nodes_Links);
			// The three selected objects are the two nodes and the link.
			Assert.Equal(3, doc.Selection.GetSelected(VisualObjectMask.Nodes_Links).Count);
			Assert.True(doc.Clipboard.Copy());
			Assert.True(doc.Clipboard.Paste());
			// Pasting doubles the objects: 2 nodes become 4 and 1 link becomes 2.
			Assert.Equal(4, doc.Nodes.Count);
			Assert.Equal(2, doc.Links.Count);
			// pasted into the same document: moved by the paste offset, with new ids
			NNode pasted = (NNode)doc.Nodes[2];
			Assert.NotEqual(a.UID, pasted.UID);
			Assert.True(pasted.Bounds.Left > a.Bounds.Left);
		}
	}
}
