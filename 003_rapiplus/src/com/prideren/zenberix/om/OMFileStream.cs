/*
 * Wraps a file, or an existing reader or writer, as a named OMStream by handing the underlying
 * reader or writer to initOMRawStream, and turns null arguments and file-opening failures into
 * OMErrors codes.
 */
using System;
using System.IO;

namespace com.prideren.zenberix.om
{

	internal class OMFileStream:OMStream
	{
		public OMFileStream(string sName, StreamReader oInput)
		{
			if (oInput == null || sName == null)
			{
				throw OMErrors.OMcreate(11, this, "OMFileStream");
			}
			OMsetName(sName);
			initOMRawStream(oInput);
		}

		public OMFileStream(string sName, StreamWriter oOutput)
		{
			if (oOutput == null || sName == null)
			{
				throw OMErrors.OMcreate(11, this, "OMFileStream");
			}
			OMsetName(sName);
			initOMRawStream(oOutput);
		}

		/// <summary>
		/// An iType of 1 opens an existing file for reading, and 2 creates or truncates the file
		/// for writing; other values are rejected.
		/// </summary>
		public OMFileStream(int iType, string sFileName, string sName)
		{
			if (sFileName == null || sName == null)
			{
				throw OMErrors.OMcreate(11, this, "OMFileStream");
			}

			try
			{
				if (iType == 1)
				{
					initOMRawStream(new StreamReader(new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.Read)));
				}
				else if (iType == 2)
				{
					initOMRawStream(new StreamWriter(new FileStream(sFileName, FileMode.Create, FileAccess.Write, FileShare.Write)));
				}
				else
				{
					throw OMErrors.OMcreate(6, this, "OMFileStream");
				}
				// The file name is stored only here, so OMgetFileName returns null for streams
				// built from a reader or writer.
				PRO_sFileName = sFileName;
			}
			catch (ArgumentException)
			{
				throw OMErrors.OMcreate(7, this, "OMFileStream");
			}
			catch (FileNotFoundException)
			{
				throw OMErrors.OMcreate(1, this, "OMFileStream");
			}
			catch (IOException)
			{
				throw OMErrors.OMcreate(1001, this, "OMFileStream");
			}
			catch (System.Security.SecurityException)
			{
				throw OMErrors.OMcreate(1003, this, "OMFileStream");
			}
			catch (UnauthorizedAccessException)
			{
				throw OMErrors.OMcreate(1002, this, "OMFileStream");
			}
			OMsetName(sName);
		}

		public virtual string OMgetFileName()
		{
			return PRO_sFileName;
		}

		protected internal string PRO_sFileName;
	} // class OMFileStream
} // namespace com.prideren.zenberix.om
