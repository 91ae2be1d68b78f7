/*
 * Palette of symbol images that users drag out as symbols. For every symbol of each library
 * reported by the symbol service it adds a 64x64 picture box carrying the symbol in its Tag, lays
 * the boxes out in rows, and starts a copy drag once the mouse moves past the system drag
 * threshold. The panel is visible only while the content panel's selected page is a plant schema
 * page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melleren.Common.Data;
using Melleren.Command;
using Melleren.Framework;
using Melleren.Documents;
using Melleren.Facade.Diagram;
using Janus.Windows.UI.Dock;


namespace Melleren.Panels
{
    internal class SymbolPanel : UserControl, IPanel
    {
      
        private MellerenApplication app = null;
        private List<SymbolPanelItem> symbolItems = null;
        /// <summary>
        /// Picture box pressed last; its Tag is the drag payload.
        /// </summary>
        private PictureBox dragSymbol = null;
        /// <summary>
        /// Mouse-down point relative to that picture box, compared with later moves to detect a
        /// drag.
        /// </summary>
        private Point mouseDownLocation = Point.Empty;

        private System.ComponentModel.IContainer components = null;
        private ToolTip toolTip;
        
        #region CONSTRUCTOR

        /// <summary>
        /// The content panel must already be registered with the panel manager, since its event is
        /// subscribed here; libraries added before this constructor runs raise no event for this
        /// panel.
        /// </summary>
        public SymbolPanel()
        {
            app = MellerenApplication.Current;
            InitializeComponent();

            app.Panels.ContentPanel.SelectedPageChanged += new EventHandler(ContentPanel_SelectedPageChanged);

            app.Symbols.LibraryAdded += new SymbolLibEventHandler(Symbols_LibrarayAdded);

            InitSymbolItems();
            ArrangeSymbolImages();
        }

        void Symbols_LibrarayAdded(object sender, SymbolLibEventArgs e)
        {
            FWTrace.WriteLine(string.Format("Symbols_LibrarayAdded: '{0}'", e.SymboLib.Name));
            AddSymbolLibItems(e.SymboLib);
        }

        #endregion CONSTRUCTOR
        #region PRIVATE METHODS

    
        private void InitSymbolItems()
        {
             symbolItems = new List<SymbolPanelItem>();
        }

        private void AddSymbolLibItems(SymbolLibrary lib)
        {
            PictureBox pict;
            foreach (SymbolLibrary.Symbol symbol in lib.Symbols)
            {
                pict = new PictureBox();
                pict.Location = new Point(0, 0);
                pict.BackColor = Color.Transparent;
                // A symbol without an image gets an empty bordered box, so it can still be seen
                // and dragged.
                if (symbol.Image64x64 != null)
                {
                    pict.Image = symbol.Image64x64;
                }
                else
                {
                    pict.BorderStyle = BorderStyle.FixedSingle;
                }
                pict.Name = symbol.Name;
                // The library symbol in Tag is the data handed to DoDragDrop.
                pict.Tag = symbol; 
                pict.Size = new Size(64, 64);
                pict.SizeMode = PictureBoxSizeMode.StretchImage;
                pict.TabIndex = 0;
                pict.TabStop = false;
                pict.MouseDown += pict_MouseDown;
                pict.MouseMove += pict_MouseMove;
                pict.Cursor = Cursors.Hand;
                this.Controls.Add(pict);

                toolTip.SetToolTip(pict, symbol.Description);
            }
            // Re-layout once after all new boxes of the library are added.
            ArrangeSymbolImages();
        }

        private void pict_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragSymbol != null && e.Button == MouseButtons.Left)
            {
                Size dragSize = System.Windows.Forms.SystemInformation.DragSize;
                // A drag starts only after the pointer leaves the drag rectangle around the
                // mouse-down point; with DragSize 4x4 and mouse-down at (10,10), a move to (15,11)
                // starts a drag since 5 > 4, while (13,13) does not.
                if (dragSize.Width < Math.Abs(mouseDownLocation.X - e.X) || dragSize.Height < Math.Abs(mouseDownLocation.Y - e.Y))
                {
                    dragSymbol.DoDragDrop(dragSymbol.Tag, DragDropEffects.Copy);
                }
            }
        }

        private void pict_MouseDown(object sender, MouseEventArgs e)
        {           
                mouseDownLocation = new Point(e.X, e.Y);
                dragSymbol = (PictureBox)sender;
        }

        /// <summary>
        /// Places the children in rows from (5,5), advancing by box width and wrapping when the
        /// next box would pass ClientSize.Width - 5. With client width 259 the boxes go to x 5, 69
        /// and 133; then 197 + 64 = 261 &gt; 254 wraps the fourth to (5,69). Every child must be a
        /// PictureBox or the foreach cast throws.
        /// </summary>
        private void ArrangeSymbolImages()
        {
            int x = 5;
            int y = 5;
            foreach (PictureBox pict in this.Controls)
            {
                pict.Location = new Point(x, y);

                x += pict.Width;
                if (x + pict.Width > this.ClientSize.Width - 5)
                {
                    x = 5;
                    y += pict.Height;
                }
            }
        }

        private void ContentPanel_SelectedPageChanged(object sender, EventArgs e)
        {
            bool visible =  app.Panels.ContentPanel.SelectedDocumentPage is PlantShemaPage;       
            this.Visible = visible;
        }

        #endregion PRIVATE METHODS
        #region INHERITED METHODS

        /// <summary>
        /// Rows are rebuilt on each resize so they follow the new client width.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            ArrangeSymbolImages();
            base.OnResize(e);
        }

        #endregion INHERITED METHODS
        #region IPanel IMPLEMENTATION

        public Janus.Windows.UI.Dock.UIPanel UIPanel
        {
            get
            {
                return (Janus.Windows.UI.Dock.UIPanel)this.Parent.Parent;
            }
        }

        public bool UpdateData()
        {
            return true;
        }

        public bool ShowHelp()
        {
            return false;
        }
        #endregion IPanel IMPLEMENTATION
        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();

            this.toolTip.ShowAlways = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "SymbolPanel";
            this.Size = new System.Drawing.Size(259, 323);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
    /// <summary>
    /// Pairs a command with a plant symbol.
    /// </summary>
    internal class SymbolPanelItem
    {
        public CmdBase Command;
        public PlantSymbolBase PlantSymbol;

        public SymbolPanelItem(CmdBase command, PlantSymbolBase plantSymbol)
        {
            this.Command = command;
            this.PlantSymbol = plantSymbol;
        }
    }
}
