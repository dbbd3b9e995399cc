using System;
using System.IO;

namespace com.prideren.zenberix.om {
	using System_Security_SecurityException = System.Security.SecurityException;

	internal class OMMsgStore: OMPrimal {

		/// <summary>
		/// Constructor of persistent object. If the file does not exist, it will be created.
		/// </summary>
		/// <param name="sName"> Name of the file.</param>
		public OMMsgStore(String sName): this(null, sName, 3, false) {}


		/// <summary>
		/// Parameterized constructor.
		/// </summary>
		/// <param name="iType"> Type to indicate temporary or persistent store.</param>
		public OMMsgStore(String sDir, String sName, int iType, bool bRecreate) {
			if (sName == null || sName.Length == 0) throw OMErrors.OMcreate(11, this, "OMMsgStore");
			if (sDir != null && sDir.Length > 0)
				PRI_oFile = new FileInfo(sDir + @"\" + sName + DATA_SUFFIX);
			else
				PRI_oFile = new FileInfo(sName + DATA_SUFFIX);
			try {
				switch (iType) {
					case 1:
						if (bRecreate) throw OMErrors.OMcreate(6, this, "OMMsgStore");
						PRI_oData = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.Read);
						break;
					case 2: case 3:
						PRI_oData = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
						break;
					default:	throw OMErrors.OMcreate(6, this, "OMMsgStore");
				}
			} catch (System.ArgumentException ae) {
				throw OMErrors.OMcreate(6,           this, "OMMsgStore");
			} catch (System.IO.FileNotFoundException fe) {
				throw OMErrors.OMcreate(11,              this, "OMMsgStore");
			} catch (System_Security_SecurityException se) {
				throw OMErrors.OMcreate(1003,          this, "OMMsgStore");
			}
			PRI_sName         = sName;
			PRI_sDir          = sDir;
			PRI_oIndexBuf     = new OMByteBuffer(IX_LEN);
			PRI_oHdrBuf       = new OMByteBuffer(HDR_LEN);
			PRI_oDataBuf      = new OMByteBuffer();
			PRI_oResBuf       = new OMByteBuffer();
			PRI_oMeters       = new OMMsgStoreMeters();
			PRI_iType         = iType;

			if (bRecreate) {
				try {
					OMrecreateIndex();
				} catch (OMException oe) {
					try {PRI_oData.Close();} catch (System.Exception ex) {}
					throw OMErrors.OMappend(oe, 1004, this, "OMMsgStore");
				}
			}
			else {
				try {
					PRI_oIndex = new OMStore(sDir, sName + INDEX_SUFFIX, iType, IX_LEN);
					if (PRI_oData.Length!=0 && PRI_oIndex.OMgetNumRecs()== 0) {
						try { PRI_oIndex.OMdelete(); PRI_oIndex.OMclose();} catch (System.Exception ex) {}
						throw OMErrors.OMcreate(11, this, "OMMsgStore");
					}
				} catch (OMException oe) {
					try {PRI_oData.Close();} catch (System.Exception ex) {}
					throw OMErrors.OMappend(oe, 1004, this, "OMMsgStore");
				}
			}
		}


		/// <summary>
		/// Reset the file contents.  This will delete the file and create a new one in the old filesystem.
		/// </summary>
		public virtual void OMreset() {
			lock (this) {
				switch (PRI_iType) {
					case 2:	case 3:
						break;
					default:
						throw OMErrors.OMcreate(6, this, "OMreset");
				}
				String sDir = PRI_oFile.DirectoryName;
				String sName = PRI_oFile.Name;
				if (PRI_oData != null) {
					try {
						PRI_oData.Close();
					} catch (System.IO.IOException ioe) {
						throw OMErrors.OMcreate(1001, this, "OMreset");
					}
				}
				try {
					if (System.IO.File.Exists(PRI_oFile.FullName)) System.IO.File.Delete(PRI_oFile.FullName);
				} catch(System_Security_SecurityException se) {
				throw OMErrors.OMcreate(1003, this, "OMreset");
				}
				PRI_oFile = new FileInfo(sDir + @"\" + sName);
				try {
					PRI_oData = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
				}
				catch (System.ArgumentException ae) {
					throw OMErrors.OMcreate(6,           this, "OMreset");
				}
				catch (System.IO.FileNotFoundException fe) {
					throw OMErrors.OMcreate(11,              this, "OMreset");
				}
				catch (System_Security_SecurityException se) {
					throw OMErrors.OMcreate(1003,          this, "OMreset");
				}
				try {
					PRI_oIndex.OMreset();
				} catch (OMException oe) {
					try {
						PRI_oData.Close();
						if (System.IO.File.Exists(PRI_oFile.FullName)) System.IO.File.Delete(PRI_oFile.FullName);
					} catch (System.Exception ex) {}
					throw OMErrors.OMappend(oe, 1004, this, "OMreset");
				}
				PRI_oMeters.OMreset();
			}
		}


		/// <summary>
		/// Delete the data and index files.
		/// </summary>
		public virtual void OMdelete() {
			lock (this) {
				switch (PRI_iType) {
					case 2:	case 3:
						break;
					default:
						throw OMErrors.OMcreate(6, this, "OMdelete");
				}
				if (PRI_oData != null) {
					try {
						PRI_oData.Close();
					} catch (System.IO.IOException ioe) {
						throw OMErrors.OMcreate(1001, this, "OMdelete");
					}
				}
				try {
					if (System.IO.File.Exists(PRI_oFile.FullName)) System.IO.File.Delete(PRI_oFile.FullName);
				} catch(System_Security_SecurityException se) {
					throw OMErrors.OMcreate(1003, this, "OMdelete");
				}
				PRI_oIndex.OMdelete();
				PRI_oIndex = null;
				PRI_oData = null;
			}
		}


		/// <summary>
		/// Close the file. All subsequent access to functions will throw exceptions.
		/// </summary>
		public virtual void OMclose() {
			lock (this) {
				if (PRI_oData != null) {
					try {
						PRI_oData.Close();
					} catch (System.IO.IOException ioe) {
						throw OMErrors.OMcreate(1001, this, "OMdelete");
					}
				}
				PRI_oIndex.OMclose();
				PRI_oIndex = null;
				PRI_oData = null;
			}
		}


		/// <summary>
		/// Change the name of the file while preserving the content. Throws an
		/// exception if the new file name already exists.
		/// </summary>
		/// <param name="sName"> New name of the file.</param>
		public virtual void OMrename(String sName) {
			lock (this) {
				if (PRI_oData == null) throw OMErrors.OMcreate(11, this, "OMrename");
				switch (PRI_iType) {
					case 2:	case 3:
						break;
					default:
						throw OMErrors.OMcreate(6, this, "OMrename");
				}
				if (sName == null || sName.Length == 0) throw OMErrors.OMcreate(11, this, "OMrename");
				try {
					String sNewPath = PRI_oFile.DirectoryName + @"\" + sName + DATA_SUFFIX;
					if (System.IO.File.Exists(sNewPath)) throw OMErrors.OMcreate(8, this, "OMrename");
					else {
						PRI_oData.Close();
						System.IO.File.Move(PRI_oFile.FullName, sNewPath);
						PRI_oFile = new FileInfo(sNewPath);
						PRI_oData = new FileStream(PRI_oFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
					}
				} catch(System_Security_SecurityException se) {
					throw OMErrors.OMcreate(1003, this, "OMrename");
				} catch(System.IO.IOException ioe) {
					throw OMErrors.OMcreate(1001,       this, "OMrename");
				} catch(System.UnauthorizedAccessException ue) {
					throw OMErrors.OMcreate(6, this, "OMrename");
				} catch(System.NotSupportedException ne) {
					throw OMErrors.OMcreate(6, this, "OMrename");
				}
				PRI_oIndex.OMrename(sName + INDEX_SUFFIX);
			}
		}


		/// <summary>
		/// Reconstruct the store's index from the current values in the data file.
		/// This is a brute-force search byte-by-byte throughout the file. If any records
		/// appear to be defunct, they are omitted from the reconstructed index. This method
		/// is intended to be used when the store's index may have been wrongly updated due to
		/// a system or communications failure, and the associated data file itself is still
		/// considered to be intact.
		/// </summary>
		public void OMrecreateIndex() {
			lock (this) {
				if (PRI_oData == null) throw OMErrors.OMcreate(11, this, "OMrecreateIndex");
				switch (PRI_iType) {
					case 2: case 3:
						break;
					default:
						throw OMErrors.OMcreate(6, this, "OMrecreateIndex");
				}
				if (PRI_oIndex != null) PRI_oIndex.OMdelete();
				OMByteBuffer oTStoreHdr = new OMByteBuffer(HDR_LEN);
				PRI_oIndex = new OMStore(PRI_sDir, PRI_sName + INDEX_SUFFIX, PRI_iType, IX_LEN);
				PRI_oIndex.OMreset();
				long lMaxIdx;
				try {
					lMaxIdx = PRI_oData.Length;
				} catch (System.IO.IOException ioe) {
					throw OMErrors.OMcreate(1001, this, "OMrecreateIndex");
				}
				long lCurPos = 0;
				long lLen    = lMaxIdx - lCurPos;
				byte[] ayHdr = oTStoreHdr.OMgetData();
				oTStoreHdr.OMsetCurLen(HDR_LEN);
				try {
					PRI_oData.Seek(0, SeekOrigin.Begin);
				} catch (System.IO.EndOfStreamException ee) {
					throw OMErrors.OMcreate(1, this, "OMrecreateIndex");
				} catch (System.IO.IOException ioe) {
					throw OMErrors.OMcreate(1001, this, "OMrecreateIndex");
				}
				while (lLen > 0) {
					if (lLen < HDR_LEN) throw OMErrors.OMcreate(6, this, "OMrecreateIndex");
					try {
						PRI_oData.Read(oTStoreHdr.OMgetData(), 0, HDR_LEN);
					} catch (System.IO.EndOfStreamException ee) {
						throw OMErrors.OMcreate(6, this, "OMrecreateIndex");
					} catch (System.IO.IOException ioe) {
						throw OMErrors.OMcreate(1001, this, "OMrecreateIndex");
					}
					long lHdrSize   = OMMisc.OMconvertBytesToUInt(ayHdr, 0);
					long lHdrNum    = OMMisc.OMconvertBytesToUInt(ayHdr, HDR_NUM_OFF);
					long lHdrFlag   = ayHdr[HDR_FLAG_OFF];
					long lSecLen    = HDR_LEN + lHdrSize + TRAILER_LEN;
					if (lSecLen > lLen)  throw OMErrors.OMcreate(6, this, "OMrecreateIndex");
					if (lHdrFlag == VALID) {
						PRI_lIxOffSet = lCurPos;
						PRI_lIxSize   = lHdrSize;
						PRI_bIxValid  = VALID;
						writeIndex(lHdrNum);
					} else if (lHdrFlag != INVALID) throw OMErrors.OMcreate(6, this, "OMrecreateIndex");
					try {
						PRI_oData.Seek(lCurPos+lSecLen, SeekOrigin.Begin);
					} catch (System.IO.IOException ioe) {
						throw OMErrors.OMcreate(1001, this, "OMrecreateIndex");
					}
					lCurPos += lSecLen;
					lLen    = lMaxIdx - lCurPos;
				}
			}
		}


		/// <summary>
		/// Reconstruct the data of the store. This is an internal, secure method that will most likely
		/// be used upon multiple OMdelete calls or other instances when record storage space is not
		/// being efficiently used. This method will create a new store and fill it with existing
		/// information in the current one. Afterwards, the current store will be deleted and the
		/// new one will take its place.
		/// </summary>
		/// <exception cref="OMException"> OMException</exception>
		public void OMrecreateData() {
			OMMsgStore oStore   = null;
			int        iCount   = 0;
			bool       bValid   = false;
			bool       bSuccess = false;
			bool       bThrow   = false;
			bool       bOrigGone = false;
			OMException OMex    = null;
			lock (this) {
				if (PRI_oData == null) throw OMErrors.OMcreate(11, this, "OMrecreateData");
				switch (PRI_iType) {
					case 2: case 3:
						break;
					default:
						throw OMErrors.OMcreate(6, this, "OMrecreateData");
				}

				try {
					while (!bValid) { // make sure temporary memory will work
						String sFile = PRI_sName + TEMP_SUFFIX + iCount.ToString();
						oStore       = new OMMsgStore(PRI_sDir, sFile, PRI_iType, false);
						if (oStore.PRI_oData.Length == 0 && oStore.PRI_oIndex.OMgetNumRecs() == 0) // new and unique file
							bValid = true;
						else {
							oStore.OMclose();
							iCount++;
						}
					}
					for (OMMsgStoreEntry oEntry = OMgetFirstRec(); oEntry != null; oEntry = OMgetNextRec())
						oStore.OMputRec(oEntry.OMgetRecNum(), oEntry.OMgetBuf());
					bOrigGone = true;
					OMdelete();
					oStore.OMrename(PRI_sName);
					PRI_oFile            = oStore.PRI_oFile;
					PRI_oData            = oStore.PRI_oData;
					PRI_oIndex           = oStore.PRI_oIndex;
					bSuccess             = true;
					OMresetMeters();
				} catch (OMException oe) {
					bThrow     = true;
					OMex = OMErrors.OMappend(oe, 1011, this, "OMrecreateData");
				} catch (System.Exception ex) {
					bThrow     = true;
					OMex = OMErrors.OMcreate(1011, this, "OMrecreateData");
				} finally {
					if (!bSuccess && !bOrigGone && oStore != null) {
						try {oStore.OMdelete(); oStore.OMclose();} catch (System.Exception ei) {}
					}
					if (bThrow) throw OMex;
				}
			}
		}


		/// <summary>
		/// Return the name of the store.
		/// </summary>
		/// <returns> String</returns>
		public virtual String OMgetName() {
			return PRI_sName;
		}


		/// <summary>
		/// Return the type of the store.
		/// </summary>
		/// <returns> int </returns>
		public virtual int OMgetType() {
			return PRI_iType;
		}


		/// <summary>
		/// Get a record from the store. Returns null if the record does not exist.
		/// </summary>
		/// <param name="lRec"> Record number.</param>
		/// <returns> OMByteBuffer</returns>
		public virtual OMByteBuffer OMgetRec(long lRec) {
			switch (PRI_iType) {
				case 1:	case 3:	break;
				default:	throw OMErrors.OMcreate(6, this, "OMgetRec");
			}
			PRI_oResBuf.OMreset();
			getRec(lRec, PRI_oResBuf);
			return PRI_oResBuf;
		}


		/// <summary>
		/// Get a record from the store. This function appends the new data to the buffer
		/// </summary>
		/// <param name="lRec"> Record number</param>
		/// <param name="oBuffer"> Store record.</param>
		public virtual void OMgetRec(long lRec, OMByteBuffer oBuffer) {
			switch (PRI_iType) {
				case 1:	case 3:	break;
				default:	throw OMErrors.OMcreate(6,   this, "OMgetRec");
			}
			if (oBuffer == null) throw OMErrors.OMcreate(11, this, "OMgetRec");
			getRec(lRec, oBuffer);
		}


		/// <summary>
		/// Put a record into the store. Replaces a pre-existing record.
		/// </summary>
		/// <param name="lRec"> Record number.</param>
		/// <param name="oBuffer"> Store record.</param>
		public virtual void OMputRec(long lRec, OMByteBuffer oBuffer) {
			switch (PRI_iType) {
				case 2:	case 3:	break;
				default:	throw OMErrors.OMcreate(6,   this, "OMputRec");
			}
			if (oBuffer == null) throw OMErrors.OMcreate(11, this, "OMputRec");
			putRec(lRec, oBuffer);
		}


		/// <summary>
		/// Remove/Invalidate a record.
		/// </summary>
		/// <param name="lRec"> Record to remove.</param>
		/// <returns> bool</returns>
		public virtual bool OMdelRec(long lRec) {

			// sanity checks.
			if (PRI_oData == null) throw OMErrors.OMcreate(11, this, "OMdelRec");
			switch (PRI_iType) {
				case 2:	case 3:	break;
				default:	throw OMErrors.OMcreate(6,   this, "OMdelRec");
			}
			if (lRec < 0) throw OMErrors.OMcreate(6, this, "OMdelRec");

			// get the record to make sure it exists, and to get the data offset
			if (!readIndex(lRec)) return false;
			
			// invalidate the index
			PRI_bIxValid = INVALID;
			writeIndex(lRec);
			PRI_lHdrSize = PRI_lIxSize;
			PRI_lHdrNum  = lRec;

			// invalidate the header
			PRI_bHdrValid = INVALID;
			writeHdr(PRI_lIxOffSet);

			// metering
			PRI_oMeters.OMincDeletions();
			return true;
		}
		

		/// <summary>
		/// Get the first record in the store.
		/// Returns a null value if no records was found.
		/// </summary>
		/// <returns> OMMsgStoreEntry</returns>
		public virtual OMMsgStoreEntry OMgetFirstRec() {
			switch (PRI_iType) {
				case 1:	case 3:	break;
				default:	throw OMErrors.OMcreate(6, this, "OMgetFirstRec");
			}
			PRI_oResBuf.OMreset();
			PRI_lCurRec = PRE_INDEX;
			if (getNextRec(PRI_oResBuf)) return new OMMsgStoreEntry(PRI_oResBuf, PRI_lCurRec);
			return null;
		}


		/// <summary>
		/// Get the first record meeting the criteria into the buffer.
		/// </summary>
		/// <param name="oBuffer"> Place to hold the record.</param>
		/// <returns> long</returns>
		public virtual long OMgetFirstRec(OMByteBuffer oBuffer) {
			switch (PRI_iType) {
				case 1:	case 3:	break;
				default:	throw OMErrors.OMcreate(6,   this, "OMgetFirstRec");
			}
			if (oBuffer == null) throw OMErrors.OMcreate(11, this, "OMgetFirstRec");
			PRI_lCurRec = PRE_INDEX;
			if (getNextRec(oBuffer)) return PRI_lCurRec;
			return -1;
		}


		/// <summary>
		/// Get the next record in the store that meets the criteria.
		/// </summary>
		/// <returns> OMMsgStoreEntry</returns>
		public virtual OMMsgStoreEntry OMgetNextRec() {
			switch (PRI_iType) {
				case 1:	case 3:	break;
				default:	throw OMErrors.OMcreate(6, this, "OMgetNextRec");
			}
			PRI_oResBuf.OMreset();
			if (getNextRec(PRI_oResBuf)) return new OMMsgStoreEntry(PRI_oResBuf, PRI_lCurRec);
			return null;
		}


		/// <summary>
		/// Get the next record meeting the criteria into the buffer.
		/// </summary>
		/// <param name="oBuffer"> Place to hold the record.</param>
		/// <returns> long</returns>
		public virtual long OMgetNextRec(OMByteBuffer oBuffer) {
			switch (PRI_iType) {
				case 1:	case 3:	break;
				default:	throw OMErrors.OMcreate(6,   this, "OMgetNextRec");
			}
			if (oBuffer == null) throw OMErrors.OMcreate(11, this, "OMgetNextRec");
			if (getNextRec(oBuffer)) return PRI_lCurRec;
			return -1;
		}

		/// <summary>
		/// Get the Meters associated with data storage.
		/// </summary>
		/// <returns> OMMsgStoreMeters</returns>
		public virtual OMMsgStoreMeters OMgetMeters() {
			return PRI_oMeters;
		}


		/// <summary>
		/// Reset meter values.
		/// </summary>
		public virtual void OMresetMeters() {
			PRI_oMeters.OMreset();
		}


		/// <summary>
		/// Internal method to get the data for a given number.
		/// </summary>
		/// <param name="lRec"> Record number.</param>
		/// <returns> bool</returns>
		protected internal virtual bool getRec(long lRec, OMByteBuffer oBuf) {

			// sanity checks
			if (PRI_oData == null)  throw OMErrors.OMcreate(11,   this, "getRec");
			if (lRec < 0)           throw OMErrors.OMcreate(6, this,"getRec");

			// perform actual get
			if (!readIndex(lRec)) return false;
			if (!readData(lRec)) return false;
			oBuf.OMappend(PRI_ayData, (int) PRI_lIxSize, HDR_LEN);
			PRI_oMeters.OMincFetches();
			return true;
		}


		/// <summary>
		/// Internal method to insert a record in the store.
		/// </summary>
		/// <param name="lRec"> Record number.</param>
		/// <param name="oBuf"> Byte buffer .</param>
		protected internal virtual void putRec(long lRec, OMByteBuffer oBuf) {
			
			// sanity checks
			if (PRI_oData == null)  throw OMErrors.OMcreate(11, this, "putRec");

			// invalidate the previous record header if it exists.
			if (readIndex(lRec)) { // only invalidates when needed
				PRI_lHdrSize  = PRI_lIxSize;
				PRI_lHdrNum   = lRec;
				PRI_bHdrValid = INVALID;
				writeHdr(PRI_lIxOffSet);
			}

			// write the data, set the index's - apply dummy data previous indexes.
			writeData(lRec, oBuf);
			PRI_lIxSize   = 0;
			PRI_lIxOffSet = 0;
			PRI_bIxValid  = INVALID;
			for (int i = (int) PRI_oIndex.OMgetNumRecs(); i < (int) lRec; i++)
				writeIndex(i);
			try {
				PRI_lIxOffSet = PRI_oData.Length - HDR_LEN - TRAILER_LEN - oBuf.OMgetCurLen();
			} catch (System.IO.IOException ioe) {
				throw OMErrors.OMcreate(1001, this, "putRec");
			}
			PRI_lIxSize   = oBuf.OMgetCurLen();
			PRI_bIxValid  = VALID;
			writeIndex(lRec);
			PRI_oMeters.OMincStores();
		}


		/// <summary>
		/// Internal method to read an index from the Store object.
		/// </summary>
		/// <param name="lRec"> Record number.</param>
		/// <returns> bool</returns>
		protected internal virtual bool readIndex(long lRec) {
			PRI_oIndexBuf.OMreset();
			try {
				PRI_oIndex.OMgetRec(lRec, PRI_oIndexBuf);
			} catch (OMException oe) {
				if (oe.OMgetLastError() == 7) return false;
				throw oe;
			}
			PRI_ayIx          = PRI_oIndexBuf.OMgetData();
			PRI_lIxOffSet     = OMMisc.OMconvertBytesToUInt(PRI_ayIx, 0);
			PRI_lIxSize       = OMMisc.OMconvertBytesToUInt(PRI_ayIx, IX_SIZE_OFF);
			PRI_bIxValid      = PRI_ayIx[IX_FLAG_OFF];
			if (PRI_bIxValid == INVALID) return false;  // read valid bit from index
			if (PRI_bIxValid != VALID) throw OMErrors.OMcreate(6, this, "readIndex");
			if (PRI_lIxOffSet < 0 || PRI_lIxSize <= 0) throw OMErrors.OMcreate(6, this, "readIndex");
			return true;
		}


		/// <summary>
		/// Internal method to read data from the file.
		/// Presumes the current record is defined by the current index.
		/// </summary>
		/// <param name="lRec"> Record number.</param>
		/// <returns> bool</returns>
		protected internal virtual bool readData(long lRec) {
			int iLen = HDR_LEN + (int) PRI_lIxSize + TRAILER_LEN;

			// get the header and the data
			PRI_oDataBuf.OMreset();
			if (PRI_oDataBuf.OMgetPhysLen() < iLen)
				PRI_oDataBuf.OMgrow(iLen);
			try {
				PRI_oData.Seek(PRI_lIxOffSet, SeekOrigin.Begin);
				PRI_oData.Read(PRI_oDataBuf.OMgetData(), 0, iLen);
			} catch (System.IO.EndOfStreamException ee) {
				return false;
			} catch (System.IO.IOException ioe) {
				throw OMErrors.OMcreate(1001, this, "readData");
			}
			PRI_oDataBuf.OMsetCurLen(iLen);
			PRI_ayData      = PRI_oDataBuf.OMgetData();
			PRI_lHdrSize    = OMMisc.OMconvertBytesToUInt(PRI_ayData, 0);
			PRI_lHdrNum     = OMMisc.OMconvertBytesToUInt(PRI_ayData, HDR_NUM_OFF);
			PRI_bHdrValid   = PRI_ayData[HDR_FLAG_OFF];
			if (PRI_bHdrValid == INVALID) return false;  // read valid bit from header
			if (PRI_bHdrValid != VALID) throw OMErrors.OMcreate(6, this, "readData");
			if (PRI_lHdrNum != lRec || PRI_lHdrSize != PRI_lIxSize) throw OMErrors.OMcreate(6, this, "readData");
			return true;
		}


		/// <summary>
		/// Internal method to write an index from the Store object.
		/// </summary>
		/// <param name="lRec"> Record number.</param>
		protected internal virtual void writeIndex(long lRec) {
			// set up the variables
			PRI_ayIx = PRI_oIndexBuf.OMgetData();
			OMMisc.OMconvertUIntToBytes(PRI_ayIx, 0, PRI_lIxOffSet);
			OMMisc.OMconvertUIntToBytes(PRI_ayIx, IX_SIZE_OFF, PRI_lIxSize);
			PRI_ayIx[IX_FLAG_OFF]  = PRI_bIxValid;
			PRI_oIndexBuf.OMsetCurLen(IX_LEN);
			
			// set the values
			PRI_oIndex.OMputRec(lRec, PRI_oIndexBuf);
		}


		/// <summary>
		/// Internal method to write a header to the file.
		/// Values are set in private fields.
		/// </summary>
		protected internal virtual void writeHdr(long lOffSet) {

			// set up the variables
			PRI_ayHdr = PRI_oHdrBuf.OMgetData();
			OMMisc.OMconvertUIntToBytes(PRI_ayHdr, 0, PRI_lHdrSize);
			OMMisc.OMconvertUIntToBytes(PRI_ayHdr, HDR_NUM_OFF, PRI_lHdrNum);
			PRI_ayHdr[HDR_FLAG_OFF]  = PRI_bHdrValid;
			PRI_oHdrBuf.OMsetCurLen(HDR_LEN);
			
			// write to the file
			try {
				PRI_oData.Seek(lOffSet, SeekOrigin.Begin);
				PRI_oData.Write(PRI_ayHdr, 0, HDR_LEN);
			} catch (System.IO.IOException ioe) {
				throw OMErrors.OMcreate(1001, this, "writeHdr");
			}
		}


		/// <summary>
		/// Internal method to write data to the file.
		/// Writes a header, the record, and a trailer.
		/// </summary>
		/// <param name="lRec"> Record number.</param>
		/// <param name="oBuf"> Byte buffer .</param>
		protected internal virtual void writeData(long lRec, OMByteBuffer oBuf) {
			
			// set up the variables
			PRI_oDataBuf.OMreset();
			if (PRI_oDataBuf.OMgetPhysLen() < HDR_LEN + oBuf.OMgetCurLen() + TRAILER_LEN)
				PRI_oDataBuf.OMgrow(HDR_LEN + oBuf.OMgetCurLen() + TRAILER_LEN);
			PRI_ayData = PRI_oDataBuf.OMgetData();
			OMMisc.OMconvertUIntToBytes(PRI_ayData, 0, oBuf.OMgetCurLen());
			OMMisc.OMconvertUIntToBytes(PRI_ayData, HDR_NUM_OFF, lRec);
			PRI_ayData[HDR_FLAG_OFF] = VALID;
			PRI_oDataBuf.OMsetCurLen(HDR_LEN);
			PRI_oDataBuf.OMappend(oBuf);
			OMMisc.OMconvertUIntToBytes(PRI_ayData, PRI_oDataBuf.OMgetCurLen(), TRAILER_LEN);
			PRI_oDataBuf.OMsetCurLen(HDR_LEN + oBuf.OMgetCurLen() + TRAILER_LEN);

			// write to the file
			try {
				PRI_oData.Seek(PRI_oData.Length, SeekOrigin.Begin);
				PRI_oData.Write(PRI_ayData, 0, PRI_oDataBuf.OMgetCurLen());
			} catch (System.IO.IOException ioe) {
				throw OMErrors.OMcreate(1001, this, "writeData");
			}
		}


		/// <summary>
		/// Internal method to get the next valid record after the current one.
		/// </summary>
		/// <param name="oBuf"> Buffer to hold the data.</param>
		/// <returns> bool</returns>
		protected internal virtual bool getNextRec(OMByteBuffer oBuf) {
			if (PRI_oData == null) throw OMErrors.OMcreate(11, this, "getNextRec");
			while (PRI_lCurRec < PRI_oIndex.OMgetNumRecs()) { // get the header and stop at the end of the index
				if (readIndex(++PRI_lCurRec)) break;
			}

			if (PRI_lCurRec == PRI_oIndex.OMgetNumRecs()) return false;
			if (!readData(PRI_lCurRec)) throw OMErrors.OMcreate(7, this, "getNextRec");
			oBuf.OMappend(PRI_ayData, (int) PRI_lIxSize, HDR_LEN);
			PRI_oMeters.OMincFetches();
			return true;
		}


		protected static byte   VALID        = (byte) 1;
		protected static byte   INVALID      = (byte) 0;
		protected static int    IX_SIZE_OFF  = IX_OFFSET_LEN;
		protected static int    IX_FLAG_OFF  = IX_SIZE_OFF + IX_SIZE_LEN;
		protected static int    HDR_NUM_OFF  = HDR_SIZE_LEN;
		protected static int    HDR_FLAG_OFF = HDR_NUM_OFF + HDR_NUM_LEN;
		protected static int    IX_LEN       = IX_OFFSET_LEN + IX_SIZE_LEN + IX_FLAG_LEN;
		protected static int    HDR_LEN      = HDR_SIZE_LEN  + HDR_NUM_LEN + HDR_FLAG_LEN;
		protected static int    TRAILER_LEN  = TRAILER_SIZE_LEN;
		protected static long   PRE_INDEX    = -1;

		// Public Constants
		public const    String   DATA_SUFFIX    = ".d";
		public const    String   INDEX_SUFFIX   = ".i";
		public const    long     NO_RECORD      = -1;
		protected const    String   TEMP_SUFFIX    = "_temporary";

		protected const int IX_OFFSET_OFF = 0;
		protected const int IX_OFFSET_LEN = 4;
		protected const int IX_SIZE_LEN   = 4;
		protected const int IX_FLAG_LEN   = 4;
		protected const int HDR_SIZE_OFF  = 0;
		protected const int HDR_SIZE_LEN  = 4;
		protected const int HDR_NUM_LEN   = 4;
		protected const int HDR_FLAG_LEN  = 4;
		protected const int TRAILER_SIZE_OFF = 0;
		protected const int TRAILER_SIZE_LEN = 4;

		private String PRI_sName;
		private String PRI_sDir;
		private FileInfo PRI_oFile;
		private OMStore PRI_oIndex;
		private FileStream PRI_oData;
		private OMByteBuffer PRI_oIndexBuf;
		private OMByteBuffer PRI_oDataBuf;
		private OMByteBuffer PRI_oResBuf;
		private OMByteBuffer PRI_oHdrBuf;
		private OMMsgStoreMeters PRI_oMeters;
		private int PRI_iType;
		private byte[] PRI_ayIx;
		private byte[] PRI_ayData;
		private byte[] PRI_ayHdr;
		private long PRI_lIxOffSet;
		private long PRI_lIxSize;
		private byte PRI_bIxValid;
		private long PRI_lHdrSize;
		private long PRI_lHdrNum;
		private byte PRI_bHdrValid;
		private long PRI_lCurRec;
	}
}
