// Stand-in for the Janus WinForms suite: Janus.Windows.GridEX.Export.GridEXExporter (writes the
// grid's rows as an Excel XML spreadsheet) and Janus.Windows.GridEX.GridEXPrintDocument (prints
// the grid's rows page by page with page footers), built on System.Xml and System.Drawing.Printing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml;

namespace Janus.Windows.GridEX.Export
{
	public class GridEXExporter : Component
	{
		public GridEX GridEX { get; set; }
		public string SheetName { get; set; }
		public ExportMode ExportMode { get; set; }

		/// <summary>Writes the visible columns and the rows (all, or the selected ones) as SpreadsheetML.</summary>
		public void Export(Stream stream)
		{
			const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
			List<GridEXColumn> columns = this.GridEX.VisibleColumns().ToList();
			IEnumerable<GridEXRow> rows = this.ExportMode == ExportMode.SelectedRows
				? this.GridEX.SelectedPositions().Select(p => this.GridEX.GetRow(p))
				: this.GridEX.GetRows();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.CloseOutput = false;
			using (XmlWriter w = XmlWriter.Create(stream, settings))
			{
				w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				w.WriteStartElement("Workbook", ss);
				w.WriteAttributeString("xmlns", "ss", null, ss);
				w.WriteStartElement("Worksheet", ss);
				w.WriteAttributeString("Name", ss, string.IsNullOrEmpty(this.SheetName) ? "Sheet1" : this.SheetName);
				w.WriteStartElement("Table", ss);
				w.WriteStartElement("Row", ss);
				foreach (GridEXColumn col in columns) WriteCell(w, ss, col.Caption);
				w.WriteEndElement();
				foreach (GridEXRow row in rows)
				{
					if (row == null || row.RowType != RowType.Record) continue;
					w.WriteStartElement("Row", ss);
					foreach (GridEXColumn col in columns)
					{
						GridEXCell cell = row.Cells[col];
						object value = cell.Value;
						bool number = value is double || value is float || value is decimal || value is int || value is long || value is short;
						if (number && !(value is double && double.IsNaN((double)value)) && cell.ValueTextIsValue())
						{
							WriteCell(w, ss, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), "Number");
						}
						else
						{
							WriteCell(w, ss, cell.Text);
						}
					}
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
			}
		}

		private static void WriteCell(XmlWriter w, string ss, string text, string type = "String")
		{
			w.WriteStartElement("Cell", ss);
			w.WriteStartElement("Data", ss);
			w.WriteAttributeString("Type", ss, type);
			w.WriteString(text ?? "");
			w.WriteEndElement();
			w.WriteEndElement();
		}
	}
}

namespace Janus.Windows.GridEX
{
	/// <summary>Prints the visible columns and rows of GridEX; PrintPage handlers run before each page is drawn.</summary>
	public class GridEXPrintDocument : PrintDocument
	{
		private int nextRow;
		private int page;
		private int totalPages;

		public GridEX GridEX { get; set; }
		public bool ExpandFarColumn { get; set; }
		public int FooterDistance { get; set; } = 10;
		public string PageFooterCenter { get; set; }
		public string PageFooterLeft { get; set; }
		public string PageFooterRight { get; set; }
		/// <summary>
		/// This stub never draws the page header; Janus prints PageHeaderCenter above the rows.
		/// </summary>
		public string PageHeaderCenter { get; set; }

		/// <summary>Number of the page being printed (from 1).</summary>
		public int Page { get { return this.page; } }

		public int TotalPages { get { return this.totalPages; } }

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			this.nextRow = 0;
			this.page = 0;
			this.totalPages = 0;
		}

		private static int RowsPerPage(Rectangle bounds, int lineHeight, int footerDistance)
		{
			return Math.Max(1, (bounds.Height - 2 * lineHeight - footerDistance) / lineHeight - 1);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			GridEXRow[] rows = this.GridEX == null ? new GridEXRow[0] : this.GridEX.GetRows().Where(r => r.RowType == RowType.Record).ToArray();
			using (Font font = new Font((this.GridEX == null ? SystemFonts.DefaultFont : this.GridEX.Font).FontFamily, 8f))
			{
				int lineHeight = (int)Math.Ceiling(font.GetHeight(e.Graphics)) + 4;
				Rectangle b = e.MarginBounds;
				int perPage = RowsPerPage(b, lineHeight, this.FooterDistance);
				this.page++;
				this.totalPages = Math.Max(1, (rows.Length + perPage - 1) / perPage);
				base.OnPrintPage(e);
				if (e.Cancel) return;
				List<GridEXColumn> columns = this.GridEX == null ? new List<GridEXColumn>() : this.GridEX.VisibleColumns().ToList();
				int total = Math.Max(1, columns.Sum(c => Math.Max(20, c.Width)));
				float scale = Math.Min(1f, (float)b.Width / total);
				// This stub widens every column in proportion to fill the page; Janus
				// ExpandFarColumn widens only the last column.
				if (this.ExpandFarColumn && total * scale < b.Width) scale = (float)b.Width / total;
				StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
				format.Trimming = StringTrimming.EllipsisCharacter;
				int y = b.Top;
				float x = b.Left;
				using (Font bold = new Font(font, FontStyle.Bold))
				{
					foreach (GridEXColumn col in columns)
					{
						float w = Math.Max(20, col.Width) * scale;
						e.Graphics.DrawString(col.Caption.Replace(Environment.NewLine, " "), bold, Brushes.Black, new RectangleF(x, y, w, lineHeight), format);
						x += w;
					}
				}
				y += lineHeight;
				e.Graphics.DrawLine(Pens.Black, b.Left, y - 2, b.Right, y - 2);
				int end = Math.Min(rows.Length, this.nextRow + perPage);
				for (; this.nextRow < end; this.nextRow++)
				{
					x = b.Left;
					foreach (GridEXColumn col in columns)
					{
						float w = Math.Max(20, col.Width) * scale;
						e.Graphics.DrawString(rows[this.nextRow].Cells[col].Text, font, Brushes.Black, new RectangleF(x, y, w, lineHeight), format);
						x += w;
					}
					y += lineHeight;
				}
				int footerY = b.Bottom - lineHeight;
				RectangleF footer = new RectangleF(b.Left, footerY, b.Width, lineHeight);
				e.Graphics.DrawString(this.PageFooterLeft ?? "", font, Brushes.Black, footer, new StringFormat { Alignment = StringAlignment.Near });
				e.Graphics.DrawString(this.PageFooterCenter ?? "", font, Brushes.Black, footer, new StringFormat { Alignment = StringAlignment.Center });
				e.Graphics.DrawString(this.PageFooterRight ?? "", font, Brushes.Black, footer, new StringFormat { Alignment = StringAlignment.Far });
				e.HasMorePages = this.nextRow < rows.Length;
			}
		}
	}
}
