// Stand-in for ComponentAce zlib (outside code): the flush modes of zlibConst that the tree uses.
namespace ComponentAce.Compression.Libs.zlib
{
	internal class zlibConst
	{
		public const int Z_NO_FLUSH = 0;
		public const int Z_SYNC_FLUSH = 2;
	}
}
