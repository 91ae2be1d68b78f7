namespace Melleren.Panels
{
    partial class FigureEditControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Janus.Windows.GridEX.GridEXLayout figureGrid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FigureEditControl));
            this.figureGrid = new Janus.Windows.GridEX.GridEX();
            ((System.ComponentModel.ISupportInitialize)(this.figureGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // figureGrid
            // 
            this.figureGrid.AlternatingColors = true;
            this.figureGrid.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.figureGrid.ColumnAutoResize = true;
            figureGrid_DesignTimeLayout.LayoutString = resources.GetString("figureGrid_DesignTimeLayout.LayoutString");
            this.figureGrid.DesignTimeLayout = figureGrid_DesignTimeLayout;
            this.figureGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.figureGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.figureGrid.GroupByBoxVisible = false;
            this.figureGrid.Location = new System.Drawing.Point(0, 0);
            this.figureGrid.Name = "figureGrid";
            this.figureGrid.Size = new System.Drawing.Size(297, 323);
            this.figureGrid.TabIndex = 3;
            this.figureGrid.FetchCellToolTipText += new Janus.Windows.GridEX.FetchCellToolTipTextEventHandler(this.figureGrid_FetchCellToolTipText);
            this.figureGrid.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.figureGrid_CellValueChanged);
            this.figureGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.figureGrid_FormattingRow);
            this.figureGrid.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.figureGrid_ColumnButtonClick);
            // 
            // FigureEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.figureGrid);
            this.Name = "FigureEditControl";
            this.Size = new System.Drawing.Size(297, 323);
            ((System.ComponentModel.ISupportInitialize)(this.figureGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Janus.Windows.GridEX.GridEX figureGrid;
    }
}
