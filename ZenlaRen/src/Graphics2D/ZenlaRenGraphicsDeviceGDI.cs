/*
 * Extends a GDI drawing device with a set of flowchart shapes, and with factories for line-end
 * markers and link routes. InitPrimitives first lets the base device build its own primitives,
 * then creates one instance of each custom shape and binds it to this device. GetShapeFromStyle
 * maps a ShapeStyle to one of these shared instances, or to a base primitive. SetRoundRectRatio
 * changes the corner ratio on the shared rounded rectangle. The two static factories build a new
 * connector or link object on every call and need no device instance.
 */
using System.ComponentModel;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Connectors;
using ZenlaRen.Diagram.Links;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;
using ZenlaRen.Graphics2D.Shapes;

namespace ZenlaRen.Graphics2D
{
    /// <summary>
    /// The attribute only hides this type from editor code completion; it has no effect on how the
    /// device draws or behaves.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ZenlaRenGraphicsDeviceGDI : NGraphicsDeviceGDI
    {
        /// <summary>
        /// Every shape field below is null until InitPrimitives runs, and each one holds a single
        /// object that all callers share for this device.
        /// </summary>
        internal NShapeBase ShapeBase;
        internal NCard Card;
        internal NCollate Collate;
        internal NData Data;
        internal NDelay Delay;
        internal NDisplay Display;
        internal ZenlaRen.Graphics2D.Shapes.NDocument Document;
        internal NHexagon Hexagon;
        internal NHexagram Hexagram;
        internal NInternalStorage InternalStorage;
        internal NMagneticDisc MagneticDisc;
        internal NManInput ManInput;
        internal NManOperation ManOperation;
        internal NMultiDocument MultiDocument;
        internal NOctagon Octagon;
        internal NOctagram Octagram;
        internal NOffPageConnection OffPageConnection;
        internal NOr Or;
        internal NPentagon Pentagon;
        internal NPredefinedProcess PredefinedProcess;
        internal NProcessIso9000 ProcessIso9000;
        internal NPunchedTape PunchedTape;
        /// <summary>
        /// GetShapeFromStyle returns this field for RoundedRectangle, and SetRoundRectRatio reads
        /// and writes its m_fRoundRatio.
        /// </summary>
        internal NRoundedRectangle RoundRect;
        internal NSequentialAccessStorage SequentialAccessStorage;
        internal NSimpleArrow SimpleArrow;
        internal NSort Sort;
        internal NStoredData StoredData;
        internal NSumJunction SumJunction;
        internal NSunkenArrow SunkenArrow;
        internal NTermination Termination;
        internal NTransport Transport;
        internal NTriangleRectangle TriangleRectangle;

        /// <summary>
        /// The constructor builds nothing itself; the shape fields are filled only when
        /// InitPrimitives is called.
        /// </summary>
        public ZenlaRenGraphicsDeviceGDI()
        {
        }

        public override void InitPrimitives()
        {
            // Runs first so the base primitives this class hands out (Ellipse, Rectangle, Diamond,
            // Triangle, InvertedTriangle, Pentagram) exist before the custom shapes are built.
            base.InitPrimitives();

            // init custom shapes ===========
            ShapeBase = new NShapeBase(this);
            // Each shape receives this device when it is built, so a shape is bound to the device
            // instance that created it.
            Card = new NCard(this);
            Collate = new NCollate(this);
            Data = new NData(this);
            Delay = new NDelay(this);
            Display = new NDisplay(this);
            // The name is fully qualified here and on the field, so the type resolves to the shape
            // class in ZenlaRen.Graphics2D.Shapes.
            Document = new ZenlaRen.Graphics2D.Shapes.NDocument(this);
            Hexagon = new NHexagon(this);
            Hexagram = new NHexagram(this);
            InternalStorage = new NInternalStorage(this);
            MagneticDisc = new NMagneticDisc(this);
            ManInput = new NManInput(this);
            ManOperation = new NManOperation(this);
            MultiDocument = new NMultiDocument(this);
            Octagon = new NOctagon(this);
            Octagram = new NOctagram(this);
            OffPageConnection = new NOffPageConnection(this);
            Or = new NOr(this);
            Pentagon = new NPentagon(this);
            PredefinedProcess = new NPredefinedProcess(this);
            ProcessIso9000 = new NProcessIso9000(this);
            PunchedTape = new NPunchedTape(this);
            // Calling InitPrimitives again replaces every field with a new object, so shapes
            // handed out earlier still point to the old instances. This new rounded rectangle also
            // discards any ratio that was set on the previous one through SetRoundRectRatio.
            RoundRect = new NRoundedRectangle(this);
            SequentialAccessStorage = new NSequentialAccessStorage(this);
            SimpleArrow = new NSimpleArrow(this);
            Sort = new NSort(this);
            StoredData = new NStoredData(this);
            SumJunction = new NSumJunction(this);
            SunkenArrow = new NSunkenArrow(this);
            Termination = new NTermination(this);
            Transport = new NTransport(this);
            TriangleRectangle = new NTriangleRectangle(this);
        }

        /// <summary>
        /// Maps a style to the shared shape object for this device; several styles reuse one
        /// object, so a shape returned here is not owned by the caller.
        /// </summary>
        public NRotatableShape GetShapeFromStyle(ShapeStyle style)
        {
            // The lookup is a direct switch with no caching or allocation. For example,
            // ShapeStyle.Star returns the base Pentagram, while ShapeStyle.Card returns this
            // class's Card field. Before InitPrimitives has run, the custom shape fields are null,
            // so those styles also return null.
            switch (style)
            {
                // Ellipse, Rectangle, Diamond, Triangle, InvertedTriangle and Pentagram are
                // inherited from the base device rather than declared in this class.
                case ShapeStyle.Ellipse:
                    return Ellipse;
                case ShapeStyle.Rectangle:
                    return Rectangle;
                case ShapeStyle.Card:
                    return Card;
                case ShapeStyle.Collate:
                    return Collate;
                case ShapeStyle.Data:
                    return Data;
                case ShapeStyle.Delay:
                    return Delay;
                case ShapeStyle.Diamond:
                    return Diamond;
                case ShapeStyle.Display:
                    return Display;
                case ShapeStyle.Document:
                    return Document;
                // Extract and Triangle share the same upright triangle object.
                case ShapeStyle.Extract:
                    return Triangle;
                case ShapeStyle.Hexagon:
                    return Hexagon;
                case ShapeStyle.Hexagram:
                    return Hexagram;
                case ShapeStyle.InternalStorage:
                    return InternalStorage;
                case ShapeStyle.MagneticDisk:
                    return MagneticDisc;
                case ShapeStyle.ManInput:
                    return ManInput;
                case ShapeStyle.ManOperation:
                    return ManOperation;
                // Merge is drawn as the inverted triangle.
                case ShapeStyle.Merge:
                    return InvertedTriangle;
                case ShapeStyle.MultiDocument:
                    return MultiDocument;
                case ShapeStyle.Octagon:
                    return Octagon;
                case ShapeStyle.Octagram:
                    return Octagram;
                case ShapeStyle.OffPageConnection:
                    return OffPageConnection;
                case ShapeStyle.Or:
                    return Or;
                case ShapeStyle.Pentagon:
                    return Pentagon;
                case ShapeStyle.ProcessIso9000:
                    return ProcessIso9000;
                case ShapeStyle.PunchedTape:
                    return PunchedTape;
                case ShapeStyle.RoundedRectangle:
                    return RoundRect;
                case ShapeStyle.SequentialAccessStorage:
                    return SequentialAccessStorage;
                case ShapeStyle.SimpleArrow:
                    return SimpleArrow;
                case ShapeStyle.Sort:
                    return Sort;
                // Star is drawn as the base pentagram.
                case ShapeStyle.Star:
                    return Pentagram;
                case ShapeStyle.StoredData:
                    return StoredData;
                case ShapeStyle.SumJunction:
                    return SumJunction;
                case ShapeStyle.SunkenArrow:
                    return SunkenArrow;
                case ShapeStyle.Termination:
                    return Termination;
                case ShapeStyle.Transport:
                    return Transport;
                // This is the same Triangle object that Extract returns, so any state changed on
                // it shows up under both styles.
                case ShapeStyle.Triangle:
                    return Triangle;
                case ShapeStyle.TriangleRectangle:
                    return TriangleRectangle;
                // Case order does not matter in a switch, so PredefinedProcess sitting at the end
                // changes nothing about the lookup.
                case ShapeStyle.PredefinedProcess:
                    return PredefinedProcess;
                // Any style not listed here yields null, so callers must check before drawing.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Swaps in a new corner ratio for the shared rounded rectangle and returns the previous
        /// one, so a caller can set it, draw, then restore it with a second call.
        /// </summary>
        public float SetRoundRectRatio(float fRatio)
        {
            // The current value is read before it is overwritten, so the caller gets back exactly
            // what was in place. For example, if the ratio is 0.1 and this is called with 0.2, it
            // returns 0.1, and a later call with 0.1 restores the old value. Because RoundRect is
            // shared, the new ratio applies to every RoundedRectangle drawn until it is restored.
            float r = RoundRect.m_fRoundRatio;
            RoundRect.m_fRoundRatio = fRatio;
            return r;
        }

        #region Connectors Factory
        /// <summary>
        /// Builds a fresh line-end marker for each call, unlike shapes, which are shared; unlisted
        /// styles yield null.
        /// </summary>
        internal static NConnectorBase CreateConnectorImpl(ConnectorStyle style)
        {
            // The method is static, so a marker can be built without any device instance. Each
            // case allocates a new object; for example, ConnectorStyle.Losangle yields an
            // NLosangeConnector.
            switch (style)
            {
                case ConnectorStyle.Arrow:
                    return new NArrowConnector();
                case ConnectorStyle.Circle:
                    return new NCircleConnector();
                case ConnectorStyle.ClosedFork:
                    return new NClosedForkConnector();
                case ConnectorStyle.DoubleArrow:
                    return new NDoubleArrowConnector();
                case ConnectorStyle.Fork:
                    return new NForkConnector();
                case ConnectorStyle.Losangle:
                    return new NLosangeConnector();
                case ConnectorStyle.Many:
                    return new NManyConnector();
                case ConnectorStyle.ManyOptional:
                    return new NManyOptionalConnector();
                case ConnectorStyle.One:
                    return new NOneConnector();
                case ConnectorStyle.OneOptional:
                    return new NOneOptionalConnector();
                case ConnectorStyle.OneOrMany:
                    return new NOneOrManyConnector();
                case ConnectorStyle.OpenedArrow:
                    return new NOpenedArrowConnector();
                case ConnectorStyle.QuillArrow:
                    return new NQuillArrowConnector();
                case ConnectorStyle.SunkenArrow:
                    return new NSunkenArrowConnector();
                default:
                    return null;
            }
        }
        #endregion

        #region Links Factory
        /// <summary>
        /// Builds a fresh route for the link style and stamps the style on it.
        /// </summary>
        internal static NLinkBase CreateLinkImpl(LineLinkStyle style)
        {
            // l stays null unless one of the cases below assigns it, and exactly one case matches
            // any listed style.
            NLinkBase l = null;

            switch (style)
            {
                // Line, Bezier, Spline and Polyline each have a dedicated route class, so m_Style
                // only repeats what the class already implies.
                case LineLinkStyle.Line:
                    l = new NLinkSimpleLine();
                    break;
                case LineLinkStyle.Bezier:
                    l = new NLinkBezier();
                    break;
                case LineLinkStyle.Spline:
                    l = new NLinkSpline();
                    break;
                case LineLinkStyle.Polyline:
                    l = new NLinkPolyline();
                    break;
                // All styles that start horizontally share one route type, and all that start
                // vertically share another; the stored style keeps which exact segment pattern was
                // asked for.
                case LineLinkStyle.HV:
                // For example, HVH and HVHVH both produce an NLinkGenericFirstHorizontal; only the
                // m_Style assigned after the switch tells them apart.
                case LineLinkStyle.HVH:
                case LineLinkStyle.HVHV:
                case LineLinkStyle.HVHVH:
                case LineLinkStyle.HVHVHV:
                case LineLinkStyle.HVHVHVH:
                case LineLinkStyle.HVHVHVHV:
                    l = new NLinkGenericFirstHorizontal();
                    break;
                case LineLinkStyle.VH:
                // The vertical-first group mirrors the horizontal one. VH through VHVHVHVH all
                // become NLinkGenericFirstVertical and are told apart only by the stored style.
                case LineLinkStyle.VHV:
                case LineLinkStyle.VHVH:
                case LineLinkStyle.VHVHV:
                case LineLinkStyle.VHVHVH:
                case LineLinkStyle.VHVHVHV:
                case LineLinkStyle.VHVHVHVH:
                    l = new NLinkGenericFirstVertical();
                    break;
            }

            // The style is kept on the link so the generic horizontal or vertical route can tell
            // its segment count apart.
            l.m_Style = style;
            // The link returned is a new object on every call, so unlike the shapes from
            // GetShapeFromStyle, the caller can change it without affecting other links.
            return l;
        }
        #endregion
    }
}
