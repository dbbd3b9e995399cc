using com.prideren.zenberix;
using System.IO;
namespace com.prideren.zenberix.om
{
/// <summary>This class implements the store data structure.  It's 
/// semantics are those of record oriented file I/O.
/// <p>
/// The accompanying <i>OMStoreMeters</i>
/// contain metering information concerning disk fetches and stores.
/// </summary>
/// <seealso cref="OMStoreMeters">
/// </seealso>
/// <version>  V7.2
/// </version>
internal class OMStore:OMPrimal
{
    /// <summary>Opens a read-write store on a file relative
    /// to the current working directory.
    /// </summary>
    /// <param name="sFile">string describing a file relative to the current
    /// working directory.
    /// </param>
    /// <param name="iRecLen">number of bytes in a record.
    /// </param>
    /// <exception cref="OMException">with OMStatus.BAD_ARGUMENT = Bad argument
    /// </exception>
    /// <exception cref="OMException">with OMStatus.NOT_FOUND = File not found
    /// </exception>
    /// <exception cref="OMException">with OMStatus.SECURITY = Security error
    /// </exception>
    /// <exception cref="OMException">with OMStatus.IO = I/O error
    /// </exception>
    /// <seealso cref="System.IO.FileInfo">
    /// </seealso>
    public OMStore(string sFile, int iRecLen):this(null, sFile, 3, iRecLen){}
    
    /// <summary>Opens a store on a file relative to the
    /// specified directory described by the given directory string.  If the
    /// directory string is <i>null</i> or of zero length, then the file
    /// is taken relative to the current working directory.  
    /// </summary>
    /// <param name="sDir">a string describing a directory relative to the current
    /// working directory.
    /// </param>
    /// <param name="sFile">string describing a file relative to the directory
    /// named <i>sDir</i>.
    /// </param>
    /// <param name="iType">an integer which determines if the store is read only or
    /// read-write.  Possible values are:
    /// <dl compact>
    /// <dt>OMTypes.READ One that can be read but not written.
    /// <dt>OMTypes.WRITE One that can be written.
    /// <dt>OMTypes.READ_WRITE One that can be read and written.
    /// </dl>
    /// </param>
    /// <param name="iRecLen">number of bytes in a record.
    /// </param>
    /// <exception cref="OMException">with OMStatus.BAD_ARGUMENT = Bad argument
    /// </exception>
    /// <exception cref="OMException">with OMStatus.NOT_FOUND = File not found
    /// </exception>
    /// <exception cref="OMException">with OMStatus.SECURITY = Security error
    /// </exception>
    /// <exception cref="OMException">with OMStatus.IO = I/O error
    /// </exception>
    /// <seealso cref="System.IO.FileInfo">
    /// </seealso>
    /// <seealso cref="OMTypes">
    /// </seealso>
    public OMStore(string sDir, string sFile, int iType, int iRecLen)
        {
        // A missing or empty file name is reported as NOT_FOUND rather than BAD_ARGUMENT.
        if (sFile == null || sFile.Length == 0)
            {
            throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "OMStore");
            }
        // A positive record length also keeps the modulo and the division below from dividing by
        // zero.
        if (iRecLen <= 0)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMStore");
            }
        if (sDir != null && sDir.Length > 0)
            {
            // The directory and file name are joined with a backslash.
            PRI_oFile = new FileInfo(sDir + "\\" + sFile);
            }
        else
            {
            PRI_oFile = new FileInfo(sFile);
            }
        try
            {
            switch (iType)
                {
                
                case OMTypes.READ: 
                    PRI_oRAFile = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.Read);
                    break;
                
                case OMTypes.WRITE: 
                // A WRITE store is opened with ReadWrite access as well, yet OMgetRec still
                // refuses it because of its type check.
                case OMTypes.READ_WRITE: 
                    PRI_oRAFile = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    break;
                
                default: 
                    throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMStore");
                
                }
            }
        catch (System.ArgumentException e)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMStore");
            }
        catch (FileNotFoundException e)
            {
            throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "OMStore");
            }
        catch (System.Security.SecurityException e)
            {
            throw OMErrors.OMcreate(OMStatus.SECURITY, this, "OMStore");
            }
        long lLen;
        try
            {
            lLen = PRI_oRAFile.Length;
            }
        catch (System.IO.IOException e)
            {
            throw OMErrors.OMcreate(OMStatus.IO, this, "OMStore");
            }
        // The file must hold a whole number of records. With a record length of 16, a 48-byte file
        // gives 3 records, and a 50-byte file is rejected.
        if (lLen % iRecLen != 0)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMStore");
            }
        // Fields are assigned only after every check has passed.
        PRI_oBuffer = new OMByteBuffer(iRecLen);
        PRI_oMeters = new OMStoreMeters();
        PRI_iType = iType;
        PRI_iRecLen = iRecLen;
        // This is exact because of the length check above. For example, 48 / 16 = 3.
        PRI_lNumRecs = lLen / iRecLen;
        }
    
    /// <summary>Reinitializes a store.  <i>OMreset</i> deletes the
    /// existing store, and replaces it with an empty one.  
    /// <p>
    /// <i>OMreset</i> is only permitted on write stores.  It
    /// always requires a disk access. The accompanying meters are reset.
    /// </summary>
    /// <exception cref="OMException">with OMStatus.BAD_ARGUMENT = not a write store.
    /// </exception>
    /// <exception cref="OMException">with OMStatus.NOT_FOUND = File not found
    /// </exception>
    /// <exception cref="OMException">with OMStatus.SECURITY = Security error
    /// </exception>
    /// <exception cref="OMException">with OMStatus.IO = I/O error
    /// </exception>
    /// <seealso cref="OMclose">
    /// </seealso>
    /// <seealso cref="OMdelete">
    /// </seealso>
    public virtual void OMreset()
        {
        // Public operations serialize on this instance. getRec and putRec take no lock of their
        // own and are called while it is held.
        lock (this)
            {
            switch (PRI_iType)
                {
                
                case OMTypes.WRITE: 
                case OMTypes.READ_WRITE: 
                    break;
                
                default: 
                    throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMreset");
                
                }
            // The directory and name are saved so the file can be recreated at the same path once
            // OMdelete has removed it.
            string sDir = PRI_oFile.DirectoryName;
            string sName = PRI_oFile.Name;
            // OMdelete repeats the type check. It takes the same lock again, which the monitor
            // allows for the thread already holding it.
            OMdelete();
            {
            PRI_oFile = new FileInfo(sDir + "\\" + sName);
            
            try
                {
                // OpenOrCreate on the deleted path yields an empty file, which is why the record
                // count can be set to zero.
                PRI_oRAFile = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                }
            catch (System.ArgumentException e)
                {
                throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMreset");
                }
            catch (FileNotFoundException e)
                {
                throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "OMreset");
                }
            catch (System.Security.SecurityException e)
                {
                throw OMErrors.OMcreate(OMStatus.SECURITY, this, "OMreset");
                }
            PRI_lNumRecs = 0;
            PRI_oMeters.OMreset();
            }
            }
        }
    
    /// <summary>Deletes a store.  <i>OMdelete</i> closes the store
    /// and deletes its disk representation.  
    /// <p>
    /// <i>OMdelete</i> is only permitted on write stores.
    /// </summary>
    /// <exception cref="OMException">with OMStatus.BAD_ARGUMENT = not a write store.
    /// </exception>
    /// <exception cref="OMException">with OMStatus.SECURITY = Security error
    /// </exception>
    /// <exception cref="OMException">with OMStatus.IO = I/O error
    /// </exception>
    /// <seealso cref="OMclose">
    /// </seealso>
    public virtual void OMdelete()
        {
        lock (this)
        {
        switch (PRI_iType)
            {
            
            case OMTypes.WRITE: 
            case OMTypes.READ_WRITE: 
                break;
            
            default: 
                throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMdelete");
            
            }
        
        if (PRI_oRAFile != null)
            {
            try
                {
                PRI_oRAFile.Close();
                }
            catch (System.IO.IOException e)
                {
                throw OMErrors.OMcreate(OMStatus.IO, this, "OMdelete");
                }
            }
        try
            {
            if (File.Exists(PRI_oFile.FullName))
                {
                File.Delete(PRI_oFile.FullName);
                }
            }
        catch (System.Security.SecurityException e)
            {
            throw OMErrors.OMcreate(OMStatus.SECURITY, this, "OMdelete");
            }
        // With the stream set to null, getRec and putRec report NOT_FOUND until the store is
        // reset. If Close throws, this line is not reached.
        PRI_oRAFile = null;
        }
        }
    
    /// <summary>Renames a store.  <i>OMrename</i> renames a store within
    /// its directory and reopens it for read-write access.
    /// <p>
    /// <i>OMrename</i> is only permitted on write stores.
    /// </summary>
    /// <exception cref="OMException">with OMStatus.BAD_ARGUMENT = not a write store.
    /// </exception>
    /// <exception cref="OMException">with OMStatus.ALREADY_EXIST = name already exists.
    /// </exception>
    /// <exception cref="OMException">with OMStatus.SECURITY = Security error
    /// </exception>
    /// <exception cref="OMException">with OMStatus.IO = I/O error
    /// </exception>
    /// <seealso cref="OMclose">
    /// </seealso>
    public virtual void OMrename(string sName)
        {
        lock (this)
            {
            switch (PRI_iType)
                {
                
                case OMTypes.WRITE: 
                case OMTypes.READ_WRITE: 
                    break;
                
                default: 
                    throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMrename");
                
                }
            if (sName == null || sName.Length == 0)
                {
                throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "OMrename");
                }
            
            try
                {
                if (File.Exists(sName))
                    {
                    throw OMErrors.OMcreate(OMStatus.ALREADY_EXIST, this, "OMrename");
                    }
                
                string sNewName = PRI_oFile.DirectoryName + "\\" + sName;
                
                // The stream is closed before the move so the file is not held open while it is
                // renamed.
                PRI_oRAFile.Close();
                
                File.Move(PRI_oFile.FullName, sNewName);
                
                PRI_oFile = new FileInfo(sNewName);
                
                // The store is always reopened read-write. The record count and meters carry over
                // unchanged.
                PRI_oRAFile = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                }
            catch (System.Security.SecurityException e)
                {
                throw OMErrors.OMcreate(OMStatus.SECURITY, this, "OMrename");
                }
            catch (System.IO.IOException e)
                {
                throw OMErrors.OMcreate(OMStatus.IO, this, "OMrename");
                }
            catch (System.UnauthorizedAccessException e)
                {
                throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMrename");
                }
            catch (System.NotSupportedException e)
                {
                throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMrename");
                }
            }
        }
    
    /// <summary>Closes a store.  <i>OMclose</i> closes the current
    /// stream on a store.  The request is ignored if the
    /// store is already closed.  Following the invocation of <i>OMclose
    /// </i>,
    /// record access will receive error exceptions.
    /// The accompanying meters are not automatically reset.
    /// </summary>
    /// <exception cref="OMException">with OMStatus.IO = I/O error
    /// </exception>
    public virtual void OMclose()
        {
        lock (this)
            {
            if (PRI_oRAFile != null)
                {
                try
                    {
                    PRI_oRAFile.Close();
                    }
                catch (System.IO.IOException e)
                    {
                    throw OMErrors.OMcreate(OMStatus.IO, this, "OMclose");
                    }
                }
            // This is cleared even when already null, so repeated closes are harmless.
            PRI_oRAFile = null;
            }
        }
    
    /// <summary>Returns an <i>OMByteBuffer</i> of size at 
    /// least <i>OMgetRecLen</i> which contains the record having the 
    /// index specified.  In addition, the buffer's current length is set equal 
    /// to the record length.  <i>OMgetRec</i> is permitted on any store
    /// opened for read access.  This method always requires a disk access. 
    /// <p>
    /// Successful invocations
    /// of <i>OMgetRec</i> will increment
    /// the number of disk fetches by one.
    /// </summary>
    /// <param name="lRec">the index of the record to fetch.
    /// </param>
    /// <exception cref="OMException">with OMStatus.BAD_INDEX = the index is out of bounds
    /// </exception>
    /// <exception cref="OMException">with OMStatus.BAD_ARGUMENT = not opened for read access.
    /// </exception>
    /// <exception cref="OMException">with OMStatus.IO = I/O error
    /// </exception>
    public virtual OMByteBuffer OMgetRec(long lRec)
        {
        lock (this)
            {
            switch (PRI_iType)
                {
                
                case OMTypes.READ: 
                case OMTypes.READ_WRITE: 
                    break;
                
                default: 
                    throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMgetRec");
                
                }
            // The same internal buffer is emptied and returned on every call. A later fetch
            // overwrites what an earlier one returned, so callers who keep the data must copy it.
            PRI_oBuffer.OMreset();
            getRec(lRec, PRI_oBuffer);
            return PRI_oBuffer;
            }
        }
    
    /// <summary>Copies the contents of the record having the index specified
    /// into the buffer supplied.  The <i>OMByteBuffer</i>'s
    /// current length is increased by the record length
    /// only if the call is successful.  <i>OMgetRec</i> is permitted
    /// on any store opened for read access.  This method always
    /// requires a disk access. 
    /// <p>
    /// Successful invocations
    /// of <i>OMgetRec</i> will increment
    /// the number of disk fetches by one.
    /// </summary>
    /// <param name="lRec">the index of the record to fetch.
    /// </param>
    /// <param name="oBuffer">the buffer into which to copy the record.
    /// Any data in the buffer is not changed, and the new data is appended to
    /// the existing data.
    /// </param>
    /// <exception cref="OMException">with OMStatus.BAD_INDEX = the index is out of bounds
    /// </exception>
    /// <exception cref="OMException">with OMStatus.BAD_ARGUMENT = not opened for read access.
    /// </exception>
    /// <exception cref="OMException">with OMStatus.NOT_FOUND = the buffer is the null reference
    /// </exception>
    /// <exception cref="OMException">with OMStatus.IO = I/O error
    /// </exception>
    public virtual void OMgetRec(long lRec, OMByteBuffer oBuffer)
        {
        lock (this)
            {
            switch (PRI_iType)
                {
                
                case OMTypes.READ: 
                case OMTypes.READ_WRITE: 
                    break;
                
                default: 
                    throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMgetRec");
                
                }
            if (oBuffer == null)
                {
                throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "OMgetRec");
                }
            getRec(lRec, oBuffer);
            }
        }
    
    /// <summary>Copies a record into the store.
    /// <p>
    /// <i>OMputRec</i> is only permitted on write stores.  It
    /// always requires at least one disk access.  Successful invocations
    /// of <i>OMputRec</i> will increment
    /// the number of disk stores by one.
    /// </summary>
    /// <param name="lRec">the index of the record to store.
    /// </param>
    /// <param name="oBuffer">the buffer containing the record data to store.
    /// Its current length must equal the store's record length.
    /// </param>
    /// <exception cref="OMException">with OMStatus.BAD_ARGUMENT = the index is negative
    /// </exception>
    /// <exception cref="OMException">with OMStatus.BAD_ARGUMENT = not opened for write access.
    /// </exception>
    /// <exception cref="OMException">with OMStatus.BAD_ARGUMENT = the length of the buffer's data does not equal the store's record length.
    /// </exception>
    /// <exception cref="OMException">with OMStatus.NOT_FOUND = the buffer is the null reference
    /// </exception>
    /// <exception cref="OMException">with OMStatus.IO = I/O error
    /// </exception>
    public virtual void OMputRec(long lRec, OMByteBuffer oBuffer)
        {
        lock (this)
            {
            switch (PRI_iType)
                {
                
                case OMTypes.WRITE: 
                case OMTypes.READ_WRITE: 
                    break;
                
                default: 
                    throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "OMputRec");
                
                }
            
            if (oBuffer == null)
                {
                throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "OMputRec");
                }
            putRec(lRec, oBuffer);
            }
        }
    
    /// <summary>Returns the store's record length.   The Store's record length is determined
    /// at construction time.
    /// </summary>
    public virtual int OMgetRecLen()
        {
        return PRI_iRecLen;
        }
    
    /// <summary>Returns the number of records.  The store's number of records is computed
    /// when the store object is constructed and is incremented by each store
    /// of a record past the end of the current store.
    /// </summary>
    public virtual long OMgetNumRecs()
        {
        return PRI_lNumRecs;
        }
    
    /// <summary>Returns the store's type.
    /// <dl compact>
    /// <dt>OMTypes.READ One that can be read but not written.
    /// <dt>OMTypes.WRITE One that can be written.
    /// <dt>OMTypes.READ_WRITE One that can be read and written.
    /// </dl>
    /// </summary>
    /// <seealso cref="OMTypes">
    /// </seealso>
    public virtual int OMgetType()
        {
        return PRI_iType;
        }
    
    /// <summary>Returns the name of the store's file.
    /// </summary>
    /// <seealso cref="System.IO.FileInfo.Name">
    /// </seealso>
    public virtual string OMgetName()
        {
        return PRI_oFile.Name;
        }
    
    // Meter Methods
    
    /// <summary>Returns the current <i>OMStoreMeters
    /// </i>
    /// object.
    /// </summary>
    public virtual OMStoreMeters OMgetMeters()
        {
        return PRI_oMeters;
        }
    
    /// <summary>Resets the <i>OMStoreMeters</i> object
    /// of the associated store to a state equivalent to that created by
    /// the constructor.  It is equivalent to:
    /// <dl compact>
    /// <dt><font size="-1"><b><code>OMgetMeters().OMreset()</code></b></font>
    /// </dl>
    /// </summary>
    /// <seealso cref="OMStoreMeters.OMreset">
    /// </seealso>
    public virtual void OMresetMeters()
        {
        PRI_oMeters.OMreset();
        }
    protected internal virtual void  getRec(long lRec, OMByteBuffer oBuffer)
        {
        if (PRI_oRAFile == null)
            {
            throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "getRec");
            }
        
        // When the store has zero records the bound is -1, so every non-negative index gives
        // BAD_INDEX. Negative indexes fall through to the BAD_ARGUMENT check below.
        if (lRec > PRI_lNumRecs - 1)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_INDEX, this, "getRec");
            }
        
        if (lRec < 0)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "getRec");
            }
        // The record is appended after the buffer's existing data. If the physical space past the
        // current length is smaller than a record, the buffer is grown first. For example,
        // physical 32, current 20 and record 16 leave 12 bytes free, so it grows.
        int iBufLen = oBuffer.OMgetCurLen(); // current length of the buffer.
        int iBufAvail = (oBuffer.OMgetPhysLen() - iBufLen);
        // the number of bytes the record have.
        if (iBufAvail < PRI_iRecLen)
            {
            oBuffer.OMgrow(PRI_iRecLen);
            }

        try
            {
            // The byte offset is the record length times the index. The int is widened to long, so
            // large indexes do not overflow int. With length 16, record 3 starts at byte 48.
            PRI_oRAFile.Seek(PRI_iRecLen * lRec, System.IO.SeekOrigin.Begin);

            PRI_oRAFile.Read(oBuffer.OMgetData(), iBufLen, PRI_iRecLen);
            }
        catch (System.IO.EndOfStreamException e)
            {
            throw OMErrors.OMcreate(OMStatus.BAD_INDEX, this, "getRec");
            }
        catch (System.IO.IOException e)
            {
            throw OMErrors.OMcreate(OMStatus.IO, this, "getRec");
            }
        // The length is advanced and the fetch counted only after the read succeeds. A failed read
        // leaves the buffer's length unchanged.
        oBuffer.OMsetCurLen(iBufLen + PRI_iRecLen);
        PRI_oMeters.OMincFetches();
        }
    protected internal virtual void  putRec(long lRec, OMByteBuffer oBuffer)
        {
        if (PRI_oRAFile == null)
            {
            throw OMErrors.OMcreate(OMStatus.NOT_FOUND, this, "putRec");
            }
        
        // The buffer must hold exactly one record. Unlike getRec, there is no upper bound on the
        // index, because writing past the end extends the store.
        if ((lRec < 0) || (oBuffer.OMgetCurLen() != PRI_iRecLen))
            {
            throw OMErrors.OMcreate(OMStatus.BAD_ARGUMENT, this, "putRec");
            }

        try
            {
            PRI_oRAFile.Seek(PRI_iRecLen * lRec, System.IO.SeekOrigin.Begin);

            // Data is always taken from the start of the buffer, not from any offset.
            PRI_oRAFile.Write(oBuffer.OMgetData(), 0, PRI_iRecLen);
            }
        catch (System.IO.IOException e)
            {
            throw OMErrors.OMcreate(OMStatus.IO, this, "putRec");
            }
        
        // Writing past the end raises the count to index + 1. Writing record 10 into a 3-record
        // store gives 11 records, and records 3 to 9 also count.
        if (lRec > PRI_lNumRecs - 1)
            {
            PRI_lNumRecs = lRec + 1;
            }
        
        PRI_oMeters.OMincStores();
        }
    /// <summary>
    /// Every exception from Close is swallowed. If Close throws, the stream reference is kept.
    /// </summary>
    protected internal virtual void  extinguish()
        {
        if (PRI_oRAFile != null)
            {
            try
                {
                PRI_oRAFile.Close();
                PRI_oRAFile = null;
                }
            catch (System.Exception e)
                {
                // ignore anything that comes up
                }
            }
        }

    #region fields
        private int PRI_iType; // type of the store.
        private int PRI_iRecLen; // record length.
        private long PRI_lNumRecs; // the number of records.
        private FileInfo PRI_oFile; // abstract data file.
        private FileStream PRI_oRAFile; // actual data file

        private OMByteBuffer PRI_oBuffer; // internal buffer.
        private OMStoreMeters PRI_oMeters; // meter collection object.
   #endregion fields
    }
}
