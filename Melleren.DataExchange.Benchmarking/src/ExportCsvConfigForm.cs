/*
 * Edits the configuration of an ExportCsv object: a plant id in an up-down control and a grid
 * bound directly to the config's Mapping table. The constructor stores the export, builds the
 * controls, then adds the bindings. ApplyChanges writes the plant id back, commits the grid and
 * saves; it runs when OK is clicked and also when the dialog closes in any other way. Copy and
 * paste exchange tab-separated lines of key, expression and period caption with the clipboard. The
 * period caption is translated through the Month column's value list, so both depend on
 * AddBindings having filled that list.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace Melleren.DataExchange.Benchmarking
{
	/// <summary>
    /// Konfigurationsdialog für Benchmarking-Datenaustausch
	/// </summary>
    public partial class ExportCsvConfigForm : Form
	{
        #region Members...

        /// <summary>
        /// The export whose m_Config is edited in place; set once by the constructor.
        /// </summary>
        ExportCsv m_Export = null;

        #endregion

        #region Construction

        /// <summary>
        /// Konfigurationsdialog für Benchmarking-Datenaustausch
        /// </summary>
        /// <param name="export">Objekt, für das Konfiguriert werden soll</param>
        public ExportCsvConfigForm( ExportCsv export )
		{
            m_Export = export;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Must follow InitializeComponent, because it uses m_Grid and m_uidBenchPlantId.
            AddBindings();
		}

        void AddBindings()
        {
            // Grid edits change the config's Mapping rows directly; only the plant id needs
            // copying by hand.
            m_Grid.SetDataBinding( m_Export.m_Config, "Mapping" );

            m_uidBenchPlantId.Value = m_Export.m_Config.BenchPlantId;

            // This list turns stored Month numbers into captions. GetMonthAsInt and
            // GetMonthAsString also scan it, so pasted period text must match a caption exactly,
            // e.g. "März" gives 3.
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 0, "Jahr" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 1, "Jänner" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 2, "Februar" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 3, "März" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 4, "April" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 5, "Mai" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 6, "Juni" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 7, "Juli" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 8, "August" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 9, "September" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 10, "Oktober" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 11, "November" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 12, "Dezember" );
            m_Grid.RootTable.Columns["Month"].ValueList.Add( 13, "[Makrotext]" );
        }

        #endregion

		#region Private methods...

        /// <summary>
        /// Returns SaveConfig's result; m_btnOK_Click uses it to decide whether the dialog may
        /// close.
        /// </summary>
        bool ApplyChanges()
        {
            m_Export.m_Config.BenchPlantId = m_uidBenchPlantId.Value;

            // Commits a cell edit that is still open, so it is included in the save.
            m_Grid.UpdateData();

            return m_Export.SaveConfig();
        }

		#endregion
        #region Event handlers...

        void m_btnDefaults_Click( object sender, EventArgs e )
		{
            m_Export.m_Config.ApplyConfigDefaults();
            // The up-down control is not bound, so it must be reloaded after the defaults are
            // applied.
            m_uidBenchPlantId.Value = m_Export.m_Config.BenchPlantId;
        }

        void m_btnOK_Click( object sender, EventArgs e )
		{
            // If saving fails, the dialog stays open.
            if( ApplyChanges() )
            {
                // Set before Close so FormClosing sees OK and does not save a second time.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        void ExportCsvConfigForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            // A close by any other route still applies and saves the changes; the save result is
            // ignored and the close goes ahead.
            if( DialogResult != DialogResult.OK )
            {
                ApplyChanges();
            }
        }

        void PasteExcel()
        {
            try
            {
                IDataObject clipData = Clipboard.GetDataObject();
                if( clipData.GetDataPresent( DataFormats.UnicodeText ) )
                {
                    // Discards an open cell edit before rows change under the grid.
                    m_Grid.CancelCurrentEdit();
                    m_Grid.EditMode = Janus.Windows.GridEX.EditMode.EditOn;

                    string clip = (string)clipData.GetData( DataFormats.UnicodeText );
                    // Lines are normalized to LF. One trailing break is removed so a block like
                    // "K\tX\tJahr\r\n" yields one line and no empty last line.
                    clip = clip.Replace( Environment.NewLine, "\n" );
                    if( clip.EndsWith( "\n" ) )
                    {
                        clip = clip.Substring( 0, clip.Length - 1 );
                    }
                    // alle Zeilen einzeln behandeln. Hier werden Schlüssel, Ausdruck und Zeitraum erwartet
                    foreach( string line in clip.Split( '\n' ) )
                    {
                        // Stops only when the user cancels at an invalid period; rows pasted
                        // before that stay in the table.
                        if( !PasteExcelRow( line ) ) break;
                    }
                    // Reloads the grid from the table so new or changed rows show up.
                    m_Grid.Refetch();
                }
            }
            catch( Exception ex )
            {
                // Any failure, including clipboard access, is shown with its full exception text;
                // rows already pasted remain.
                string caption = "Fehler beim Kopieren aus Zwischenablage!";
                string message = ex.ToString();
                MessageBox.Show( this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        bool PasteExcelRow( string line )
        {
            string[] words = line.Split( '\t' );
            // Columns after the third are ignored.
            if( words.Length < 3 ) return( true ); // ignore, but continue
            
            string benchKey = words[0];
            string paramExpression = words[1];
            // The lookup uses the untrimmed text, so "Mai " gives -1 and triggers the warning.
            int iMonth = GetMonthAsInt( words[2] );

            if( string.IsNullOrEmpty( benchKey ) || string.IsNullOrEmpty( paramExpression ) )
            {
                return( true ); // ignore, but continue
            }
            benchKey = benchKey.Trim();
            paramExpression = paramExpression.Trim();

            // falscher Monat?
            if( iMonth < 0 )
            {
                string caption = "Ungültiger Zeitraum!";
                string message = string.Format( "Die Angabe für den Zeitraum '{0}' ist ungültig.\r\nWählen Sie 'Abbrechen' um das Kopieren aus der\r\nZwischenablage zu beenden, oder OK um fortzusetzten.", words[2] );
                if( MessageBox.Show( this, message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 ) != DialogResult.OK )
                {
                    return( false ); // abort
                }
                return( true ); // ignore, but continue
            }
            // An existing key is updated in place. If the same key appears twice in the paste, the
            // later line wins.
            ExportCsvConfigData.MappingRow row = m_Export.m_Config.Mapping.FindByBenchKey( benchKey );
            bool fNew = ( row == null );

            if( row == null )
            {
                row = m_Export.m_Config.Mapping.NewMappingRow();
                row.BenchKey = benchKey;
            }
            row.ParamExpression = paramExpression;
            row.Month = iMonth;
            if( fNew )
            {
                // A new row is added only after all its fields are set.
                m_Export.m_Config.Mapping.AddMappingRow( row );
            }
            return( true ); // continue
        }

        /// <summary>
        /// Scans for an exact caption match. Returns -1 when nothing matches, since 0 is a valid
        /// value ("Jahr").
        /// </summary>
        int GetMonthAsInt( string itemText )
        {
            foreach( Janus.Windows.GridEX.GridEXValueListItem item in m_Grid.RootTable.Columns["Month"].ValueList )
            {
                if( item.Text == itemText ) return( (int) item.Value );
            }
            return( -1 ); // error
        }

        /// <summary>
        /// Reverse lookup; a month with no matching entry gives an empty third column in the copy.
        /// </summary>
        string GetMonthAsString( int iMonth )
        {
            foreach( Janus.Windows.GridEX.GridEXValueListItem item in m_Grid.RootTable.Columns["Month"].ValueList )
            {
                if( (int)item.Value == iMonth ) return( item.Text );
            }
            return( String.Empty );
        }

        void CopyToClipBoard()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach( ExportCsvConfigData.MappingRow row in m_Export.m_Config.Mapping )
                {
                    sb.Append( row.BenchKey ).Append( '\t' );
                    // A null expression is copied as an empty column, which keeps three columns
                    // per line.
                    sb.Append( row.IsParamExpressionNull() ? string.Empty : row.ParamExpression ).Append( '\t' );
                    sb.AppendLine( GetMonthAsString( row.Month ) );
                }
                // With no mapping rows, the clipboard is left unchanged.
                if( sb.Length > 0 )
                {
                    Clipboard.SetText( sb.ToString(), TextDataFormat.UnicodeText );
                }
            }
            catch( Exception exc )
            {
                MessageBox.Show( this, exc.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
        }

        void ExportCsvConfigForm_KeyDown( object sender, KeyEventArgs e )
        {
            // gilt nur für die Zuordnungs-Liste
            if( m_TabStrip.SelectedTab != m_TabMapping ) return;

            // Ctrl+V and Shift+Insert both paste.
            if( ( e.KeyCode == Keys.V && e.Modifiers == Keys.Control ) || ( e.KeyCode == Keys.Insert && e.Modifiers == Keys.Shift ) )
            {
                PasteExcel();

                // Marks the key as handled so it is not processed further after the paste.
                e.Handled = true; // ignore event
            }
        }

        void btnPasteExcel_Click( object sender, EventArgs e )
        {
            PasteExcel();
        }

        void btnCopyClip_Click( object sender, EventArgs e )
        {
            CopyToClipBoard();
        }

        #endregion
    }
}
