/*
 * Copies a stream from its current position to its end into a new byte array.
 */
using System.IO;

namespace Infragistics.Documents.Core
{
	internal static class Utilities
	{
		public static byte[] StreamToArray(Stream stream)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);
				return memoryStream.ToArray();
			}
		}
	}
}
