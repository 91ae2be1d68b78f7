namespace Melleren.Panels
{
    partial class PlantLinkPage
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
            this.tabStrip = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.propertyControl = new Melleren.Panels.PropertyEditControl();
            this.uiTabPage2 = new Janus.Windows.UI.Tab.UITabPage();
            this.figureControl = new Melleren.Panels.FigureEditControl();
            ((System.ComponentModel.ISupportInitialize)(this.tabStrip)).BeginInit();
            this.tabStrip.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            this.uiTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabStrip
            // 
            this.tabStrip.Controls.Add(this.uiTabPage1);
            this.tabStrip.Controls.Add(this.uiTabPage2);
            this.tabStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStrip.Location = new System.Drawing.Point(0, 0);
            this.tabStrip.Margin = new System.Windows.Forms.Padding(3, 3, 3, 20);
            this.tabStrip.Name = "tabStrip";
            this.tabStrip.Size = new System.Drawing.Size(266, 261);
            this.tabStrip.TabIndex = 5;
            this.tabStrip.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.uiTabPage1,
            this.uiTabPage2});
            this.tabStrip.TabStripAlignment = Janus.Windows.UI.Tab.TabStripAlignment.Bottom;
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.Controls.Add(this.propertyControl);
            this.uiTabPage1.Location = new System.Drawing.Point(1, 3);
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.Size = new System.Drawing.Size(262, 237);
            this.uiTabPage1.TabIndex = 0;
            this.uiTabPage1.Text = "Allgemein";
            // 
            // propertyControl
            // 
            this.propertyControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyControl.Location = new System.Drawing.Point(0, 0);
            this.propertyControl.Name = "propertyControl";
            this.propertyControl.Size = new System.Drawing.Size(262, 237);
            this.propertyControl.TabIndex = 0;
            // 
            // uiTabPage2
            // 
            this.uiTabPage2.Controls.Add(this.figureControl);
            this.uiTabPage2.Location = new System.Drawing.Point(1, 3);
            this.uiTabPage2.Name = "uiTabPage2";
            this.uiTabPage2.Size = new System.Drawing.Size(262, 237);
            this.uiTabPage2.TabIndex = 1;
            this.uiTabPage2.Text = "Systemvariablen";
            // 
            // figureControl
            // 
            this.figureControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.figureControl.Location = new System.Drawing.Point(0, 0);
            this.figureControl.Name = "figureControl";
            this.figureControl.Size = new System.Drawing.Size(262, 237);
            this.figureControl.TabIndex = 5;
            // 
            // PlantLinkPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tabStrip);
            this.Name = "PlantLinkPage";
            this.Size = new System.Drawing.Size(266, 261);
            ((System.ComponentModel.ISupportInitialize)(this.tabStrip)).EndInit();
            this.tabStrip.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            this.uiTabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Janus.Windows.UI.Tab.UITab tabStrip;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage2;
        private FigureEditControl figureControl;
        private PropertyEditControl propertyControl;
    }
}
