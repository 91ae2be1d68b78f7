/*
 * Lists three frame kinds from zero; the ft-prefixed names are aliases of them.
 */
namespace ZenlaRen.GraphicsCore { 
    public enum FrameType {
        None, 
		Standard,
		Image,
		ftNone = None,
		ftStandard = Standard,
		ftImage = Image
    }
}
