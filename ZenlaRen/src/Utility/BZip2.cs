using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

namespace ZenlaRen.Utility
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class BZip2
	{
		public BZip2 (){
		}

		/// <summary>
		/// Decompress the <paramref name="instream">InputStream</paramref> into the given
		/// <paramref name="outstream">OutputStream</paramref> using the BZip2 algorithm
		/// </summary>
		/// <param name="instream">the InputStream to read the bzipped data from</param>
		/// <param name="outstream">the OutputStream to write the decompressed data to</param>
		public static void Decompress(Stream instream, Stream outstream)
		{
			Stream o = outstream;
			Stream i = instream;
			
			// A missing "BZ" header makes this return without writing anything. If the first byte
			// does not match, only that byte is consumed.
			if (i.ReadByte() != (int)'B' ||
				i.ReadByte() != (int)'Z')
				return;
			
			// The decoder gets the stream positioned after "BZ", since Compress writes those two
			// bytes itself.
			BZip2InputStream bzipin = new BZip2InputStream(i);
			
			int rByte = bzipin.ReadByte();
			while (rByte != -1) {
				o.WriteByte((byte)rByte);
				rByte = bzipin.ReadByte();
			}
			// Neither stream is closed here.
			o.Flush();
		}
		
		/// <summary>
		/// Compress the data in the input stream using the BZip2 algorithm to the output stream
		/// </summary>
		/// <param name="instream">the InputStream containing the raw data</param>
		/// <param name="outstream">the OutputStream where the compressed data should be written</param>
		/// <param name="blockSize">an integer between 1 and 9 where 9 means highest compression and 1 the least</param>
		public static void Compress(Stream instream, Stream outstream, int blockSize)
		{
			// The compressed bz2 stream should start with the
			// identification bytes "BZ". Write them to the output 
			// stream
			outstream.WriteByte((byte)'B');
			// Decompress reads these two bytes back before decoding.
			outstream.WriteByte((byte)'Z');
			
			Stream o = outstream;
			
			Stream i = instream;

			int rByte = i.ReadByte();
			BZip2OutputStream bzOut = new BZip2OutputStream(o, blockSize);
			while (rByte != -1) {
				bzOut.WriteByte((byte)rByte);
				rByte = i.ReadByte();
			}
			// Unlike Decompress, this closes the input stream, so the caller cannot use it
			// afterwards.
			i.Close();
			bzOut.Close();
		}
	}
}
