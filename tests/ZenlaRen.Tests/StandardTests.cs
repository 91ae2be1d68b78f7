/*
 * Checks ZenlaRen.Standard style objects against a small history owner, binary serialization and a
 * GDI device drawing on a bitmap. It also opens their editor controls and dialogs. Owner stands in
 * for a document: it is the GUID pool of its own NHistory, resolves itself by ID and hands out
 * that history on ConvertTo, so its NLineProperties changes land in m_History and can be undone.
 * Non-public selectors and dialogs are created and driven by reflection, and forms are shown with
 * one Application.DoEvents pass before they are closed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using ZenlaRen.GraphicsCore;
using ZenlaRen.History;
using ZenlaRen.Standard;
using ZenlaRen.Utility;
using Xunit;

namespace ZenlaRen.Tests {
	public class StandardTests {
		class Owner : INHistoryTarget, INHistoryGUIDPool, INRebindableParent {
			internal Guid m_ID = Guid.NewGuid();
			internal NHistory m_History = new NHistory();
			internal NLineProperties m_Border = new NLineProperties(1, Color.Black);
			/// <summary>
			/// Sets the history's GUID pool to the owner, then names the border "m_Border" for
			/// history records and points it back at the owner, so the border's changes are
			/// recorded in m_History.
			/// </summary>
			internal Owner() {
				m_History.SetGUIDPool(this);
				m_Border.InitHistoryStub(new[] { "m_Border" });
				m_Border.UpdateBackpointers(this);
			}
			public Guid GetGUID() { return m_ID; }
			public void OnFieldChange(string fieldName, FieldCategoryMask mask) { }
			public void OnNestedFieldChange(string fieldName, string[] nestedObjectPath) { }
			public void OnStateChange() { }
			public void OnNestedStateChange(string[] nestedObjectPath) { }
			public void OnAfterAdd() { }
			public void OnBeforeDelete() { }
			/// <summary>
			/// Only the owner's own ID resolves; every other ID and every collection gives null.
			/// </summary>
			public INHistoryTarget ResolveTarget(Type type, Guid id) { return id == m_ID ? this : null; }
			public INHistoryTargetCollection ResolveCollection(Type type, Guid id) { return null; }
			public bool CanConvertTo(Type type) { return type == typeof(NHistory) || type.IsInstanceOfType(this); }
			/// <summary>
			/// A request for NHistory gets m_History; any other type gets the owner itself, which
			/// CanConvertTo allows only for types the owner is an instance of.
			/// </summary>
			public object ConvertTo(Type type) { return type == typeof(NHistory) ? (object)m_History : this; }
		}

		/// <summary>
		/// Serializes with BinaryFormatter into memory and reads it back as a new object graph. The
		/// stream is rewound first, or Deserialize would start at its end.
		/// </summary>
		static T RoundTrip<T>(T obj) {
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize(stream, obj);
			stream.Position = 0;
			return (T)formatter.Deserialize(stream);
		}

		[Fact]
		public void LineStyleChangesUndoFieldByFieldAndACopyUndoesAsOneStep() {
			Owner owner = new Owner();
			owner.m_Border.Width = 3;
			owner.m_Border.Color = Color.Red;
			// Width and colour were two separate steps: one Undo restores only the colour, and the
			// width stays 3.
			owner.m_History.Undo();
			Assert.Equal(Color.Black, owner.m_Border.Color);
			Assert.Equal(3, owner.m_Border.Width);

			owner.m_Border.InitFromLineProperties(new NLineProperties(5, Color.Blue, (int)LinePattern.Dash, 2));
			Assert.Equal(LinePattern.Dash, owner.m_Border.Pattern);
			// InitFromLineProperties changed width, colour and pattern in one step, so a single
			// Undo restores width 3 and the solid pattern.
			owner.m_History.Undo();
			Assert.Equal(3, owner.m_Border.Width);
			Assert.Equal(LinePattern.Solid, owner.m_Border.Pattern);

			// a copy made for an editor records nothing in the owner's history
			NLineProperties copy = (NLineProperties)owner.m_Border.Clone();
			// Counted before the clone is changed; an equal count afterwards means the change
			// added no step.
			int nSteps = owner.m_History.UndoStack.Count;
			copy.Width = 9;
			Assert.Equal(nSteps, owner.m_History.UndoStack.Count);
		}

		[Fact]
		public void TextStyleWithShadowAndBackplaneSurvivesSerialization() {
			NText text = new NText();
			text.HorzAlign = HorzAlign.Left;
			text.VertAlign = VertAlign.Bottom;
			text.FillEffect.SetSolidColor(Color.Red);
			text.Shadow.Type = ShadowType.Solid;
			text.Shadow.Offset = new PointF(4, 5);
			text.Backplane.Visible = true;
			text.Backplane.Style = BackplaneStyle.Ellipse;
			text.Backplane.Inflate = new SizeF(20, 4);
			text.Border.Width = 2;

			// The round trip keeps alignment, fill colour, shadow, backplane and border, and
			// GetKey of the loaded text equals the source's.
			NText loaded = RoundTrip(text);
			Assert.Equal(HorzAlign.Left, loaded.HorzAlign);
			Assert.Equal(VertAlign.Bottom, loaded.VertAlign);
			Assert.Equal(Color.Red.ToArgb(), loaded.FillEffect.Color.ToArgb());
			Assert.Equal(ShadowType.Solid, loaded.Shadow.Type);
			Assert.Equal(new PointF(4, 5), loaded.Shadow.Offset);
			Assert.True(loaded.Backplane.Visible);
			Assert.Equal(BackplaneStyle.Ellipse, loaded.Backplane.Style);
			Assert.Equal(2, loaded.Border.Width);
			Assert.Equal(text.GetKey(), loaded.GetKey());

			// InitFromText copies, so a later change of the source leaves the copy alone
			NText other = new NText();
			other.InitFromText(text);
			text.Backplane.Visible = false;
			Assert.True(other.Backplane.Visible);
			Assert.Equal(HorzAlign.Left, other.HorzAlign);
		}

		[Fact]
		public void TextBoundsFollowTheAlignmentAroundTheAnchor() {
			NGraphicsDeviceGDIForTest device = new NGraphicsDeviceGDIForTest();
			NText text = new NText();
			// With the default alignment the bounds are centred on the anchor at 100, 100, to
			// within one pixel.
			RectangleF centred = text.GetTextBounds(device, new PointF(100, 100), "Pumpe");
			Assert.Equal(100, centred.Left + centred.Width / 2, 1);
			Assert.Equal(100, centred.Top + centred.Height / 2, 1);

			text.HorzAlign = HorzAlign.Left;
			RectangleF left = text.GetTextBounds(device, new PointF(100, 100), "Pumpe");
			Assert.Equal(centred.Width, left.Width, 1);
			// Left alignment keeps the width and puts the left edge at the anchor, to within one
			// pixel.
			Assert.True(left.Left >= 99 && left.Left <= 101);

			text.Orientation = 90;
			// Turned by 90 degrees, the first outline edge runs vertically, its length equal to
			// the unrotated text width.
			PointF[] outline = text.GetOutlinePoints(device, new PointF(100, 100), "Pumpe");
			Assert.Equal(left.Width, Math.Abs(outline[1].Y - outline[0].Y), 1);
			device.Dispose();
		}

		/// <summary>
		/// A GDI device that draws into its own 200 × 200 bitmap. InitPrimitives runs first, then
		/// m_Graphics is taken from the bitmap; OnRender does nothing, and Dispose frees both the
		/// Graphics and the bitmap.
		/// </summary>
		class NGraphicsDeviceGDIForTest : ZenlaRen.Graphics2D.NGraphicsDeviceGDI, IDisposable {
			Bitmap m_Bitmap = new Bitmap(200, 200);
			internal NGraphicsDeviceGDIForTest() {
				InitPrimitives();
				m_Graphics = Graphics.FromImage(m_Bitmap);
			}
			public override void OnRender() { }
			public void Dispose() { m_Graphics.Dispose(); m_Bitmap.Dispose(); }
		}

		[Fact]
		public void SelectorKeyboardMovesTheTrackAndSpaceSelects() {
			// NColorImageSelector is not public, so it is looked up by name and created with its
			// non-public constructor; its properties, event and ProcessDialogKey are reached by
			// reflection.
			Type type = typeof(NFillEffect).Assembly.GetType("ZenlaRen.Standard.NColorImageSelector");
			UserControl selector = (UserControl)Activator.CreateInstance(type, true);
			PropertyInfo colorProp = type.GetProperty("SelectedColor");
			MethodInfo key = type.GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic);
			int nChanged = 0;
			type.GetEvent("SelectedItemChanged").AddEventHandler(selector, new EventHandler((s, e) => nChanged++));
			selector.Width = 8 * 24 + 2;	// eight 22-pixel swatches with 2 pixels between them per row

			colorProp.SetValue(selector, Color.FromArgb(255, 0, 0));	// swatch 8, the first of row 2
			// With eight swatches per row, Right moves the track from 8 to 9 and Down moves it to
			// 17; both keys return true as handled.
			Assert.True((bool)key.Invoke(selector, new object[] { Keys.Right }));
			Assert.True((bool)key.Invoke(selector, new object[] { Keys.Down }));
			Assert.Equal(0, nChanged);
			Assert.Equal(Color.FromArgb(255, 0, 0), colorProp.GetValue(selector));	// moving keeps the selection
			key.Invoke(selector, new object[] { Keys.Space });	// selects swatch 17
			Assert.Equal(1, nChanged);
			Assert.Equal(Color.FromArgb(255, 128, 64), colorProp.GetValue(selector));

			// Enter selects only with AcceptEnterKey; Delete removes only with AcceptDeleteButton
			key.Invoke(selector, new object[] { Keys.Left });
			Assert.False((bool)key.Invoke(selector, new object[] { Keys.Return }));
			Assert.False((bool)key.Invoke(selector, new object[] { Keys.Delete }));
			type.GetProperty("AcceptEnterKey").SetValue(selector, true);
			key.Invoke(selector, new object[] { Keys.Return });
			// With AcceptEnterKey set, Return selects swatch 16, the one left of the selected 17.
			Assert.Equal(Color.FromArgb(128, 64, 64), colorProp.GetValue(selector));
			// 48 swatches, six rows of eight.
			Assert.Equal(48, ((System.Collections.ArrayList)type.GetProperty("Panels").GetValue(selector)).Count);
			selector.Dispose();

			// the line pattern list offers each pattern once, aliases (ST_Solid) included
			Type lineType = typeof(NFillEffect).Assembly.GetType("ZenlaRen.Standard.NLineImageSelector");
			UserControl lines = (UserControl)Activator.CreateInstance(lineType, true);
			lineType.GetProperty("LineImageType").SetValue(lines, LineImageType.litPatterns);
			// With LineImageType set to patterns, the selector holds five panels.
			Assert.Equal(5, ((System.Collections.ArrayList)lineType.GetProperty("Panels").GetValue(lines)).Count);
			lines.Dispose();
		}

		static Form NewForm(string name) {
			// Looks the form up by name in the assembly of NFillEffect and creates it through a
			// non-public constructor.
			return (Form)Activator.CreateInstance(typeof(NFillEffect).Assembly.GetType("ZenlaRen.Standard." + name), true);
		}

		[Fact]
		public void StyleDialogsOpen() {
			// Each form is shown, given one round of message processing, then closed and disposed.
			foreach (Form form in new Form[] { NewForm("NLinePropertiesDialog"), NewForm("NFillEffectDialog"), new NCollectionForm("Labels", true),
					// property pages: the frame editor, and the light model editor without a control that supplies a preview device
					new NObjectForm(true) { m_ObjectIn = new NStandardFrame() }, new NObjectForm(true) { m_ObjectIn = new NLightModel() } }) {
				form.Show();
				Application.DoEvents();
				form.Close();
				form.Dispose();
			}
			using (NFillEffectFiltersForm filters = new NFillEffectFiltersForm()) {
				// The filters form is given a collection holding one lighting filter before it is
				// shown.
				filters.m_FiltersCollection = new NImageFiltersCollection();
				filters.m_FiltersCollection.Add(NFillEffectFiltersForm.CreateImageFilter(ImageFilterType.Lighting));
				filters.Show();
				Application.DoEvents();
				filters.Close();
			}
		}
	}
}
