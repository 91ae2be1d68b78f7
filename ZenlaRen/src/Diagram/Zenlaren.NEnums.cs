using System;
using System.ComponentModel;

namespace ZenlaRen.Diagram
{
	/// <summary> How to alter object appearance. Note that this will affect the whole document</summary>
	public enum ObjectAppearanceChange
	{
		/// <summary> No behavior adjustement</summary>
		None,
		/// <summary> All new insert objects will use 3D borders</summary>
		Border,
		/// <summary> All new insert objects will use fill effect</summary>
		FillEffect,
		/// <summary> All new insert objects will use 3D borders and fill effect</summary>
		Appearance
	}


	/// <summary> Kind of bridges to draw</summary>
	public enum BridgeStyle
	{
		/// <summary> no bridges are drawn</summary>
		None,
		/// <summary> classical bridge</summary>
		Arc,
		/// <summary> roof bridge</summary>
		Roof,
		/// <summary> SemiReactangle bridge</summary>
		SemiRectangle,
		/// <summary> Break in the line</summary>
		Break,
		/// <summary> Same as None</summary>
		NoBridge = None
	}

	/// <summary> Interactivity operation</summary>
	public enum InteractivityOperation
	{
		// Inside one value the order of the names matters: Enum.ToString (on Mono a binary search over
		// the names sorted by value) gives None to CreateFlow in this order.
		/// <summary> No operation: the document can only be viewed</summary>
		Readonly = None,
		/// <summary> No operation</summary>
		None = 0,
		/// <summary> Same as Selector</summary>
		Selection = Selector,
		/// <summary> selection by area</summary>
		Selector = 1,
		/// <summary> Same as Pointer: select, move and resize</summary>
		Standard = Pointer,
		/// <summary> Selection by object</summary>
		Pointer = 2,
		/// <summary> Same as CreateShapes</summary>
		Shape = CreateShapes,
		/// <summary> Shape creation</summary>
		CreateShapes = 3,
		/// <summary> Same as CreateLinks</summary>
		Link = CreateLinks,
		/// <summary> Same as CreateLinks</summary>
		InsertLink = CreateLinks,
		/// <summary> Link creation</summary>
		CreateLinks = 4,
		/// <summary> Same as CreateFlowDiagram</summary>
		FlowDiagram = CreateFlowDiagram,
		/// <summary> FlowDiagram creation</summary>
		CreateFlowDiagram = 5,
		/// <summary> Flow creation</summary>
		CreateFlow,
		/// <summary> Same as CreateShapes</summary>
		InsertShape = CreateShapes,
		/// <summary> Same as CreateFlow</summary>
		Flow = CreateFlow
	}

	/// <summary>Trackers color and appearance styles</summary>
	public enum TrackersStyle
	{		
		/// <summary>Puts white trackers on a graphic with a bright background like white or yellow for example.</summary>
		SlimGreen,		
		/// <summary>Puts dark trackers on a graphic with a regular background like gray or light blue for example.</summary>
		HatchedWhite
	}

	/// <summary> Kind of gripper </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum GripperStyle {	Rectangle, Diamond, RectanglePlus };

	/// <summary> How to document bouds work</summary>
	public enum DocumentBoundsMode
	{
		/// <summary>User has control of all setting via DocumentBounds property</summary>
		Custom,
		/// <summary>Document bounds are computed by visible objects</summary>
		Inflate,
		/// <summary>Document bounds are exactly shape union rect, default</summary>
		Exact,
		/// <summary>Same as Inflate</summary>
		Automatic = Inflate,
		/// <summary>Same as Custom</summary>
		FixedSize = Custom,
		/// <summary>Same as Inflate</summary>
		Resizable = Inflate
	};

	/// <summary> Rendering subpass, currently used by RectIAdaptable</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum RenderPass
	{
		/// <summary> RenderPass, normal drawing pass</summary>
		Appearance,
		/// <summary> RenderPass, shadow drawing pass</summary>
		Shadow	
	};


	/// <summary> Connector styles</summary>
	public enum ConnectorStyle
	{
		/// <summary> None</summary>
		None,
		/// <summary> Arrow</summary>
		Arrow,
		/// <summary> Circle</summary>
		Circle,
		/// <summary> ClosedFork</summary>
		ClosedFork,
		/// <summary> DoubleArrow</summary>
		DoubleArrow,
		/// <summary> Fork</summary>
		Fork,
		/// <summary> Losange</summary>
		Losangle,
		/// <summary> Many</summary>
		Many,
		/// <summary> ManyOptional</summary>
		ManyOptional,
		/// <summary> One</summary>
		One,
		/// <summary> OneOptional</summary>
		OneOptional,
		/// <summary> OneOrMany</summary>
		OneOrMany,
		/// <summary> OpenedArrow</summary>
		OpenedArrow,
		/// <summary> QuillArrow</summary>
		QuillArrow,
		/// <summary> SunkenArrow</summary>
		SunkenArrow,
		/// <summary> Plain directed line; not offered in the connector menu</summary>
		DirectedLine
	};

	/// <summary> Shape styles </summary>
	public enum ShapeStyle
	{
			/// <summary> Rectangle</summary>
			Rectangle, 
			/// <summary> Ellipse</summary>
			Ellipse, 
			/// <summary> Rounded rectangle</summary>
			RoundedRectangle, 
			/// <summary> Triangle</summary>
			Triangle, 
			/// <summary> Diamond</summary>
			Diamond, 
			/// <summary> Pentagon</summary>
			Pentagon, 
			/// <summary> Hexagon</summary>
			Hexagon, 
			/// <summary> Octagon</summary>
			Octagon, 
			/// <summary> Star</summary>
			Star, 
			/// <summary> Hexagram</summary>
			Hexagram, 
			/// <summary> Octagram</summary>
			Octagram, 
			/// <summary> Document</summary>
			Document, 
			/// <summary> Data</summary>
			Data, 
			/// <summary> Predefined process</summary>
			PredefinedProcess, 
			/// <summary> Stored data</summary>
			StoredData, 
			/// <summary> Internal storage</summary>
			InternalStorage, 
			/// <summary> Sequential access storage</summary>
			SequentialAccessStorage, 
			/// <summary> Man input</summary>
			ManInput, 
			/// <summary> Card</summary>
			Card, 
			/// <summary> Punched tape</summary>
			PunchedTape,
			/// <summary> Display</summary>
			Display, 
			/// <summary> Man operation</summary>
			ManOperation, 
			/// <summary> Termination</summary>
			Termination, 
			/// <summary> Multi document</summary>
			MultiDocument, 
			/// <summary> Off page connection</summary>
			OffPageConnection,
			/// <summary> Magnetic disk</summary>
			MagneticDisk, 
			/// <summary> Transport</summary>
			Transport, 
			/// <summary> Sum junction</summary>
			SumJunction, 
			/// <summary> Or</summary>
			Or, 
			/// <summary> Collate</summary>
			Collate, 
			/// <summary> Sort</summary>
			Sort, 
			/// <summary> Extract</summary>
			Extract, 
			/// <summary> Merge</summary>
			Merge, 
			/// <summary> Delay</summary>
			Delay, 
			/// <summary> Proccess Iso9000</summary>
			ProcessIso9000,
			/// <summary> Triangle Rectangle</summary>
			TriangleRectangle,
			/// <summary> SimpleArrow</summary>
			SimpleArrow, 
			/// <summary> SunkenArrow</summary>
			SunkenArrow
	};

	/// <summary> Text alignment flags, used internally for placing texts inside rects</summary>
	internal enum TextAlignment
	{
		/// <summary>BottomCenter</summary>
		BottomCenter,
		/// <summary> BottomLeft</summary>
		BottomLeft,
		/// <summary> BottomRight</summary>
		BottomRight,
		/// <summary> MiddleCenter</summary>
		MiddleCenter,
		/// <summary> MiddleLeft</summary>
		MiddleLeft,
		/// <summary> MiddleRight</summary>
		MiddleRight,
		/// <summary> TopCenter</summary>
		TopCenter,
		/// <summary> TopLeft</summary>
		TopLeft,
		/// <summary> TopRight</summary>
		TopRight
	};

	/// <summary> Users clipboard's operations modes</summary>
	public enum ClipboardPastePositionMode
	{		
		/// <summary> When the user paste objects into a document, the objects
		/// are moved to relative position to the source top-left rect. This
		/// mode allows pasting objects between documents. This mode is the default mode.</summary>
		TranslateAlways,
		/// <summary> When user pastes objects into the same document the objects
		/// are moved to a positon relative to the source top-left rect. When user
		/// pastes objects into a diferent document nothing is done. This mode allows
		/// for paste operations into a different document keeping the same relative position
		/// to the source objects </summary>
		TranslateInSameDocument,
		/// <summary> When user pastes object into a document the objects are
		/// moved to the center of the destination document's diplay rectangle</summary>
		PositionInDocumentCenter
	};


	/// <summary> Render modes, by different purposes like preview or print</summary>
	internal enum ImageRenderMode
	{
		/// <summary> When we need a bmp to draw on a window</summary>
		Normal,
		/// <summary> When we need a bmp for previeing document</summary>
		Preview,		
		/// <summary> When we need a bmp for printing document. When this mode is active
		/// and during the old Imageing DLLs we draw the bridges as Arcs and everything else
		/// as normal mode</summary>
		Print
	};


	/// <summary> How the exported document draws its content.</summary>
	public enum ExportedDocumentContent
	{
		// Inside one value the order of the names matters: Enum.ToString (on Mono a binary search over
		// the names sorted by value) gives EntireDocument in this order.
		/// <summary> Same as EntireDocument</summary>
		AllObjects = EntireDocument,
		/// <summary> Render whole document</summary>
		EntireDocument = 0,
		/// <summary> Render only selected objects</summary>
		SelectedObjects,
		/// <summary> Render the custom rectangle setted by the user</summary>
		CustomRectangle
	};


	/// <summary> The current windows framework used</summary>
	public enum WindowsFormsType
	{
		/// <summary> Default</summary>
		WinForms,
		/// <summary> The web forms</summary>
		WebForms
	};


	/// <summary> possible grid draw styles</summary>
	public enum GridStyle
	{
		// Inside one value the order of the names matters: Enum.ToString (on Mono a binary search over
		// the names sorted by value) gives MajorLines to InterlacedVertically in this order.
		/// <summary>MajorLines</summary>
		MajorLines,
		/// <summary> MajorDots</summary>
		MajorDots,
		/// <summary> MajorMinorLines</summary>
		MajorMinorLines,
		/// <summary> Interlaced</summary>
		Interlaced,
		/// <summary> Same as InterlacedHorizontally</summary>
		InterlacedHor = InterlacedHorizontally,
		/// <summary> Same as InterlacedHorizontally</summary>
		InterlacedHorizontal = InterlacedHorizontally,
		/// <summary> InterlacedHorizontally</summary>
		InterlacedHorizontally = 4,
		/// <summary> Same as InterlacedVertically</summary>
		InterlacedVer = InterlacedVertically,
		/// <summary> InterlacedVertically</summary>
		InterlacedVertically = 5,
		/// <summary> Same as MajorLines</summary>
		Lines = MajorLines,
		/// <summary> Same as MajorMinorLines</summary>
		LinesMinor = MajorMinorLines,
		/// <summary> Same as MajorDots</summary>
		Dots = MajorDots,
		/// <summary> Same as InterlacedVertically</summary>
		InterlacedVertical = InterlacedVertically
	};


	/// <summary> Shape rotation</summary>
	public enum ShapeRotation
	{
		// Inside one value the order of the names matters: they stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
		/// <summary> Same as Deg0</summary>
		Rotate0 = Deg0,
		/// <summary>zero degrees</summary>
		Deg0 = 0,
		/// <summary> Same as Deg90</summary>
		Rotate90 = Deg90,
		/// <summary> 90 degrees</summary>
		Deg90 = 1,
		/// <summary> Same as Deg180</summary>
		Rotate180 = Deg180,
		/// <summary> 180 degrees</summary>
		Deg180 = 2,
		/// <summary> 270 degrees</summary>
		Deg270,
		/// <summary> Same as Deg270</summary>
		Rotate270 = Deg270
	};

	/// <summary> Recognized mouse events</summary>
	internal enum RecognizedMouseEvent
	{
		/// <summary>left button mouse down</summary>
		LeftMouseDown	 = 0 ,
		/// <summary>left button mouse double click</summary>
		LeftMouseDoubleClick = 1, 
		/// <summary>left button mouse up</summary>
		LeftMouseUp		 = 2 ,
		/// <summary>right button mouse down</summary>
		RightMouseDown	 = 3 ,
		/// <summary>right button mouse up</summary>
		RightMouseUp	 = 4 ,
		/// <summary> Mouse move with at least one button down</summary>
		MouseDrag		 = 5 
	}

	/// <summary> View styles</summary>
	public enum ViewStyle
	{
		// Inside one value the order of the names matters: Enum.ToString (on Mono a binary search over
		// the names sorted by value) gives Normal and Page in this order.
		/// <summary>Same as Normal</summary>
		Canvas = Normal,
		/// <summary>Normal view, infinite drawing area</summary>
		Normal = 0, 
		/// <summary>Page viwe, Drawing is limited by document's pages</summary>
		Page,
		/// <summary>Same as Normal</summary>
		Edit = Normal
	};

	/// <summary> Style of the page drawing when zoom to fit</summary>
	public enum PageMode
	{
		/// <summary>Normal</summary>
		Normal, 
		/// <summary>No gaps, white spaces around the document page</summary>
		StretchToWindow,
		/// <summary>no gap between pages</summary>
		FitInWindow,
		/// <summary>Same as Normal</summary>
		StepBuilder = Normal,
		/// <summary>Same as StretchToWindow</summary>
		PageBuilder = StretchToWindow,
		/// <summary>Same as FitInWindow</summary>
		Infinite = FitInWindow
	}


	/// <summary> Choose the type of fit strategy to use when fitting links</summary>
	public enum FitStrategy
	{
		// Inside one value the order of the names matters: Enum.ToString (on Mono a binary search over
		// the names sorted by value) gives Stretch, Fit, Exact and None in this order.
		/// <summary> Same as Stretch</summary>
		Border = Stretch,
		/// <summary> The object will grow or shry to fit inside host (Keeps aspect ratio)</summary>
		Stretch = 0, 
		/// <summary> Same as Fit</summary>
		Width = Fit,
		/// <summary> The object will not change its size but will be placed to fit inside host </summary>
		Fit = 1,
		/// <summary> Same as Exact</summary>
		Height = Exact,
		/// <summary> The object will change size and shape to fit inside host</summary>
		Exact = 2,
		/// <summary> No fitting: the document fills the page margins as it is</summary>
		None
	};

	/// <summary> Allowed visual object mask</summary>	
	public enum VisualObjectMask
	{
		/// <summary> like nothing</summary>
		None = 0, 
		/// <summary> like everything</summary>
		All = 1, 
		/// <summary> Accpta nodes</summary>
		Node = 2, 
		/// <summary> Accepts links</summary>
		Link = 4, 
		/// <summary> Accepts connectors</summary>
		Connector = 8,
		/// <summary> Same as Node</summary>
		Nodes = Node,
		/// <summary> Same as Node</summary>
		NNode = Node,
		/// <summary> Same as Link</summary>
		NLink = Link,
		/// <summary> The diagram has no label objects; its third selectable kind is the connector</summary>
		NLabel = Connector,
		/// <summary> Nodes and links</summary>
		Nodes_Links = Node | Link,
		/// <summary> Links and nodes, the diagram's top-level objects (it has no annotations; a selected link's connectors are its end handles)</summary>
		LinkOrNodeOrAnnotation = Node | Link
	}

	/// <summary> Kinds of objects a hit test must report</summary>
	internal enum HitInfoRequirements
	{
		/// <summary> Nothing</summary>
		None = 0,
		/// <summary> Nodes</summary>
		Node = 1,
		/// <summary> Links</summary>
		Link = 2,
		/// <summary> Connectors</summary>
		Connector = 4,
		/// <summary> Objects</summary>
		Object = 8,
		/// <summary> Trackers</summary>
		Tracker = 16
	}

	/// <summary> How drawing is done</summary>
	internal enum PaintStyle
	{
		/// <summary> Normal drawing</summary>
		Normal,
		/// <summary> Reversible drawing</summary>
		Reversible
	}

	/// <summary> Route style of HV links</summary>
	internal enum HVLinkRouteStyle
	{
		/// <summary> Default</summary>
		Default,
		/// <summary> Same as Default: the first route found</summary>
		Fastest = Default
	}

	/// <summary>
	/// Line Link render style. Used only when Line link mode is BidirectionalLine
	/// </summary>
	public enum LineLinkStyle
	{
		// The aliases are the route names the program's link style menu uses. Each stands for
		// the style whose link class draws that route: a straight or diagonal line is Line
		// (NLinkSimpleLine), a curve is Bezier (NLinkBezier), routes that start horizontally or
		// vertically are the HV.../VH... styles (NLinkGenericFirstHorizontal/Vertical), and routes
		// with free or diagonal bends, or a stored point list, are Polyline (NLinkPolyline).
		// Inside one value the order of the names matters: the names stand sorted by value, and
		// Enum.ToString (on Mono a binary search over them) gives Line, Bezier, Polyline, VH, HV,
		// VHV ... in this order.
		/// <summary> Same as Line</summary>
		Straight = Line,
		/// <summary> A Straight line</summary>
		Line = 0,
		/// <summary> Same as Line</summary>
		Diagonal = Line,
		/// <summary> Draw with bezier curve </summary>
		Bezier,
		/// <summary> Same as Bezier</summary>
		Curved = Bezier,
		/// <summary> Draw with cardinal spline</summary>
		Spline,
		/// <summary> Same as Polyline</summary>
		OrthogonalDiagonal = Polyline,
		/// <summary> Same as Polyline</summary>
		DiagonalHorizontalVertical = Polyline,
		/// <summary>A polyline</summary>
		Polyline = 3,
		/// <summary> Same as Polyline</summary>
		DiagonalVerticalHorizontal = Polyline,
		/// <summary> Same as Polyline</summary>
		HorizontalDiagonal = Polyline,
		/// <summary> Same as Polyline</summary>
		VerticalDiagonal = Polyline,
		/// <summary> Same as Polyline: the stored points are kept</summary>
		StoredRoute = Polyline,
		/// <summary> Same as VH</summary>
		VerticalHorizontal = VH,
		/// <summary>Vertical Horizontal stilo with one inflection point</summary>
		VH = 4,
		/// <summary> Same as HV: one bend</summary>
		RectLStyle = HV,
		/// <summary> Same as HV</summary>
		HorizontalVertical = HV,
		/// <summary>Horizontal Vertical stilo with one inflection point</summary>
		HV = 5,
		/// <summary> Same as VHV</summary>
		RectTStyle = VHV,
		/// <summary>Vertical Horizontal Vertical stilo with two inflection points</summary>
		VHV = 6,
		/// <summary> Same as VHV: leaves and enters vertically</summary>
		Vertical = VHV,
		/// <summary>Horizontal Vertical Horizontal stilo with two inflection points</summary>
		HVH,
		/// <summary> Same as HVH</summary>
		Orthogonal = HVH,
		/// <summary> Same as HVH: leaves and enters horizontally</summary>
		Horizontal = HVH,
		/// <summary>Vertical Horizontal Vertical Horizontal stilo with three inflection points</summary>
		VHVH,
		/// <summary> Same as VHVH</summary>
		VerticalStyle = VHVH,
		/// <summary>Horizontal Vertical Horizontal Vertical stilo with three inflection points</summary>
		HVHV,
		/// <summary> Same as HVHV</summary>
		HorizontalStyle = HVHV,
		/// <summary>Vertical Horizontal Vertical Horizontal Vertical stilo with four inflection points</summary>
		VHVHV,
		/// <summary>Horizontal Vertical Horizontal Vertical Horizontal stilo with four inflection points</summary>
		HVHVH,
		/// <summary>Vertical Horizontal Vertical Horizontal Vertical Horizontal stilo with five inflection points</summary>
		VHVHVH,
		/// <summary>Horizontal Vertical Horizontal Vertical Horizontal Vertical stilo with five inflection points</summary>
		HVHVHV,
		/// <summary>Vertical Horizontal Vertical Horizontal Vertical Horizontal Vertical stilo with six inflection points</summary>
		VHVHVHV,
		/// <summary>Horizontal Vertical Horizontal Vertical Horizontal Vertical Horizontal stilo with six inflection points</summary>
		HVHVHVH,
		/// <summary>Vertical Horizontal Vertical Horizontal Vertical Horizontal Vertical Horizontal stilo with seven inflection points</summary>
		VHVHVHVH,
		/// <summary>Horizontal Vertical Horizontal Vertical Horizontal Vertical Horizontal Vertical stilo with seven inflection points</summary>
		HVHVHVHV
	};

	/// <summary> Position for text related to a link</summary>
	public enum LineTextPosition
	{
		/// <summary> First segment</summary>
		FirstSegment,
		/// <summary> Middle Segment</summary>
		MiddleSegment,
		/// <summary> Last segment</summary>
		LastSegment,		
		/// <summary> A specific offset from Point Start</summary>
		OffsetStart,
		/// <summary> A specific offset from Point End</summary>
		OffsetEnd
	};
}
