using System;

namespace com.prideren.zenberix.om
{
    /// <summary>
    /// The OMField class represents a variable in a OMMessage. 
    /// </summary>
    /// <remarks>
    /// The OMFieldId ranges from 0 to 0xffff.
    /// </remarks>
internal class OMField : OMPrimal
{
    /// <summary>
    /// The value is the slice of PRO_iLen bytes starting at PRO_iOffSet. The array may be longer
    /// than the slice. After the id-only constructor it is null with length 0.
    /// </summary>
    protected internal byte[] PRO_ayData;
    protected internal int PRO_iFieldId;
    protected internal int PRO_iOffSet;
    protected internal int PRO_iLen;
    /// <summary>
    /// The reference to the string representation of the field value.
    /// </summary>
    protected internal string PRO_sData;

		/// <summary>
		/// Constructs a OMField with the specified OMFieldId. 
		/// </summary>
		/// <param name="iFieldId">The OMFieldId.</param>
		/// <exception cref="com.prideren.zenberix.om.OMException">Thrown if the OMFieldId is out of bound.</exception>
public OMField(int iFieldId)
{
    OMsetFieldId(iFieldId);
}

		/// <summary>
		/// Constructs a OMField with the specified OMFieldId and a byte array passed in as 
        /// the data. The necessary member variables of the new constructed OMField
		/// will be initialized from the byte array. 
		/// </summary>
		/// <param name="iFieldId">The OMFieldId.</param>
		/// <param name="ayData">The byte array which contains the data value.</param>
		/// <exception cref="com.prideren.zenberix.om.OMException">Thrown if the OMFieldId is out of bound or ayData is null.</exception>
public OMField(int iFieldId, byte[] ayData)
{
    OMsetFieldId(iFieldId);
    OMsetData(ayData);
}

		/// <summary>
		/// Constructs a OMField with the specified OMFieldId and a String passed in as the data.
		/// The necessary member variables of the new constructed OMField will be initialized 
        /// from the String. 
		/// </summary>
		/// <param name="iFieldId">The OMFieldId.</param>
		/// <param name="sData">The String that contains the data value.</param>
		/// <exception cref="com.prideren.zenberix.om.OMException">Thrown if the OMFieldId is out of bound or sData is null.</exception>
public OMField(int iFieldId, string sData)
{
    OMsetFieldId(iFieldId);
    OMsetData(sData);
}

		/// <summary>
		/// Constructs a OMField with the specified OMFieldId and a OMByteBuffer passed in as 
        /// the data. The necessary member variables of the new constructed OMField
		/// will be initialized from the OMByteBuffer.  
		/// </summary>
		/// <param name="iFieldId">The OMFieldId.</param>
		/// <param name="oData">The OMByteBuffer which contains the data value. </param>
		/// <exception cref="com.prideren.zenberix.om.OMException">Thrown if the OMFieldId is out of bound or oData is null.</exception>
public OMField(int iFieldId, OMByteBuffer oData)
{
    OMsetFieldId(iFieldId);
    OMsetData(oData);
}

		/// <summary>
		/// Sets the OMFieldId.
		/// </summary>
		/// <param name="iFieldId">The OMFieldId.</param>
		/// <exception cref="com.prideren.zenberix.om.OMException">Throws OMException if iFieldId is out of bound (0..0xffff).</exception>
public virtual  void  OMsetFieldId(int iFieldId)
{
    // The range is 0 to 0xffff inclusive: 65535 is accepted, while 65536 and -1 throw
    // OM_BAD_FIELD_ID.
    if (iFieldId < 0 || (int) iFieldId > 0xffff)
    {
        throw OMErrors.OMcreate(OMErrors.OM_BAD_FIELD_ID, this, "OMsetFieldId");
    }
    PRO_iFieldId = (int) iFieldId;
}

		/// <summary>
		/// Sets the data in the OMField with the data in the passed OMByteBuffer.
		/// This method also resets the member variables of the OMField with the 
        /// corresponding value of the OMByteBuffer. 
		/// </summary>
		/// <param name="oData">The OMByteBuffer that holds the data.</param>
		/// <exception cref="com.prideren.zenberix.om.OMException">Throws the exception if oData is null.</exception>
public virtual  void  OMsetData(OMByteBuffer oData)
{
    // A null buffer gives OM_BADARG here, but the byte[] and string overloads report OM_NOEXIST.
    if (oData == null)
    {
        throw OMErrors.OMcreate(OMErrors.OM_BADARG, this, "OMsetData");
    }

    PRO_ayData = oData.OMgetData();
    // Only the first OMgetCurLen() bytes count, even if the array is larger.
    PRO_iLen = oData.OMgetCurLen();
    PRO_iOffSet = 0;
    PRO_sData = null;
}
		
		/// <summary>
		/// Sets the data in the OMField with the specified byte array. 
		/// </summary>
		/// <param name="ayData">The byte array that holds the data.</param>
		/// <exception cref="com.prideren.zenberix.om.OMException">Throws the exception if ayData is null.</exception>
public virtual  void  OMsetData(byte[] ayData)
{
    if (ayData == null)
    {
        throw OMErrors.OMcreate(OMErrors.OM_NOEXIST, this, "OMsetData");
    }
    // The caller's array itself is kept. Later writes to it change this field's value but not a
    // string already cached.
    PRO_ayData = ayData;
    PRO_iLen = ayData.Length;
    PRO_iOffSet = 0;
    PRO_sData = null;
}

		/// <summary>
		/// Sets the data in the OMField with the specified String. 
		/// </summary>
		/// <param name="sData">The String that holds the data.</param>
		/// <exception cref="com.prideren.zenberix.om.OMException">Throws the exception if sData is null.</exception>
public virtual  void  OMsetData(string sData)
{
    if (sData == null)
    {
        throw OMErrors.OMcreate(OMErrors.OM_NOEXIST, this, "OMsetData");
    }
    PRO_ayData = OMMisc.OMtoBytes(sData);
    PRO_iLen = PRO_ayData.Length;
    PRO_iOffSet = 0;
    // The source string is kept as the cache, so OMgetDataString returns it without decoding.
    PRO_sData = sData;
}

		/// <summary>
		/// Gets the OMFieldId of the OMField. 
		/// </summary>
		/// <returns>The OMFieldId.</returns>
public virtual  int OMgetFieldId()
{
    return PRO_iFieldId;
}

		/// <summary>
		/// Gets the length of data in the OMField. 
		/// </summary>
		/// <returns>The length of data in the OMField.</returns>
public int OMgetCurLen()
{
    return PRO_iLen;
}

		/// <summary>
		/// Appends the data in the OMField to the passed OMByteBuffer. 
		/// </summary>
		/// <param name="oBuf">The OMByteBuffer that receives the data from the OMField.</param>
public void  OMappend(OMByteBuffer oBuf)
{
    // An empty field appends nothing and never touches oBuf.
    if (PRO_iLen > 0)
    {
        oBuf.OMappend(PRO_ayData, PRO_iLen, PRO_iOffSet);
    }
}
 
		/// <summary>
		/// Gets the data in the OMField as a OMByteBuffer. 
		/// </summary>
		/// <returns>A OMByteBuffer that holds the data in the OMField.</returns>
public virtual  OMByteBuffer OMgetData()
{
    // A zero length returns a fresh empty buffer without reading PRO_ayData, which may be null.
    if (PRO_iLen == 0)
    {
        return new OMByteBuffer();
    }
    return new OMByteBuffer(PRO_ayData, PRO_iOffSet, PRO_iLen);
}

		/// <summary>
		/// Gets the data in the OMField as String. 
		/// </summary>
		/// <returns>A String that holds the data in the OMField.</returns>
public virtual  string OMgetDataString()
{
    if (PRO_sData != null)
    {
        return PRO_sData;
    }
    // A zero length gives "" without decoding. This also covers a null array.
    if (PRO_iLen == 0)
    {
        PRO_sData = "";
    }
    else
    {
        PRO_sData = OMMisc.OMtoString(PRO_ayData, PRO_iOffSet, PRO_iLen);
    }
    return PRO_sData;
}
		
		/// <summary>
        /// Compares another OMField to this OMField. 
		/// </summary>
		/// <param name="oObj">The other OMField.</param>
		/// <returns>True if the OMFieldIds, lengths and data of both OMField match; otherwise returns false.</returns>
public override bool Equals(object oObj)
{
    // Equality compares only the id and the sliced bytes. Different arrays or offsets holding the
    // same bytes are equal, and the string cache is ignored.
    OMField oOMField;
    if ((oOMField = oObj as OMField) != null)
    {
        if (PRO_iFieldId == oOMField.PRO_iFieldId)
        {
            if (PRO_iLen == oOMField.PRO_iLen)
            {
                for (int i = 0, j = PRO_iOffSet, k = oOMField.PRO_iOffSet; i < PRO_iLen; i++, j++, k++)
                {
                    if (PRO_ayData[j] != oOMField.PRO_ayData[k])
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        return false;
    }
    return false;
}

		/// <summary>
		/// Gets a hash code for the current OMField. It will be used by the hash-based collections.
		/// </summary>
		/// <returns>The hash code.</returns>
public override int GetHashCode()
{
    // Hashes the same id and slice that Equals compares, so equal fields hash alike. For id 1 and
    // bytes {2, 3}: (1*31+2)*31+3 = 1026. Bytes add as 0 to 255, and overflow wraps.
    int iHash = PRO_iFieldId;
    for (int i = 0; i< PRO_iLen; i++)
    {
        iHash*=31;
        iHash+=PRO_ayData[PRO_iOffSet+i];
    }
    return iHash;
}

/******************************************************/
protected internal OMField(int iFieldId, byte[] ayData, int iLen, int iOffSet)
{
    // Neither the id range nor the bounds are checked here. The caller must keep the offset plus
    // the length within the array.
    PRO_iFieldId = iFieldId;
    PRO_ayData = ayData;
    PRO_iLen = iLen;
    PRO_iOffSet = iOffSet;
    PRO_sData = null;
}
}
}
