/*
 * Builds a plant schema on a plant document with two basin symbols joined by two flows, each flow
 * carrying a figure value in layer L1, and checks the keys given to symbols and links, the nodes
 * the diagram adds, and the balance computed per symbol, period and layer. It then checks that the
 * balance reaches the balance fields and macro texts, and that the diagram survives saving and
 * reopening. Other tests export the schema to a file and import it into a second plant document,
 * check that an import keeps a single plant name, and run the cleanup that removes diagram shapes
 * and components without a counterpart. NewSchema and AddFlow build the shared fixture.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Facade.Diagram;
using ZenlaRen.Diagram;
using Xunit;

namespace Melleren.Facade.Tests
{
	/// <summary>
	/// The plant diagrams (ZenlaRen documents) on a plant document: symbols and flows, their
	/// balance, export/import and the cleanup.
	/// </summary>
	public partial class FacadeTests
	{
		/// <summary>
		/// Symbol type for the basins: the key prefix "B" gives the first basin the key "B" and the
		/// second "B2", as the first test asserts.
		/// </summary>
		private static readonly SymbolLibrary.Symbol Basin = new SymbolLibrary.Symbol
		{
			BaseType = typeof(EnergySymbol).FullName, KeyPrefix = "B", Name = "Becken", DefaultSize = new SizeF(30, 20),
			Properties = new[] { new SymbolLibrary.Property { PropertyKey = "Text", Name = "Text", PropValue = "Becken", PropType = "System.String" } },
		};
		/// <summary>
		/// Link type for the flows: the prefix "Q" yields the keys Q1 and Q2 in the order the flows
		/// are added.
		/// </summary>
		private static readonly SymbolLibrary.Link Flow = new SymbolLibrary.Link
		{
			BaseType = "Melleren.Facade.Diagram.FlowLink", KeyPrefix = "Q", Name = "Fluss", Properties = new SymbolLibrary.Property[0],
		};

		/// <summary>
		/// The plant of NewPlant with two basins B and B2 on its schema, a flow Q1 from B to B2
		/// (figure value 100 in layer L1) and Q2 back (80).
		/// </summary>
		private PlantSchemaDiagram NewSchema(out PlantDocument doc)
		{
			doc = NewPlant();
			PlantSchemaDiagram schema = new PlantSchemaDiagram(doc);
			// Each AddPlantSymbol also adds the anchor and balance-field nodes that the first test
			// counts, so the placement points only need to keep the shapes apart.
			NShapeNode b = schema.Symbols.AddPlantSymbol(Basin, new PointF(10, 10));
			NShapeNode b2 = schema.Symbols.AddPlantSymbol(Basin, new PointF(80, 10));
			// Q1 runs from B into B2 with 100 and Q2 back with 80, so B2 takes in 100 and sends
			// out 80, while B takes in 80 and sends out 100.
			AddFlow(schema, doc, b, b2, "Q1F", 100);
			AddFlow(schema, doc, b2, b, "Q2F", 80);
			return schema;
		}

		/// <summary>
		/// Draws a line between the two nodes, registers it as a plant link, finds the component
		/// created for it by the link's UID, and binds a current figure in layer L1 to that
		/// component. The link must be registered before its ComponentId can be read, and the
		/// figure row must exist before SetFigureValue can address it by key; the figure's own
		/// source code is a constant, so the value used by the balance is the one set here.
		/// </summary>
		private static void AddFlow(PlantDiagram schema, PlantDocument doc, NNode from, NNode to, string figureKey, double value)
		{
			NLink link = schema.Links.AddPlantLink(Flow, schema.DiagramDocument.Links.AddLine(from, to));
			int componentId = schema.Links[link.UID].ComponentId;
			doc.Figure.AddFigureRow(doc.Figure.NewFigureRow().Set(r => { r.FigureKey = figureKey; r.ComponentId = componentId; r.LayerKey = "L1"; r.IsCurrent = true; r.Name = figureKey; r.SourceCode = "return 0;"; }));
			doc.SetFigureValue(figureKey, doc.SelcetedPeriodId, value);
		}

		/// <summary>
		/// Reads the "Key" property that the symbol and link registration assigns to a component.
		/// </summary>
		private static string KeyOf(PlantDocument doc, int componentId)
		{
			return doc.Property.GetByComponentKey(componentId, "Key").PropValue;
		}

		[Fact]
		public void SchemaShowsSymbolsAndFlowsWithTheirBalanceAndIsSavedWithTheDocument()
		{
			PlantDocument doc;
			PlantSchemaDiagram schema = NewSchema(out doc);
			// The keys are sorted because the order of the Values collections is not relied on.
			Assert.Equal(new[] { "B", "B2" }, schema.Symbols.Values.Select(s => KeyOf(doc, s.ComponentId)).OrderBy(k => k));
			Assert.Equal(new[] { "Q1", "Q2" }, schema.Links.Values.Select(l => KeyOf(doc, l.ComponentId)).OrderBy(k => k));
			// A basin has four anchors and a balance field beside its own shape; a flow its label.
			Assert.Equal(2 * 6 + 2, schema.DiagramDocument.Nodes.Count);

			// B2 gets 100 and passes on 80: a loss of 20 %, or 20 absolute.
			BalanceCalculator calc = new BalanceCalculator(schema.DiagramDocument, doc);
			// Relative loss of B2 traced: (in 100 - out 80) / in 100 = 0.2; with the absolute flag
			// the same flows give 100 - 80 = 20.
			Assert.Equal(0.2, calc.Calculate("B2", doc.SelcetedPeriodId, "L1"), 6);
			Assert.Equal(20, calc.Calculate("B2", doc.SelcetedPeriodId, "L1", true), 6);
			// A flow without a value for the layer, or an unknown key, gives no balance.
			Assert.True(double.IsNaN(calc.Calculate("B2", doc.SelcetedPeriodId, "L2")));
			// A symbol key that matches nothing also yields NaN rather than an exception.
			Assert.True(double.IsNaN(calc.Calculate("X", doc.SelcetedPeriodId, "L1")));
			// The basins show it in their balance fields: the loss of B2 is 20 %, B gets 80 and passes on 100.
			schema.Symbols.UpdateFromFigureValue();
			// Box texts are cut at the null character and only the first part is compared, so the
			// balance fields are checked by their visible number and unit alone.
			string[] texts = schema.DiagramDocument.Nodes.Cast<NNode>().Select(n => n.BoxText.Split((char)0)[0]).ToArray();
			Assert.Contains(texts, t => t.StartsWith("20") && t.EndsWith("%"));
			// For B the same formula gives (80 - 100) / 80 = -0.25, shown as -25 %.
			Assert.Contains(texts, t => t.StartsWith("-25") && t.EndsWith("%"));

			// Stores the diagram in the document before the macro text is substituted and the
			// document saved, so the reopened document has a diagram to load.
			Assert.True(schema.UpdateDiagramRow());
			string loss = new MacroText(doc).Substitute("@Balance.Detail(B2, L1, 0.00)@");
			// The format 0.00 applied to 0.2 depends on the current culture's decimal separator,
			// so both forms are accepted.
			Assert.Contains(loss, new[] { "0.20", "0,20" });
			doc.Save(false);

			// The reopened document is a separate instance, so the counts below come from what was
			// saved, not from the objects in memory.
			PlantDocument reopened = Open();
			PlantSchemaDiagram loaded = new PlantSchemaDiagram(reopened);
			Assert.Equal(2, loaded.Symbols.Count);
			Assert.Equal(2, loaded.Links.Count);
			// The anchors and balance fields are taken again, not added twice.
			Assert.Equal(schema.DiagramDocument.Nodes.Count, loaded.DiagramDocument.Nodes.Count);
		}

		[Fact]
		public void ExportedSchemaIsImportedIntoAnotherPlant()
		{
			PlantDocument doc;
			PlantSchemaDiagram schema = NewSchema(out doc);
			// The diagram row has to be written and saved before the export, which reads from the
			// document.
			schema.UpdateDiagramRow();
			doc.Save(false);
			string file = Path.Combine(dir, "schema.dia");
			// "Test", "1.0" and "PC" are handed to the exporter; the remark is the value read back
			// later as Info.Remarks.
			new DiagramExport(doc, "Test", "1.0", "PC").Export(file, DiagramType.Schema, "zum Testen");

			// The target plant has a period, the layer L1 used by the flow figures and a plant
			// row, but no name property of its own.
			PlantDocument target = new PlantDocument();
			target.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			target.Layer.AddLayerRow(target.Layer.NewLayerRow().Set(r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			target.Plant.AddPlantRow(target.Plant.NewPlantRow().Set(r => { r.PlantGuid = Guid.NewGuid(); r.SelectedPeriod = target.Period[0].PeriodId; }));
			// AddFigures makes the import bring along the figure rows bound to the flows, which
			// the test checks by their keys.
			DiagramImport import = new DiagramImport(target) { AddFigures = true };
			import.LoadDiagram(file);
			// LoadDiagram alone already exposes the file's header, so its plant name and remark
			// can be read before anything is imported.
			Assert.Equal("Kläranlage Nord", import.Info.PlantName);
			Assert.Equal("zum Testen", import.Info.Remarks);
			// A schema file does not go into a balance diagram.
			Assert.Throws<ArgumentException>(() => import.StartImport(new PlantBalanceDiagram(target)));

			import.StartImport(new PlantSchemaDiagram(target));
			// A new schema object on the target reloads what StartImport wrote, rather than
			// reusing the diagram the import filled.
			PlantSchemaDiagram imported = new PlantSchemaDiagram(target);
			Assert.Equal(new[] { "B", "B2" }, imported.Symbols.Values.Select(s => KeyOf(target, s.ComponentId)).OrderBy(k => k));
			Assert.Equal(2, imported.Links.Count);
			// Select with the sort "FigureKey" orders the rows, so the comparison does not depend
			// on insertion order.
			Assert.Equal(new[] { "Q1F", "Q2F" }, target.Figure.Select(null, "FigureKey").Cast<PlantDocumentData.FigureRow>().Select(r => r.FigureKey));
			// With no name of its own, the target takes over the exported plant's name.
			Assert.Equal("Kläranlage Nord", target.PlantName);
		}

		[Fact]
		public void SchemaImportedIntoAPlantWithANameLeavesItOneName()
		{
			PlantDocument doc;
			NewSchema(out doc).UpdateDiagramRow();
			doc.Save(false);
			string file = Path.Combine(dir, "schema.dia");
			new DiagramExport(doc, "Test", "1.0", "PC").Export(file, DiagramType.Schema, null);

			// A second plant of the database, with its own name.
			Guid south = Guid.NewGuid();
			PlantDocument target = new PlantDocument();
			// The target uses the same data source as the fixture plant but a new plant GUID, so
			// both plants end up in one database.
			target.SourcePath = path.Clone();
			target.SourcePath.PlantGuid = south;
			target.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			target.Plant.AddPlantRow(target.Plant.NewPlantRow().Set(r => { r.PlantGuid = south; r.SelectedPeriod = target.Period[0].PeriodId; }));
			// The name property belongs to the plant GUID, which is what lets the import see that
			// this plant already has a name.
			target.Property.AddPropertyRow(target.Property.NewPropertyRow().Set(r => { r.PropertyKey = "Name"; r.PropPlantGuid = south; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage Süd"; r.PropType = "System.String"; }));
			DiagramImport import = new DiagramImport(target);
			import.LoadDiagram(file);
			import.StartImport(new PlantSchemaDiagram(target));
			target.Save(false);

			// Exactly one name row for this plant after import and save: the name from the file is
			// not added beside the existing one.
			Assert.Single(target.Property.Select(string.Format("PropPlantGuid = '{0}' AND PropertyKey = 'Name'", south)));
			// The plant list read back from the database shows each plant under its own name, so
			// the import changed neither.
			PlantListDictionary list = new PlantSystem(Permissions.Current).GetPlantList(path);
			Assert.Equal("Kläranlage Süd", list[south].Name);
			Assert.Equal("Kläranlage Nord", list[plant].Name);
		}

		[Fact]
		public void CleanupRemovesDiagramElementsAndComponentsWithoutCounterpart()
		{
			PlantDocument doc;
			PlantSchemaDiagram schema = NewSchema(out doc);
			// Node count before the stray rectangle is added; the rectangle is tied to no plant
			// symbol.
			int nodes = schema.DiagramDocument.Nodes.Count;
			schema.DiagramDocument.Nodes.AddShape(ShapeStyle.Rectangle, new RectangleF(50, 50, 10, 10));
			// A component whose shape is on no diagram, one that has a figure besides.
			PlantDocumentData.ComponentRow lost = doc.Component.NewComponentRow();
			doc.Component.AddComponentRow(lost);
			doc.Shape.AddShapeRow(Guid.NewGuid(), lost, typeof(EnergySymbol).FullName, null);
			PlantDocumentData.ComponentRow kept = doc.Component.NewComponentRow();
			doc.Component.AddComponentRow(kept);
			doc.Shape.AddShapeRow(Guid.NewGuid(), kept, typeof(EnergySymbol).FullName, null);
			doc.Figure.AddFigureRow(doc.Figure.NewFigureRow().Set(r => { r.FigureKey = "K1"; r.ComponentId = kept.ComponentId; r.IsCurrent = false; r.Name = "K1"; r.SourceCode = "return 1;"; }));

			// Cleanup is given the schema and null for its other two arguments.
			new PlantDocumentCleanup(doc).Cleanup(schema, null, null);
			Assert.Equal(nodes, schema.DiagramDocument.Nodes.Count);
			// Both rows were only Added, so deleting "lost" detaches it instead of marking it
			// Deleted.
			Assert.Equal(System.Data.DataRowState.Detached, lost.RowState);
			Assert.Equal(System.Data.DataRowState.Added, kept.RowState);
			// The component with a figure survives, but its shape row, which has no element on the
			// diagram, is removed.
			Assert.Empty(kept.GetShapeRows());
			Assert.Equal(2, schema.Symbols.Count);

			// After logging off, Cleanup refuses to run, so it needs a logged-on user with the
			// right permissions.
			Permissions.Current.Logoff();
			Assert.Throws<PermissionException>(() => new PlantDocumentCleanup(doc).Cleanup(schema, null, null));
		}
	}
}
