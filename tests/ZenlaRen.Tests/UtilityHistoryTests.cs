/*
 * Tests the undo history, unit conversion, value formatting, small NSystem helpers, the checksum
 * and compression streams, and several Windows Forms controls. The history tests use one Target
 * that is both the changed object and the GUID pool, so NHistory resolves recorded entries back to
 * it by its GUID. Its m_Changes list collects the category masks that undo and redo report. The
 * ruler test drives a subclass through its protected mouse handlers and gathers RulerDrag events
 * as change-and-position strings. The design-time test uses a DesignSurface whose current
 * selection decides which control receives a newly created component.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZenlaRen.History;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.UIControls.ListBoxes;
using ZenlaRen.UIControls.PanelBar;
using ZenlaRen.UIControls.Rulers;
using ZenlaRen.UIControls.TabControl;
using ZenlaRen.Utility;
using Xunit;

namespace ZenlaRen.Tests {
	public class HistoryTests {
		/// <summary>
		/// ResolveTarget returns this object only for its own GUID, ResolveCollection returns null,
		/// and OnFieldChange is the only notification that records anything.
		/// </summary>
		class Target : INHistoryTarget, INHistoryGUIDPool {
			internal Guid m_ID = Guid.NewGuid();
			internal int m_nX;
			internal string m_sName;
			/// <summary>
			/// Holds the masks passed to OnFieldChange, in order, so a test can see which category
			/// an undo or redo reported.
			/// </summary>
			internal ArrayList m_Changes = new ArrayList();
			public Guid GetGUID() { return m_ID; }
			public void OnFieldChange(string fieldName, FieldCategoryMask mask) { m_Changes.Add(mask); }
			public void OnNestedFieldChange(string fieldName, string[] nestedObjectPath) { }
			public void OnStateChange() { }
			public void OnNestedStateChange(string[] nestedObjectPath) { }
			public void OnAfterAdd() { }
			public void OnBeforeDelete() { }
			public INHistoryTarget ResolveTarget(Type type, Guid id) { return id == m_ID ? this : null; }
			public INHistoryTargetCollection ResolveCollection(Type type, Guid id) { return null; }
		}

		/// <summary>
		/// Setting the pool lets the history turn a recorded GUID back into the target when
		/// undoing.
		/// </summary>
		static NHistory NewHistory(Target t) {
			NHistory history = new NHistory();
			history.SetGUIDPool(t);
			return history;
		}

		[Fact]
		public void UndoRedoSwapsRecordedValuesAndBatchesUndoLastToFirst() {
			Target t = new Target();
			NHistory history = NewHistory(t);

			t.m_nX = 5;
			// The record holds the current 5 and the change to 7 comes after it, so undo restores
			// 5 and redo puts 7 back.
			history.RecordPropertyChange(t, "m_nX", FieldCategoryMask.Geometry);
			t.m_nX = 7;
			history.Undo();
			Assert.Equal(5, t.m_nX);
			Assert.Equal(FieldCategoryMask.Path, t.m_Changes[0]);	// Geometry is the path category
			history.Redo();
			Assert.Equal(7, t.m_nX);

			// two changes of one field in a batch: one undo step back to the value before both
			history.StartBatch("move");
			// Both records fall in one batch, so the stack holds the earlier property change plus
			// the batch: two entries.
			history.RecordFieldChange(t, "m_nX");
			t.m_nX = 8;
			history.RecordFieldChange(t, "m_nX");
			t.m_nX = 9;
			history.EndBatch();
			Assert.Equal(2, history.UndoStack.Count);
			// Undo runs through the batch last to first, so the first record's 7 is the value
			// left.
			history.Undo();
			Assert.Equal(7, t.m_nX);
			history.Redo();
			Assert.Equal(9, t.m_nX);

			// a new record after an undo drops the redo chain
			history.Undo();
			// Recording after the undo clears the redo chain, even before the field changes.
			history.RecordFieldChange(t, "m_nX");
			Assert.False(history.CanRedo());

			// the stub the diagram objects set their fields through records real changes only
			NHistoryTargetStub stub = new NHistoryTargetStub(history, t, t);
			int nSteps = history.UndoStack.Count;
			Assert.False(stub.UpdateField(t.m_nX, 7, "m_nX", FieldCategoryMask.LocSize));
			Assert.Equal(nSteps, history.UndoStack.Count);
			Assert.True(stub.UpdateField(t.m_nX, 11, "m_nX", FieldCategoryMask.LocSize));
			history.Undo();
			Assert.Equal(7, t.m_nX);
		}

		[Fact]
		public void HistoryTreeListsAFieldRecordedWhileNull() {
			Target t = new Target();
			NHistory history = NewHistory(t);
			// Two records of m_sName made while it is null must still appear as two child nodes in
			// the undo tree.
			history.RecordFieldChange(t, "m_sName");
			history.RecordPropertyChange(t, "m_sName", FieldCategoryMask.Geometry);
			TreeView undo = new TreeView(), redo = new TreeView();
			history.DumpToTrees(undo, redo);
			Assert.Equal(2, undo.Nodes[0].Nodes.Count);
		}

		[Fact]
		public void DepthAndSuspendLimitTheHistory() {
			Target t = new Target();
			NHistory history = NewHistory(t);
			// The three records hold 0, 1 and 2, taken before each change, which leaves m_nX at 3.
			for (int i = 0; i < 3; i++) {
				history.RecordFieldChange(t, "m_nX");
				t.m_nX = i + 1;
			}
			// Lowering the depth to 2 drops the record of 0, so two undos reach 1 and no third is
			// possible.
			history.UndoLevels = 2;	// the oldest entry goes
			history.Undo();
			history.Undo();
			Assert.False(history.CanUndo());
			Assert.Equal(1, t.m_nX);

			history.Suspend = true;	// clears everything and records nothing
			Assert.False(history.CanRedo());
			// A record made while suspended is not kept, so the history is still empty after
			// resuming.
			history.RecordFieldChange(t, "m_nX");
			history.Suspend = false;
			Assert.False(history.CanUndo());
			// A depth of 0 is rejected with an exception.
			Assert.Throws<Exception>(() => history.UndoLevels = 0);
		}
	}

	public class UtilityTests {
		[Fact]
		public void MeasureUnitConverterScalesBetweenUnits() {
			NMeasureUnitConverter conv = new NMeasureUnitConverter();
			// The descriptor makes one inch 96 pixels on x and 72 on y, as the first two asserts
			// show.
			conv.InitFromRenderSurfaceDescriptor(new NRenderSurfaceDescriptor(96, 72, new SizeF(100, 100)));
			Assert.Equal(96, conv.ConvertX(MeasurementUnit.Inch, MeasurementUnit.Pixel, 1), 3);
			Assert.Equal(72, conv.ConvertY(MeasurementUnit.Inch, MeasurementUnit.Pixel, 1), 3);
			// 96 pixels on x are one inch, which is 25.4 mm.
			Assert.Equal(25.4f, conv.ConvertX(MeasurementUnit.Pixels, MeasurementUnit.Millimeter, 96), 3);
			Assert.Equal(1, conv.ConvertX(MeasurementUnit.Millimeter, MeasurementUnit.Centimeter, 10), 3);
			Assert.Equal(2.54f, conv.ConvertX(MeasurementUnit.Inch, MeasurementUnit.Centimeter, 1), 3);
			// Converting 10 pixels to millimetres and back returns 10 within three decimals.
			Assert.Equal(10, conv.ConvertX(MeasurementUnit.Millimeter, MeasurementUnit.Pixel, conv.ConvertX(MeasurementUnit.Pixel, MeasurementUnit.Millimeter, 10)), 3);

			// a stored conversion comes back after another one was set
			conv.SetConvertion(MeasurementUnit.Inch, MeasurementUnit.Millimeter);
			// StoreConvertion saves the inch-to-millimetre pair and RestoreConvertion brings it
			// back over the pixel pair, so ConvertPoint scales (1, 2) by 25.4 to (25.4, 50.8).
			conv.StoreConvertion();
			conv.SetConvertion(MeasurementUnit.Pixel, MeasurementUnit.Pixel);
			conv.RestoreConvertion();
			PointF pt = new PointF(1, 2);
			conv.ConvertPoint(ref pt);
			Assert.Equal(new PointF(25.4f, 50.8f), pt);
		}

		[Fact]
		public void ValueFormatWritesNumbersAndDatesInItsCulture() {
			NValueFormat format = new NValueFormat();
			// Under de-DE the decimal separator is a comma and dates read day.month.year; the
			// default format writes 1234.5 with no group separator.
			format.CultureInfo = CultureInfo.GetCultureInfo("de-DE");
			Assert.Equal("1234,5", format.FormatValue(1234.5));
			format.Format = ValueFormat.Date;
			// The Date format takes its date as an OLE automation number.
			Assert.Equal("31.12.2020", format.FormatValue(new DateTime(2020, 12, 31).ToOADate()));
			format.Format = ValueFormat.Scientific;
			// Scientific writes six decimals and a signed three-digit exponent.
			Assert.Equal("1,234500E+003", format.FormatValue(1234.5));
			// A value that is not a number makes FormatValue throw.
			Assert.Throws<Exception>(() => format.FormatValue(new object()));
		}

		[Fact]
		public void NumberToAlphaUsesAllTwentySixLetters() {
			// Numbers count from 1 for A, so 26 is Z and 27 rolls over to AA.
			Assert.Equal("Y", NSystem.NumberToAlpha(25));
			Assert.Equal("Z", NSystem.NumberToAlpha(26));
			Assert.Equal("AA", NSystem.NumberToAlpha(27));
		}

		[Fact]
		public void Adler32AndBZip2RoundTrip() {
			Adler32 adler = new Adler32();
			adler.Update(Encoding.ASCII.GetBytes("Wikipedia"));
			Assert.Equal(0x11E60398L, adler.Value);
			Adler32 bytewise = new Adler32();
			foreach (byte b in Encoding.ASCII.GetBytes("Wikipedia"))
				bytewise.Update(b);
			// One update over the whole buffer and nine single-byte updates must reach the same
			// checksum.
			Assert.Equal(adler.Value, bytewise.Value);

			// The 5000 repeated characters compress well, and the UTF-8 umlauts check that
			// multi-byte sequences survive the round trip.
			byte[] data = Encoding.UTF8.GetBytes(new string('x', 5000) + "Ende äöü");
			MemoryStream packed = new MemoryStream();
			BZip2.Compress(new MemoryStream(data), packed, 9);
			MemoryStream unpacked = new MemoryStream();
			// The compressed bytes are read back from a new stream that starts at position 0.
			BZip2.Decompress(new MemoryStream(packed.ToArray()), unpacked);
			Assert.Equal(data, unpacked.ToArray());
			Assert.True(packed.ToArray().Length < data.Length);

			// no "BZ" header: nothing is written
			MemoryStream none = new MemoryStream();
			BZip2.Decompress(new MemoryStream(data), none);
			Assert.Equal(0, none.Length);
		}
	}

	public class UIControlTests {
		class DragRuler : NHorizontalRuler {
			/// <summary>
			/// Exposes the protected mouse handlers, so a test can drag with the left button from
			/// one x to another at y 5.
			/// </summary>
			public void Drag(int from, int to) {
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from, 5, 0));
				OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to, 5, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to, 5, 0));
			}
		}

		[Fact]
		public void RulerDragReportsTheSnappedMarkerPosition() {
			DragRuler ruler = new DragRuler();
			ruler.Width = 400; ruler.Height = 20;
			ruler.Origin = new PointF(10, 0);
			ruler.Step = 20;
			// Origin 10 and step 20 put snap points at 10, 30, 50 and so on up to 290, so a drop
			// at 296 snaps to 290, which is reported as 290 minus the left indent of 50: 240.
			ruler.SnapToStep = true;
			ruler.LeftIndent = 50; ruler.RightIndent = 250;
			ruler.LeftMargin = 30; ruler.RightMargin = 290;
			ruler.EnableRuler(RulerChange.XChanges, true);
			ruler.EnableRuler(RulerChange.WidthChanges, true);
			ArrayList events = new ArrayList();
			ruler.RulerDrag += (s, e) => events.Add((int)e.RulerChange + "@" + e.CurrentPosition);

			ruler.Drag(251, 296);	// right client marker: snapped to 290, reported as the width 240
			ruler.Drag(30, 100);	// margins are not enabled: nothing happens
			ruler.EnableRuler(RulerChange.LeftMarginChanges, true);
			// With left margins enabled, 71 snaps to 70 and the event carries that position.
			ruler.Drag(31, 71);
			// the document reads the right client marker as ClientRight, the page the margin as LeftRulerChange
			Assert.Equal(new object[] { (int)RulerChange.ClientRight + "@240", (int)RulerChange.LeftRulerChange + "@70" }, events.ToArray());
		}

		[Fact]
		public void ControlsPaintWithoutUser32() {
			using (Form form = new Form()) {
				NCategoryListBox list = new NCategoryListBox();	// loads its image strip resource
				form.Controls.Add(list);
				NVerticalRuler ruler = new NVerticalRuler();
				ruler.Bounds = new Rectangle(200, 0, 20, 200);
				ruler.Step = 2.5f;	// ticks are thinned out
				ruler.EnableRuler(RulerChange.TopMarginChanges, true);
				form.Controls.Add(ruler);
				form.Show();
				NDrawHelper.DrawSingleBorder(form.Handle, new Rectangle(0, 0, 10, 10), Pens.Black);
				Bitmap bmp = new Bitmap(form.Width, form.Height);
				// DrawToBitmap paints the form and its children, so each control's painting code
				// runs.
				form.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));

				// the colour pop-up opens (ShowWindow falls back to the managed way) with the current colour checked
				NColorPopupWindow popup = new NColorPopupWindow();
				popup.InitColor(Color.Red);
				popup.ShowPopupWindow(new Rectangle(10, 10, 20, 20), list);
				Assert.True(popup.Visible);
				int nChecked = 0;
				// Exactly one item, the one matching the colour given to InitColor, must be
				// checked.
				foreach (NPopupItem item in popup.MenuItems)
					if (item.Checked) { nChecked++; Assert.Equal(Color.Red.ToArgb(), ((NColorPopupItem)item).Color.ToArgb()); }
				Assert.Equal(1, nChecked);
				popup.HidePopupWindow();
				Assert.False(popup.Visible);
			}

			// the editor dialogs find their resources
			new NArrayListForm().Dispose();
			new NObjectForm(true).Dispose();
		}

		[Fact]
		public void ItemAddedAtDesignTimeGoesOnlyToTheSelectedControl() {
			using (DesignSurface surface = new DesignSurface()) {
				// BeginLoad with the Form type makes a Form the root component, which the controls
				// below are added to.
				surface.BeginLoad(typeof(Form));
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				ISelectionService selection = (ISelectionService)surface.GetService(typeof(ISelectionService));
				NPanelBar bar1 = (NPanelBar)host.CreateComponent(typeof(NPanelBar)), bar2 = (NPanelBar)host.CreateComponent(typeof(NPanelBar));
				NTabControl tabs1 = (NTabControl)host.CreateComponent(typeof(NTabControl)), tabs2 = (NTabControl)host.CreateComponent(typeof(NTabControl));
				((Form)host.RootComponent).Controls.AddRange(new Control[] { bar1, bar2, tabs1, tabs2 });

				// Each component created while a control is selected is expected in that control
				// only: the band in bar1 and the page in tabs1, leaving bar2 and tabs2 empty.
				selection.SetSelectedComponents(new object[] { bar1 });
				NBand band = (NBand)host.CreateComponent(typeof(NBand));
				selection.SetSelectedComponents(new object[] { tabs1 });
				NTabPage page = (NTabPage)host.CreateComponent(typeof(NTabPage));

				Assert.Equal(new object[] { band }, new ArrayList(bar1.Bands).ToArray());
				Assert.Empty(bar2.Bands);
				Assert.Same(bar1, band.Parent);
				Assert.Equal(new object[] { page }, tabs1.TabPages.ToArray());
				Assert.Empty(tabs2.TabPages);
				Assert.Same(tabs1, page.Parent);
			}
		}
	}
}
