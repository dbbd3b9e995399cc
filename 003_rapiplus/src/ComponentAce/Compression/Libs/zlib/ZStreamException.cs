/*
 * Exception type derived from System.IO.IOException that can be built with or without a message.
 */
using System;

namespace ComponentAce.Compression.Libs.zlib
{
	internal class ZStreamException:System.IO.IOException
	{
		
		public ZStreamException():base()
		{
		}
		
		public ZStreamException(System.String s):base(s)
		{
		}
	}
}
