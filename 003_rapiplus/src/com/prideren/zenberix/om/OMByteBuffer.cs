using System;
using System.Text;
namespace com.prideren.zenberix.om{
/**
 * Class OMByteBuffer - contains methods for using a byte array as a buffer.
 */
internal class OMByteBuffer : OMPrimal
{
    // Data members
    //
    /** the current length of the valid bytes in the buffer */
    protected internal int PRO_iCurrentLen;

    /** the physical length of the buffer */
    protected internal int PRO_iPhysicalLen;

    /** the buffer */
    protected internal byte[] PRO_ayData;

    /* ********************************* */
    /* CONSTRUCTION METHOD(S)            */
    /* ********************************* */
    /**
     * Constructor
     */
    public OMByteBuffer() 
    {
        initByteBuffer();
    }

    /**
     * Constructor Overload
     *
     * @param iLen the new buffer length
     */
    public OMByteBuffer(int iLen) 
    {
        initByteBuffer(iLen);
    }

    /**
     * Constructor Overload
     *
     * @param ayInData the initial buffer contents
     */
    public OMByteBuffer(byte[] ayInData) 
    {
        this.initByteBuffer(ayInData);
    }
	
    /**
     * Constructor Overload
     *
     * @param ayInData the buffer contents
     * @param iLen the buffer length
     * @param bCopy the copy flag - if true, the data is copied from ayInData;
     * if false, the buffer for ayInData becomes the buffer for this
     * buffer
     */
    public OMByteBuffer(byte[] ayInData, int iLen, bool bCopy) 
    {
        if (bCopy) 
        {
            this.initByteBuffer(ayInData, iLen);
        } 
        else 
        {
            PRO_ayData = ayInData;
            PRO_iCurrentLen = iLen;
            PRO_iPhysicalLen = ayInData.Length;
        }
    }

    /**
     * Constructor Overload
     *
     * @param oBuffer the buffer with the current contents
     */
    public OMByteBuffer(OMByteBuffer oBuffer)
    {
        this.OMappend(oBuffer);
    }
    /**
     * Constructor Overload
     *
     * @param ayInData the initial contents
     * @param iOffset the offset of the first byte to copy
     * @param iLength the number of bytes to copy
     */
    public OMByteBuffer(byte[] ayInData, int iOffset, int iLength) 
    {
        OMappend(ayInData, iLength, iOffset);
    }

    /* ********************************* */
    /* PUBLIC METHOD(S)                  */
    /* ********************************* */
    /**
     * Appends a given buffer to the buffer
     *
     * @param ayInData the new data to be added
     * @exception OMException an error occurred while executing the request
     */
    public virtual void OMappend(byte[] ayInData)
    {
        OMappend(ayInData, ayInData.Length, 0);
    }
    public virtual void OMappend(String sInData)
    {
        if (sInData == null)
            throw OMErrors.OMcreate(OMErrors.BADARGS, this, "OMappend");
        byte[] b = OMMisc.OMtoBytes(sInData);
        OMappend(b, b.Length, 0);
    }
    /**
     * Appends a given buffer
     *
     * @param ayInData the new data to be added
     * @param iLen the new data length
     * @exception OMException an error occurred while executing the request
     */
    public virtual void OMappend(byte[] ayInData, int iLen) 
    {
        OMappend(ayInData, iLen, 0);
    }

    /**
     * Append
     *
     * @param oInData the information to be added
     */
    public virtual void OMappend(OMByteBuffer oInData)  
    {
        if (oInData == null)
            throw OMErrors.OMcreate(OMErrors.BADARGS, this,
                                    "OMappend");
        if (oInData.PRO_ayData == null)
            return;
        OMappend(oInData.PRO_ayData, oInData.PRO_iCurrentLen);
    }

    /**
     * Append
     *
     * @param ayInData the new bytes to append
     * @param iLen the number of bytes to append
     * @param iOffset the offset of the first byte to append
     */
    public virtual void OMappend(byte[] ayInData, int iLen, int iOffset)  
    {
        if (ayInData == null) 
        {
            throw OMErrors.OMcreate(OMErrors.BADARGS, this, 
                                    "OMappendBuffer");
        } 
        if ((iLen + iOffset) > ayInData.Length) 
        {
            throw OMErrors.OMcreate(OMErrors.INVALID_DATA, this,
                                    "OMappendBuffer");
        } 

        // There's no valid data
        //
        if (PRO_iPhysicalLen == 0) 
        {
            initByteBuffer(ayInData, iLen, iOffset);
        }
		
        // This case is straight forward.  The new data can
        // fit in the current buffer
        //
        else if (PRO_iPhysicalLen >= (PRO_iCurrentLen + iLen)) 
        {
            for (int i=0; i < iLen; i++) 
            {
                PRO_ayData[i+PRO_iCurrentLen] = ayInData[i+iOffset];
            }
            PRO_iCurrentLen += iLen;
        } 

        // The new data will not fit in the current buffer, but will
        // fit in a buffer twice the size of the physical length
        //
        else if ((PRO_iPhysicalLen*2) >= (PRO_iCurrentLen + iLen)) 
        {
            growAndCopy(PRO_iPhysicalLen*2, ayInData, iOffset, iLen);
        }
        
        // The new data will not fit in a buffer twice the size of the
        // physical length in use, but will fit in a buffer exactly the
        // new size
        //
        else if ((PRO_iPhysicalLen*2) < (PRO_iCurrentLen + iLen)) 
        {
            growAndCopy((PRO_iCurrentLen + iLen), ayInData, iOffset, iLen);
        }
    }

    /**
     * Gets the data buffer contents
     *
     * @return the buffer contents
     */
    public virtual byte[] OMgetData()
    {
        return PRO_ayData;
    }

    /**
     * Gets the data buffer contents in string format
     *
     * @return the buffer contents as string
     */
    public virtual String OMgetDataString()
    {
        if (PRO_iCurrentLen > 0) 
        {
            return OMMisc.OMtoString(PRO_ayData, 0, PRO_iCurrentLen);
        } 
        else 
        {
            return "";
        }
    }

    /**
     * Resets the current length of active data in the buffer
     */
    public virtual void OMreset() 
    {
        PRO_iCurrentLen = 0;
    }    

    /**
     * Gets the current length of active data in the buffer
     *
     * @return the current length
     */
    public virtual int OMgetCurLen()
    {
        return PRO_iCurrentLen;
    }

    /**
     * Sets the current length of the buffer
     *
     * @param iLen the new length
     * @exception OMException an error occurred while executing the request
     */
    public virtual void OMsetCurLen(int iLen)
    {
        // Deal with the easy cases
        //
        if ((iLen > PRO_iPhysicalLen) || (iLen < 0)) 
        {
            throw OMErrors.OMcreate(OMErrors.INVALID_DATA, this,
                                    "OMsetCurLen");
        } 

        // New length fits in the physical buffer. Nothing needs to
        // be moved
        //
        else 
        {
            PRO_iCurrentLen = iLen;
        }
    }

    /**
     * Gets the physical length of the buffer
     *
     * @return the physical length 
     */
    public virtual int OMgetPhysLen()
    {
        return PRO_iPhysicalLen;
    }

    /**
     * Gets the number of unused bytes left in the buffer
     *
     * @return the number of unused bytes left
     */
    public virtual int OMgetAvailable() 
    {
        return PRO_iPhysicalLen - PRO_iCurrentLen;
    }

    /**
     * Grows the buffer to the current length plus a given length. The
     * current contents are retained.
     *
     * @param iLen the number of bytes to add
     */
    public virtual void OMgrow(int iLen) 
    {
        byte[] ayNew;
        int i;

        // Create a new buffer, copy the contents of the old buffer
        // and becomes the current buffer
        //
        ayNew = new byte[PRO_iCurrentLen + iLen];
        for (i=0; i<PRO_iCurrentLen; i++) 
        {
            ayNew[i] = PRO_ayData[i];
        }

        // Assign the new members
        PRO_iPhysicalLen = PRO_iCurrentLen + iLen;
        PRO_ayData = ayNew;
    }

    /* ********************************* */
    /* GENERAL METHOD(S)                 */
    /* ********************************* */
    public override String ToString()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        OMdump(sb);
        return sb.ToString();
    }
    /**
     * Dumps a representation of the buffer to stdout
     */
    public virtual void OMdump()
    {
        StringBuilder sb = new StringBuilder();
        OMdump(sb);
        Console.Out.WriteLine(sb.ToString());
    }

    /**
     * Dumps a representation of the buffer to a StringBuilder
     *
     * @param oBuf the StringBuilder to which we dump
     */
    public virtual void OMdump(StringBuilder oBuf) 
    {
        oBuf.Append("OMByteBuffer <");
        oBuf.Append(String.Format("{0,10}", this.GetHashCode()));
        oBuf.Append("> : (");
        oBuf.Append(PRO_iCurrentLen + ", ");
        oBuf.Append(PRO_iPhysicalLen + ") ");
        oBuf.Append("[");
        for (int i=0; i<PRO_iCurrentLen; i++)
        {
            oBuf.Append(PRO_ayData[i]);
        }
        oBuf.Append("]");
    }

    /* ********************************* */
    /* PROTECTED METHOD(S)               */
    /* ********************************* */
    /**
     * Initializes an empty buffer without storage
     */
    protected internal virtual void initByteBuffer()
    {
        this.PRO_iCurrentLen = 0;
        this.PRO_iPhysicalLen = 0;
        this.PRO_ayData = null;
    }

    /**
     * Initializes an empty buffer with a specific length
     *
     * @param iLen the buffer length
     */
    protected internal virtual void initByteBuffer(int iLen) 
    {
        initByteBuffer();
        this.PRO_ayData = new byte[iLen];
        this.PRO_iPhysicalLen = iLen;
    }

    /**
     * Initializes a buffer with the given contents
     *
     * @param ayInData the new buffer contents
     */
    protected internal virtual void initByteBuffer(byte[] ayInData) 
    {
        initByteBuffer(ayInData, ayInData.Length);
    }
    /**
     * Initializes a buffer with the first bytes of the given contents
     *
     * @param ayInData the initial contents of the buffer
     * @param iLen the buffer length
     */
    protected internal virtual void initByteBuffer(byte[] ayInData, int iLen) 
    {
        initByteBuffer(ayInData,iLen,0);
    }
    /**
     * Initializes a buffer with a part of the given contents
     *
     * @param ayInData the initial contents of the buffer
     * @param iLen the buffer length
     * @param iOffset the offset of the first byte to copy
     */
    protected internal virtual void initByteBuffer(byte[] ayInData, int iLen, 
                                                   int iOffset) 
    {
        initByteBuffer();
        this.PRO_ayData = new byte[iLen];
        for (int i=0; i < iLen; i++) 
        {
            PRO_ayData[i] = ayInData[i+iOffset];
        }
        this.PRO_iCurrentLen = iLen;
        this.PRO_iPhysicalLen = iLen;
    }

    /**
     * Creates a new buffer of a given length, copies the current contents and
     * the new contents to this new buffer and makes it the active buffer.
     *
     * @param iNewLen the new buffer length
     * @param ayInData the new data to be added
     * @param iOffset the offset of the first new byte
     * @param iCurLen the new data length
     */
    protected internal virtual void growAndCopy(int iNewLen, 
                                                byte[] ayInData, 
                                                int iOffset,
                                                int iCurLen)
    {
        byte[] ayNew = new byte[iNewLen];

        // Copy the old data
        //
        int i;
        for (i=0; i < PRO_iCurrentLen; i++) 
        {
            ayNew[i] = PRO_ayData[i];
        }
        // Copy the new data
        //
        for (i=0; i < iCurLen; i++) 
        {
            ayNew[(PRO_iCurrentLen + i)] = ayInData[i+iOffset];
        }
        PRO_iCurrentLen += iCurLen;
        PRO_iPhysicalLen = iNewLen;
        PRO_ayData = ayNew;
    }
}
}
