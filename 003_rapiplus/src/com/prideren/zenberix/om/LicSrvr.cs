/*
 * Contacts one license server over TCP and records the outcome in a LicState shared with the
 * thread that started it. Rsp connects directly or through an HTTP proxy, sends a fixed handshake
 * and the license's request bytes, and stores the single reply on the shared license. Apart from
 * the proxy's CONNECT header, messages go through write and read as a 4-byte length followed by
 * the payload. Run then calls signal, which sets the state code and, on success, wakes threads
 * waiting on the license.
 */
namespace com.prideren.zenberix.om;

using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Threading;

class LicSrvr
{
    /// <summary>
    /// These codes are written into the shared LicState, and LicTimer tests the same values, using
    /// 2 for an attempt still under way.
    /// </summary>
    private const int NOT_CONTACTED = 1;
    private const int CONTACTED = 3;

    internal String sYear;
    internal String sMonth;
    internal String sDate;
    internal String sCont;
    internal String sSrvr;
    internal String sMachine;
    internal String sProxy;
    internal int iPort;
    internal int iProxyPort;
    /// <summary>
    /// Only the values 2 and 3 lead to a connection attempt; any other value makes Rsp return false
    /// without connecting.
    /// </summary>
    internal int iAddrType;
    internal LicState oState;

    /// <summary>
    /// Runs the whole exchange each time it is read and returns true only once a reply has been
    /// stored. Any exception, whether from name resolution, connect, the proxy tunnel, the
    /// handshake or a bad frame length, becomes false, and the socket is closed in every case.
    /// </summary>
    protected internal virtual bool Rsp
    {
        get
        {
            IPAddress[] oIP = null;
            IPAddress oIP_Adv = null;
            Socket oSocket = null;

            try
            {
                oSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                if (sProxy != null)
                {
                    // The IPv4 address found here only shows that the proxy has one, because
                    // Connect is given the proxy name. If none is found, the error thrown below is
                    // caught and Rsp returns false.
                    oIP = OMMisc.OMresolve(sProxy).AddressList;
                    for (int i = 0; i < oIP.Length; i++)
                    {
                        if (oIP[i].AddressFamily == AddressFamily.InterNetwork)
                        {
                            oIP_Adv = oIP[i];
                            break;
                        }
                    }
                    if (oIP_Adv == null)
                    {
                        throw OMErrors.OMcreate(1001, this, "OMPrimal");
                    }
                    if ((iAddrType == 3) | (iAddrType == 2))
                    {
                        oSocket.Connect(sProxy, iProxyPort);
                    }
                    else
                    {
                        return false;
                    }
                }
                else if ((iAddrType == 3) | (iAddrType == 2))
                {
                    oSocket.Connect(sMachine, iPort);
                }
                else
                {
                    return false;
                }

                System.IO.Stream oStream = new NetworkStream(oSocket, FileAccess.ReadWrite, true);
                // The tunnel must be open before any framed bytes are sent, because the proxy
                // expects a plain HTTP header first.
                if (sProxy != null)
                {
                    connectViaProxy(oStream);
                }

                authenticate(oStream);
                write(oStream, oState.oLic.ayRq);

                // Null means the stream ended before a whole frame arrived.
                byte[] ayRp = read(oStream);
                if (ayRp == null)
                {
                    return false;
                }
                // Other threads read ayRp through the same license object, so this write takes its
                // lock.
                lock (oState.oLic)
                {
                    oState.oLic.ayRp = ayRp;
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (oSocket != null)
                {
                    try
                    {
                        oSocket.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return true;
        }
    }

    internal LicSrvr(String sSrvr, String sMachine,
        String sProxy, int iPort, int iProxyPort, int iAddrType,
        LicState oState)
    {
        this.sSrvr = sSrvr;
        this.sMachine = sMachine;
        this.sProxy = sProxy;
        this.iPort = iPort;
        this.iProxyPort = iProxyPort;
        this.iAddrType = iAddrType;
        this.oState = oState;
        this.sYear = null;
        this.sMonth = null;
        this.sDate = null;
        this.sCont = null;
    }

    public void Run()
    {
        if (Rsp)
        {
            signal(true);
            return;
        }
        signal(false);
    }

    /// <summary>
    /// Sends the CONNECT header unframed, then reads into a buffer that grows 512 bytes at a time
    /// and reparses everything received after each read. It returns true once a complete 200
    /// response with its blank line has arrived. A null code (status line incomplete) or 200 with
    /// unfinished headers means it reads again, while any other code or an early end of stream
    /// throws IOException.
    /// </summary>
    protected internal virtual bool connectViaProxy(System.IO.Stream oStream)
    {
        PrivHttp oHttp = new PrivHttp();

        StringBuilder oBld = new StringBuilder();

        String sRq = oHttp.OMgetProxyRqHdr(sMachine, iPort);

        // Create a Bytes Array.
        byte[] ayHdrToParse = new byte[512];
        int iEndInBytes = 0;
        int iTotalAyLn = 512;

        byte[] ayRq = new byte[sRq.Length];
        int j;
        int leng;
        for (j = 0, leng = sRq.Length; j < leng; j++)
        {
            ayRq[j] = (byte)sRq[j];
        }
        writeRaw(oStream, ayRq);

        do
        {
            // When the buffer is full it is replaced by a larger one; for example, after 512 bytes
            // arrive, a 1024-byte buffer takes over with those 512 bytes copied in.
            if (iEndInBytes == iTotalAyLn)
            {
                byte[] tempAyHdrToParse;
                tempAyHdrToParse = new byte[ayHdrToParse.Length + 512];
                for (int i = 0; i < iEndInBytes; i++)
                {
                    tempAyHdrToParse[i] = ayHdrToParse[i];
                }
                iTotalAyLn += 512;
                ayHdrToParse = tempAyHdrToParse;
            }

            int len = oStream.Read(ayHdrToParse, iEndInBytes, iTotalAyLn - iEndInBytes);
            if (len == 0)
            {
                throw new System.IO.IOException();
            }
            iEndInBytes += len;
            String sHdr = OMMisc.OMtoString(ayHdrToParse, 0, iEndInBytes);

            // if done...break
            if (oHttp.OMcheckProxyRp(sHdr))
            {
                return true;
            }

            String sCode = oHttp.OMgetCode();

            if (sCode == null)
            {
                continue;
            }
            if (sCode.CompareTo("200") == 0)
            {
                continue;
            }
            throw new System.IO.IOException();
        } while (true);
    }

    /// <summary>
    /// Sends a frame whose body is "RU", a 2-byte length and the name, which comes to 2 + 2 + 15 =
    /// 19 bytes. It expects a framed reply of exactly two bytes equal to "IM" and returns false for
    /// any other reply or an early end of stream.
    /// </summary>
    protected internal virtual bool authenticate(System.IO.Stream oStream)
    {
        String RQ = "RU";
        String rp = "IM";
        String NAME = "license_checker";

        byte[] tmp_rq = new byte[RQ.Length + 2 + NAME.Length];

        int offset = 0;

        offset = append(tmp_rq, OMMisc.OMtoBytes(RQ), offset, RQ.Length);

        byte[] len = OMMisc.OMconvertShortToBytes((short)NAME.Length);
        offset = append(tmp_rq, len, offset, len.Length);
        offset = append(tmp_rq, OMMisc.OMtoBytes(NAME), offset, NAME.Length);

        write(oStream, tmp_rq);

        byte[] ayIn = read(oStream);


        if (ayIn == null || ayIn.Length != 2)
        {
            return false;
        }

        for (int j = 0; j < ayIn.Length; j++)
        {
            if (ayIn[j] != (byte)rp[j])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Copies iLen bytes into ayTo at iOffSet and returns the next free offset, so calls can be
    /// chained to fill an array in order.
    /// </summary>
    protected internal virtual int append(byte[] ayTo, byte[] ayFrom, int iOffSet, int iLen) {
        for (int i = 0; i < iLen; i++)
        {
            ayTo[iOffSet+i] = ayFrom[i];
        }
        return iOffSet + iLen;
    }

    /// <summary>
    /// Writes a 4-byte length prefix and the payload in one Write call; the 19-byte handshake, for
    /// example, goes out as 23 bytes.
    /// </summary>
    protected internal virtual void write(Stream oOut, byte[] ayIn) {
 
        byte[] ayHdr = new byte[4+ayIn.Length];
        int iOffSet = 0;
        byte[] ayLen = OMMisc.OMconvertIntToBytes(ayIn.Length);

        iOffSet = append(ayHdr, ayLen, iOffSet, ayLen.Length);
        iOffSet = append(ayHdr, ayIn, iOffSet, ayIn.Length);
        oOut.Write(ayHdr,0,ayHdr.Length);
    }

    protected void writeRaw(Stream oOut, byte[] ayIn)
    {
        oOut.Write(ayIn, 0, ayIn.Length);
    }

    /// <summary>
    /// Reads one frame. It loops until all 4 length bytes arrive, since Read may return fewer than
    /// asked, and then reads exactly that many payload bytes. It returns null if the stream ends
    /// mid-frame and throws OMException for a length of zero or less.
    /// </summary>
    protected internal virtual byte[] read(Stream oIn)
    {
        int offset = 0;
        byte[] ayAryLen = new byte[4];

        int len;
        while (offset < 4)
        {
            len = oIn.Read(ayAryLen, offset, 4 - offset);
            if (len == 0)
            {
                return null;
            }
            offset += len;
        }

        int iTotalAyLn = OMMisc.OMconvertBytesToInt(ayAryLen);
        if (iTotalAyLn <= 0)
        {
            throw new OMException();
        }

        // The buffer starts at no more than 8192 bytes and doubles, capped at the announced
        // length, so a large length is not allocated up front; a length of 20000 grows 8192,
        // 16384, 20000. The long cast keeps the doubling from overflowing int.
        byte[] ayIn = new byte[Math.Min(iTotalAyLn, 8192)];

        offset = 0;
        while (offset < iTotalAyLn)
        {
            if (offset == ayIn.Length)
            {
                byte[] ayGrown = new byte[(int)Math.Min((long)iTotalAyLn, (long)ayIn.Length * 2)];
                Array.Copy(ayIn, ayGrown, offset);
                ayIn = ayGrown;
            }
            len = oIn.Read(ayIn, offset, ayIn.Length - offset);
            if (len == 0)
            {
                return null;
            }
            offset += len;
        }

        return ayIn;
    }

    /// <summary>
    /// On success the license is updated and pulsed under its lock, which wakes every thread in
    /// Monitor.Wait on it; on failure only the state code changes.
    /// </summary>
    protected internal virtual void signal(bool bRun)
    {
        if (bRun)
        {
            oState.oState = CONTACTED;
            lock (oState.oLic)
            {
                oState.oLic.bDone = bRun;
                oState.oLic.sSrvr = sSrvr;
                Monitor.PulseAll(oState.oLic);
            }
            return;
        }
        oState.oState = NOT_CONTACTED;
    }

}
