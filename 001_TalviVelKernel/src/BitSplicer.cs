/*
 * Rearranges a file's bytes in place by interleaving bits. SpliceDataFile splits the content into
 * a first and a second half and writes their bits alternately. UnSpliceDataFile separates the bits
 * again and puts the halves back. Both read the whole file into memory, transform it, and replace
 * the file through WriteFileContent. When the length is odd, the last byte of the second half is
 * not interleaved and stays at the end.
 */
namespace TalviVel.Kernel
{
	using System;
	using System.IO;
	using System.Collections;

	public class BitSplicer 
	{
		public BitSplicer()
		{
		}

		public void SpliceDataFile(string fileName)
		{
			byte[] buffer = null;
			byte[] lhsContent = null;
			byte[] rhsContent = null;

			BitArray lhs = null;
			BitArray rhs = null;
			BitArray both = null;

			int i = 0;
			int rhsLen = 0;
			int lhsLen = 0;
			int bufferLen = 0;
			int bothIndex = 0;

			buffer = LoadFileContent(fileName);
			if (buffer != null) 
			{
				bufferLen = buffer.Length;
				// Example with 5 bytes: lhsLen is 2 and rhsLen is 3. The loop interleaves 16 bits
				// from each half into 32 bits, which is 4 bytes, and the fifth byte is carried
				// over unchanged.
				lhsLen = buffer.Length / 2;
				rhsLen = bufferLen - lhsLen;
			
				lhsContent = new byte[lhsLen];
				rhsContent = new byte[rhsLen];

				Array.Copy(buffer, 0, lhsContent, 0, lhsLen);
				Array.Copy(buffer, lhsLen, rhsContent, 0, rhsLen);

				// convert to bit arrays
				lhs = new BitArray(lhsContent);
				rhs = new BitArray(rhsContent);
				// Sized for the whole file, but the loop fills only the first 2 × lhsLen × 8 bits;
				// the rest stay false.
				both = new BitArray(bufferLen * 8);
				
				// total bits to either is the length of original / 2
				for (i = 0; i < (lhsLen * 8); i++) 
				{
					// Bit i of the first half goes to even position 2i and the matching bit of the
					// second half to odd position 2i + 1.
					both[bothIndex] = lhs[i];
					both[bothIndex + 1] = rhs[i];

					bothIndex += 2;
				}

				// clear buffer
				Array.Clear(buffer, 0, buffer.Length);

				// copy the spliced bits into the buffer
				both.CopyTo(buffer, 0);
				// CopyTo wrote zeros into the last byte, so for odd lengths the unspliced final
				// byte of the second half is put back here.
				if (rhsLen > lhsLen)
				{
					buffer[bufferLen - 1] = rhsContent[rhsLen - 1];
				}
		
				WriteFileContent(fileName, buffer);

				// cleanup
				Array.Clear(lhsContent, 0, lhsLen);
				Array.Clear(rhsContent, 0, rhsLen);
				Array.Clear(buffer, 0, bufferLen);

				// destroy BitArray collections
				lhs.Length = 0;
				rhs.Length = 0;
				both.Length = 0;	
			}
			rhsContent = null;
			lhsContent = null;
			buffer = null;

			lhs = null;
			rhs = null;
			both = null;
		}

		public void UnSpliceDataFile(string fileName)
		{
			byte[] buffer = null;
			byte[] lhsContent = null;
			byte[] rhsContent = null;

			BitArray lhs = null;
			BitArray rhs = null;
			BitArray both = null;

			int i = 0;
			int rhsLen = 0;
			int lhsLen = 0;
			int bufferLen = 0;
			int bothIndex = 0;

			// load the file contents
			buffer = LoadFileContent(fileName);
			if (buffer != null) 
			{
				bufferLen = buffer.Length;
				lhsLen = buffer.Length / 2;
				rhsLen = bufferLen - lhsLen;

				// create proper arrays, these hold bits after splits
				lhsContent = new byte[lhsLen];
				rhsContent = new byte[rhsLen];
				lhs = new BitArray(lhsLen * 8);
				rhs = new BitArray(rhsLen * 8);

				// convert the content to a bit array for processing
				both = new BitArray(buffer);
				// The reverse of splicing: even bits go to the first half and odd bits to the
				// second.
				for (i = 0; i < (lhsLen * 8); i++) 
				{
					lhs[i] = both[bothIndex];
					rhs[i] = both[bothIndex + 1];

					bothIndex += 2;
				}

				// copy the bits back to the arrays
				lhs.CopyTo(lhsContent, 0);
				rhs.CopyTo(rhsContent, 0);

				// keep the unspliced trailing byte
				if (rhsLen > lhsLen)
				{
					// For odd lengths, the final byte of the file is the second half's last byte,
					// which was never interleaved.
					rhsContent[rhsLen - 1] = buffer[bufferLen - 1];
				}

				// copy the original back to the buffer
				Array.Copy(lhsContent, 0, buffer, 0, lhsLen);
				// The second half goes directly after the first, restoring the original byte
				// order.
				Array.Copy(rhsContent, 0, buffer, lhsLen, rhsLen);

				// write out the file contents
				WriteFileContent(fileName, buffer);

				// cleanup
				Array.Clear(lhsContent, 0, lhsLen);
				Array.Clear(rhsContent, 0, rhsLen);
				Array.Clear(buffer, 0, bufferLen);

				// destroy BitArray collections
				lhs.Length = 0;
				rhs.Length = 0;
				both.Length = 0;
			}
			rhsContent = null;
			lhsContent = null;
			buffer = null;

			lhs = null;
			rhs = null;
			both = null;
		}

		private byte[] LoadFileContent(string fileName)
		{
			FileStream fs = null;
			BinaryReader reader = null;
			byte[] temp = null;

			try 
			{
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				reader = new BinaryReader(fs);

				// Reads the whole file in one call; the length is cast to int.
				temp = reader.ReadBytes((int) fs.Length);

				reader.Close();
				fs.Close();
			} 
			catch (System.IO.IOException)
			{
				if (fs != null)
				{
					fs.Close();
				}
				throw;
			}

			fs = null;
			reader = null;
			return temp;
		}

		private void WriteFileContent(string fileName, byte[] content)
		{
			FileStream fs = null;
			BinaryWriter writer = null;

			try 
			{
				// The file is deleted and recreated, then the whole content is written in one
				// call.
				if (File.Exists(fileName))
				{
					File.Delete(fileName);
				}

				fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
				writer = new BinaryWriter(fs);

				writer.Write(content);

				writer.Close();
				fs.Close();
			}
			catch (System.IO.IOException) 
			{
				if (fs != null)
				{
					fs.Close();
				}
				throw;
			}
			
			writer = null;
			fs = null;
		}

	}
}
