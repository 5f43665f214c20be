// Stand-in for the host application's library: zip compression of one named entry.
namespace Agilent.B1500.Compression.Zip
{
	using System.IO;
	using System.IO.Compression;

	/// <summary>
	/// Writes a stream into a zip archive as one named entry and reads it back.
	/// </summary>
	public class ZipCompressor
	{
		public void Compress(Stream source, Stream target, string entry)
		{
			using (ZipArchive archive = new ZipArchive(target, ZipArchiveMode.Create, true))
			using (Stream output = archive.CreateEntry(entry).Open())
			{
				source.CopyTo(output);
			}
		}

		public void Decompress(Stream source, string entry, Stream target)
		{
			using (ZipArchive archive = new ZipArchive(source, ZipArchiveMode.Read, true))
			{
				ZipArchiveEntry found = archive.GetEntry(entry);
				if (found == null)
					throw new FileNotFoundException(entry);
				using (Stream input = found.Open())
				{
					input.CopyTo(target);
				}
			}
		}
	}
}
