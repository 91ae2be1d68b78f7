using System;

namespace ZenlaRen.Diagram.WinForm
{
  #region CommandID Enum
  /// <summary>
  /// Command ids
  /// </summary>
	public enum CommandID
	{
    // Inside one value the order of the names matters: they stand sorted by value, and
    // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
    /// <summary>
    /// Invalid command id
    /// </summary>
    ID_NONE                       = 0,
    /// <summary>
    /// Create new document
    /// </summary>
    ID_NEW                        = 100,
    /// <summary>
    /// Open document
    /// </summary>
    ID_OPEN                       = 101,
    /// <summary>
    /// Save document
    /// </summary>
    ID_SAVE                       = 102,
    /// <summary>
    /// Save document as
    /// </summary>
    ID_SAVE_AS                    = 103,
		/// <summary>
		/// Print preview command
		/// </summary>
    ID_PRINT_PREVIEW              = 104,
    /// <summary>
    /// Cut objects to the clipboard
    /// </summary>
  	ID_CUT                        = 105,
    /// <summary>
    /// Copy objects to the clipboard
    /// </summary>
    ID_COPY                       = 106,
    /// <summary>
    /// Paste objects from the clipboard
    /// </summary>
    ID_PASTE                      = 107,
    DeleteSelection               = ID_DELETE,
    /// <summary>
    /// Delete objects
    /// </summary>
    ID_DELETE                     = 108,
    /// <summary>
    /// Undoes the last diagram change
    /// </summary>
    ID_UNDO                       = 109,
    /// <summary>
    /// Redoes the last diagram change
    /// </summary>
    ID_REDO                       = 110,
    /// <summary>
    /// Opens the diagram options dialog box
    /// </summary>
    ID_DIAGRAM_OPTIONS            = 111,
    ShowHideGrid                  = ID_SHOW_GRID,
		/// <summary>
		/// Show grid
		/// </summary>
    ID_SHOW_GRID                  = 200,
    /// <summary>
    /// Snap to grid
    /// </summary>
    ID_SNAP_TO_GRID               = 201,
    /// <summary>
    /// Change grid origin
    /// </summary>
    ID_GRID_ORIGIN                = 202,
    /// <summary>
    /// Change grid style
    /// </summary>
    ID_GRID_STYLE                 = 203,
    /// <summary>
    /// Change major pen color
    /// </summary>
    ID_MAJOR_PEN_COLOR            = 204,
    /// <summary>
    /// Change major pen style
    /// </summary>
    ID_MAJOR_PEN_STYLE            = 205,
    /// <summary>
    /// Change vert stripes
    /// </summary>
    ID_GRID_VERT_STRIPES           = 206,
    /// <summary>
    /// Change horz stripes
    /// </summary>
    ID_GRID_HORZ_STRIPES           = 207,
    /// <summary>
    /// The ids come in blocks of one hundred per area: 100s file and clipboard, 200s grid, 300s
    /// layout, 400s view, 500s visual object, 600s interactivity, 700s tools, 800s page, 900s help,
    /// 1000s document. A new id belongs in its area's block and must not reuse a value. ID_NONE (0)
    /// marks an invalid id.
    /// </summary>
    ID_GRID_MAJOR_LINEPROPS       = 208,
    /// <summary>
    /// Major and minor grid line properties continue the grid block directly after the stripe ids.
    /// </summary>
    ID_GRID_MINOR_LINEPROPS       = 209,
    /// <summary>
    /// Align Lefts
    /// </summary>
    ID_ALIGN_LEFTS                = 300,
    /// <summary>
    /// Align Centers
    /// </summary>
    ID_ALIGN_CENTERS              = 301,
    /// <summary>
    /// Align Tops
    /// </summary>
    ID_ALIGN_TOPS                 = 302,
    /// <summary>
    ///Align Middles
    /// </summary>
    ID_ALIGN_MIDDLES              = 303,
    /// <summary>
    /// Align Rights
    /// </summary>
    ID_ALIGN_RIGHTS               = 304,
    /// <summary>
    /// Align Bottoms
    /// </summary>
    ID_ALIGN_BOTTOMS              = 305,
    /// <summary>
    /// Make the width of two controls the same.
    /// </summary>
    ID_MAKE_SAME_WIDTH            = 306,
    /// <summary>
    /// Make the height of two controls the same.
    /// </summary>
    ID_MAKE_SAME_HEIGHT           = 307,
    /// <summary>
    /// Make the size of two controls the same.
    /// </summary>
    ID_MAKE_SAME_SIZE             = 308,
    /// <summary>
    /// Create equal horizontal spacing horizontal between 3 or more controls.
    /// </summary>
    ID_EQUAL_HORIZONTAL_SPACING   = 309,
    /// <summary>
    /// Increase the horizontal spacing horizontal between 3 or more controls.
    /// </summary>
    ID_INCREASE_HORIZONTAL_SPACING= 310,
    /// <summary>
    /// Decrease the horizontal spacing horizontal between 3 or more controls.
    /// </summary>
    ID_DECREASE_HORIZONTAL_SPACING= 311,
    /// <summary>
    /// Remove the horizontal spacing horizontal between 3 or more controls.
    /// </summary>
    ID_REMOVE_HORIZONTAL_SPACING  = 312,
    /// <summary>
    /// Create equal vertical spacing vertical between 3 or more controls.
    /// </summary>
    ID_EQUAL_VERTICAL_SPACING     = 313,
    /// <summary>
    /// Increase the vertical spacing vertical between 3 or more controls.
    /// </summary>
    ID_INCREASE_VERTICAL_SPACING  = 314,
    /// <summary>
    /// Decrease the vertical spacing vertical between 3 or more controls.
    /// </summary>
    ID_DECREASE_VERTICAL_SPACING  = 315,
    /// <summary>
    /// Remove the vertical spacing vertical between 3 or more controls.
    /// </summary>
    ID_REMOVE_VERTICAL_SPACING    = 316,
    /// <summary>
    /// Center the selected controls horizontally.
    /// </summary>
    ID_CENTER_HORIZONTALLY        = 317,
    /// <summary>
    /// Center the selected controls vertically.
    /// </summary>
    ID_CENTER_VERTICALLY          = 318,
    /// <summary>
    /// Aligns the selected controls to the grid.
    /// </summary>
    ID_ALIGN_TO_GRID              = 319,
    /// <summary>
    /// Sizes the selected controls to the grid.
    /// </summary>
    ID_SIZE_TO_GRID               = 320,

    // Other names of the commands above, as the commands and the program use them.
    ID_ZOOM_FACTOR                = ID_ZOOM,
    /// <summary>
    /// Choose zoom percent
    /// </summary>
    ID_ZOOM                       = 400,
    /// <summary>
    /// Zoom in
    /// </summary>
    ID_ZOOM_IN                    = 401,
    ZoomPlus                      = ID_ZOOM_IN,
    /// <summary>
    /// Zoom out
    /// </summary>
    ID_ZOOM_OUT                   = 402,
    ZoomMinus                     = ID_ZOOM_OUT,
    /// <summary>
    /// Toggle view rulers
    /// </summary>
    ID_VIEW_RULERS                = 403,
    ID_VIEW_STATUS_BAR            = ID_VIEW_STATUSBAR,
    /// <summary>
    /// Toggle view statusbar
    /// </summary>
    ID_VIEW_STATUSBAR             = 404,
    /// <summary>
    /// View in Normal mode
    /// </summary>
    ID_VIEW_NORMAL                = 405,
    /// <summary>
    /// View in Page mode
    /// </summary>
    ID_VIEW_PAGE                  = 406,
    /// <summary>
    /// Zoom to 100 percent
    /// </summary>
    ID_ZOOM_ACTUAL                = 407,
    ZoomActual                    = ID_ZOOM_ACTUAL,
    ZoomToFit                     = ID_ZOOM_TO_FIT,
    /// <summary>
    /// Zoom so that the document fits the window
    /// </summary>
    ID_ZOOM_TO_FIT                = 408,
    /// <summary>
    /// Zoom so that the selected objects fill the window
    /// </summary>
    ID_ZOOM_TO_RECT               = 409,
    ZoomToRect                    = ID_ZOOM_TO_RECT,
    /// <summary>
    /// Shape style command
    /// </summary>
    ID_SHAPE_STYLE                = 500,
    /// <summary>
    /// Link style command
    /// </summary>
    ID_LINK_STYLE                 = 501,
    /// <summary>
    /// Connector style command
    /// </summary>
    ID_CONNECTOR_STYLE            = 502,
    /// <summary>
    /// Brings the selected visual objects to the the front of the visual tree.
    /// </summary>
    ID_BRING_TO_FRONT             = 503,
    /// <summary>
    /// Brings the selected visual objects to the back of the visual tree.
    /// </summary>
    ID_SEND_TO_BACK               = 504,
    /// <summary>
    /// PropertyBrowser command
    /// </summary>
    ID_PROPERTIES                 = 505,
    /// <summary>
    /// Reroute the selected links
    /// </summary>
    ID_REROUTE                    = 506,
    /// <summary>
    /// Reverse the selected connector
    /// </summary>
    ID_REVERSE                    = 507,
    /// <summary>
    /// Rotation
    /// </summary>
    ID_ROTATION                   = 508,
    /// <summary>
    /// Fill Effect
    /// </summary>
    ID_FILL_EFFECT                = 509,
    FillColorDialog               = ID_FILL_EFFECT,
    /// <summary>
    /// Line Properties
    /// </summary>
    ID_LINE_PROPERTIES            = 510,
    LineColorDialog               = ID_LINE_PROPERTIES,
    /// <summary>
    /// Shadow
    /// </summary>
    ID_SHADOW                     = 511,
    /// <summary>
    /// Create a shape interactivity mode
    /// </summary>
    ID_CREATE_SHAPE               = 600,
    /// <summary>
    /// Create a link interactivity mode
    /// </summary>
    ID_CREATE_LINK                = 601,
    /// <summary>
    /// Create a select interactivity mode
    /// </summary>
    ID_SELECT                     = 602,
    /// <summary>
    /// Create a move resize interactivity mode
    /// </summary>
    ID_MOVE_RESIZE                = 603,
		/// <summary>
		/// Create a create shape link interactivity mode
		/// </summary>
    ID_CREATE_SHAPE_LINK          = 604,
    ID_CREATE_FLOW_DIAGRAM        = ID_CREATE_SHAPE_LINK,
		/// <summary>
		/// Create a move resize select interactivity mode
		/// </summary>
    ID_MOVE_RESIZE_SELECT         = 605,
    /// <summary>
    /// Create a create select all interactivity mode
    /// </summary>
    ID_SELECT_ALL                 = 606,
    /// <summary>
    /// Create a flow interactivity mode
    /// </summary>
    ID_CREATE_FLOW                = 607,
    /// <summary>
    /// Apply a tree layout.
    /// </summary>
    ID_APPLY_TREELAYOUT           = 700,
    ID_TREE_LAYOUT                = ID_APPLY_TREELAYOUT,
    /// <summary>
    /// Apply a direct layout.
    /// </summary>
    ID_APPLY_DIRECTLAYOUT         = 701,
    ID_DIRECT_LAYOUT              = ID_APPLY_DIRECTLAYOUT,
    ID_WIZARD                     = ID_SHOW_WIZARD,
    /// <summary>
    /// Shows the diagram wizard
    /// </summary>
    ID_SHOW_WIZARD                = 702,
    ID_IMAGE_EXPORT               = ID_EXPORT_IMAGE,
    /// <summary>
    /// Export the diagram to an image
    /// </summary>
    ID_EXPORT_IMAGE                = 703,
    /// <summary>
    /// Document Page Mode
    /// </summary>
    ID_PAGE_MODE                  = 800,
    /// <summary>
    /// Document Fit Strategy
    /// </summary>
    ID_FIT_STRATEGY               = 801,
    /// <summary>
    /// Document Alignment
    /// </summary>
    ID_DOCUMENT_ALIGN             = 802,
    /// <summary>
    /// Page Fill Effect
    /// </summary>
    ID_PAGE_FILLEFFECT            = 803,
    /// <summary>
    /// Page Line Props
    /// </summary>
    ID_PAGE_LINEPROPS             = 804,
    /// <summary>
    /// Invokes the online help contents
    /// </summary>
    ID_HELP_CONTENTS              = 900,
    /// <summary>
    /// Invokes the online help index
    /// </summary>
    ID_HELP_INDEX                 = 901,
    /// <summary>
    /// Invokes the online help search
    /// </summary>
    ID_HELP_SEARCH                = 902,
    /// <summary>
    /// Invokes the about box
    /// </summary>
    ID_HELP_ABOUT                 = 903,
    /// <summary>
    /// Diagram AutoBounds Custom command id
    /// </summary>
    ID_DOCUMENT_AUTOBOUNDS_CUSTOM = 1000,
    /// <summary>
    /// Diagram AutoBounds Exact command id
    /// </summary>
    ID_DOCUMENT_AUTOBOUNDS_EXACT  = 1001,
    /// <summary>
    /// Diagram AutoBounds Margin command id
    /// </summary>
    ID_DOCUMENT_AUTOBOUNDS_INFLATE= 1002,
    /// <summary>
    /// Diagram Background command id
    /// </summary>
    ID_DOCUMENT_BACKGROUND        = 1003,
    /// <summary>
    /// Document Nodes Outside command id
    /// </summary>
    ID_DOCUMENT_NODES_OUTSIDE     = 1004,
    /// <summary>
    /// Document Links Outside command id
    /// </summary>
    ID_DOCUMENT_LINKS_OUTSIDE     = 1005
	}
  #endregion

  #region CommandRange Enum
	/// <summary>
	/// Command ranges
	/// </summary>
  internal enum CommandRange
	{
		/// <summary>
		/// Standard range
		/// </summary>
    Standard          = 0,
    /// <summary>
    /// Grid range
    /// </summary>
    Grid              = 1,
		/// <summary>
		/// Layout range
		/// </summary>
    Layout            = 2,
    /// <summary>
    /// View range
    /// </summary>
    View              = 3,
		/// <summary>
		/// Visual object range
		/// </summary>
    VisualObject      = 4,
    /// <summary>
    /// Interactivity range
    /// </summary>
    Interactivity     = 5,
		/// <summary>
		/// Tools range
		/// </summary>
    Tools             = 6,
    /// <summary>
    /// Document page range
    /// </summary>
    Page             = 7,
		/// <summary>
		/// Help range
		/// </summary>
    Help              = 8,
    /// <summary>
    /// Document command range
    /// </summary>
    Document          = 9,
	}
  #endregion
}
