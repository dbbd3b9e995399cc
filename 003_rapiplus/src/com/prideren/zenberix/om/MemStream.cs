/*
 * Forward-only Stream over an OMByteBuffer with a single read cursor. Write appends bytes and Read
 * copies them out from the cursor onward. Once some bytes have been read, the next Write rebuilds
 * the buffer and sets the cursor back to 0. Seeking and length changes have no effect.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net.Sockets;
namespace com.prideren.zenberix.om
{
    internal class MemStream : System.IO.Stream
    {
        private OMByteBuffer  PRO_oBuf;
  	private int	      PRO_iPos;

  	public MemStream() : base()
  	{
    	    PRO_oBuf = new OMByteBuffer();
    	    PRO_iPos = 0;
  	}

  	public MemStream(int iSize) : base()
  	{
    	    PRO_oBuf = new OMByteBuffer(iSize);
  	}

        //--------------------

  	public override int Read(byte[] ayData, int iOffset, int iCount)
  	{
    	    byte[]  ayBuf = PRO_oBuf.OMgetData();
    	    // Bytes left to read: with 10 bytes held and the cursor at 4, a request for 8 returns
    	    // 6 and moves the cursor to 10, after which Read returns 0.
    	    int     iLen  = PRO_oBuf.OMgetCurLen() - PRO_iPos;
    	    int     iReadLen;

    	    if (iCount < iLen)
      	       iReadLen = iCount;
    	    else
      	       iReadLen = iLen;

    	    for (int i=0; i<iReadLen; i++)
      		ayData[iOffset + i] = ayBuf[PRO_iPos + i];

    	    PRO_iPos = PRO_iPos + iReadLen;

    	    return iReadLen;
  	}

        //--------------------

  	public override void Write(Byte[] ayData, int iOffset, int iCount)
  	{
    	    // After any read, the buffer is rebuilt at the size of the unread bytes plus the new
    	    // ones, so consumed bytes are dropped and the cursor goes back to 0.
    	    if (PRO_iPos > 0) 
	    {
      	       int  iRelativePos = PRO_oBuf.OMgetCurLen() - PRO_iPos;

               OMByteBuffer  oNewBuf = new OMByteBuffer(PRO_oBuf.OMgetCurLen()+iCount-PRO_iPos);
	       byte[]        ayBuf   = PRO_oBuf.OMgetData();

	       oNewBuf.OMappend(ayBuf, iRelativePos, PRO_iPos);
	       oNewBuf.OMappend(ayData, iCount, iOffset);
	       PRO_oBuf = oNewBuf;

	       PRO_iPos = 0;
	       return;
	    }

    	    PRO_oBuf.OMappend(ayData, iCount, iOffset);

    	    return;
  	}

  	public override bool CanRead
  	{
    	    get { return true; }
  	}

  	public override bool CanSeek
  	{
    	    get { return false; }
  	}

  	public override bool CanWrite
  	{
    	    get { return true; }
  	}

  	public override void Flush()
  	{
  	}

  	public override long Length
  	{
    	    // Counts every byte held, including bytes already read but not yet dropped by a later
    	    // Write.
    	    get { return PRO_oBuf.OMgetCurLen(); }
  	}

  	public override long Position
  	{
    	    get { return PRO_iPos; }
    	    // Assignments are ignored, so the cursor moves only through Read and Write.
    	    set { }
  	}

  	public override long Seek(long lOffset, System.IO.SeekOrigin lOrigin)
  	{
    	    return 0;
    	}

        public override void SetLength(long lLen)
        {
        }
    }
}
