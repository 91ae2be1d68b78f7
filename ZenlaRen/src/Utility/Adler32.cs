using System;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
	/// <summary>
	/// Computes Adler32 checksum for a stream of data. An Adler32
	/// checksum is not as reliable as a CRC32 checksum, but a lot faster to
	/// compute.
	/// <br>
	/// The specification for Adler32 may be found in RFC 1950.
	/// ZLIB Compressed Data Format Specification version 3.3)
	/// <br>
	/// <br>From that document:</br>
	/// "ADLER32 (Adler-32 checksum)
	/// This contains a checksum value of the uncompressed data
	/// (excluding any dictionary data) computed according to Adler-32
	/// algorithm. This algorithm is a 32-bit extension and improvement
	/// of the Fletcher algorithm, used in the ITU-T X.224 / ISO 8073
	/// standard.
	/// 
	/// Adler-32 is composed of two sums accumulated per byte: s1 is
	/// the sum of all bytes, s2 is the sum of all s1 values. Both sums
	/// are done modulo 65521. s1 is initialized to 1, s2 to zero.  The
	/// Adler-32 checksum is stored as s2*65536 + s1 in most-
	/// significant-byte first (network) order."
	///  
	/// "8.2. The Adler-32 algorithm
	/// 
	/// The Adler-32 algorithm is much faster than the CRC32 algorithm yet
	/// still provides an extremely low probability of undetected errors.
	/// 
	/// The modulo on unsigned long accumulators can be delayed for 5552
	/// bytes, so the modulo operation time is negligible.  If the bytes
	/// are a, b, c, the second sum is 3a + 2b + c + 3, and so is a good
	/// checksum.  It is expected that Adler32 is slower than reading the
	/// data from the disk, so it is not a performance issue, unless perhaps
	/// on large RAM disks."
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class Adler32 : IChecksum
	{
		/// <summary>
		/// largest prime smaller than 65536
		/// </summary>
		static readonly uint BASE = 65521;
	
		/// <summary>
		/// The actual checksum.
		/// </summary>
		uint checksum;
	  
		/// <summary>
		/// Returns the Adler32 data checksum computed so far.
		/// </summary>
		public long Value {
	  	  get {
	  	    // The checksum is held as uint, so Value is never negative.
	  	    return checksum;
	  	  } 
	    }
			    
	  /// <summary>
	  /// Creates a new instance of the Adler32 class.
	  /// The checksum starts off with a value of 1.
	  /// </summary>
	  public Adler32() {
	    Reset();
	  }
	  
	  /// <summary>
	  /// Resets the Adler32 checksum to the initial value.
	  /// </summary>
	  public void Reset() {
	    // This sets s1 = 1 and s2 = 0, so a checksum over empty input is 1.
	    checksum = 1; //Initialize to 1
	  }
	  
	  /// <summary>
	  /// Updates the checksum with the int bval.
	  /// </summary>
	  /// <param name = "bval">
	  /// the byte is taken as the lower 8 bits of bval
	  /// </param>
	  public void Update(int bval) {
	    //The highest 24 bits of bval are ignored.
	
		  uint s1 = checksum & 0xFFFF;
			// The lower 16 bits hold s1 and the upper 16 bits hold s2.
			uint s2 = checksum >> 16;

			// Example: from the reset value 1, byte 97 gives s1 = 98 and s2 = 98, so checksum = 98
			// * 65536 + 98 = 6422626.
			s1 = (s1 + ((uint)bval & 0xFF)) % BASE;
			s2 = (s1 + s2) % BASE;

			// Adding here equals a bitwise OR because s1 is below BASE and so fits in 16 bits.
			checksum = (s2 << 16) + s1;
	  }
	  
	  /// <summary>
	  /// Updates the checksum with the bytes taken from the array.
	  /// </summary>
	  /// <param name = "buffer">
	  /// buffer an array of bytes
	  /// </param>
	  public void Update(byte[] buffer) {
		  Update(buffer, 0, buffer.Length);
	  }
	  
	  /// <summary>
	  /// Update Adler32 data checksum based on a portion of a byte array.
	  /// </summary>
	  /// <param name = "buf">the chunk of data to add
	  /// </param>
	  /// <param name = "off">the offset to start at
	  /// </param>
	  /// <param name = "len">the length of the buffer
	  /// </param>
	  /// <seealso cref = "Update(int)">
	  /// </seealso>
	  public void Update(byte[] buf, int off, int len) {
	    if (buf == null) {
			  throw new ArgumentNullException("buf");
			}
			
			// A zero len is allowed and leaves the checksum unchanged.
			if (off < 0 || len < 0 || off + len > buf.Length) {
			  throw new ArgumentOutOfRangeException();
			}
		  
			uint s1 = checksum & 0xFFFF; 
			uint s2 = checksum >> 16;

			while (len > 0) {
				// We can defer the modulo operation:
				// s1 maximally grows from 65521 to 65521 + 255 * 3800
				// s2 maximally grows by 3800 * median(s1) = 2090079800 < 2^31
				int n = 3800;
				// The last chunk may be shorter than 3800 bytes.
				if (n > len) {
					n = len;
				}
				len -= n;
				while (--n >= 0) {
					s1 = s1 + (uint)(buf[off++] & 0xFF);
					s2 = s2 + s1;
				}
				// Both sums are reduced after every chunk, so each chunk starts below BASE and the
				// growth bound above holds.
				s1 %= BASE;
				s2 %= BASE;
			}

			checksum = (s2 << 16) | s1;
	  }
	}
}
