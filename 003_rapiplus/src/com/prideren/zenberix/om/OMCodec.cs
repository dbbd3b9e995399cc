using System.Security.Cryptography;

namespace com.prideren.zenberix.om
{
	using System;

	/// <summary>This class provides methods to support on-the-fly data encryption
	/// and decryption.
	/// This class is used internally; users do not need to be directly involved
	/// with it.
	/// </summary>
	internal class OMCodec:OMPrimal
	{
		/// <summary>Minimum length of a passphrase. </summary>
		public const int CODEC_MIN_PASSPHRASE_LEN = 8;

	    /// <summary>First Algorithm Minimum value. </summary>
		protected internal const int CODEC_ALGORITHM_FIRST = 1;
	    /// <summary>Second Algorithm value. </summary>
		protected internal const int CODEC_ALGORITHM_SECOND = 2;
		/// <summary>Last Algorithm value. </summary>
		protected internal const int CODEC_ALGORITHM_LAST = 2;
		/// <summary>Default Algorithm value. </summary>
		protected internal const int CODEC_ALGORITHM_DEFAULT = 2;

	    /// <summary>Denotes no direction. Used as an initial value. </summary>
		protected internal const int CODEC_DIRECTION_NONE = 0;
	    /// <summary>Denotes encryption direction. </summary>
		protected internal const int CODEC_DIRECTION_ENCODE = 1;
	    /// <summary>Denotes decryption direction. </summary>
		protected internal const int CODEC_DIRECTION_DECODE = 2;

		/// <summary>Denotes file mode. </summary>
		protected internal const int CODEC_FILE_MODE = 3;
	    /// <summary>Denotes Stream mode. </summary>
		protected internal const int CODEC_STREAM_MODE = 4;

	    /// <summary>Magic number 1. </summary>
		protected internal const int CODEC_EVOLUTE_MAGIC_1 = 7;

	    /// <summary>Codec header size in bytes. </summary>
		protected internal const int CODEC_HEADER_SIZE = 8;
		//----------------------------------------------------------------------
		// DEFINITIONS
		//----------------------------------------------------------------------
		/// <summary>Default 4-byte Codec magic number. </summary>
		protected internal static byte[] CODEC_MAGIC = new byte[]
		{
		    192, //0xc0
		    222, //0xde
		    237, //0xed
		    12   //0x0c
		};

		//----------------------------------------------------------------------
		// HIDDEN INSTANCE FIELDS
		//----------------------------------------------------------------------
		/// <summary>Inital passphrase. </summary>
		private System.String PRI_sPassPhrase;
		/// <summary>Cipher phrase. </summary>
		private OMByteBuffer PRI_oCodePhrase;
		/// <summary>Random bytes if Algorithm uses entropy. </summary>
		private OMByteBuffer PRI_oEntropy;
		/// <summary>The source buffer containing the plaintext. </summary>
		private OMByteBuffer PRI_oClearBuf;
		/// <summary>The target buffer containing the ciphertext. </summary>
		private OMByteBuffer PRI_oCodeBuf;
		/// <summary>Keeps track of mangles. </summary>
		private long PRI_lMutationNum;
		/// <summary>Holds the current Algorithm type. </summary>
		private int PRI_iAlgorithm;
		/// <summary>Holds the Mode type - file or stream. </summary>
		private int PRI_iMode;
		/// <summary>Keep track of position in key phrase. </summary>
		private int PRI_iKeyIndex;
		/// <summary>Keep track of position in source/target buffer. </summary>
		private int PRI_iCurIndex;
		/// <summary>Denotes the direction of encoding/decoding. </summary>
		private int PRI_iDirection;
		/// <summary>Used for the entropy calculations. </summary>
		private int PRI_iEntropy;
		/// <summary>Used for the entropy calculations. </summary>
		private int PRI_iKeyStart;
		/// <summary> Create an OMCodec object that uses the passphrase provided
		/// to encode or decode messages using the default algorithm and mode.
		/// 
		/// </summary>
		/// <param name="sPassPhrase">pass phrase</param>
		/// <exception cref="OMException:">if the passphrase is less than 8 characters long or the algorithm type is wrong</exception>
		public OMCodec(System.String sPassPhrase):this(sPassPhrase, CODEC_ALGORITHM_DEFAULT, CODEC_STREAM_MODE)
		{
			/* NOTE: More checks are in initCodec. */
		}
		
		
		/// <summary> Create an OMCodec object that uses the passphrase provided
		/// to encode or decode messages using the default algorithm.
		/// 
		/// </summary>
		/// <param name="sPassPhrase">pass phrase</param>
		/// <param name="iMode">the intended mode of codec - file or stream</param>
		/// <exception cref="OMException:">if the passphrase is less than 8 characters long or the algorithm type is wrong</exception>
		public OMCodec(System.String sPassPhrase, int iMode):this(sPassPhrase, CODEC_ALGORITHM_DEFAULT, iMode)
		{
			/* NOTE: More checks are in initCodec. */
		}


		/// <summary> Create an OMCodec object that uses the passphrase provided
		/// to encode or decode messages. 
		/// 
		/// </summary>
		/// <param name="sPassPhrase">pass phrase</param>
		/// <param name="iAlgorithm">the algorithm to use for encoding/decoding</param>
		/// <param name="iMode">the intended mode of codec - file or stream</param>
		/// <exception cref="OMException:">if the passphrase is less than 8 characters long or the algorithm type is wrong</exception>
		public OMCodec(System.String sPassPhrase, int iAlgorithm, int iMode)
		{
			initCodec(sPassPhrase, iAlgorithm, iMode);
		}

		/// <summary>
        /// This method is called by all OMCodec constructors and inits an
        /// OMCodec object.
		/// </summary>
		/// <param name="sPassPhrase">pass phrase</param>
		/// <param name="iAlgorithm">the algorithm to use for encoding/decoding</param>
		/// <param name="iMode">the intended mode of codec - file or stream</param>
		/// <exception cref="OMException:">if the passphrase is less than 8 characters long or the algorithm type is wrong</exception>
		private void  initCodec(System.String sPassPhrase, int iAlgorithm, int iMode)
		{
			if (sPassPhrase == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, "OMCodec");
			}
			
			if (sPassPhrase.Length < CODEC_MIN_PASSPHRASE_LEN)
			{
				throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, "OMCodec");
			}
			
			if (iMode != CODEC_FILE_MODE && iMode != CODEC_STREAM_MODE)
			{
				throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, "OMCodec");
			}
			
			if (iAlgorithm < CODEC_ALGORITHM_FIRST || iAlgorithm > CODEC_ALGORITHM_LAST)
			{
				throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, "OMCodec");
			}
			
			PRI_sPassPhrase = sPassPhrase;
			PRI_oEntropy = new OMByteBuffer(PRI_sPassPhrase.Length);
			
			if (iAlgorithm == CODEC_ALGORITHM_SECOND)
			{
				PRI_oCodePhrase = new OMByteBuffer(PRI_sPassPhrase.Length);
			}
			
			PRI_iMode = iMode;
			PRI_iAlgorithm = iAlgorithm;
			PRI_lMutationNum = 0;
			PRI_iKeyIndex = 0;
			PRI_iCurIndex = 0;
			PRI_iDirection = CODEC_DIRECTION_NONE;
		}
		
		/// <summary>
        /// Encode using the algorithm this codec was created with.
		/// </summary>
		/// <param name="oClearBuf">buffer containing the clear text</param>
		/// <param name="oCodeBuf">buffer containing the encoded cipher text</param>
		/// <exception cref="OMException">if the passed buffer objects are null</exception>
		public void  OMencode(OMByteBuffer oClearBuf, OMByteBuffer oCodeBuf)
		{
			OMencode(oClearBuf, oCodeBuf, PRI_iAlgorithm);
		}
		
		
		/// <summary> Encode using the algorithm type specified.
		/// </summary>
		/// <param name="oClearBuf">buffer containing the clear text</param>
		/// <param name="oCodeBuf">buffer containing the encoded cipher text</param>
		/// <param name="iAlgorithm">the algorithm to use for encoding</param>
		/// <exception cref="OMException:">if the passed buffer objects are null or the algorithm type is wrong</exception>
		public void  OMencode(OMByteBuffer oClearBuf, OMByteBuffer oCodeBuf, int iAlgorithm)
		{
			//----------------------------------------------------------------------
			// DEFINITIONS
			//----------------------------------------------------------------------
			int iLengthToGrow;
			//----------------------------------------------------------------------
			// code starts
			//----------------------------------------------------------------------


			if (oClearBuf == null || oCodeBuf == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, METH_OMENCODE);
			}

			if (iAlgorithm < CODEC_ALGORITHM_FIRST || iAlgorithm > CODEC_ALGORITHM_LAST)
			{
				throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, METH_OMENCODE);
			}

			PRI_oClearBuf = oClearBuf;
			PRI_oCodeBuf = oCodeBuf;
			PRI_iDirection = CODEC_DIRECTION_ENCODE;

			if (PRI_iMode == CODEC_FILE_MODE)
			{
				PRI_lMutationNum = 0;
				PRI_iKeyIndex = 0;
				PRI_iCurIndex = 0;
				PRI_iEntropy = 0;
				iLengthToGrow = oClearBuf.OMgetCurLen() + oCodeBuf.OMgetCurLen() + CODEC_HEADER_SIZE;
			}
			else if (PRI_iMode == CODEC_STREAM_MODE)
			{
				iLengthToGrow = oClearBuf.OMgetCurLen() + oCodeBuf.OMgetCurLen();
			}
			else
			{
				iLengthToGrow = 0;
			}

			if (iLengthToGrow > oCodeBuf.OMgetPhysLen())
			{
				oCodeBuf.OMgrow(iLengthToGrow - oCodeBuf.OMgetCurLen());
			}

			if (PRI_iMode == CODEC_FILE_MODE)
			{
				writeHeader();
			}

			if (iAlgorithm == CODEC_ALGORITHM_FIRST)
			{
				encode1();
			}
			else if (iAlgorithm == CODEC_ALGORITHM_SECOND)
			{
				encode2();
			}
		}


		/// <summary> Decode the encoded buffer using the algorithm.
		/// 
		/// </summary>
		/// <param name="oCodeBuf">buffer containing the encoded cipher text</param>
		/// <param name="oClearBuf">buffer containing the clear text</param>
		/// <exception cref="OMException:">if the passed buffer objects are null or the algorithm type is wrong</exception>
		public void  OMdecode(OMByteBuffer oCodeBuf, OMByteBuffer oClearBuf)
		{
			//----------------------------------------------------------------------
			// DEFINITIONS
			//----------------------------------------------------------------------
			int iAlgorithm = 0;
			int iLengthToGrow = 0;
			//----------------------------------------------------------------------
			// code starts
			//----------------------------------------------------------------------
			if (oCodeBuf == null || oClearBuf == null)
			{
				throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, METH_OMDECODE);
			}
			
			PRI_oClearBuf = oClearBuf;
			PRI_oCodeBuf = oCodeBuf;
			PRI_iDirection = CODEC_DIRECTION_DECODE;
			if (PRI_iMode == CODEC_FILE_MODE)
			{
				PRI_lMutationNum = 0;
				PRI_iKeyIndex = 0;
				PRI_iCurIndex = 0;
				PRI_iEntropy = 0;
				iLengthToGrow = oClearBuf.OMgetCurLen() + oCodeBuf.OMgetCurLen() - CODEC_HEADER_SIZE;
			}
			else if (PRI_iMode == CODEC_STREAM_MODE)
			{
				iLengthToGrow = oClearBuf.OMgetCurLen() + oCodeBuf.OMgetCurLen();
			}
			
			if (iLengthToGrow > oClearBuf.OMgetPhysLen())
			{
				oClearBuf.OMgrow(iLengthToGrow - oClearBuf.OMgetCurLen());
			}
			
			if (PRI_iMode == CODEC_FILE_MODE)
			{
				iAlgorithm = readHeader();
			}
			else
			{
				iAlgorithm = PRI_iAlgorithm;
			}
			
			if (iAlgorithm == CODEC_ALGORITHM_FIRST)
			{
				decode1();
			}
			else if (iAlgorithm == CODEC_ALGORITHM_SECOND)
			{
				decode2();
			}
		}


		/// <summary> decode1() - This is the first implementation of the decoding algo.
		/// For every byte the key is mutated, the current key phrase byte is
		/// subtracted from the cipher byte and the cipher byte is kept as entropy
		/// for the next mutation. If encoded in file mode, there are an extra 8 bytes
		/// of header at the beginning of the code buffer.
		/// </summary>
		private void  decode1()
		{
			//----------------------------------------------------------------------
			// DEFINITIONS
			//----------------------------------------------------------------------
			int iKeyLen;
			byte[] pdCodeData = null;
			byte[] pdCodePhrase = null;
			byte[] pdEntropy = null;
			//----------------------------------------------------------------------
			// code starts
			//----------------------------------------------------------------------
			iKeyLen = PRI_sPassPhrase.Length;
			int iStartPos = PRI_iMode == CODEC_STREAM_MODE ? 0 : CODEC_HEADER_SIZE;
			PRI_iCurIndex = 0;
			
			while (PRI_iCurIndex < PRI_oCodeBuf.OMgetCurLen() - iStartPos)
			{
				mutateKey1();
				
				pdCodeData = PRI_oCodeBuf.OMgetData();
				var pdClearBuf = PRI_oClearBuf.OMgetData();
				pdCodePhrase = PRI_oCodePhrase.OMgetData();
				pdEntropy = PRI_oEntropy.OMgetData();
				
				int iSrcPos = PRI_iCurIndex + iStartPos;
				var iDestPos = PRI_iCurIndex + PRI_oClearBuf.OMgetCurLen();
				
				int iEntropyIndex = PRI_iCurIndex % iKeyLen;
				
				pdClearBuf[iDestPos] = (byte) (pdCodeData[iSrcPos] - pdCodePhrase[PRI_iKeyIndex]);
				
				pdEntropy[iEntropyIndex] = pdCodeData[iSrcPos];
				PRI_iCurIndex++;
			}
			
			PRI_oClearBuf.OMsetCurLen(PRI_oClearBuf.OMgetCurLen() + PRI_iCurIndex);
		}
		
		
		/// <summary> mutateKey1() - This method is used to mutate the key string. It is called
		/// for every byte encoded or decoded with the first algorithm. It does
		/// somewhat of a mangle (for lack of a better word) on the passphrases so that
		/// the encryption is stronger. The key is made twice
		/// as the passphrase gets destroyed by the mangling on the first pass.
		/// </summary>
		private void  mutateKey1()
		{
			//----------------------------------------------------------------------
			// DEFINITIONS
			//----------------------------------------------------------------------
			int iTmp;
			int iIndex;
			int iIndex2;
			OMByteBuffer oCodeBuf;
			byte[] pdCodeData;
			byte[] pdEntropy;
			int iKeyLen;

			//----------------------------------------------------------------------
			// code starts
			//----------------------------------------------------------------------
			iTmp = 0;
			iIndex = 0;
			iIndex2 = 0;
			iKeyLen = PRI_sPassPhrase.Length;

            /* First time through, instantiate or reset the Code buffer and fill it
            twice with the passphrase with every alternate byte being mangled.
            This results in a longer key phrase, but by design weaker (marginally)
            */

			if (PRI_lMutationNum == 0)
			{
				if (PRI_oCodePhrase == null)
				{
					PRI_oCodePhrase = new OMByteBuffer(iKeyLen * 2);
				}
				
				PRI_oCodePhrase.OMreset();
				PRI_oCodePhrase.OMappend(PRI_sPassPhrase);
				PRI_oCodePhrase.OMappend(PRI_sPassPhrase);


				oCodeBuf = PRI_oCodePhrase;
				pdCodeData = oCodeBuf.OMgetData();
				for (iIndex = 0; iIndex < oCodeBuf.OMgetCurLen(); iIndex++)
				{
					if ((iIndex % 2) != 0)
					{
						pdCodeData[iIndex] = (byte) (((int) pdCodeData[iIndex] + 128) % 256);
					}
				}
			}
			
			oCodeBuf = PRI_oCodePhrase;
			pdCodeData = oCodeBuf.OMgetData();
			pdEntropy = PRI_oEntropy.OMgetData();
			
			/* Now mix it up (scramble it) to start encoding */
			if (PRI_iKeyIndex == 0)
			{
				if (PRI_lMutationNum > 0)
				{
					/* This is needed because the previous mangling */
					/* destroyed the passphrase                      */
					for (var i = 0; i < iKeyLen; i++)
					{
						pdCodeData[i] = pdEntropy[i];
					}
				}
				
				for (iIndex = 0; iIndex < oCodeBuf.OMgetCurLen(); iIndex++)
				{
					iTmp += (int) pdCodeData[iIndex];
					iTmp += 256;
					iTmp %= 256;
				}

                if ((iTmp % 64) == 0)
				{
					iTmp += 7;
					iTmp %= 256;
				}
				
				for (iIndex = 0; iIndex < oCodeBuf.OMgetCurLen(); iIndex++)
				{
					pdCodeData[iIndex] += (byte) iTmp;
				}

                for (iIndex = 0; iIndex < oCodeBuf.OMgetCurLen(); iIndex++)
				{
					iIndex2 = (pdCodeData[iIndex] + 256) % (oCodeBuf.OMgetCurLen());

					byte temp_byte = pdCodeData[iIndex2]; 
					pdCodeData[iIndex2] = pdCodeData[iIndex]; 
					pdCodeData[iIndex] = temp_byte;
				}
			} // end if (PRI_iKeyIndex == 0)
			
			PRI_lMutationNum++;
			PRI_iKeyIndex = ++PRI_iKeyIndex % iKeyLen;
		}
		
		/// <summary> encode1() - This is the first implementation of the encoding algo.
		/// For every byte the key is mutated and the current key phrase byte is
		/// added to the clear byte, which is appended to the code buffer.
		/// </summary>
		private void  encode1()
		{
			//----------------------------------------------------------------------
			// DEFINITIONS
			//----------------------------------------------------------------------
			byte[] pdClearData = null;
			byte[] pdCodePhrase = null;
			//----------------------------------------------------------------------
			// code starts
			//----------------------------------------------------------------------
			PRI_iCurIndex = 0;
			
			while (PRI_iCurIndex < PRI_oClearBuf.OMgetCurLen())
			{
				mutateKey1();
				
				pdClearData = PRI_oClearBuf.OMgetData();
				var pdCodeBuf = PRI_oCodeBuf.OMgetData();
				pdCodePhrase = PRI_oCodePhrase.OMgetData();
				
				int iSrcPos = PRI_iCurIndex;
				int iDestPos = PRI_iCurIndex + PRI_oCodeBuf.OMgetCurLen();
				
				pdCodeBuf[iDestPos] = (byte) (pdClearData[iSrcPos] + pdCodePhrase[PRI_iKeyIndex]);
				PRI_oEntropy.OMgetData()[PRI_iCurIndex % PRI_sPassPhrase.Length] = pdCodeBuf[iDestPos];
				PRI_iCurIndex++;
			}
			
			PRI_oCodeBuf.OMsetCurLen(PRI_oCodeBuf.OMgetCurLen() + PRI_iCurIndex);
		}
		
		/// <summary> encode2() - This is the second implementation of the encoding algo.
		/// 
		/// 	 1) whenever the key phrase is used up a brand new key phrase is created.
		/// 	    This is a SHA-1 hash of the passphrase the first time, and of bytes of
		/// 	    the code buffer followed by the passphrase on successive runs
		/// 	 2) each clear byte is added to the current key phrase byte and appended
		/// 	    to the encoded buffer
		/// </summary>
		private void  encode2()
		{
			//----------------------------------------------------------------------
			// DEFINITIONS
			//----------------------------------------------------------------------
			int iIndex;
			int iKeyLen;
			byte[] pdClearData = null;
			byte[] pdCodePhrase = null;
			byte[] pdEntropy;
			
			//----------------------------------------------------------------------
			// code starts
			//----------------------------------------------------------------------
			
			iKeyLen = PRI_sPassPhrase.Length;
			PRI_iCurIndex = PRI_oCodeBuf.OMgetCurLen();
			PRI_iKeyStart = PRI_iKeyIndex;
			
			for (iIndex = 0; iIndex < PRI_oClearBuf.OMgetCurLen(); iIndex++)
			{
				if (PRI_iEntropy == 0)
				{
					mutateKey2();
				}
				
				pdClearData = PRI_oClearBuf.OMgetData();
				var pdCodeBuf = PRI_oCodeBuf.OMgetData();
				pdCodePhrase = PRI_oCodePhrase.OMgetData();
				pdEntropy = PRI_oEntropy.OMgetData();
				
				int iSrcPos = iIndex;
				int iDestPos = iIndex + PRI_oCodeBuf.OMgetCurLen();
				
				pdCodeBuf[iDestPos] = (byte) (pdClearData[iSrcPos] + pdCodePhrase[PRI_iKeyIndex]);
				PRI_iKeyIndex++;
				PRI_iEntropy--;
			}
			
			PRI_oCodeBuf.OMsetCurLen(PRI_oCodeBuf.OMgetCurLen() + iIndex);
		}
		
		
		/// <summary> decode2() - This is the second implementation of the decoding algo.
		/// 
		/// 	 1) the key phrase is regenerated exactly as when encoding
		/// 	 2) the current key phrase byte is subtracted from each cipher byte and
		/// 	    the result appended to the clear buffer
		/// 
		/// </summary>
		private void  decode2()
		{
			//----------------------------------------------------------------------
			// DEFINITIONS
			//----------------------------------------------------------------------
			int iIndex;
			int iKeyLen;
			byte[] pdCodeData = null;
			byte[] pdCodePhrase = null;

			//----------------------------------------------------------------------
			// code starts
			//----------------------------------------------------------------------
			
			iKeyLen = PRI_sPassPhrase.Length;
			int iStartPos = PRI_iMode == CODEC_STREAM_MODE ? 0 : CODEC_HEADER_SIZE;
			PRI_iCurIndex = iStartPos;
			PRI_iKeyStart = PRI_iKeyIndex;
			
			for (iIndex = 0; iIndex < (PRI_oCodeBuf.OMgetCurLen() - iStartPos); iIndex++)
			{
				if (PRI_iEntropy == 0)
				{
					mutateKey2();
				}
				
				
				pdCodeData = PRI_oCodeBuf.OMgetData();
				var pdClearBuf = PRI_oClearBuf.OMgetData();
				pdCodePhrase = PRI_oCodePhrase.OMgetData();
				
				int iSrcPos = iIndex + iStartPos;
				var iDestPos = iIndex + PRI_oClearBuf.OMgetCurLen();
				
				pdClearBuf[iDestPos] = (byte) (pdCodeData[iSrcPos] - pdCodePhrase[PRI_iKeyIndex]);
				PRI_iKeyIndex++;
				PRI_iEntropy--;
			}
			
			PRI_oClearBuf.OMsetCurLen(PRI_oClearBuf.OMgetCurLen() + iIndex);
		}
		
		
		/// <summary> mutateKey2() - This method is used to regenerate the key phrase for the
		/// second algorithm. The new key phrase is the SHA-1 hash of the entropy,
		/// which holds the passphrase the first time and bytes of the code buffer
		/// followed by the passphrase afterwards.
		/// </summary>
		private void  mutateKey2()
		{
			//----------------------------------------------------------------------
			// DEFINITIONS
			//----------------------------------------------------------------------
			int iIndex;
			int iIndex2 = 0;
			byte[] pdBuf;
			byte[] target;
			//----------------------------------------------------------------------
			// code starts
			//----------------------------------------------------------------------
			
			PRI_oEntropy.OMreset();
			if (PRI_oCodePhrase == null)
			{
				PRI_oCodePhrase = new OMByteBuffer(PRI_sPassPhrase.Length);
			}
			PRI_oCodePhrase.OMreset();
			
			if (PRI_lMutationNum == 0)
			{
				PRI_oEntropy.OMappend(PRI_sPassPhrase);
			}
			else
			{
				iIndex = PRI_iCurIndex;
				iIndex2 = PRI_iKeyIndex - PRI_iKeyStart;
				
				pdBuf = PRI_oCodeBuf.OMgetData();
				PRI_oEntropy.OMappend(pdBuf, iIndex2, iIndex);
				PRI_oEntropy.OMappend(PRI_sPassPhrase);
			}

            HashAlgorithm oCrypto;

            try
            {
                oCrypto = new SHA1CryptoServiceProvider();
            }
            catch (System.InvalidOperationException ex2)
            {
                throw OMErrors.OMcreate(OMErrors.OM_NULLARGS, this, METH_MUTATEKEY2);
            }

            target = oCrypto.ComputeHash(PRI_oEntropy.OMgetData(), 0, PRI_oEntropy.OMgetCurLen());

			PRI_oCodePhrase.OMappend(target);
			PRI_iCurIndex += PRI_iKeyIndex;
			PRI_iKeyIndex = 0;
			PRI_iEntropy = PRI_oCodePhrase.OMgetCurLen();
			PRI_lMutationNum++;
		}
		
		/// <summary>
		/// Creates the header information - magic number and Algorithm type
		/// </summary>
		private void  writeHeader()
		{
			byte[] algoData = OMMisc.OMconvertShortToBytes(((short) PRI_iAlgorithm));
			byte[] evoData = OMMisc.OMconvertShortToBytes((short) 0);
			
			PRI_oCodeBuf.OMappend(CODEC_MAGIC);
			PRI_oCodeBuf.OMappend(algoData);
			PRI_oCodeBuf.OMappend(evoData);
		}
		
		/// <summary>
		/// Checks for the header information - magic number and Algorithm type
		/// </summary>
		private int  readHeader()
		{
			byte[] codeData = PRI_oCodeBuf.OMgetData();
			int index = 0;
			
			if (PRI_oCodeBuf.OMgetCurLen() < CODEC_HEADER_SIZE)
			{
				throw OMErrors.OMcreate(OMErrors.OM_WRONGSIZE, this, METH_READHEADER);
			}
			
			for (int i = 0; i < CODEC_MAGIC.Length; i++)
			{
				if (codeData[i] != CODEC_MAGIC[index + i])
				{
					throw OMErrors.OMcreate(OMErrors.OM_BADARGS, this, METH_READHEADER);
				}
			}
			
			index = CODEC_MAGIC.Length;
			return (codeData[index] << 8) + codeData[index + 1];
		}
	}

}
