// Stand-in for ComponentAce zlib (outside code): ZOutputStream as OMStream uses it. The compression is
// done by System.IO.Compression.DeflateStream; this class adds the zlib header.
// Built with a level it deflates what is written into the given stream; built without one it
// inflates what is written (a zlib stream, possibly in sync-flushed pieces) into the given stream.
// DeflateStream.Flush does not sync-flush on net48/Mono, so each flushed piece is deflated on its own
// (at most 16000 bytes, one block), made non-final and followed by an empty stored block (the zlib
// sync-flush marker), which keeps the output one continuous zlib stream; a piece whose block layout
// does not check out is sent as a stored block instead.
using System.IO;
using System.IO.Compression;
using MemStream = com.prideren.zenberix.om.MemStream;

namespace ComponentAce.Compression.Libs.zlib
{
	internal class ZOutputStream
	{
		private const int PIECE_LEN = 16000;
		private static readonly byte[] SYNC_MARK = { 0x00, 0x00, 0xFF, 0xFF };
		private static readonly byte[] SYNC_MARK_NEXT_BYTE = { 0x00, 0x00, 0x00, 0xFF, 0xFF };
		public int FlushMode = zlibConst.Z_NO_FLUSH;
		private Stream PRI_oOut;
		private CompressionLevel PRI_eLevel;
		private MemoryStream PRI_oPending;
		private DeflateStream PRI_oInflate;
		private MemStream PRI_oIn;
		private bool PRI_bHeader;

		public ZOutputStream(Stream oOut)
		{
			PRI_oOut = oOut;
			PRI_oIn = new MemStream();
			PRI_oInflate = new DeflateStream(PRI_oIn, CompressionMode.Decompress, true);
		}

		public ZOutputStream(Stream oOut, int iLevel)
		{
			PRI_oOut = oOut;
			PRI_eLevel = iLevel == 0 ? CompressionLevel.NoCompression : CompressionLevel.Optimal;
			PRI_oPending = new MemoryStream();
			PRI_oOut.Write(new byte[] { 0x78, 0x9C }, 0, 2);
		}

		public void Write(byte[] ayData, int iOffset, int iCount)
		{
			if (PRI_oPending != null)
			{
				PRI_oPending.Write(ayData, iOffset, iCount);
				if (FlushMode != zlibConst.Z_NO_FLUSH)
				{
					deflatePending();
				}
				return;
			}
			try
			{
				PRI_oIn.Write(ayData, iOffset, iCount);
				if (!PRI_bHeader)
				{
					if (PRI_oIn.Length - PRI_oIn.Position < 2)
					{
						return;
					}
					byte[] ayHeader = new byte[2];
					PRI_oIn.Read(ayHeader, 0, 2);
					if ((ayHeader[0] & 0x0F) != 8 || (ayHeader[1] & 0x20) != 0 || ((ayHeader[0] << 8) | ayHeader[1]) % 31 != 0)
					{
						throw new ZStreamException("incorrect zlib header");
					}
					PRI_bHeader = true;
				}
				byte[] ayBuf = new byte[4096];
				int iRead;
				while ((iRead = PRI_oInflate.Read(ayBuf, 0, ayBuf.Length)) > 0)
				{
					PRI_oOut.Write(ayBuf, 0, iRead);
				}
			}
			catch (IOException e)
			{
				throw new ZStreamException(e.Message);
			}
		}

		public void Flush()
		{
			if (PRI_oPending != null)
			{
				deflatePending();
			}
			PRI_oOut.Flush();
		}

		// deflates what was written since the last flush; the output ends byte-aligned after a sync mark
		private void deflatePending()
		{
			byte[] ayData = PRI_oPending.ToArray();
			PRI_oPending.SetLength(0);
			for (int iOff = 0; iOff < ayData.Length; iOff += PIECE_LEN)
			{
				int iLen = System.Math.Min(PIECE_LEN, ayData.Length - iOff);
				MemoryStream oBlock = new MemoryStream();
				using (DeflateStream oZip = new DeflateStream(oBlock, PRI_eLevel, true))
				{
					oZip.Write(ayData, iOff, iLen);
				}
				byte[] ayBlock = oBlock.ToArray();
				ayBlock[0] &= 0xFE;
				byte[] ayMark = checkPiece(ayBlock, SYNC_MARK, ayData, iOff, iLen) ? SYNC_MARK
					: checkPiece(ayBlock, SYNC_MARK_NEXT_BYTE, ayData, iOff, iLen) ? SYNC_MARK_NEXT_BYTE : null;
				if (ayMark == null)
				{
					ayBlock = new byte[5 + iLen];
					ayBlock[1] = (byte) iLen;
					ayBlock[2] = (byte) (iLen >> 8);
					ayBlock[3] = (byte) ~iLen;
					ayBlock[4] = (byte) (~iLen >> 8);
					System.Array.Copy(ayData, iOff, ayBlock, 5, iLen);
				}
				PRI_oOut.Write(ayBlock, 0, ayBlock.Length);
				if (ayMark != null)
				{
					PRI_oOut.Write(ayMark, 0, ayMark.Length);
				}
			}
		}

		// true when the non-final block followed by the mark and a final empty block inflates to the piece
		private static bool checkPiece(byte[] ayBlock, byte[] ayMark, byte[] ayData, int iOff, int iLen)
		{
			MemoryStream oIn = new MemoryStream();
			oIn.Write(ayBlock, 0, ayBlock.Length);
			oIn.Write(ayMark, 0, ayMark.Length);
			oIn.Write(new byte[] { 0x03, 0x00 }, 0, 2);
			oIn.Position = 0;
			byte[] ayOut = new byte[iLen + 1];
			int iGot = 0;
			try
			{
				using (DeflateStream oZip = new DeflateStream(oIn, CompressionMode.Decompress))
				{
					int iRead;
					while (iGot < ayOut.Length && (iRead = oZip.Read(ayOut, iGot, ayOut.Length - iGot)) > 0)
					{
						iGot += iRead;
					}
				}
			}
			catch (IOException)
			{
				return false;
			}
			if (iGot != iLen)
			{
				return false;
			}
			for (int i = 0; i < iLen; i++)
			{
				if (ayOut[i] != ayData[iOff + i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
