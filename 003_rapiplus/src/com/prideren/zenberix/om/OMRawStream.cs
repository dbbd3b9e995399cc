using System;
using System.IO;

namespace com.prideren.zenberix.om
{
    /// <summary>
    /// <code>OMRawStream</code> class implements traffic meters as well as
    /// reads and/or writes to the registered streams.
    /// This class is used only internally in our sockets or named pipe.
    /// Direct Read / Buffered Read / Writes are implemented by this class.
    /// <para />
    /// this utility is used internally in our messaging layer (PipeConnection)
    /// </summary>
    internal class OMRawStream : OMPrimal
    {
        /// <summary>
        /// input/output type:
        /// OMTags.INPUT //      1
        /// OMTags.OUTPUT //     2
        /// OMTags.INPUT_OUTPUT // 3
        /// </summary>
        protected internal int PRO_iType;

        /// <summary>
        /// the offset for OMreadBuffered </summary>
        protected internal int PRO_iOffset;

        /// <summary>
        /// the InputStream </summary>
        protected internal Stream PRO_oIn;

        /// <summary>
        /// the OutputStream </summary>
        protected internal Stream PRO_oOut;

        /// <summary>
        /// the OMStreamMeters for points in time </summary>
        protected internal OMStreamMeters PRO_oMeters;

        /// <summary>
        /// the OMStreamMeters for total life time </summary>
        protected internal OMStreamMeters PRO_oLifeTimeMeters;

        /// <summary>
        /// the OMByteBuffer for OMreadBuffered </summary>
        protected internal OMByteBuffer PRO_oRawBuffer;

        /// <summary>
        /// the string name of this object. </summary>
        protected internal string PRO_sName;


        /// <summary>
        /// default constructor. 
        /// </summary>
        public OMRawStream()
        {
            // Both streams stay null and PRO_iType stays 0, so reads and writes hit a
            // NullReferenceException that is reported as an IO error until a stream is set.
            initOMRawStream();
        }

        /// <summary>
        /// constructor that lets user specify the input side. </summary>
        /// <param name="oIn"> the input stream </param>
        /// <exception cref="OMException"> if the argument is null </exception>
        public OMRawStream(StreamReader oIn)
        {
            initOMRawStream(oIn);
        }

        /// <summary>
        /// constructor that lets user specify the output side. </summary>
        /// <param name="oOut"> the output stream </param>
        /// <exception cref="OMException"> if the argument is null </exception>
        public OMRawStream(StreamWriter oOut)
        {
            initOMRawStream(oOut);
        }

        /// <summary>
        /// constructor that lets user specify both side. </summary>
        /// <param name="oIn"> OMIStream the input stream </param>
        /// <param name="oOut"> OMOstream the output stream </param>
        /// <exception cref="OMException"> if any of the argument is null </exception>
        public OMRawStream(StreamReader oIn, StreamWriter oOut)
        {
            initOMRawStream(oIn, oOut);
        }


        /// <summary>
        /// gets the name of this RawStream </summary>
        /// <returns> String </returns>
        public virtual string OMgetName()
        {
            return PRO_sName;
        }

        /// <summary>
        /// sets the name of this Rawstream. </summary>
        /// <param name="sName"> String: name </param>
        /// <returns> void </returns>
        public virtual void OMsetName(string sName)
        {
            PRO_sName = sName;
        }

        /// <summary>
        /// get the meter values since the last resetting point
        /// </summary>
        /// <returns> OMStreamMeters object to be returned </returns>
        public virtual OMStreamMeters OMgetMeters()
        {
            return PRO_oMeters;
        }

        /// <summary>
        /// provides the total number of meter values since instantiated.
        /// </summary>
        /// <returns> OMStreamMeters object to be returned </returns>
        public virtual OMStreamMeters OMgetLifeTimeMeters()
        {
            return PRO_oLifeTimeMeters;
        }

        /// <summary>
        /// resets the meters
        /// </summary>
        /// <returns> void </returns>
        public virtual void OMresetMeters()
        {
            // Only the point-in-time meters are reset. The lifetime meters keep counting.
            PRO_oMeters.OMreset();
        }


        /// <summary>
        /// gets the byte buffer.
        /// </summary>
        /// <returns> OMByteBuffer the raw buffer </returns>
        public virtual OMByteBuffer OMgetRawBuffer()
        {
            return PRO_oRawBuffer;
        }

        /// <summary>
        /// closes the input stream and nulls the variable
        /// </summary>
        /// <exception cref="OMException"> if the argument is null </exception>
        /// <returns> void </returns>
        public virtual void OMcloseInputStream()
        {
            try
            {
                // A stream set up output-only has no input side to close.
                if (PRO_iType == OMTags.OUTPUT)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_NOT_SUPPORTED_ID, this, "OMcloseInputStream");
                }
                if (PRO_oIn == null)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_NULL_POINTER_ID, this, "OMcloseInputStream");
                }
                try
                {
                    // PRO_oIn is the BaseStream of the StreamReader passed in, so closing it also
                    // affects that reader.
                    PRO_oIn.Close();
                }
                catch (IOException)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "OMcloseInputStream");
                }
                // Cleared only after a successful close. If Close fails, the reference stays set.
                PRO_oIn = null;
            }
            catch (SystemException e)
            {
                // A SystemException from this block is logged and not rethrown, so the caller sees
                // no failure.
                OMMisc.OMlog(this + " RuntimeException : " + e);
            }
        }

        /// <summary>
        /// closes the output stream and nulls the variable
        /// </summary>
        /// <exception cref="OMException"> if the argument is null </exception>
        /// <returns> void </returns>
        public virtual void OMcloseOutputStream()
        {
            try
            {
                // A stream set up input-only has no output side to close.
                if (PRO_iType == OMTags.INPUT)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_NOT_SUPPORTED_ID, this, "OMcloseOutputStream");
                }
                if (PRO_oOut == null)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_NULL_POINTER_ID, this, "OMcloseOutputStream");
                }
                try
                {
                    // PRO_oOut is the BaseStream of the StreamWriter passed in, so closing it also
                    // affects that writer.
                    PRO_oOut.Close();
                }
                catch (IOException)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "OMcloseOutputStream");
                }
                // Cleared only after a successful close. If Close fails, the reference stays set.
                PRO_oOut = null;
            }
            catch (SystemException e)
            {
                // A SystemException from this block is logged and not rethrown, so the caller sees
                // no failure.
                OMMisc.OMlog(this + " RuntimeException : " + e);
            }
        }

        /// <summary>
        /// initializes the variables for the OMRawStream object with nothing.
        /// </summary>
        /// <returns> void </returns>
        protected internal virtual void initOMRawStream()
        {
            int iPhysSize;
            string sVal;

            // MML_INIT_INBUF_SIZE overrides the initial read buffer size. A non-numeric value
            // throws FormatException and an out-of-range one throws OverflowException from
            // Convert.ToInt32.
            if ((sVal = OMMisc.OMgetEnv("MML_INIT_INBUF_SIZE")) != null)
            {
                iPhysSize = Convert.ToInt32(sVal);
            }
            else
            {
                // Default size when the variable is unset. OMreadBuffered may grow the buffer
                // later.
                iPhysSize = 8192;
            }
            // Two separate meter objects let OMresetMeters clear one without touching the lifetime
            // totals.
            PRO_oMeters = new OMStreamMeters();
            PRO_oLifeTimeMeters = new OMStreamMeters();
            PRO_oRawBuffer = new OMByteBuffer(iPhysSize);
        }

        /// <summary>
        /// initializes the variables for the OMRawStream object with the Output Stream to set.
        /// </summary>
        /// <param name="oOut"> OMOStream </param>
        /// <exception cref="OMException"> if the OMOStream is null </exception>
        /// <returns> void </returns>
        protected internal virtual void initOMRawStream(StreamWriter oOut)
        {
            // Checked before initOMRawStream, so nothing is allocated for a rejected argument.
            if (oOut == null)
            {
                throw OMErrors.OMcreate(OMErrors.PRO_NULL_POINTER_ID, this, "initOMRawStream");
            }
            initOMRawStream();
            PRO_oIn = null;
            // Bytes are written below to BaseStream directly, bypassing the writer's own
            // buffering.
            oOut.AutoFlush = true;
            PRO_oOut = oOut.BaseStream;
            // Type 2 makes OMcloseInputStream reject this instance.
            PRO_iType = OMTags.OUTPUT; // 2
        }

        /// <summary>
        /// initializes the variables for the OMRawStream object with the Input Stream to set.
        /// </summary>
        /// <param name="oIn"> OMIStream </param>
        /// <exception cref="OMException"> if OMIStream is null </exception>
        /// <returns> void </returns>
        protected internal virtual void initOMRawStream(StreamReader oIn)
        {
            if (oIn == null)
            {
                throw OMErrors.OMcreate(OMErrors.PRO_NULL_POINTER_ID, this, "initOMRawStream");
            }
            initOMRawStream();
            // Reads go to BaseStream directly, so bytes the StreamReader has already buffered are
            // not seen here.
            PRO_oIn = oIn.BaseStream;
            PRO_oOut = null;
            // Type 1 makes OMcloseOutputStream reject this instance.
            PRO_iType = OMTags.INPUT; // 1
        }

        /// <summary>
        /// initializes the variables for the OMRawStream object with the both streams to set.
        /// </summary>
        /// <param name="oIn"> OMIStream </param>
        /// <param name="oOut"> OMOStream </param>
        /// <exception cref="OMException"> if either OMIStream or OMOStream is null </exception>
        /// <returns> void </returns>
        protected internal virtual void initOMRawStream(StreamReader oIn, StreamWriter oOut)
        {
            // Both streams must be given. A single null rejects the pair and leaves the object
            // uninitialized.
            if (oIn == null || oOut == null)
            {
                throw OMErrors.OMcreate(OMErrors.PRO_NULL_POINTER_ID, this, "initOMRawStream");
            }
            initOMRawStream();
            oOut.AutoFlush = true;
            PRO_oIn = oIn.BaseStream;
            PRO_oOut = oOut.BaseStream;
            // Type 3 lets both close methods run.
            PRO_iType = OMTags.INPUT_OUTPUT; // 3
        }

        /// <summary>
        /// writes a complete set of data passed in.  meters are adjusted accordingly.
        /// </summary>
        /// <param name="ayData"> byte[] </param>
        /// <returns> void </returns>
        /// <exception cref="OMException"> if the Output stream is null </exception>
        protected internal virtual void writeBytes(byte[] ayData)
        {
            try
            {
                // Meters are updated only after Write returns, so a failed write is not counted.
                PRO_oOut.Write(ayData, 0, ayData.Length);
                // Tracks the biggest single write. For example, writes of 10, 300 and 50 bytes
                // leave 300.
                if (ayData.Length > PRO_oMeters.OMgetLargestPhysicalSent())
                {
                    PRO_oMeters.OMsetLargestPhysicalSent(ayData.Length);
                }
                if (ayData.Length > PRO_oLifeTimeMeters.OMgetLargestPhysicalSent())
                {
                    PRO_oLifeTimeMeters.OMsetLargestPhysicalSent(ayData.Length);
                }
                PRO_oMeters.OMincPhysicalWrites();
                PRO_oMeters.OMincBytesSent(ayData.Length);
                PRO_oLifeTimeMeters.OMincPhysicalWrites();
                PRO_oLifeTimeMeters.OMincBytesSent(ayData.Length);
            }
            catch (NullReferenceException)
            {
                // A null output stream, either input-only or already closed, is reported as an IO
                // error.
                throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "writeBytes");
            }
            catch (IOException)
            {
                throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "writeBytes");
            }
        }

        /// <summary>
        /// writes data out as data from the array passed in and length passed in.
        /// meters are adjusted accordingly.
        /// </summary>
        /// <param name="ayData"> byte[] </param>
        /// <param name="iLen"> int </param>
        /// <returns> void </returns>
        /// <exception cref="OMException"> if the length exceeds the data </exception>
        /// <exception cref="OMException"> if the write fails </exception>
        protected internal virtual void writeBytes(byte[] ayData, int iLen)
        {
            // Only the first iLen bytes are sent. Asking for more than the array holds is rejected
            // before any I/O.
            if (iLen > ayData.Length)
            {
                throw OMErrors.OMcreate(OMErrors.PRO_NOT_SUPPORTED_ID, this, "writeBytes");
            }
            try
            {
                PRO_oOut.Write(ayData, 0, iLen);
                if (iLen > PRO_oMeters.OMgetLargestPhysicalSent())
                {
                    PRO_oMeters.OMsetLargestPhysicalSent(iLen);
                }
                if (iLen > PRO_oLifeTimeMeters.OMgetLargestPhysicalSent())
                {
                    PRO_oLifeTimeMeters.OMsetLargestPhysicalSent(iLen);
                }
                PRO_oMeters.OMincPhysicalWrites();
                PRO_oMeters.OMincBytesSent(iLen);
                PRO_oLifeTimeMeters.OMincPhysicalWrites();
                PRO_oLifeTimeMeters.OMincBytesSent(iLen);
            }
            catch (IOException)
            {
                throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "writeBytes");
            }
        }

        /// <summary>
        /// Does a buffered read, which means it will read the stream into buffer
        /// and output the buffer when requested.
        /// meters are adjusted accordingly.
        /// Note:  PRO_oRawBuffer is resized when needed, unlike the other read functions.
        /// </summary>
        /// <param name="ayData"> byte[] </param>
        /// <param name="iLength"> int </param>
        /// <returns> boolean whether it successfully read or not </returns>
        /// <exception cref="OMException"> if the Input stream is null </exception>
        public virtual bool OMreadBuffered(byte[] ayData, int iLength)
        {
            int  iCurLen = PRO_oRawBuffer.OMgetCurLen();
            // iRestLen counts bytes read from the stream earlier but not yet handed out. For
            // example, CurLen 100 with offset 60 leaves 40.
            int iRestLen = iCurLen - PRO_iOffset;
            byte[] ayBuf;
            int iNewSize;
            int iPhysSize;

            // Fast path: enough unread bytes are already buffered, so no stream read happens.
            if (iRestLen >= iLength)
            {
                ayBuf = PRO_oRawBuffer.OMgetData();
                Array.Copy(ayBuf, PRO_iOffset, ayData, 0, iLength);
                PRO_iOffset = PRO_iOffset + iLength;
                // Once every buffered byte is consumed, the buffer is emptied and the offset
                // rewound, so the next fill starts at position 0.
                if (PRO_iOffset == iCurLen)
                {
                    PRO_oRawBuffer.OMreset();
                    PRO_iOffset = 0;
                }
                return true;
            }
            iPhysSize = PRO_oRawBuffer.OMgetPhysLen();
            // Only the shortfall must come from the stream. For example, 40 buffered and 100
            // requested need 60 more.
            int iBufSize = iLength - iRestLen;
            int iNeedLen = iBufSize;
            int iReadSize;
            int iNumRead;
            int iOffsetSet;
            int iX;
            int iDummyLen = 0;

            // If the shortfall does not fit in the free tail, the leftover bytes go straight to
            // ayData and the buffer is emptied so its whole capacity is free.
            if (iBufSize > (iPhysSize - iCurLen))
            {
                ayBuf = PRO_oRawBuffer.OMgetData();
                Array.Copy(ayBuf, PRO_iOffset, ayData, 0, iRestLen);
                // iDummyLen is how many bytes of the answer are already in ayData. The final copy
                // starts after them.
                iDummyLen = iRestLen;
                PRO_oRawBuffer.OMreset();
                PRO_iOffset = 0;
                iCurLen = 0;
                // Growth at least doubles capacity. With 8192, a shortfall of 10000 grows it to
                // 16384, and one of 20000 grows it to exactly 20000.
                if (iBufSize > iPhysSize)
                {
                    if (iBufSize <= (2 * iPhysSize))
                    {
                        iNewSize = 2 * iPhysSize;
                    }
                    else
                    {
                        iNewSize = iBufSize;
                    }
                    PRO_oRawBuffer.OMgrow(iNewSize);
                    // Sizes are read back from the buffer rather than assumed from iNewSize.
                    iPhysSize = PRO_oRawBuffer.OMgetPhysLen();
                    iCurLen = PRO_oRawBuffer.OMgetCurLen();
                }
            }


            // Each read asks for all free space, not just the shortfall, so extra bytes the stream
            // delivers stay buffered for later calls.
            iReadSize = iPhysSize - iCurLen;
            ayBuf = PRO_oRawBuffer.OMgetData();
            iOffsetSet = iCurLen;
            iX = 0;
            // Stream.Read may return fewer bytes than asked, so reading repeats until the
            // shortfall is covered.
            while (iX < iNeedLen)
            {
                try
                {
                    iNumRead = PRO_oIn.Read(ayBuf, iOffsetSet, iReadSize);
                    // Zero bytes means end of stream. What was read so far is kept as buffered
                    // data, and false is returned with ayData incomplete.
                    if (iNumRead == 0)
                    {
                        PRO_oRawBuffer.OMsetCurLen(iOffsetSet);
                        return false;
                    }
                    OMStreamMeters oMeters = PRO_oMeters;
                    OMStreamMeters LifeTimeMeter = PRO_oLifeTimeMeters;
                    oMeters.OMincPhysicalReads();
                    oMeters.OMincBytesRecv(iNumRead);
                    LifeTimeMeter.OMincPhysicalReads();
                    LifeTimeMeter.OMincBytesRecv(iNumRead);
                    if (iNumRead > oMeters.OMgetLargestPhysicalRcvd())
                    {
                        oMeters.OMsetLargestPhysicalRcvd(iNumRead);
                    }
                    if (iNumRead > LifeTimeMeter.OMgetLargestPhysicalRcvd())
                    {
                        LifeTimeMeter.OMsetLargestPhysicalRcvd(iNumRead);
                    }
                }
                catch (NullReferenceException)
                {
                    // A null input stream, either output-only or already closed, is reported as an
                    // IO error.
                    throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "OMreadBuffered");
                }
                catch (IOException)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "OMreadBuffered");
                }
                iOffsetSet = iOffsetSet + iNumRead;
                iX = iX + iNumRead;
                iReadSize = iReadSize - iNumRead;
            }
            // Records everything read, including any read-ahead beyond the request.
            PRO_oRawBuffer.OMsetCurLen(iOffsetSet);
            // Without a reset, iDummyLen is 0 and leftover and new bytes are copied together from
            // PRO_iOffset. After a reset, only the newly read part is copied.
            Array.Copy(ayBuf, PRO_iOffset, ayData, iDummyLen, iLength - iDummyLen);
            PRO_iOffset = PRO_iOffset + (iLength - iDummyLen);
            // The buffer is emptied only when no read-ahead remains.
            if (PRO_iOffset == iOffsetSet)
            {
                PRO_oRawBuffer.OMreset();
                PRO_iOffset = 0;
            }
            return true;
        }

        /// <summary>
        /// Does a buffered read, which means it will read the stream into buffer
        /// and output the buffer when requested.
        /// meters are adjusted accordingly.
        /// Note:  PRO_oRawBuffer is resized when needed, unlike the other read functions.
        /// </summary>
        /// <param name="ayData"> byte[] </param>
        /// <param name="iOffSet"> int </param>
        /// <param name="iLength"> int </param>
        /// <returns> boolean whether it was successful or not </returns>
        /// <exception cref="OMException"> if the Input Stream is null </exception>
        public virtual bool OMreadBuffered(byte[] ayData, int iOffSet, int iLength)
        {
            // Same steps as the two-argument OMreadBuffered, except that every copy into ayData is
            // shifted by iOffSet.
            int iCurLen = PRO_oRawBuffer.OMgetCurLen();
            int iRestLen = iCurLen - PRO_iOffset;
            byte[] ayBuf;
            int iNewSize;
            int iPhysSize;

            if (iRestLen >= iLength)
            {
                ayBuf = PRO_oRawBuffer.OMgetData();
                Array.Copy(ayBuf, PRO_iOffset, ayData, iOffSet, iLength);
                PRO_iOffset = PRO_iOffset + iLength;
                if (PRO_iOffset == iCurLen)
                {
                    PRO_oRawBuffer.OMreset();
                    PRO_iOffset = 0;
                }
                return true;
            }
            iPhysSize = PRO_oRawBuffer.OMgetPhysLen();
            int iBufSize = iLength - iRestLen;
            int iNeedLen = iBufSize;
            int iReadSize;
            int iNumRead;
            int iOffsetSet;
            int iX;
            int iDummyLen = 0;

            if (iBufSize > (iPhysSize - iCurLen))
            {
                ayBuf = PRO_oRawBuffer.OMgetData();
                Array.Copy(ayBuf, PRO_iOffset, ayData, iOffSet, iRestLen);
                iDummyLen = iRestLen;
                PRO_oRawBuffer.OMreset();
                PRO_iOffset = 0;
                iCurLen = 0;
                if (iBufSize > iPhysSize)
                {
                    if (iBufSize <= (2 * iPhysSize))
                    {
                        iNewSize = 2 * iPhysSize;
                    }
                    else
                    {
                        iNewSize = iBufSize;
                    }
                    PRO_oRawBuffer.OMgrow(iNewSize);
                    iPhysSize = PRO_oRawBuffer.OMgetPhysLen();
                    iCurLen = PRO_oRawBuffer.OMgetCurLen();
                }
            }
            iReadSize = iPhysSize - iCurLen;
            ayBuf = PRO_oRawBuffer.OMgetData();
            iOffsetSet = iCurLen;
            iX = 0;
            while (iX < iNeedLen)
            {
                try
                {
                    iNumRead = PRO_oIn.Read(ayBuf, iOffsetSet, iReadSize);
                    if (iNumRead == 0)
                    {
                        // Zero bytes means end of stream. Bytes read so far stay buffered, and
                        // false is returned with ayData incomplete.
                        PRO_oRawBuffer.OMsetCurLen(iOffsetSet);
                        return false;
                    }
                    OMStreamMeters oMeters = PRO_oMeters;
                    OMStreamMeters LifeTimeMeter = PRO_oLifeTimeMeters;
                    oMeters.OMincPhysicalReads();
                    oMeters.OMincBytesRecv(iNumRead);
                    LifeTimeMeter.OMincPhysicalReads();
                    LifeTimeMeter.OMincBytesRecv(iNumRead);

                    if (iNumRead > oMeters.OMgetLargestPhysicalRcvd())
                    {
                        oMeters.OMsetLargestPhysicalRcvd(iNumRead);
                    }

                    if (iNumRead > LifeTimeMeter.OMgetLargestPhysicalRcvd())
                    {
                        LifeTimeMeter.OMsetLargestPhysicalRcvd(iNumRead);
                    }
                }
                catch (NullReferenceException)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "OMreadBuffered");
                }
                catch (IOException)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "OMreadBuffered");
                }
                iOffsetSet = iOffsetSet + iNumRead;
                iX = iX + iNumRead;
                iReadSize = iReadSize - iNumRead;
            }
            PRO_oRawBuffer.OMsetCurLen(iOffsetSet);
            // The destination skips both the caller's iOffSet and the iDummyLen bytes already
            // copied there.
            Array.Copy(ayBuf, PRO_iOffset, ayData, iDummyLen + iOffSet, iLength - iDummyLen);
            PRO_iOffset = PRO_iOffset + (iLength - iDummyLen);
            if (PRO_iOffset == iOffsetSet)
            {
                PRO_oRawBuffer.OMreset();
                PRO_iOffset = 0;
            }
            return true;
        }

        /// <summary>
        /// Does a direct read, which means the data goes directly into the buffer
        /// passed in.
        /// meters are adjusted accordingly.
        /// </summary>
        /// <param name="ayData"> byte[] </param>
        /// <param name="iLength"> int </param>
        /// <returns> boolean whether it was successful or not </returns>
        /// <exception cref="OMException"> if the Input Stream is null </exception>
        public virtual bool OMreadDirect(byte[] ayData, int iLength)
        {
            // Bytes go straight into ayData with no staging buffer, and never more than iLength
            // are requested, so nothing is read ahead.
            int iBufSize = iLength;
            int iX = 0;
            int iOffset = 0;
            // Loops because Stream.Read may return a partial count. Asking for 100 and getting 60
            // then 40 takes two reads and two OMincPhysicalReads.
            while (iX < iLength)
            {
                int iNumRead;
                try
                {
                    iNumRead = PRO_oIn.Read(ayData, iOffset, iBufSize);
                    if (iNumRead == 0)
                    {
                        // End of stream: false is returned with only the first iOffset bytes of
                        // ayData filled.
                        return false;
                    }
                    OMStreamMeters oMeters = PRO_oMeters;
                    OMStreamMeters LifeTimeMeter = PRO_oLifeTimeMeters;
                    oMeters.OMincPhysicalReads();
                    oMeters.OMincBytesRecv(iNumRead);
                    LifeTimeMeter.OMincPhysicalReads();
                    LifeTimeMeter.OMincBytesRecv(iNumRead);
                    if (iNumRead > oMeters.OMgetLargestPhysicalRcvd())
                    {
                        oMeters.OMsetLargestPhysicalRcvd(iNumRead);
                    }
                    if (iNumRead > LifeTimeMeter.OMgetLargestPhysicalRcvd())
                    {
                        LifeTimeMeter.OMsetLargestPhysicalRcvd(iNumRead);
                    }
                }
                catch (NullReferenceException)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "OMreadDirect");
                }
                catch (IOException)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "OMreadDirect");
                }
                iOffset = iOffset + iNumRead;
                iX = iX + iNumRead;
                iBufSize = iBufSize - iNumRead;
            }
            return true;
        }

        /// <summary>
        /// Does a direct read, which means the data goes directly into the buffer
        /// passed in.
        /// meters are adjusted accordingly.
        /// </summary>
        /// <param name="ayData"> byte[] </param>
        /// <param name="iOffSet"> int </param>
        /// <param name="iLength"> int </param>
        /// <returns> boolean whether it was successful or not </returns>
        /// <exception cref="OMException"> if the Input Stream is null </exception>
        public virtual bool OMreadDirect(byte[] ayData, int iOffSet, int iLength)
        {
            // iOffSet is the caller's start position in ayData and iOffset counts bytes already
            // read. Their sum is the next write position.
            int iBufSize = iLength;
            int iX = 0;
            int iOffset = 0;
            while (iX < iLength)
            {
                int iNumRead;
                try
                {
                    iNumRead = PRO_oIn.Read(ayData, iOffSet + iOffset, iBufSize);
                    if (iNumRead == 0)
                    {
                        // End of stream: false is returned with only iOffset bytes filled,
                        // starting at iOffSet.
                        return false;
                    }
                    OMStreamMeters oMeters = PRO_oMeters;
                    OMStreamMeters LifeTimeMeter = PRO_oLifeTimeMeters;
                    oMeters.OMincPhysicalReads();
                    oMeters.OMincBytesRecv(iNumRead);
                    LifeTimeMeter.OMincPhysicalReads();
                    LifeTimeMeter.OMincBytesRecv(iNumRead);
                    if (iNumRead > oMeters.OMgetLargestPhysicalRcvd())
                    {
                        oMeters.OMsetLargestPhysicalRcvd(iNumRead);
                    }
                    if (iNumRead > LifeTimeMeter.OMgetLargestPhysicalRcvd())
                    {
                        LifeTimeMeter.OMsetLargestPhysicalRcvd(iNumRead);
                    }
                }
                catch (NullReferenceException)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "OMreadDirect");
                }
                catch (IOException)
                {
                    throw OMErrors.OMcreate(OMErrors.PRO_IO_ERROR_ID, this, "OMreadDirect");
                }
                iOffset = iOffset + iNumRead;
                iX = iX + iNumRead;
                iBufSize = iBufSize - iNumRead;
            }
            return true;
        }

    }

}
