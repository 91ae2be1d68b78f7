/*
 * Generates C# source for a Calculator class from a plant document, compiles it in memory and
 * returns an instance of it. BuildSourceCode fills each marker of the class template with text
 * from a builder method: figure registrations and one method per figure, a property per figure,
 * constants for plant and component properties, and accessors for average and current flows.
 * GetCalculator calls BuildSourceCode and keeps the result in _code. It compiles that source
 * against framework assemblies and the project assemblies found next to this one. It then either
 * creates the compiled class with the document or throws CalculatorException listing the errors
 * and the numbered source.
 */
using System;
using System.Text;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using Melleren.Common;
using Melleren.Facade;

namespace Melleren.Calculation.Standard
{
    public class FigureCompiler
    {
        private static string _classTemplate = @"
using System;
using System.Collections.Generic;
using System.Text;

using Stat = Obrotro.Math.Statistics;
using Melleren.Facade.Calculation;
using Melleren.Common;
using Melleren.Facade;

namespace Melleren.Calculation.Standard
{
    public class Calculator : CalculatorBase
    {
        public CurrentFlowsClass CurrentFlows;
        public AvgFlowsClass AvgFlows;

        public Calculator(PlantDocument doc) : base(doc)
        {
            CurrentFlows = new CurrentFlowsClass(this);
            AvgFlows = new AvgFlowsClass(this);
        }

        protected override void AddFigures()
        {
            /*FigureList*/
        }

        /*CalcMethods*/

        /*FigureProperties*/

        public static class Plant
        {
            /*PlantConstants*/
        }

        public static class Components
        {
            /*Components*/
        }

        public class CurrentFlowsClass
        {
            Calculator calc;

            public CurrentFlowsClass(Calculator calc)
            {
                this.calc = calc;
            }

            /*CurrentFlows*/
        }

        public class AvgFlowsClass
        {
            Calculator calc;

            public AvgFlowsClass(Calculator calc)
            {
                this.calc = calc;
            }

            /*AvgFlows*/
            
        }
        
    }
}
";

        /// <summary>
        /// Set only by GetCalculator, so SourceCode is null until a compile has been attempted. It
        /// keeps the source even when compilation failed.
        /// </summary>
        private string _code;

        public string SourceCode
        {
            get { return _code;  }
        }

        public CalculatorBase GetCalculator(PlantDocument doc)
        {
            _code = BuildSourceCode(doc);
            
            CSharpCodeProvider provider = new CSharpCodeProvider();

            CompilerParameters options = new CompilerParameters();
            options.GenerateInMemory = true;

            // Project assemblies are loaded from the directory of the assembly that holds this
            // type, so they must be deployed next to it. The using directives in the generated
            // code depend on them.
            string assemblyPath = GetAssemblyPath() + System.IO.Path.DirectorySeparatorChar;
            options.ReferencedAssemblies.Add("System.dll");
            options.ReferencedAssemblies.Add("System.Xml.dll");
            options.ReferencedAssemblies.Add("System.Data.dll");
            options.ReferencedAssemblies.Add(assemblyPath + "Melleren.Facade.dll");
            options.ReferencedAssemblies.Add(assemblyPath + "Melleren.Common.dll");
            options.ReferencedAssemblies.Add(assemblyPath + "Melleren.Calculation.Standard.dll");
            options.ReferencedAssemblies.Add(assemblyPath + "Obrotro.Math.dll");

            CompilerResults results = provider.CompileAssemblyFromSource(options, _code);

            // Only errors fail the build; warnings are ignored.
            if (results.Errors.HasErrors)
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine();
                sb.AppendLine("Fehler beim Überesetzen des Quellcodes");
                sb.AppendLine("======================================");

                foreach (CompilerError err in results.Errors)
                {
                    // Line numbers refer to the generated source, which is appended below with the
                    // same numbering, starting at 1.
                    sb.AppendFormat("Zeile,Spalte: {0},{1} -> {2}", err.Line, err.Column, err.ErrorText).AppendLine();
                }

                sb.AppendLine();
                sb.AppendLine("Quellcode der generierten Klasse");
                sb.AppendLine("================================");

                sb.AppendLine(AddLineNumbers(_code));
                
                throw new CalculatorException(sb.ToString());
            }
            else
            {
                // Looks up the generated type by its full name, throwing if it is absent, and
                // passes doc to its constructor.
                return (CalculatorBase) Activator.CreateInstance(results.CompiledAssembly.GetType("Melleren.Calculation.Standard.Calculator", true), new object[] { doc });
            }            
        }


        /// <summary>
        /// Fills the markers in a fixed sequence. The indent levels match the nesting depth: level
        /// 3 (twelve spaces) for code inside AddFigures, the Plant and Components classes and the
        /// nested flow classes, and level 2 (eight spaces) for class members.
        /// </summary>
        public string BuildSourceCode(PlantDocument doc)
        {
            PlantDocumentData.FigureRow[] figureRows = (PlantDocumentData.FigureRow[])doc.Figure.Select();
            
            string sourceCode = _classTemplate;
                
            sourceCode = sourceCode.Replace("/*FigureList*/", BuildFigureList(figureRows, 3));
                
            sourceCode = sourceCode.Replace("/*CalcMethods*/", BuildCalcMethods(figureRows, 2));
                
            sourceCode = sourceCode.Replace("/*FigureProperties*/", BuildFigureProperties(figureRows, 2));

            sourceCode = sourceCode.Replace("/*PlantConstants*/", BuildPlantConstants(doc, 3));

            sourceCode = sourceCode.Replace("/*Components*/", BuildComponents(doc, 3));

            sourceCode = sourceCode.Replace("/*AvgFlows*/", BuildAvgFlows(doc, 3));

            sourceCode = sourceCode.Replace("/*CurrentFlows*/", BuildCurrentFlows(doc, figureRows, 3));

            return sourceCode;
        }

        /// <summary>
        /// Puts each line's 1-based number and a tab in front of it. For example "a\nb" becomes
        /// "1:\ta\n2:\tb\n". A trailing newline gives one more numbered empty line.
        /// </summary>
        private string AddLineNumbers(string code)
        {
            StringBuilder sb = new StringBuilder();

            int line = 0;            
            foreach (string codeLine in code.Split("\n".ToCharArray()))
            {
                sb.AppendFormat("{0}:\t{1}", ++line, codeLine).Append("\n");
            }

            return sb.ToString();
        }


        /// <summary>
        /// Writes one registration per figure, separated by a newline plus indent. For key ZL_N it
        /// writes figures.Add("ZL_N", new FigureListItem(doc.Figure.FindByFigureKey("ZL_N"),
        /// CalcFigure_ZL_N)); so every key must be usable inside an identifier.
        /// </summary>
        private string BuildFigureList(PlantDocumentData.FigureRow[] figureRows, int indentLevel)
        {
            string indent = new string(' ', indentLevel * 4);            

            StringBuilder sb = new StringBuilder();

            int cnt = 0;
            foreach (PlantDocumentData.FigureRow figureRow in figureRows)
            {
                if (cnt++ > 0)
                {
                    sb.AppendLine().Append(indent);
                }

                sb.AppendFormat("figures.Add(\"{0}\", new FigureListItem(doc.Figure.FindByFigureKey(\"{0}\"), CalcFigure_{0}));", 
                        figureRow.FigureKey);                
            }

            return sb.ToString();
        }

        private string BuildCalcMethods(PlantDocumentData.FigureRow[] figureRows, int indentLevel)
        {
            StringBuilder sb = new StringBuilder();
            string indent = new string(' ', indentLevel * 4);            

            int cnt = 0;
            foreach (PlantDocumentData.FigureRow figureRow in figureRows)
            {
                if (cnt++ > 0)
                {
                    sb.AppendLine().Append(indent);
                }
                
                sb.AppendFormat("public double CalcFigure_{0}()", figureRow.FigureKey).AppendLine();
                sb.Append(indent).AppendLine("{");

                string fcodeIndent = new string(' ', (indentLevel + 1) * 4);
                // Null or whitespace-only source gives a body of return double.NaN. Otherwise the
                // stored text becomes the method body unchanged, and it must itself return a
                // double.
                if (!figureRow.IsSourceCodeNull() && figureRow.SourceCode.Trim().Length > 0)
                {
                    // Environment.NewLine sequences are normalised first, so the split puts each
                    // source line on its own indented output line.
                    string fcode = figureRow.SourceCode.Replace(Environment.NewLine, "\n");

                    foreach (string codeLine in fcode.Split(new char[] { '\n' }))
                    {                        
                        sb.Append(fcodeIndent).AppendLine(codeLine);
                    }
                }
                else
                {
                    sb.Append(fcodeIndent).AppendLine("return double.NaN;");
                }

                sb.Append(indent).AppendLine("}");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Exposes each figure as a read-only property named exactly by its key that calls
        /// GetFigure, so figure code can refer to another figure by its key alone.
        /// </summary>
        private string BuildFigureProperties(PlantDocumentData.FigureRow[] figureRows, int indentLevel)
        {
            StringBuilder sb = new StringBuilder();
            string indent = new string(' ', indentLevel * 4);

            int cnt = 0;
            foreach (PlantDocumentData.FigureRow figureRow in figureRows)
            {
                if (cnt++ > 0)
                {
                    sb.AppendLine().Append(indent);
                }
                
                sb.AppendFormat("public double {0}", figureRow.FigureKey).AppendLine();
                sb.Append(indent).AppendLine("{");
                sb.Append(indent).AppendFormat("    get {{ return GetFigure(\"{0}\"); }}", figureRow.FigureKey).AppendLine();
                sb.Append(indent).AppendLine("}");
            }

            return sb.ToString();
        }


        /// <summary>
        /// A string property becomes a verbatim literal with its quotes doubled, so a"b turns into
        /// @"a""b", and a null value becomes an empty string. Any other type becomes a double
        /// constant whose text is pasted unchanged, so it must be a valid C# numeric literal. A
        /// null value gives double.NaN.
        /// </summary>
        private void AddConstantDeclaration(StringBuilder sb, PlantDocumentData.PropertyRow row)
        {
            bool isNull = row.IsPropValueNull();
            
            if (row.PropType == "System.String")
            {                
                 sb.AppendFormat("public const String {0} = @\"{1}\"", row.PropertyKey, isNull ? String.Empty : row.PropValue.Replace("\"", "\"\""));
            }
            else
            {
                sb.AppendFormat("public const double {0} = {1}", row.PropertyKey, isNull ? "double.NaN" : row.PropValue);
            }

            sb.Append(";");
        }

        private string BuildPlantConstants(PlantDocument doc, int indentLevel)
        {
            StringBuilder sb = new StringBuilder();
            string indent = new string(' ', indentLevel * 4);

            int cnt = 0;

            // Every property row of the plant becomes a constant of the static Plant class.
            foreach (PlantDocumentData.PropertyRow pRow in doc.ThePlant.GetPropertyRows())
            {
                if (cnt++ > 0)
                {
                    sb.AppendLine().Append(indent);
                }
                
                AddConstantDeclaration(sb, pRow);                
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes one static class per shape whose component has a non-null Key property, named by
        /// that value and holding a constant for each property of the component. Shapes without a
        /// key are skipped. Two shapes with the same key give duplicate class names and a compile
        /// error.
        /// </summary>
        private string BuildComponents(PlantDocument doc, int indentLevel)
        {
            StringBuilder sb = new StringBuilder();
            string indent = new string(' ', indentLevel * 4);

            string indent2 = new string(' ', (indentLevel + 1) * 4);

            int cnt = 0;

            foreach (PlantDocumentData.ShapeRow shapeRow in doc.Shape)
            {
                PlantDocumentData.PropertyRow pRow = doc.Property.GetByComponentKey(shapeRow.ComponentId, "Key" );
                if (pRow != null && !pRow.IsPropValueNull() )
                {
                    if (cnt++ > 0)
                    {
                        sb.AppendLine().Append(indent);
                    }

                    sb.AppendFormat("public static class {0}", pRow.PropValue).AppendLine();
                    sb.Append(indent).Append("{");

                    foreach (PlantDocumentData.PropertyRow cRow in shapeRow.ComponentRow.GetPropertyRows())
                    {
                        sb.AppendLine().Append(indent2);
                        AddConstantDeclaration(sb, cRow);
                    }

                    sb.AppendLine().Append(indent).Append("}");
                }
            }

            return sb.ToString();
        }

        private string BuildAvgFlows(PlantDocument doc, int indentLevel)
        {
            StringBuilder sb = new StringBuilder();
            string indent = new string(' ', indentLevel * 5);

            int cnt = 0;
            // Writes one property per Param row that returns calc.CalcAvg with the parameter key,
            // so each key must also be a valid identifier.
            foreach (PlantDocumentData.ParamRow paramRow in doc.Param)
            {                
                if (cnt++ > 0)
                {
                    sb.AppendLine().Append(indent);
                }

                sb.AppendFormat("public double {0} {{ get {{ return calc.CalcAvg(\"{0}\"); }}}}", paramRow.ParamKey);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes a property only for figures flagged IsCurrent whose component has a row in the
        /// Flow table and a non-empty Key. The property is named by that key, plus an underscore
        /// and the layer key when present, and it returns the figure property from
        /// BuildFigureProperties. For key K1, layer L and figure F7 it writes K1_L returning
        /// calc.F7.
        /// </summary>
        private string BuildCurrentFlows(PlantDocument doc, PlantDocumentData.FigureRow[] figureRows, int indentLevel)
        {
            string indent = new string(' ', indentLevel * 4);

            StringBuilder sb = new StringBuilder();

            string componentKey;

            int cnt = 0;
            foreach (PlantDocumentData.FigureRow figureRow in figureRows)
            {
                if (!figureRow.IsCurrent) continue;

                if (!IsFlowComponent(doc, figureRow.ComponentId)) continue;

                if ((componentKey = GetComponentKey(doc, figureRow.ComponentId)).Length == 0) continue;

                if (cnt++ > 0)
                {
                    sb.AppendLine().Append(indent);
                }

                sb.AppendFormat("public double {0}{1}", componentKey, figureRow.IsLayerKeyNull() ? string.Empty : "_" + figureRow.LayerKey).AppendLine();
                sb.Append(indent).AppendLine("{");
                sb.Append(indent).AppendFormat("    get {{return calc.{0}; }}", figureRow.FigureKey).AppendLine();
                sb.Append(indent).AppendLine("}");
            }

            return sb.ToString();
        }

        private string GetComponentKey(PlantDocument doc, int componentId)
        {
            // Returns an empty string when the component has no Key property, and
            // BuildCurrentFlows then skips the figure.
            PlantDocumentData.PropertyRow propRow = doc.Property.GetByComponentKey(componentId, "Key");
            
            if (propRow != null)
            {
              return propRow.PropValue;  
            }

            return string.Empty;
        }

        private bool IsFlowComponent(PlantDocument doc, int componentId)
        {
            // Builds a DataTable.Select filter expression. Any matching Flow row marks the
            // component as a flow.
            string filter = "ComponentId=" + componentId.ToString();
            
            return doc.Flow.Select(filter).Length > 0;
        }

        private bool IsShapeComponent(PlantDocument doc, int componentId)
        {
            // Same test against the Shape table.
            string filter = "ComponentId=" + componentId.ToString();

            return doc.Shape.Select(filter).Length > 0;
        }

        private string GetAssemblyPath()
        {
            // The directory of the file that this type's assembly was loaded from.
            System.IO.FileInfo info = new System.IO.FileInfo(this.GetType().Assembly.Location);

            return info.DirectoryName;
        }

    }

}
