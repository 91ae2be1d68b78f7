/*
 * Serializable four-float vector with public fields x, y, z and t.
 */
namespace ZenlaRen.GraphicsCore
{
	using System;
	
	[Serializable()]
	public struct NVector4D
	{
        public float x;
        public float y;
        public float z;
        public float t;
	}
}
