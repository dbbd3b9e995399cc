using System;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
using StreamReader = System.IO.StreamReader;
using StreamWriter = System.IO.StreamWriter;
using ZOutputStream = ComponentAce.Compression.Libs.zlib.ZOutputStream;
using ZStreamException = ComponentAce.Compression.Libs.zlib.ZStreamException;
namespace com.prideren.zenberix.om
{
/// <summary>This class provides various stream I/O operations.
/// </summary>
/// <version>    V7.0
/// </version>
internal class OMStream:OMRawStream
{
    
    /// <summary>No encoding; the data is sent as is.
    /// </summary>
    public const int NO_ENCODING = 1;
    
    /// <summary>sets encoding to universal value.
    /// the actual algorithm used is as follows: 
    /// deflate
    /// inverse inflate
    /// </summary>
    public const int DFL_ENCODING = 2;

    /// <summary>sets encoding to system dependent value for when data is to be sent 
    /// to a machine of same type that was used for packing in the first place. the algorithm used is as follows:
    /// pack -> deflate
    /// inverse inflate -> unpack
    /// </summary>
    public const int LOC_DFL_ENCODING = 3;

    public const int ENCODING_STRINGLINE = NO_ENCODING, ENCODING_XML = DFL_ENCODING, ENCODING_OBINARY = LOC_DFL_ENCODING;
    public const int AUTH_TYPE_TCP_CLEARTEXT = OMTags.AUTHENTICATE, AUTH_TYPE_TCP_ANON = OMTags.DO_NOT_AUTHENTICATE;

    /// <summary>default timeout value
    /// </summary>
    protected internal const long DEF_OPEN_TIMEOUT = 10000; // millisecs == 10 secs
    
    /// <summary>literally the length of the header
    /// </summary>
    protected internal const int OS_HEADER_LEN = 4;
    
    /// <summary>most bytes of a frame read at a time: its buffer grows as the data arrives, not by the length announced
    /// </summary>
    protected internal const int FRAME_CHUNK_LEN = 64 * 1024;
    
    /// <summary>buffer to hold the header of data. used to recieve header of incoming data before the data 
    /// arrives
    /// </summary>
    protected internal byte[] PRO_ayHeader;
    
    protected internal byte[] PRO_ayZipOutData;
    
    /// <summary>buffer to stage decoded data. output of the inflate operation is staged into this 
    /// buffer before being unpacked
    /// </summary>
    protected internal byte[] PRO_ayZipInData;
    
    /// <summary>encoding being used
    /// </summary>
    protected internal int PRO_iEncoding;
    
    /// <summary>flag to indicat if the encoding is already initialized or not
    /// </summary>
    protected internal bool PRO_bInitEnc;
    

    /// <summary>zlib stream that inflates incoming data
    /// </summary>
    protected internal ZOutputStream PRO_oZipInflate;
    
    /// <summary>zlib stream that deflates outgoing data
    /// </summary>
    protected internal ZOutputStream PRO_oZipDeflate;
    
    /// <summary>object used for even/odd/endian encoding/decoding.
    /// Decoder in this case.
    /// </summary>
    /// <seealso cref="OMCompact">
    /// </seealso>
    protected internal OMCompact PRO_oLocInflate;
    
    /// <summary>object used for even/odd/endian encoding/decoding.
    /// Encoder in this case.</summary>
    /// <seealso cref="OMCompact">
    /// </seealso>
    protected internal OMCompact PRO_oLocDeflate;
    
    /// <summary>object used for even/odd/endian encoding/decoding.
    /// netorder template used for the encoding/decoding.
    /// </summary>
    /// <seealso cref="OMNM">
    /// /
    /// </seealso>
    protected internal OMNM PRO_oLocNm;
    
    /// <summary>object used for compression/inflation
    /// reads data from this object to get the inflated or deflated output
    /// </summary>
    internal MemStream PRO_oMemInflate;
    
    /// <summary>object used for compression/inflation
    /// reads data from this object to get the inflated or deflated output
    /// </summary>
    internal MemStream PRO_oMemDeflate;
    
    /// <summary>trace or not
    /// </summary>
    protected internal bool PRO_bTrace;

    /// <summary>default constructor.
    /// sets the encoding to a default value
    /// </summary>
    public OMStream():base()
        {
        initOMStream(NO_ENCODING);
        }
    /// <summary>constructs a stream object for a given inputreader.
    /// sets this inputreader as the reader,
    /// sets the encoding to the given value
    /// </summary>
    /// <param name="oIn">inputstreamreader to which to attach this object
    /// </param>
    public OMStream(StreamReader oIn, int iEncoding):base(oIn)
        {
        initOMStream(iEncoding);
        }
    
    /// <summary>constructs a stream object for a given outputwriter.
    /// sets this outputwriter as the writer,
    /// sets the encoding to the given value
    /// </summary>
    /// <param name="oOut">outputstreamwriter to which to attach this object
    /// </param>
    public OMStream(StreamWriter oOut, int iEncoding):base(oOut)
        {
        initOMStream(iEncoding);
        }

    /// <summary>
    /// constructs a stream object for a given inputreader and outputwriter.
    /// sets the inputreader as the reader and the outputwriter as the writer
    /// sets the encoding to the given value
    /// </summary>
    /// <param name="oIn">inputstreamreader to which to attach this object
    /// </param>
    /// <param name="oOut">outputstreamwriter to which to attach this object
    /// </param>
    public OMStream(StreamReader oIn, StreamWriter oOut, int iEncoding):base(oIn, oOut)
        {
        initOMStream(iEncoding);
        }
    public virtual OMMessage OMgetMessage()
        {
        OMByteBuffer oBuf = null; // the unpacked message
        
        if (PRO_iType == OMTypes.WRITE)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMgetMessage");
            }
        
        oBuf = unwrapMessage();
        
        if (oBuf == null)
            {
            return null;
            }
        
        OMMessage oMsg = new OMMessage(oBuf, false);
        
        PRO_oMeters.OMincLogicalReads();
        PRO_oLifeTimeMeters.OMincLogicalReads();
        
        return oMsg;
        }
    public virtual OMByteBuffer OMgetBuf()
        {
        OMByteBuffer oBuf = null; // the unpacked message
        
        if (PRO_iType == OMTypes.WRITE)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMgetBuf");
            }
        
        oBuf = unwrapMessage();
        
        if (oBuf == null)
            {
            return null;
            }
        
        PRO_oMeters.OMincLogicalReads();
        PRO_oLifeTimeMeters.OMincLogicalReads();
        
        return oBuf;
        }
    public virtual bool OMgetBuf(OMByteBuffer oBuf)
        {
        if (PRO_iType == OMTypes.WRITE)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMgetBuf");
            }
        
        if (!unwrapMessage(oBuf))
            {
            return false;
            }
        
        PRO_oMeters.OMincLogicalReads();
        PRO_oLifeTimeMeters.OMincLogicalReads();
        
        return true;
        }

    public virtual OMMessage OMgetMsgDirect()
        {
        OMByteBuffer oBuf = null; // the unpacked message
        
        if (PRO_iType == OMTypes.WRITE)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMgetMsgDirect");
            }
        
        oBuf = unwrapMessageDirect();
        
        if (oBuf == null)
            {
            return null;
            }
        
        OMMessage oMsg = new OMMessage(oBuf, false);
        
        PRO_oMeters.OMincLogicalReads();
        PRO_oLifeTimeMeters.OMincLogicalReads();
        
        return oMsg;
        }
    public virtual OMByteBuffer OMgetBufDirect()
        {
        OMByteBuffer oBuf = null; // the unpacked message
        
        if (PRO_iType == OMTypes.WRITE)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMgetBufDirect");
            }
        
        oBuf = unwrapMessageDirect();
        
        if (oBuf == null)
            {
            return null;
            }
        
        PRO_oMeters.OMincLogicalReads();
        PRO_oLifeTimeMeters.OMincLogicalReads();
        
        return oBuf;
        }
    public virtual bool OMgetBufDirect(OMByteBuffer oBuf)
        {
        if (PRO_iType == OMTypes.WRITE)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMgetBufDirect");
            }
        
        if (!unwrapMessageDirect(oBuf))
            {
            return false;
            }
        
        PRO_oMeters.OMincLogicalReads();
        PRO_oLifeTimeMeters.OMincLogicalReads();
        
        return true;
        }
    public virtual void OMputMessage(OMMessage oMsg)
        {
        OMByteBuffer oBuf = null; // the packed message
        
        if (PRO_iType == OMTypes.READ)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMputMessage");
            }
        
        if (oMsg == null)
            {
            throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "OMputMessage");
            }
        
        oBuf = wrapMessage(oMsg);
        
        writeBytes(oBuf.OMgetData(), oBuf.OMgetCurLen());
        
        PRO_oMeters.OMincLogicalWrites();
        PRO_oLifeTimeMeters.OMincLogicalWrites();
        }
    public virtual void OMputBuf(OMByteBuffer oBuf)
        {
        OMByteBuffer oPBuf = null; // the packed buffer 
        
        if (PRO_iType == OMTypes.READ)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMputBuf");
            }
        
        if (oBuf == null)
            {
            throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "OMputBuf");
            }
        
        oPBuf = wrapMessage(oBuf);
        
        writeBytes(oPBuf.OMgetData(), oPBuf.OMgetCurLen());
        
        PRO_oMeters.OMincLogicalWrites();
        PRO_oLifeTimeMeters.OMincLogicalWrites();
        }
    public virtual void OMputBufRaw(OMByteBuffer oBuf)
        {
        if (PRO_iType == OMTypes.READ)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMputBufRaw");
            }
        
        if (oBuf == null)
            {
            throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "OMputBufRaw");
            }
        
        writeBytes(oBuf.OMgetData(), oBuf.OMgetCurLen());
        
        PRO_oMeters.OMincLogicalWrites();
        PRO_oLifeTimeMeters.OMincLogicalWrites();
        }
    public virtual void OMcloseStream()
        {
        if (PRO_oIn != null)
            {
            OMcloseInputStream();
            }
        
        if (PRO_oOut != null)
            {
            OMcloseOutputStream();
            }
        }

    #region internals 
    // the expected termination semantics are begun here:
    //   if an incoming message buffer is null then
    //     gentle termination is what is expected
    //   else if an incomplete buffer arrives
    //     an error exception is what is expected
    // within unpackmessage the read will return an indication
    // of end of stream.  In the case where the header is incompletely
    // read, this is translated into an exception, since if the input stream
    // represents a stream over which a message is sent wholly then
    // it will be "violated" in this specific case.
    // in the more general case the stream object provides an "unlimited stream"
    // abstraction.
    #region unlimited stream abstraction
    
    /// <summary>reads a message using the universal (non-local) encoding.
    /// returns null at the end of the stream.
    /// </summary>
    protected internal OMMessage getMsgNoLoc()
        {
        OMByteBuffer oBuf = null;
        
        if (PRO_iType == OMTypes.WRITE)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "getMsgNoLoc");
            }
        
        oBuf = unwrapMsgNoLoc();
        
        if (oBuf == null)
            {
            return null;
            }
        OMMessage oMsg = new OMMessage(oBuf, false);
        
        PRO_oMeters.OMincLogicalReads();
        PRO_oLifeTimeMeters.OMincLogicalReads();
        
        return oMsg;
        }
    protected internal void  putMsgNoLoc(OMMessage oMsg)
        {
        OMByteBuffer oBuf = null;
        
        if (PRO_iType == OMTypes.READ)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "putMsgNoLoc");
            }
        
        if (oMsg == null)
            {
            throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "putMsgNoLoc");
            }
        
        oBuf = wrapMsgNoLoc(oMsg);
        
        writeBytes(oBuf.OMgetData(), oBuf.OMgetCurLen());
        
        PRO_oMeters.OMincLogicalWrites();
        PRO_oLifeTimeMeters.OMincLogicalWrites();
        }
    protected internal OMByteBuffer unwrapMsgNoLoc()
        {
        PRO_iEncoding = DFL_ENCODING;
        OMByteBuffer oBuf = unwrapMessage();
        PRO_iEncoding = LOC_DFL_ENCODING;
        return oBuf;
        }
    protected internal OMByteBuffer wrapMsgNoLoc(OMMessage oMsg)
        {
        PRO_iEncoding = DFL_ENCODING;
        OMByteBuffer oBuf = wrapMessage(oMsg);
        PRO_iEncoding = LOC_DFL_ENCODING;
        return oBuf;
        }
    protected internal virtual OMByteBuffer wrapMessage(OMMessage oMsg)
        {
        int iStaticLen = 0;
        byte[] ayStaticHeader = null;
        OMByteBuffer oEncBuf = null; // encoded message
        OMByteBuffer oWrapBuf = null; // the encoded and wrapped message
        
        oEncBuf = encode(oMsg.OMgetBuffer());
        iStaticLen = oEncBuf.OMgetCurLen();
        ayStaticHeader = OMMisc.OMconvertIntToBytes(iStaticLen);
        oWrapBuf = new OMByteBuffer(iStaticLen + OS_HEADER_LEN);
        oWrapBuf.OMappend(ayStaticHeader);
        oWrapBuf.OMappend(oEncBuf);
        if (iStaticLen > PRO_oMeters.OMgetLargestLogicalSent())
            {
            PRO_oMeters.OMsetLargestLogicalSent(iStaticLen);
            }
        if (iStaticLen > PRO_oLifeTimeMeters.OMgetLargestLogicalSent())
            {
            PRO_oLifeTimeMeters.OMsetLargestLogicalSent(iStaticLen);
            }
        return oWrapBuf;
        }
    protected internal virtual OMByteBuffer wrapMessage(OMByteBuffer oBuf)
        {
        int iStaticLen = 0;
        byte[] ayStaticHeader = null;
        OMByteBuffer oEncBuf = null; // encoded message
        OMByteBuffer oWrapBuf = null; // the encoded and wrapped message
        
        oEncBuf = encode(oBuf);
        iStaticLen = oEncBuf.OMgetCurLen();
        ayStaticHeader = OMMisc.OMconvertIntToBytes(iStaticLen);
        oWrapBuf = new OMByteBuffer(iStaticLen + OS_HEADER_LEN);
        oWrapBuf.OMappend(ayStaticHeader);
        oWrapBuf.OMappend(oEncBuf);
        if (iStaticLen > PRO_oMeters.OMgetLargestLogicalSent())
            {
            PRO_oMeters.OMsetLargestLogicalSent(iStaticLen);
            }
        if (iStaticLen > PRO_oLifeTimeMeters.OMgetLargestLogicalSent())
            {
            PRO_oLifeTimeMeters.OMsetLargestLogicalSent(iStaticLen);
            }
        return oWrapBuf;
        }
    protected internal virtual OMByteBuffer unwrapMessage()
        {
        long lMsgLimit = 0;
        int iLength = 0;
        OMByteBuffer oInFrame = null;
        if (!OMreadBuffered(PRO_ayHeader, OS_HEADER_LEN))
            {
            return null;
            }
        lMsgLimit = OMMisc.OMconvertBytesToUInt(PRO_ayHeader);
        // reject lengths that do not fit in an int
        if (lMsgLimit > System.Int32.MaxValue)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_MSG_RECV, this, "unwrapMessage");
            }

        iLength = (int) lMsgLimit;
        oInFrame = new OMByteBuffer(System.Math.Min(iLength, FRAME_CHUNK_LEN));
        
        // update the meters:
        if (lMsgLimit > PRO_oMeters.OMgetLargestLogicalRcvd())
            {
            PRO_oMeters.OMsetLargestLogicalRcvd(lMsgLimit);
            }
        if (lMsgLimit > PRO_oLifeTimeMeters.OMgetLargestLogicalRcvd())
            {
            PRO_oLifeTimeMeters.OMsetLargestLogicalRcvd(lMsgLimit);
            }
        
        if (!readFrame(oInFrame, iLength, false))
            {
            return null;
            }
        
        oInFrame.OMsetCurLen(iLength);
        if (PRO_iEncoding != NO_ENCODING)
            {
            return decode(oInFrame);
            }
        else
            {
            return oInFrame;
            }
        }
    protected internal virtual bool unwrapMessage(OMByteBuffer oBuffer)
        {
        long lMsgLimit = 0;
        int iLength = 0;
        int iCurSize = 0;
        OMByteBuffer oInFrame = null;
        if (!OMreadBuffered(PRO_ayHeader, OS_HEADER_LEN))
            {
            return false;
            }
        lMsgLimit = OMMisc.OMconvertBytesToUInt(PRO_ayHeader);
        // reject lengths that do not fit in an int
        if (lMsgLimit > System.Int32.MaxValue)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_MSG_RECV, this, "unwrapMessage");
            }
        
        iLength = (int) lMsgLimit;
        iCurSize = oBuffer.OMgetCurLen();
        if (iLength > (oBuffer.OMgetPhysLen() - iCurSize))
            {
            oBuffer.OMgrow(System.Math.Min(iLength, FRAME_CHUNK_LEN));
            }
        
        // update the meters:
        if (lMsgLimit > PRO_oMeters.OMgetLargestLogicalRcvd())
            {
            PRO_oMeters.OMsetLargestLogicalRcvd(lMsgLimit);
            }
        if (lMsgLimit > PRO_oLifeTimeMeters.OMgetLargestLogicalRcvd())
            {
            PRO_oLifeTimeMeters.OMsetLargestLogicalRcvd(lMsgLimit);
            }
        
        if (PRO_iEncoding != NO_ENCODING)
            {
            oInFrame = new OMByteBuffer(System.Math.Min(iLength, FRAME_CHUNK_LEN));
            if (!readFrame(oInFrame, iLength, false))
                {
                return false;
                }
            oInFrame.OMsetCurLen(iLength);
            decode(oInFrame, oBuffer);
            }
        else
            {
            if (!readFrame(oBuffer, iLength, false))
                {
                return false;
                }
            oBuffer.OMsetCurLen(iCurSize + iLength);
            }
        return true;
        }
    
    protected internal virtual OMByteBuffer unwrapMessageDirect()
        {
        long lMsgLimit = 0;
        int iLength = 0;
        OMByteBuffer oInFrame = null;
        OMByteBuffer oDdcFrame = null;
        if (!OMreadDirect(PRO_ayHeader, OS_HEADER_LEN))
            {
            return null;
            }
        lMsgLimit = OMMisc.OMconvertBytesToUInt(PRO_ayHeader);
        // reject lengths that do not fit in an int
        if (lMsgLimit > System.Int32.MaxValue)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_MSG_RECV, this, "unwrapMessageDirect");
            }
        
        iLength = (int) lMsgLimit;
        
        // update the meters:
        if (lMsgLimit > PRO_oMeters.OMgetLargestLogicalRcvd())
            {
            PRO_oMeters.OMsetLargestLogicalRcvd(lMsgLimit);
            }
        if (lMsgLimit > PRO_oLifeTimeMeters.OMgetLargestLogicalRcvd())
            {
            PRO_oLifeTimeMeters.OMsetLargestLogicalRcvd(lMsgLimit);
            }
        
        if (PRO_iEncoding != NO_ENCODING)
            {
            oDdcFrame = new OMByteBuffer(System.Math.Min(iLength, FRAME_CHUNK_LEN));
            if (!readFrame(oDdcFrame, iLength, true))
                {
                return null;
                }
            oDdcFrame.OMsetCurLen(iLength);
            oInFrame = decode(oDdcFrame);
            }
        else
            {
            oInFrame = new OMByteBuffer(System.Math.Min(iLength, FRAME_CHUNK_LEN));
            if (!readFrame(oInFrame, iLength, true))
                {
                return null;
                }
            oInFrame.OMsetCurLen(iLength);
            }
        return oInFrame;
        }
    protected internal virtual bool unwrapMessageDirect(OMByteBuffer oBuffer)
        {
        long lMsgLimit = 0;
        int iLength = 0;
        int iCurSize = 0;
        OMByteBuffer oDdcFrame = null;
        if (!OMreadDirect(PRO_ayHeader, OS_HEADER_LEN))
            {
            return false;
            }
        lMsgLimit = OMMisc.OMconvertBytesToUInt(PRO_ayHeader);
        // reject lengths that do not fit in an int
        if (lMsgLimit > System.Int32.MaxValue)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_MSG_RECV, this, "unwrapMessageDirect");
            }
        
        iLength = (int) lMsgLimit;
        iCurSize = oBuffer.OMgetCurLen();
        if (iLength > (oBuffer.OMgetPhysLen() - iCurSize))
            {
            oBuffer.OMgrow(System.Math.Min(iLength, FRAME_CHUNK_LEN));
            }
        
        // update the meters:
        if (lMsgLimit > PRO_oMeters.OMgetLargestLogicalRcvd())
            {
            PRO_oMeters.OMsetLargestLogicalRcvd(lMsgLimit);
            }
        if (lMsgLimit > PRO_oLifeTimeMeters.OMgetLargestLogicalRcvd())
            {
            PRO_oLifeTimeMeters.OMsetLargestLogicalRcvd(lMsgLimit);
            }
        
        if (PRO_iEncoding != NO_ENCODING)
            {
            oDdcFrame = new OMByteBuffer(System.Math.Min(iLength, FRAME_CHUNK_LEN));
            if (!readFrame(oDdcFrame, iLength, true))
                {
                return false;
                }
            oDdcFrame.OMsetCurLen(iLength);
            decode(oDdcFrame, oBuffer);
            }
        else
            {
            if (!readFrame(oBuffer, iLength, true))
                {
                return false;
                }
            oBuffer.OMsetCurLen(iCurSize + iLength);
            }
        return true;
        }
    
    // reads iLength more bytes onto the end of oFrame, growing it as they arrive
    private bool readFrame(OMByteBuffer oFrame, int iLength, bool bDirect)
        {
        int iEnd = oFrame.OMgetCurLen() + iLength;
        while (oFrame.OMgetCurLen() < iEnd)
            {
            int iCurLen = oFrame.OMgetCurLen();
            int iChunk = System.Math.Min(iEnd - iCurLen, FRAME_CHUNK_LEN);
            if (oFrame.OMgetAvailable() < iChunk)
                {
                oFrame.OMgrow(System.Math.Min(System.Math.Max(iCurLen, iChunk), iEnd - iCurLen));
                }
            if (!(bDirect ? OMreadDirect(oFrame.OMgetData(), iCurLen, iChunk) : OMreadBuffered(oFrame.OMgetData(), iCurLen, iChunk)))
                {
                return false;
                }
            oFrame.OMsetCurLen(iCurLen + iChunk);
            }
        return true;
        }
    
    #endregion unlimited stream abstraction
    
    // this method is used for setting the addresses in meters as connections on the network are
    // the only streams that have the knowledge of the 2 hosts. this method need to be called by sub classes
    protected internal void  setAddresses(IPEndPoint oLocEndPoint, IPEndPoint oRemEndPoint)
        {
        IPAddress ipaLocH = null;
        IPAddress ipaRemH = null;
        string sLocHName = null;
        string sLocHAddr = null;
        string sRemHName = null;
        string sRemHAddr = null;
        int iPort = 0;
        ipaLocH = oLocEndPoint.Address;
        iPort = oLocEndPoint.Port;
        sLocHAddr = ipaLocH.ToString();
        sLocHName = "unknown";
        try
            {
            sLocHName = System.Net.Dns.GetHostByAddress(ipaLocH).HostName;
            }
        catch (System.Exception e)
            {
            // ignore unknown local name
            }
        PRO_oMeters.OMsetLocalAddress(new OMAddress(sLocHName, sLocHAddr, iPort, ipaLocH));
        PRO_oLifeTimeMeters.OMsetLocalAddress(new OMAddress(sLocHName, sLocHAddr, iPort, ipaLocH));
        
        ipaRemH = oRemEndPoint.Address;
        iPort = oRemEndPoint.Port;
        sRemHAddr = ipaRemH.ToString();
        sRemHName = "unknown";
        try
            {
            sRemHName = OMMisc.OMresolve(sRemHAddr).HostName;
            }
        catch (System.Exception e)
            {
            // ignore unknown caller name
            }
        PRO_oMeters.OMsetPeerAddress(new OMAddress(sRemHName, sRemHAddr, iPort, ipaRemH));
        PRO_oLifeTimeMeters.OMsetPeerAddress(new OMAddress(sRemHName, sRemHAddr, iPort, ipaRemH));
        }
    
    // init methods
    protected internal virtual void  initOMStream(int iEncoding)
        {
        PRO_ayHeader = new byte[OS_HEADER_LEN];
        PRO_iEncoding = iEncoding;
        if (OMMisc.OMisEnvYes("MML_TRACE_TIMED_DEVICE_OPENING"))
            {
            PRO_bTrace = true;
            return ;
            }
        PRO_bTrace = false;
        }
    protected internal void  initEncoding(int iEncoding)
        {
        if (PRO_bInitEnc)
            {
            return ;
            }
        
        PRO_iEncoding = iEncoding;
        PRO_bInitEnc = true;
        if (iEncoding == DFL_ENCODING || iEncoding == LOC_DFL_ENCODING)
            {
            PRO_oMemInflate = new MemStream();
            PRO_oZipInflate = new ZOutputStream(PRO_oMemInflate);
            PRO_oMemDeflate = new MemStream();
            PRO_oZipDeflate = new ZOutputStream(PRO_oMemDeflate, 6);
            PRO_ayZipInData = new byte[1024 * 4];
            PRO_ayZipOutData = new byte[1024 * 4];
            if (iEncoding == LOC_DFL_ENCODING)
                {
                PRO_oLocInflate = new OMCompact();
                PRO_oLocDeflate = new OMCompact();
				PRO_oLocNm = new OMNM();
                }
            }
        }
    #endregion internals 
    
    #region encoding/decoding
    // foundational conversion
    protected internal OMByteBuffer encode(OMByteBuffer oBufIn)
        {
        OMByteBuffer oBufOut = null;
        try
            {
            if (PRO_iEncoding == NO_ENCODING)
                {
                oBufOut = oBufIn;
                }
            else
                {
                int iLength = 0;
                int iByteRead = 0;
                if (PRO_iEncoding == DFL_ENCODING)
                    {
                    iLength = oBufIn.OMgetCurLen();
                    byte[] ayBuf = oBufIn.OMgetData();
                    
                    oBufOut = new OMByteBuffer(iLength);
                    int iBufInLen = PRO_ayZipOutData.Length;
                    PRO_oZipDeflate.FlushMode = ComponentAce.Compression.Libs.zlib.zlibConst.Z_SYNC_FLUSH;
                    PRO_oZipDeflate.Write(ayBuf, 0, iLength);
                    PRO_oZipDeflate.Flush();
                    while ((iByteRead = PRO_oMemDeflate.Read(PRO_ayZipOutData, 0, iBufInLen)) > 0)
                        {
                        oBufOut.OMappend(PRO_ayZipOutData, iByteRead, 0);
                        }
                    }
                else if (PRO_iEncoding == LOC_DFL_ENCODING)
                    {
                        byte[] ayBuf = oBufIn.OMgetData();
                        iLength = oBufIn.OMgetCurLen();
                        OMByteBuffer oPackedInput = new OMByteBuffer(ayBuf, iLength, false);
                        OMByteBuffer oTmpBuffer = new OMByteBuffer(iLength);

						PRO_oLocNm.OMsetBuf(oPackedInput);
						bool success = PRO_oLocNm.OMfirst();
						while (success)
                        {
							PRO_oLocDeflate.OMpack(PRO_oLocNm, oTmpBuffer);
							success = PRO_oLocNm.OMnext();
						}
	                    oBufOut = new OMByteBuffer(iLength);
	                    int iBufInLen = PRO_ayZipOutData.Length;
	                    PRO_oZipDeflate.FlushMode = ComponentAce.Compression.Libs.zlib.zlibConst.Z_SYNC_FLUSH;
	                    PRO_oZipDeflate.Write(oTmpBuffer.OMgetData(), 0, oTmpBuffer.OMgetCurLen());
	                    PRO_oZipDeflate.Flush();
	                    while ((iByteRead = PRO_oMemDeflate.Read(PRO_ayZipOutData, 0, iBufInLen)) > 0)
	                        {
	                        oBufOut.OMappend(PRO_ayZipOutData, iByteRead, 0);
	                        }
                    }
                else
                    {
                    throw OMErrors.OMcreate(OMStatus.BAD_ARG_ENC, this, "encode");
                    }
                }
            }
        catch (ZStreamException e)
            {
            throw OMErrors.OMcreate(OMStatus.IO, this, "encode");
            }
        return oBufOut;
        }
    protected internal OMByteBuffer decode(OMByteBuffer oBufIn)
        {
        OMByteBuffer oBufOut = new OMByteBuffer(oBufIn.OMgetCurLen() <= System.Int32.MaxValue / 12 ? oBufIn.OMgetCurLen() * 12 : oBufIn.OMgetCurLen());
        decode(oBufIn, oBufOut);
        return oBufOut;
        }
    protected internal void  decode(OMByteBuffer oBufIn, OMByteBuffer oBufOut)
        {
        try
            {
            if (PRO_iEncoding == DFL_ENCODING)
                {
                PRO_oZipInflate.FlushMode = ComponentAce.Compression.Libs.zlib.zlibConst.Z_SYNC_FLUSH;
                PRO_oZipInflate.Write(oBufIn.OMgetData(), 0, oBufIn.OMgetCurLen());
                
                int iLength = PRO_ayZipInData.Length;
                int iByteRead;

                while ((iByteRead = PRO_oMemInflate.Read(PRO_ayZipInData, 0, iLength)) > 0)
                    {
                    oBufOut.OMappend(PRO_ayZipInData, iByteRead, 0);
                    }
                }
            else if (PRO_iEncoding == LOC_DFL_ENCODING)
                {
                PRO_oZipInflate.FlushMode = ComponentAce.Compression.Libs.zlib.zlibConst.Z_SYNC_FLUSH;
                PRO_oZipInflate.Write(oBufIn.OMgetData(), 0, oBufIn.OMgetCurLen());
                int iBufInLen = PRO_ayZipInData.Length;
                int iByteRead;
                OMByteBuffer oBufUnpacked = new OMByteBuffer(oBufIn.OMgetCurLen() <= System.Int32.MaxValue / 12 ? oBufIn.OMgetCurLen() * 12 : oBufIn.OMgetCurLen());
                
                while ((iByteRead = PRO_oMemInflate.Read(PRO_ayZipInData, 0, iBufInLen)) > 0)
                    {
                    oBufUnpacked.OMappend(PRO_ayZipInData, iByteRead, 0);
                    }
					
                PRO_oLocNm.OMreset();
                PRO_oLocInflate.OMsetPackedData(oBufUnpacked);
                while (PRO_oLocInflate.OMunpack(PRO_oLocNm))
                    {
                    oBufOut.OMappend(PRO_oLocNm.OMwriteBuf());
                    }
                }
            else
                {
                throw OMErrors.OMcreate(OMStatus.BAD_ARG_ENC, this, "decode");
                }
            }
        catch (ZStreamException e)
            {
            throw OMErrors.OMcreate(OMStatus.IO, this, "decode");
            }
        }
    #endregion
    
    // debug method
    protected internal void  dumpBuffer(OMByteBuffer oBuf)
        {
        byte[] ayBuf = oBuf.OMgetData();
        int iLength = oBuf.OMgetCurLen();
        Console.Out.Write("\n buffer dump [");
        for (int i = 0; i < iLength; i++)
            {
            Console.Out.Write(ayBuf[i]);
            }
        Console.Out.WriteLine("]\n");
        }
    
    protected internal long timeOutRequired()
        {
        long lopenTimeOut = 0;
        string ssetTimeOut;
        if ((ssetTimeOut = OMMisc.OMgetEnv("MML_DV_OPEN_TIMEOUT")) == null)
            {
            return DEF_OPEN_TIMEOUT;
            }
        lopenTimeOut = System.Convert.ToInt32(ssetTimeOut);
        if (lopenTimeOut < 0)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "timeOutRequired");
            }
        return lopenTimeOut;
        }
    }
}
