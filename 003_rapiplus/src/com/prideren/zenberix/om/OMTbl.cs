using System;
using System.Collections;
using System.Text;
using System.IO;

namespace com.prideren.zenberix.om{
/// <summary>
/// *                          OMTbl
/// *
/// * Class Description :
/// *
/// * The Tbl API provides a generic mechanism to create and manage
/// * 2 dimentional tables for an OMDE application
/// *
/// * A Tbl is a 2-dim array of OMByteBuffers, and is initialized exactly
/// * the way you'd expect a 2-dim array data structure to be initialized
/// * in any programming language.  The only thing that you have to remember
/// * though is: Row=i, Col=j
/// *
/// * A FMT file is a text file which describes each column in the TBL.
/// * This usually means defining the column names and default values.
/// *
/// * An INI file is the text version of the TBL, and is an optional means to
/// * populate a table.  Since the FMTs have already described the columns,
/// * the INI file really only contains the numerical field values on a row.
/// * This is a way to load the TBL from a data file instead of at run time.
/// * Application programs that use Tbls aren't required to save use INI files, though.
/// * An INI file is just a convenient way to initialize the Tbl, so you only
/// * need to use ini files if you choose to use them.
/// *
/// * The read/write mechanism for Tbl files uses OMFileStream
/// *
/// * </summary>
/// <seealso cref="com.prideren.zenberix.om.OMPrimal">
/// </seealso>
/// <seealso cref="com.prideren.zenberix.om.OMTags">
/// </seealso>
/// <seealso cref="com.prideren.zenberix.om.OMByteBuffer">
/// </seealso>
/// <seealso cref="com.prideren.zenberix.om.OMTokenizer">
/// </seealso>
/// <seealso cref="com.prideren.zenberix.om.OMFileStream">
/// </seealso>
/// <seealso cref="com.prideren.zenberix.om.OMErrors">
/// 
/// </seealso>
internal class OMTbl:OMPrimal
{
	/// <summary>
	/// <strong> Constant Value: </strong> "="
	/// </summary>
	public const System.String TBL_VALUE_SEPARATOR = "=";
	/// <summary>
	/// <strong> Constant Value: </strong> ":"
	/// </summary>
	public const System.String TBL_DEFAULT_SEPARATOR = ":";
	/// <summary>
	/// <strong> Constant Value: </strong> "/"
	/// </summary>
	public const System.String TBL_ROW_INITIALIZER = "/";
	/// <summary> Parameter: iCols trips a 2 dim array to be a vector</summary>
	protected internal const int DEF_COLS = 2;
	/// <summary> 64 = 512 / 8 BYTE Array Size  / (bits per byte)</summary>
	protected internal const int KEY_SEED_LEN = 64;
	/// <summary>
	/// Each entry is one row's list of TblVal cells. PRO_oColCount holds that row's length at the
	/// same index, so the two lists must grow and shrink together.
	/// </summary>
	protected internal System.Collections.ArrayList PRO_oFormat = null;
	protected internal System.Collections.ArrayList PRO_oTable = null;
	/// <summary>
	/// The row count is taken from this list, not from PRO_oTable.
	/// </summary>
	protected internal System.Collections.ArrayList PRO_oColCount = null;
	protected internal OMTokenizer PRO_oTokenizer = null;
	protected internal FileStream PRO_oFmtFile = null;
	protected internal FileStream PRO_oIniFile = null;
	protected internal OMFileStream PRO_oTblFile = null;
	protected internal OMByteBuffer PRO_oBuffer = null;
	/// <summary>
	/// One shared, undefined TblVal fills every empty cell. Cells are tested with isDefined(),
	/// never by reference.
	/// </summary>
	protected internal TblVal PRO_oEmptyVal = null;
	protected internal bool PRO_yLoadedFmt = false;
	/// <summary>
	/// Counts defined cells only. Overwriting a defined cell does not change it.
	/// </summary>
	protected internal int PRO_iNumItems = 0;
	
	/// <summary><strong> Description: </strong>The class constructor will create an empty Tbl.<p>
	/// OMTbl();</p>
	/// <strong>Parameters: </strong><blockquote>none</blockquote>
	/// 
	/// <strong> Returns: </strong> new <code>OMTbl</code>
	/// 
	/// <strong> Throws: </strong> does not ever throw.
	/// </summary>
	public OMTbl()
	{
		initTbl();
	}
	
	/// <summary><strong>Description: </strong> loadFmt() will load a FMT (Format) file from disk
	/// OMloadFmt(file_name);        // this will read the file<p></p>
	/// 
	/// <strong>Parameters: </strong><blockquote><code>sFileName</code> File name</blockquote>
	/// 
	/// <strong>Throws:</strong><blockquote>OMException Code 8, if the Tbl has already had a fmt file loaded,
	/// because the Fmt file specifies instructions on how the Tbl will be built.</blockquote>
	/// </summary>
	public virtual void  OMloadFmt(System.String sFileName)
	{
		if (sFileName == null)
		{
			throw OMErrors.OMcreate(11, this, "OMloadFmt");
		}
		// The check runs before the file is read, so a second call fails without touching the
		// buffer or the formats.
		if (PRO_yLoadedFmt)
		{
			// Can't call load fmt file twice
			throw OMErrors.OMcreate(8, this, "OMloadFmt");
		}
		
		// This leaves the file bytes in PRO_oBuffer, which loadFmt tokenizes next, so the two
		// calls must stay in this order.
		readFmtFile(sFileName);
		
		try
		{
			loadFmt();
		}
		catch (OMException e)
		{
			throw OMErrors.OMappend(e, 6, this, "OMloadFmt");
		}
		
		// The flag is set only when parsing succeeds. If loadFmt throws, it stays false, but any
		// formats added before the failure stay in PRO_oFormat.
		PRO_yLoadedFmt = true;
	}
	
	/// <summary> OMloadIni() will load an INI (Initialization) file from disk
	/// OMloadIni(file_name);      // this will read the file
	/// </summary>
	public virtual void  OMloadIni(System.String sFileName)
	{
		if (sFileName == null)
		{
			throw OMErrors.OMcreate(11, this, "OMloadIni");
		}
		// loadRowFromIni maps each name to a column through PRO_oFormat, so INI data cannot be
		// placed without a format.
		if (!PRO_yLoadedFmt)
		{
			// Can't call loadIni without loadFmt first
			throw OMErrors.OMcreate(7, this, "OMloadIni");
		}
		
		// This overwrites PRO_oBuffer, which loadIni then tokenizes.
		readIniFile(sFileName);
		
		try
		{
			loadIni();
		}
		catch (OMException e)
		{
			throw OMErrors.OMappend(e, 6, this, "OMloadIni");
		}
	}
	
	/// <summary>OMloadTbl() will load a Tbl data file from disk
	/// OMloadTbl(file_name);      // this will read the file
	/// *
	/// * This method reads from a CLEAR TEXT file !!!
	/// </summary>
	public virtual void  OMloadTbl(System.String sFileName)
	{
		OMMessage oMsg = null;
		if (sFileName == null)
		{
			throw OMErrors.OMcreate(11, this, "OMloadTbl");
		}
		
		// Each record carries its own row index, so loading merges into the current table and
		// overwrites matching cells rather than appending.
		PRO_oTblFile = new OMFileStream(1, sFileName, "input_table_file");
		
		// We don't have to load the Format for a tbl file.
		while ((oMsg = PRO_oTblFile.OMgetMessage()) != null)
			loadRowFromTbl(oMsg);
		
		PRO_oTblFile.OMcloseStream();
	}
	
	/// <summary> OMloadTbl() will load a Tbl data file from disk
	/// OMloadTbl(file_name);      // this will read the file
	/// *
	/// * This method reads from an ENCODED file with a key !!!
	/// </summary>
	public void  OMloadTbl(System.String sFileName, System.String sKey)
	{
		OMCodec oCodec = null;
		OMByteBuffer oBuf = null;
		OMByteBuffer oDec = null;
		
		if ((sFileName == null) || (sKey == null))
		{
			throw OMErrors.OMcreate(11, this, "OMloadTbl");
		}
		
		oDec = new OMByteBuffer(128);
		oCodec = new OMCodec(sKey, 2, 4);
		PRO_oTblFile = new OMFileStream(1, sFileName, "input_table_file");
		// The first buffer is the KEY_SEED_LEN random block that the keyed OMwriteTbl writes
		// before any row. It is decoded in the same position it was encoded, then discarded.
		oCodec.OMdecode(PRO_oTblFile.OMgetBuf(), oDec);
		oDec.OMreset();
		
		// We don't have to load the Format for a tbl file.
		while ((oBuf = PRO_oTblFile.OMgetBuf()) != null)
		{
			oCodec.OMdecode(oBuf, oDec);
			loadRowFromTbl(new OMMessage(oDec, false));
			// Reset so the next row decodes into an empty buffer instead of appending to this one.
			oDec.OMreset();
		}
		
		PRO_oTblFile.OMcloseStream();
	}
	
	/// <summary> OMwriteTbl() will write the Tbl out to a data file on disk
	/// OMwriteTbl(file_name);      // this will write the file
	/// *
	/// * This method writes to an UNENCODED file, CLEAR TEXT data in the file !
	/// </summary>
	public virtual void  OMwriteTbl(System.String sFileName)
	{
		if (sFileName == null)
		{
			throw OMErrors.OMcreate(11, this, "OMwriteTbl");
		}
		
		PRO_oTblFile = new OMFileStream(2, sFileName, "output_table_file");
		
		// Rows with no defined cell produce no record, so trailing empty rows are not recreated on
		// reload.
		for (int i = 0, j = OMgetNumRows(); i < j; i++)
			writeRowFromTbl(i);
		
		PRO_oTblFile.OMcloseStream();
	}
	
	/// <summary> OMwriteTbl() will write the Tbl out to a data file on disk
	/// OMwriteTbl(file_name, key);      // this will write the file
	/// *
	/// * This method writes to an ENCODED file, obfuscated bits data in the file !
	/// </summary>
	public void  OMwriteTbl(System.String sFileName, System.String sKey)
	{
		OMCodec oCodec = null;
		byte[] ayBuf = null;
		OMByteBuffer oOut = null;
		OMByteBuffer oEnc = null;
		
		if (sFileName == null)
		{
			throw OMErrors.OMcreate(11, this, "OMwriteTbl");
		}
		
		oOut = new OMByteBuffer();
		oEnc = new OMByteBuffer();
		// 64 random bytes from the cryptographic generator form the first encoded buffer. The
		// keyed OMloadTbl decodes and drops exactly one leading buffer, so this block must stay
		// first and be written as a single OMputBuf.
		ayBuf = new byte[KEY_SEED_LEN];
		System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create();
		oCodec = new OMCodec(sKey, 2, 4);
		PRO_oTblFile = new OMFileStream(2, sFileName, "output_table_file");
		random.GetBytes(ayBuf);
		random.Dispose();
		oOut.OMappend(ayBuf);
		oCodec.OMencode(oOut, oEnc);
		PRO_oTblFile.OMputBuf(oEnc);
		
		for (int i = 0, j = OMgetNumRows(); i < j; i++)
			writeRowFromTbl(i, oCodec);
		
		PRO_oTblFile.OMcloseStream();
	}
	
	/// <summary> OMclearFmt() will clear the contents of the format vector and
	/// set the PRO_yLoadedFmt to false
	/// *
	/// </summary>
	public virtual void  OMclearFmt()
	{
		// Only the formats are cleared. Table cells, row count and item count are left as they
		// are.
		PRO_oFormat = new System.Collections.ArrayList();
		PRO_yLoadedFmt = false;
	}
	
	/// <summary> OMclearTbl() will clear the contents of the Table vector, and reset internal flags
	/// *
	/// </summary>
	public virtual void  OMclearTbl()
	{
		// Both lists are replaced together so the row count and the row contents stay in step. The
		// formats are kept.
		PRO_oTable = new System.Collections.ArrayList();
		PRO_oColCount = new System.Collections.ArrayList();
		PRO_iNumItems = 0;
	}
	
	/// <summary>* parameters : iRow - row number to access
	/// * iCol - column number to access
	/// * returns: a <code>String</code> with the contents of the item.
	/// * throws : OMException
	/// </summary>
	///     *
	///     *<pre> INTERFACE_GETTER </pre>
	public virtual string OMgetItem(int iRow, int iCol)
	{
		// Evaluation short-circuits: OMgetNumCols is reached only after iRow is known to be a
		// valid row, so its own code 7 cannot fire here. Out of range gives code 6; an empty cell
		// gives code 7.
		if (iRow < 0 || iCol < 0 || iRow > OMgetNumRows() - 1 || iCol > OMgetNumCols(iRow) - 1)
		{
			throw OMErrors.OMcreate(6, this, "OMgetItem");
		}
		
		TblVal oVal = (TblVal) ((System.Collections.ArrayList)PRO_oTable[iRow])[iCol];
		
		if (!oVal.isDefined())
		{
			throw OMErrors.OMcreate(7, this, "OMgetItem");
		}
		
		return oVal.Val.OMgetDataString();
	}
	
	/// parameters :
	///     * iRow - row number to access
	///     * iCol - column number to access
	///     * returns: true if there is valid data in this cell
	///     */
	///     *<pre> INTERFACE_GETTER </pre>
	public virtual bool OMisDefined(int iRow, int iCol)
	{
		if (iRow < 0 || iCol < 0 || iRow > OMgetNumRows() - 1 || iCol > OMgetNumCols(iRow) - 1)
		{
			return false;
		}
		
		if (!((TblVal) ((System.Collections.ArrayList)PRO_oTable[iRow])[iCol]).isDefined())
		{
			return false;
		}
		
		return true;
	}
	
	/// <param name="sValue">is a <code>String</code> that is the value to be stored
	/// in the table.
	/// </param>
	/// <summary>
	/// parameters :
	/// * iRow - row number to access
	/// * iCol - column number to access
	/// * sValue - value to store
	/// *
	/// * This Method will update a particular Row/Column.  You may choose to extend the
	/// * row, either by adding more columns, or adding more rows as needed.
	/// *
	/// * throws : OMException
	/// </summary>
	///     *<pre> INTERFACE_SETTER </pre>
	public virtual void  OMupdateItem(int iRow, int iCol, System.String sValue)
	{
		if (sValue == null)
		{
			throw OMErrors.OMcreate(11, this, "OMupdateItem");
		}
		if (iRow < 0 || iCol < 0)
		{
			throw OMErrors.OMcreate(6, this, "OMupdateItem");
		}
		
		updateItem(iRow, iCol, OMMisc.OMtoBytes(sValue));
	}
	
	/// <param name="ayArr">is a <code>byte</code> array that is the value to be stored
	/// in the table
	/// </param>
	/// <summary>
	/// * parameters :
	/// * iRow - row number to access
	/// * iCol - column number to access
	/// * ayArr - value to store
	/// *
	/// * See above for details !
	/// * throws : OMException
	/// </summary>
	///     *<pre> INTERFACE_SETTER </pre>
	public virtual void  OMupdateItem(int iRow, int iCol, byte[] ayArr)
	{
		if (ayArr == null)
		{
			throw OMErrors.OMcreate(11, this, "OMupdateItem");
		}
		if (iRow < 0 || iCol < 0)
		{
			throw OMErrors.OMcreate(6, this, "OMupdateItem");
		}
		
		updateItem(iRow, iCol, ayArr);
	}
	
	/// parameters :
	///     * iRow - row number to access
	///     * iCol - column number to access
	///     *
	///     * This Method will delete a Row/Column cell.
	///     * throws : OMException
	///     */
	///     *<pre> INTERFACE_SETTER </pre>
	public virtual void  OMdeleteItem(int iRow, int iCol)
	{
		if (iRow < 0 || iCol < 0 || iRow > OMgetNumRows() - 1 || iCol > OMgetNumCols(iRow) - 1)
		{
			throw OMErrors.OMcreate(6, this, "OMdeleteItem");
		}
		System.Collections.ArrayList oRow = (System.Collections.ArrayList) PRO_oTable[iRow];
		if (!((TblVal) oRow[iCol]).isDefined())
		{
			throw OMErrors.OMcreate(7, this, "OMdeleteItem");
		}
		
		// The row keeps its length; only the cell becomes empty.
		oRow[iCol] = PRO_oEmptyVal;
		PRO_iNumItems--;
	}
	
	/// parameters :
	///     * iRow - row number to access
	///     *
	///     * This Method will delete an entire row.
	///     * throws : OMException
	///     */
	///     *<pre> INTERFACE_SETTER </pre>
	public virtual void  OMdeleteRow(int iRow)
	{
		if (iRow < 0 || iRow > OMgetNumRows() - 1)
		{
			throw OMErrors.OMcreate(6, this, "OMdeleteRow");
		}
		
		// Deleting each cell keeps PRO_iNumItems correct. Code 7 means the cell was already empty
		// and is ignored; any other error is rethrown.
		for (int i = 0; i < OMgetNumCols(iRow); i++)
		{
			try
			{
				OMdeleteItem(iRow, i);
			}
			catch (OMException e)
			{
				if (e.OMgetLastError() != 7)
				{
					throw e;
				}
			}
		}
		// The row is replaced with DEF_COLS empty cells rather than removed, so later rows keep
		// their indices and the row count does not change.
		System.Collections.ArrayList arow = new System.Collections.ArrayList(DEF_COLS);
		for (int i = 0; i < DEF_COLS; i++)
		{
			arow.Add(PRO_oEmptyVal);
		}
		PRO_oTable[iRow] = arow;
		PRO_oColCount[iRow] = DEF_COLS;
	}
	
	/// parameters :
	///     * returns: number of rows in Table
	///     */
	///     *<pre> INTERFACE_GETTER </pre>
	public virtual int OMgetNumRows()
	{
		return PRO_oColCount.Count;
	}
	
	/// parameters :
	///     * returns: number of defined items in Table
	///     */
	///     *<pre> INTERFACE_GETTER </pre>
	public virtual int OMgetNumItems()
	{
		return PRO_iNumItems;
	}
	
	/// parameters :
	///     * iRow - row number
	///     * returns: number of columns
	///     * throws : OMException
	///     */
	///     *<pre> INTERFACE_GETTER </pre>
	public virtual int OMgetNumCols(int iRow)
	{
		if (iRow < 0)
		{
			throw OMErrors.OMcreate(6, this, "OMgetNumCols");
		}
		if (iRow + 1 > PRO_oColCount.Count)
		{
			throw OMErrors.OMcreate(7, this, "OMgetNumCols");
		}

		// Columns are counted from the row list itself, which must equal PRO_oColCount[iRow].
		return ((System.Collections.ArrayList)PRO_oTable[iRow]).Count;
	}
	
	/// parameters :
	///     * this is a debug aid
	///     * throws : OMException
	///     */
	///     *
	public virtual void  OMdump()
	{
		System.Text.StringBuilder oBuf = new System.Text.StringBuilder();
		OMdump(oBuf);
		System.Console.Out.WriteLine(oBuf.ToString());
	}
	
	/// parameters :
	///     * this is a debug aid
	///     * throws : OMException
	///     */
	///     *
	public virtual void  OMdump(System.Text.StringBuilder oBuf)
	{
		oBuf.Append("<OMTbl> (" + this.GetHashCode().ToString() + ")\n");
		for (int i = 0; i < PRO_oColCount.Count; i++)
		{
			int j = (int) PRO_oColCount[i];
			System.Collections.ArrayList aRow = (System.Collections.ArrayList)PRO_oTable[i];
			// A row header is printed only for rows with at least one defined cell.
			bool yFirst = false;
			for (int jj = 0; jj < j; jj++)
			{
				TblVal oTmp = (TblVal) aRow[jj];
				if (oTmp.isDefined())
				{
					if (!yFirst)
					{
						oBuf.Append("row " + i.ToString() + " : \n");
						yFirst = true;
					}
					FmtVal oFmt;
					System.String sFmt;
					if (PRO_yLoadedFmt)
					{
						// The column's format name is used when a format exists for it; otherwise
						// the label is "col N".
						if (PRO_oFormat.Count >= (jj + 1))
						{
							oFmt = (FmtVal) PRO_oFormat[jj];
							sFmt = "\t" + oFmt.Fmt;
						}
						else
						{
							sFmt = "\tcol " + jj.ToString();
						}
					}
					else
					{
						sFmt = "\tcol " + jj.ToString();
					}
					oBuf.Append(sFmt + " : " + oTmp.Val.OMgetDataString() + "\n");
				}
			}
		}
	}
	
	/// parameters :
	///     * this is a debug aid
	///     * throws : OMException
	///     */
	///     *
	public virtual void  OMdumpFmt()
	{
		System.Text.StringBuilder oBuf = new System.Text.StringBuilder();
		OMdumpFmt(oBuf);
		System.Console.Out.WriteLine(oBuf.ToString());
	}
	
	/// parameters :
	///     * this is a debug aid
	///     * throws : OMException
	///     */
	///     *
	public virtual void  OMdumpFmt(System.Text.StringBuilder oBuf)
	{
		for (int i = 0; i < PRO_oFormat.Count; i++)
		{
			FmtVal oFmt = (FmtVal) PRO_oFormat[i];
			oBuf.Append("Format # " + i.ToString() + "  : " + oFmt.Fmt + "\nhas default : " + oFmt.hasDef().ToString() + "\nDefault     : " + oFmt.Def + "\n\n\n");
		}
	}
	
	/// @internal
	protected internal virtual void  updateItem(int iRow, int iCol, byte[] ayValue)
	{
		TblVal oTmp = null;
		TblVal oPrev = null;
		OMByteBuffer oBuf = null;
		System.Collections.ArrayList oRow = null;
		
		oBuf = new OMByteBuffer(ayValue);
		
		if (iRow > PRO_oColCount.Count - 1)
		{
			// add rows up to iRow
			int iRows = PRO_oColCount.Count;
			// For example, with 3 rows and iRow 5, this runs for j = 0 to 2 and adds 3 rows of
			// DEF_COLS empty cells, so index 5 becomes valid.
			for (int j = 0; j <= iRow - iRows; j++)
				addRow(DEF_COLS);
		}
		
		oRow = (System.Collections.ArrayList)PRO_oTable[iRow];
		int iCols = (int) PRO_oColCount[iRow];
		
		// For example, with iCols 2 and iCol 5, three empty cells fill indices 2 to 4, the value
		// lands at 5, and the row length becomes 6, which equals iCol + 1.
		if (iCol > iCols - 1)
		{
			// need to create a column within that row
			// you can't just add the single cell
			// fill the gap with empty values
			for (int j = 0; j < (iCol - iCols); j++)
				oRow.Add(PRO_oEmptyVal);
			
			oTmp = new TblVal(oBuf, true);
			oRow.Add(oTmp);
			PRO_iNumItems++;
			PRO_oColCount[iRow] = iCol + 1;
			return ;
		}
		
		oTmp = new TblVal(oBuf, true);
		oPrev = (TblVal) oRow[iCol];
		oRow[iCol] = oTmp;
		// The count rises only when an empty cell becomes defined, so overwriting a value does not
		// count it twice.
		if (!oPrev.isDefined())
		{
			PRO_iNumItems++;
		}
	}
	
	/// @internal
	protected internal virtual void  addRow(int iNumCols)
	{
		// Appends to both lists so PRO_oTable and PRO_oColCount keep one entry per row.
		System.Collections.ArrayList aRow = new System.Collections.ArrayList(iNumCols);
		for (int i = 0; i < iNumCols; i++)
		{
			aRow.Add(PRO_oEmptyVal);
		}
		PRO_oTable.Add(aRow);
		PRO_oColCount.Add(iNumCols);
	}
	
	/// @internal
	protected internal virtual void readFmtFile(string sFileName)
	{
		try {
			PRO_oFmtFile = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
			// The whole file is read into one buffer, and its current length is set to the file
			// length.
			int iLength = (int) PRO_oFmtFile.Length;
			PRO_oBuffer = new OMByteBuffer(iLength);
			PRO_oFmtFile.Read(PRO_oBuffer.OMgetData(), 0, iLength);
			PRO_oBuffer.OMsetCurLen(iLength);
			PRO_oFmtFile.Close();
		}
		catch (System.IO.FileNotFoundException) {
			throw OMErrors.OMcreate(7, this, "readFmtFile");
		}
		catch (System.IO.IOException) {
			throw OMErrors.OMcreate(1001, this, "readFmtFile");
		}
	}
	
	/// @internal
	protected internal virtual void readIniFile(string sFileName)
	{
		try {
			PRO_oIniFile = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
			int iLength = (int) PRO_oIniFile.Length;
			PRO_oBuffer = new OMByteBuffer(iLength);
			PRO_oIniFile.Read(PRO_oBuffer.OMgetData(), 0, iLength);
			PRO_oBuffer.OMsetCurLen(iLength);
			PRO_oIniFile.Close();
		}
		catch (System.IO.FileNotFoundException) {
			throw OMErrors.OMcreate(7, this, "readIniFile");
		}
		catch (System.IO.IOException) {
			throw OMErrors.OMcreate(1001, this, "readIniFile");
		}
	}
	
	/// @internal
	protected internal virtual void  loadFmt()
	{
		System.String sFmt;
		System.String sDef = null;
		bool yHasDef = false;
		FmtVal oFmt;
		// sFmt = value for a col
		// sDef = reqired if yHasDef is set
		// yHasDef = says if there is a def clause, Default :
		// oFmt = Format val structure

		PRO_oTokenizer.OMsetStream(PRO_oBuffer.OMgetDataString());
		// Token sequence: NAME, optionally followed by ":" and DEFAULT. For example, "a : 5 b"
		// gives column 0 "a" with default "5" and column 1 "b" with no default. Column index is
		// the order in the file.
		while (PRO_oTokenizer.OMhasMoreTokens())
		{
			yHasDef = false;
			sDef = null;

			sFmt = PRO_oTokenizer.OMgetNextToken();
			if (PRO_oTokenizer.OMhasMoreTokens() && PRO_oTokenizer.OMpeekNextToken().CompareTo(OMTbl.TBL_DEFAULT_SEPARATOR) == 0)
			{
				PRO_oTokenizer.OMgetNextToken();
				if (PRO_oTokenizer.OMhasMoreTokens())
				{
					sDef = PRO_oTokenizer.OMgetNextToken();
				}
				else
				{
					// A ":" as the last token, with no default after it, is code 6.
					throw OMErrors.OMcreate(6, this, "OMloadFmt");
				}
				yHasDef = true;
			}

			if (yHasDef)
			{
				oFmt = new FmtVal(sFmt, true, sDef);
			}
			else
			{
				oFmt = new FmtVal(sFmt, false, null);
			}
			PRO_oFormat.Add(oFmt);
		}
	}
	
	/// @internal
	protected internal virtual void  loadIni()
	{
		// reads one line(ROW) at a time
		
		PRO_oTokenizer.OMsetStream(PRO_oBuffer.OMgetDataString());
		// Each row must begin with "/", as in "/ a = 1 b = 2 / a = 3". Any other leading token is
		// code 6.
		while (PRO_oTokenizer.OMhasMoreTokens())
		{
			if (PRO_oTokenizer.OMgetNextToken().CompareTo(OMTbl.TBL_ROW_INITIALIZER) != 0)
			{
				throw OMErrors.OMcreate(6, this, "loadIni");
			}
			loadRowFromIni();
		}
	}
	
	/// @internal
	protected internal virtual void  loadRowFromTbl(OMMessage oMsg)
	{
		int iPos = 0;
		// Record layout, matching writeRowFromTbl: a 4-byte row index, then repeated 4-byte
		// column, 4-byte length and value bytes. For example, row 2 holding "ab" in column 0 takes
		// 4+4+4+2 = 14 bytes.
		byte[] ayValueArr = new byte[4];
		if (oMsg.OMgetMsgLen() < 4)
		{
			throw OMErrors.OMcreate(6, this, "loadRowFromTbl");
		}
		byte[] ayBuf = oMsg.OMgetData();
		int iLen = oMsg.OMgetMsgLen();
		for (int j = 0; j < 4; j++)
			ayValueArr[j] = ayBuf[iPos + j];
		long iRow = OMMisc.OMconvertBytesToUInt(ayValueArr);
		iPos += 4;
		
		while (iPos < iLen)
		{
			if (iLen - iPos < 4)
			{
				throw OMErrors.OMcreate(6, this, "loadRowFromTbl");
			}
			for (int j = 0; j < 4; j++)
				ayValueArr[j] = ayBuf[iPos + j];
			long iCol = OMMisc.OMconvertBytesToUInt(ayValueArr);
			iPos += 4;
			if (iLen - iPos < 4)
			{
				throw OMErrors.OMcreate(6, this, "loadRowFromTbl");
			}
			for (int j = 0; j < 4; j++)
				ayValueArr[j] = ayBuf[iPos + j];
			long iValLen = OMMisc.OMconvertBytesToUInt(ayValueArr);
			iPos += 4;
			// The declared value length must fit in the remaining bytes, or the record is rejected
			// with code 6.
			if (iLen - iPos < iValLen)
			{
				throw OMErrors.OMcreate(6, this, "loadRowFromTbl");
			}

			String sVal = OMMisc.OMtoString(ayBuf, iPos, (int)iValLen);
			iPos += (int)iValLen;
			
			// Loading goes through OMupdateItem, so rows and columns are extended as needed and
			// the item count stays correct.
			OMupdateItem((int) iRow, (int) iCol, sVal);
		}
	}
	
	/// @internal
	protected internal virtual void  loadRowFromIni()
	{
		System.String sToken;
		System.String sCur = null;
		FmtVal oFmt = null;
		// The new row takes the next index after existing rows. A row that writes nothing leaves
		// the count unchanged, so the next INI row reuses the same index.
		int iRow = PRO_oColCount.Count;
		
		while (PRO_oTokenizer.OMhasMoreTokens())
		{
			sCur = null;
			
			sToken = PRO_oTokenizer.OMpeekNextToken();
			// Only a peek, so the "/" stays for loadIni to consume.
			if (sToken.CompareTo(OMTbl.TBL_ROW_INITIALIZER) == 0)
			{
				// got the begining of next row, done with this row
				break;
			}
			
			sToken = PRO_oTokenizer.OMgetNextToken();
			if (!PRO_oTokenizer.OMhasMoreTokens())
			{
				throw OMErrors.OMcreate(6, this, "loadIni");
			}
			if (PRO_oTokenizer.OMgetNextToken().CompareTo(OMTbl.TBL_VALUE_SEPARATOR) != 0)
			{
				throw OMErrors.OMcreate(6, this, "loadIni");
			}
			if (!PRO_oTokenizer.OMhasMoreTokens())
			{
				throw OMErrors.OMcreate(6, this, "loadIni");
			}
			
			sCur = PRO_oTokenizer.OMgetNextToken();
			// We've got a value now, but we need to see what column it goes in
			for (int j = 0, k = PRO_oFormat.Count; j < k; j++)
			{
				oFmt = (FmtVal) PRO_oFormat[j];
				if (oFmt.Fmt.CompareTo(sToken) == 0)
				{
					OMupdateItem(iRow, j, sCur);
					oFmt.setRowFlag();
					break;
				}
			}
		}
		// Done with reading a row, but we may not have had values for all the columns,
		// check for missing ones, use the default value if there is one.
		for (int j = 0, k = PRO_oFormat.Count; j < k; j++)
		{
			oFmt = (FmtVal) PRO_oFormat[j];
			if (!oFmt.hasRow() && oFmt.hasDef())
			{
				OMupdateItem(iRow, j, oFmt.Def);
			}
			oFmt.clearRowFlag();
		}
	}
	
	/// @internal
	protected internal virtual void  writeRowFromTbl(int iRow)
	{
		writeRowFromTbl(iRow, null);
	}
	
	/// @internal
	protected internal virtual void  writeRowFromTbl(int iRow, OMCodec oCodec)
	{
		OMByteBuffer oBuf = new OMByteBuffer();
		OMByteBuffer oBufTmp = new OMByteBuffer();
		bool yWriteRow = false;
		System.Collections.ArrayList oRow = (System.Collections.ArrayList) PRO_oTable[iRow];
		
		// The row index goes first; it is how loadRowFromTbl knows where the record belongs.
		oBuf.OMappend(OMMisc.OMconvertIntToBytes(iRow));
		
		for (int i = 0, j = OMgetNumCols(iRow); i < j; i++)
		{
			TblVal oVal = (TblVal) oRow[i];
			if (oVal.isDefined())
			{
				yWriteRow = true;
				int len = oVal.Val.OMgetCurLen();
				oBuf.OMappend(OMMisc.OMconvertIntToBytes(i));
				oBuf.OMappend(OMMisc.OMconvertIntToBytes(len));
				oBuf.OMappend(oVal.Val);
			}
		}
		
		// A row with no defined cell writes nothing.
		if (yWriteRow)
		{
			if (oCodec == null)
			{
				// Clear text goes out as a message and keyed output as a raw encoded buffer,
				// matching OMgetMessage and OMgetBuf in the two load paths.
				PRO_oTblFile.OMputMessage(new OMMessage(oBuf, false));
			}
			else
			{
				oCodec.OMencode(oBuf, oBufTmp);
				PRO_oTblFile.OMputBuf(oBufTmp);
			}
		}
	}
	
	/// @internal
	protected internal virtual void  initTbl()
	{
		// initialize for multiple loads
		
		try
		{
			PRO_oFormat = new System.Collections.ArrayList();
			PRO_oColCount = new System.Collections.ArrayList();
			PRO_oTable = new System.Collections.ArrayList();
			PRO_oTokenizer = new OMTokenizer();
			// The shared empty cell; its null Val is never read because callers check isDefined()
			// first.
			PRO_oEmptyVal = new TblVal(null, false);
			PRO_oBuffer = null;
			PRO_oFmtFile = null;
			PRO_oIniFile = null;
			PRO_oTblFile = null;
			PRO_yLoadedFmt = false;
			PRO_iNumItems = 0;
		}
		catch (OMException e)
		{
			throw OMErrors.OMappend(e, 1004, this, "initTbl");
		}
	}
}

/// @internal
internal class FmtVal
{
	// accessors
	virtual public string Fmt => PRI_sFmt;

	virtual public string Def => PRI_sDef;
	
	
	private string PRI_sFmt = null;
	private string PRI_sDef = null;
	private bool PRI_yHasDef = false;
	/// <summary>
	/// Per-row scratch flag, set and cleared while one INI row is being loaded.
	/// </summary>
	private bool PRI_yHasRow = false;
	
	public FmtVal(System.String sFmt, bool yHasDef, System.String sDef)
	{
		PRI_sFmt = sFmt;
		PRI_yHasDef = yHasDef;
		PRI_sDef = sDef;
		PRI_yHasRow = false;
	}
	
	// Methods
	public virtual bool hasDef()
	{
		return PRI_yHasDef;
	}
	
	public virtual void  setRowFlag()
	{
		PRI_yHasRow = true;
	}
	
	public virtual void  clearRowFlag()
	{
		PRI_yHasRow = false;
	}
	
	public virtual bool hasRow()
	{
		return PRI_yHasRow;
	}
}

/// @internal
internal class TblVal
{
	// accessors

	virtual public OMByteBuffer Val => PRI_oVal;

	/// <summary>
	/// Null for the shared empty cell.
	/// </summary>
	private OMByteBuffer PRI_oVal = null;
	private bool PRI_yisDefined = false;
	
	// Methods
	public TblVal(OMByteBuffer oVal, bool yisDefined)
	{
		PRI_oVal = oVal;
		PRI_yisDefined = yisDefined;
	}
	
	public virtual bool isDefined()
	{
		return PRI_yisDefined;
	}
}
}
