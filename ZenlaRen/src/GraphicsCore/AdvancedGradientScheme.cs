/*
 * Names the built-in advanced gradient color schemes; values count up from zero in declaration
 * order, so inserting a name shifts every later value.
 */
namespace ZenlaRen.GraphicsCore
{
	public enum AdvancedGradientScheme {
          WhiteOnBlack,
          WhiteOnRed,
          WhiteOnGreen,
          WhiteOnBlue,

          Red,
          Green,
          Blue,

          Sunset,
          NightFall1,
          NightFall2,

          Ocean1,
          Ocean2,
          Ocean3,
          Ocean4,
          
          CalmWater1,
          CalmWater2,

          Desert1,
          Desert2,

          Fire1,
          Fire2,

          Fog1,
          Fog2,

          Mahogany1,
          Mahogany2,

          /// <summary>
          /// agsClassic is an alias that shares the value of WhiteOnBlack.
          /// </summary>
          agsClassic = WhiteOnBlack,
	}
}
