/*
 * Builds the diagram command toolbars and binds them to a ZenlaRenControl. Setting DiagramControl
 * clears the current toolbars. A non-null control is then attached: AttachToControl takes the
 * control's command manager, registers this bar with it, builds seven toolbars through
 * InitToolBars and binds the commands to the control. Setting null instead unregisters the bar and
 * drops both references. Each Init*ToolBar method wraps a Get*Buttons list, which turns entries of
 * the manager's command arrays into buttons and places separators by index. m_Manager must be set
 * before these build methods run, and ShowEditor and ResolveState do nothing while no control is
 * attached.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using ZenlaRen.Diagram;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.UIControls.CommandBars.Persistency;
using ZenlaRen.Diagram.Commands;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.WinForm
{
  /// <summary>
  /// Command bar designed to work with <see cref="ZenlaRenControl"/>. It allows for automatic 
  /// interaction with the ZenlaRenControl and the current active diagram document.
  /// Standard commands are supported.
  /// </summary>
  [ToolboxBitmap( typeof( ZenlaRenToolBar ), @"ZenlaRenToolbar.bmp" )]
  [Designer( typeof( ZenlaRenToolBarDesigner ) )]
  [ToolboxItem( true )]
  public class ZenlaRenToolBar : NCommandBar
  {
    #region Fields

    //Manager of all necessary stuff
    [NonSerialized()]
    internal ZenlaRenCommandManager m_Manager;

    /// <summary>
    /// Set with m_Manager in AttachToControl and cleared with it in DetachFromControl; while it is
    /// null, ShowEditor and ResolveState return early.
    /// </summary>
    [NonSerialized()]
    internal ZenlaRenControl m_Control;

    #endregion

    #region Constructors / Initializers

    public ZenlaRenToolBar()
    {
      InitContextMenu();
    }

    #region Dispose Method

    protected override void Dispose( bool disposing )
    {
      base.Dispose( disposing );
    }

    #endregion

    public override void ShowEditor()
    {
      if ( m_Control == null || !m_bAllowCustomize )
        return;

      NCommandEditor ce = new NCommandEditor( this );
      ce.ShowDialog();
    }

    protected override void ResolveState( NCommandBarState state )
    {
      // m_Control and m_Manager are set and cleared together, so this check also covers the case
      // where no command manager is attached.
      if ( m_Control == null )
        return;

      base.ResolveState( state );
    }

    #endregion

    #region Properties

    [Category( "Nevron ZenlaRenToolBar" )]
    [Description( "Attach a ZenlaRenControl object this toolbar will serve to." )]
    [DefaultValue( null )]
    public ZenlaRenControl DiagramControl
    {
      get { return m_Control; }
      set
      {
        // This runs on both branches, so toolbars from an earlier attach are cleared before
        // AttachToControl builds new ones through InitToolBars.
        ClearToolBars();

        if ( value == null )
          DetachFromControl();
        else
          AttachToControl( value );
      }
    }

    #endregion

    #region Control Interaction

    /// <summary>
    /// Order matters here: m_Manager must come from the control before InitToolBars, which builds
    /// nothing without it, and BindCommandsToControl runs only after the buttons exist.
    /// </summary>
    internal void AttachToControl( ZenlaRenControl control )
    {
      m_Control = control;

      m_Manager = m_Control.m_CommandManager;

      m_Manager.SetCommandBar( this );

      try
      {
        this.SuspendLayout();

        // Init the toolbars
        InitToolBars();

        foreach ( Control ctr in Controls )
        {
          // Buttons are enabled only at run time; in the designer they stay disabled.
          ctr.Enabled = !DesignMode;
        }

        this.ResumeLayout();

        m_Manager.BindCommandsToControl( m_Control );
      }
      catch( Exception )
      {
      }
    }

    internal void DetachFromControl( )
    {
      m_Control = null;

      // m_Manager is null when the bar was never attached, so the unregister call is guarded.
      if ( m_Manager != null )
      {
        // Undoes the SetCommandBar(this) made by AttachToControl.
        m_Manager.SetCommandBar( null );
        m_Manager = null;
      }
    }

    #endregion

    #region Auxilary Methods


    // Init Toolbar
    internal void InitToolBars( )
    {
      // If this is reached before AttachToControl sets m_Manager, no toolbar is built.
      if ( m_Manager == null )
        return;

      // The Get*Buttons methods behind these calls index the manager's command arrays directly, so
      // each array must hold at least as many entries as its method reads.
      AddToolBar( InitLayoutToolBar( ), -1 );
      AddToolBar( InitToolsToolBar( ), -1 );
      AddToolBar( InitPageToolBar( ), -1 );
      AddToolBar( InitDocumentToolBar( ), 1 );
      AddToolBar( InitGridToolBar( ), -1 );
      AddToolBar( InitViewToolBar( ), 3 );
      AddToolBar( InitStandardToolBar( ), -1 );

      // These lookups use the Text strings set in InitLayoutToolBar and InitPageToolBar, so
      // renaming either bar means changing the name here too; both bars are added but start
      // hidden.
      NToolBar layoutTB = GetToolBar( "Layout ToolBar" );
      layoutTB.Visible = false;

      NToolBar pageTB = GetToolBar( "Page ToolBar" );
      pageTB.Visible = false;
    }
    /// <summary>
    /// Every Init*ToolBar method has the same shape: copy the buttons in order, name the bar
    /// through Text, which InitToolBars uses for lookup, and set the flag that IsDefaultToolBar
    /// reads.
    /// </summary>
    internal NToolBar InitViewToolBar()
    {
      NToolBar tb = new NToolBar( );
      ArrayList arr = GetViewButtons( );
      foreach ( NToolBarButton item in arr )
      {
        tb.Buttons.Add( item );
      }
      tb.Text = "View ToolBar";
      tb.m_bDefaultToolBar = true;
      return tb;
    }

    //Inits Page ToolBar
    internal NToolBar InitPageToolBar()
    {
      NToolBar tb = new NToolBar( );
      ArrayList arr = GetPageButtons( );
      foreach ( NToolBarButton item in arr )
      {
        tb.Buttons.Add( item );
      }
      tb.Text = "Page ToolBar";
      tb.m_bDefaultToolBar = true;
      return tb;
    }

    //Inits Grid ToolBar
    internal NToolBar InitGridToolBar()
    {
      NToolBar tb = new NToolBar( );
      ArrayList arr = GetGridButtons( );
      foreach ( NToolBarButton item in arr )
      {
        tb.Buttons.Add( item );
      }
      tb.Text = "Grid ToolBar";
      tb.m_bDefaultToolBar = true;
      return tb;
    }

    //Inits Standard ToolBar
    internal NToolBar InitStandardToolBar()
    {
      NToolBar tb = new NToolBar( );
      ArrayList arr = GetStandardButtons( );
      foreach ( NToolBarButton item in arr )
      {
        tb.Buttons.Add( item );
      }
      tb.Text = "Standard ToolBar";
      tb.m_bDefaultToolBar = true;
      return tb;
    }		

    //Inits Layout ToolBar
    internal NToolBar InitLayoutToolBar()
    {
      NToolBar tb = new NToolBar( );
      ArrayList arr = GetLayoutButtons( );
      foreach ( NToolBarButton item in arr )
      {
        tb.Buttons.Add( item );
      }
      tb.Text = "Layout ToolBar";
      tb.m_bDefaultToolBar = true;
      return tb;
    }

    //Inits Tools ToolBar
    internal NToolBar InitToolsToolBar()
    {
      NToolBar tb = new NToolBar( );
      ArrayList arr = GetToolsButtons( );
      foreach ( NToolBarButton item in arr )
      {
        tb.Buttons.Add( item );
      }
      tb.Text = "Tools ToolBar";
      tb.m_bDefaultToolBar = true;
      return tb;
    }

    //Inits Document ToolBar
    internal NToolBar InitDocumentToolBar()
    {
      NToolBar tb = new NToolBar( );
      ArrayList arr = GetDocumentButtons( );
      foreach ( NToolBarButton item in arr )
      {
        tb.Buttons.Add( item );
      }
      tb.Text = "Document ToolBar";
      tb.m_bDefaultToolBar = true;
      return tb;
    }

    #region Get Buttons
    //GetGridButtons
    internal ArrayList GetGridButtons( )
    {
      ArrayList arr = new ArrayList( );

      // Indices 0 to 5 are read, so m_arrGridCommands needs at least six entries; the as cast
      // gives null for an entry that is not an NGridCommand.
      for ( int i = 0; i <= 5; i++ )
      {
        NToolBarButton btn = new NToolBarButton( m_Manager.m_arrGridCommands[i] as NGridCommand );
        arr.Add( btn );
      }

      NToolBarButton sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      // Index 3 falls after the third button, giving two groups of three: buttons 0-2, a
      // separator, then buttons 3-5.
      arr.Insert( 3, sep );

      return arr;
    }

    //GetStandardButtons
    internal ArrayList GetStandardButtons()
    {
      ArrayList arr = new ArrayList( );

      NToolBarButton btn;
      // The typed foreach casts every entry, so an entry that is not an NStandardCommand throws
      // InvalidCastException.
      foreach ( NStandardCommand o in m_Manager.m_arrStandardCommands )
      {
        btn = new NToolBarButton( o );
        arr.Add( btn );
      }

      NToolBarButton sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      // Each Insert shifts later items, so every index counts the separators already placed.
      // Separators at 3, 8, 11 and 14 split the commands into 0-2, 3-6, 7-8, 9-10 and the rest.
      // The last insert needs at least 11 commands, since Insert accepts an index no greater than
      // Count.
      arr.Insert( 3, sep );

      sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      arr.Insert( 8, sep );

      sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      arr.Insert( 11, sep );

      sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      arr.Insert( 14, sep );

      return arr;
    }

    //GetViewButtons
    internal ArrayList GetViewButtons()
    {
      ArrayList arr = new ArrayList( );

      foreach ( NViewCommand o in m_Manager.m_arrViewCommands )
      {
        NToolBarButton btn = new NToolBarButton( o );
        arr.Add( btn );
      }

      NToolBarButton sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      // Places a separator after the first two view commands.
      arr.Insert( 2, sep );

      return arr;
    }

    //GetLayoutButtons
    internal ArrayList GetLayoutButtons()
    {
      ArrayList arr = new ArrayList( );

      foreach ( NLayoutCommand o in m_Manager.m_arrLayoutCommands )
      {
        NToolBarButton btn = new NToolBarButton( o );
        arr.Add( btn );
      }

      NToolBarButton sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      // These indices include the separators already inserted. Separators at 2, 6, 10, 14, 19 and
      // 24 split the commands into 0-1, 2-4, 5-7, 8-10, 11-14, 15-18 and the rest, so at least 19
      // layout commands are needed.
      arr.Insert( 2, sep );

      sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      arr.Insert( 6, sep );

      sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      arr.Insert( 10, sep );

      sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      arr.Insert( 14, sep );

      sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      arr.Insert( 19, sep );

      sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      arr.Insert( 24, sep );

      return arr;
    }

    //GetToolsButtons
    internal ArrayList GetToolsButtons()
    {
      ArrayList arr = new ArrayList( );
      
      // Nine buttons are built: interactivity commands 0-4, then tools commands 0-3. The direct
      // casts throw if an entry is not a ZenlaRenCommand.
      NToolBarButton btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrInteractivityCommands[0] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrInteractivityCommands[1] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrInteractivityCommands[2] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrInteractivityCommands[3] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrInteractivityCommands[4] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrToolsCommands[0] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrToolsCommands[1] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrToolsCommands[2] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrToolsCommands[3] );
      arr.Add( btn );

      NToolBarButton sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      // Count is 9 here, so the separator lands at index 5, between the interactivity buttons and
      // the tools buttons.
      arr.Insert( arr.Count - 4, sep );

      sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      // Count is now 10, so index 8 puts this separator before the last two tools commands, giving
      // groups of 5, 2 and 2.
      arr.Insert( arr.Count - 2, sep );

      return arr;
    }

    //GetDocumentButtons
    internal ArrayList GetDocumentButtons()
    {
      ArrayList arr = new ArrayList( );

      NToolBarButton btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrDocumentCommands[0] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrDocumentCommands[1] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrDocumentCommands[2] );
      arr.Add( btn );

      NToolBarButton sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      arr.Add( sep );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrDocumentCommands[3] );
      arr.Add( btn );

      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrDocumentCommands[4] );
      arr.Add( btn );
      
      btn = new NToolBarButton( (ZenlaRenCommand) m_Manager.m_arrDocumentCommands[5] );
      arr.Add( btn );

      sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      // With seven items, index 6 places a separator before document command 5, so the bar reads
      // commands 0-2, a separator, 3-4, a separator, then 5.
      arr.Insert( arr.Count - 1, sep );

      return arr;
    }

    //GetPageButtons
    internal ArrayList GetPageButtons()
    {
      ArrayList arr = new ArrayList( );

      // Page commands 3 and 4 come first and commands 0 to 2 follow them; these entries are cast
      // to NCommand rather than ZenlaRenCommand.
      NToolBarButton btn = new NToolBarButton( (NCommand) m_Manager.m_arrPageCommands[3] );
      arr.Add( btn );

      btn = new NToolBarButton( (NCommand) m_Manager.m_arrPageCommands[4] );
      arr.Add( btn );

      NToolBarButton sep = new NToolBarButton( );
      sep.Style = NToolBarButtonStyle.Separator;
      // Count equals 2 here, so the insert appends and the separator sits between the two groups.
      arr.Insert( 2, sep );

      btn = new NToolBarButton( (NCommand) m_Manager.m_arrPageCommands[0] );
      arr.Add( btn );

      btn = new NToolBarButton( (NCommand) m_Manager.m_arrPageCommands[1] );
      arr.Add( btn );

      btn = new NToolBarButton( (NCommand) m_Manager.m_arrPageCommands[2] );
      arr.Add( btn );

      return arr;
    }
    #endregion

    //IsDefaultToolbar
    internal bool IsDefaultToolBar( NToolBar tb )
    {
      // A null toolbar counts as not default; otherwise the flag set by the Init*ToolBar methods
      // decides.
      if ( tb == null )
        return false;

      return tb.m_bDefaultToolBar;
    }

    #endregion
  }
}
