// Stand-in for the host application's library: the serialized image of a package in transit.
namespace Agilent.B1500.Transport.ServiceInterface
{
	using System;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Text;

	/// <summary>
	/// Holds a package as a serialized image that can be stored to a stream and read back from one.
	/// </summary>
	public class PackageTransporter : IDisposable
	{
		private byte[] image;

		/// <summary>
		/// Reads one package image, as written by <see cref="StoreTo"/>, from the stream.
		/// </summary>
		public PackageTransporter(Stream stream)
		{
			using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true))
			{
				image = reader.ReadBytes(reader.ReadInt32());
			}
		}

		internal PackageTransporter(object package)
		{
			using (MemoryStream buffer = new MemoryStream())
			{
				new BinaryFormatter().Serialize(buffer, package);
				image = buffer.ToArray();
			}
		}

		/// <summary>
		/// Writes the image's length and then the image to the stream.
		/// </summary>
		public void StoreTo(Stream stream)
		{
			using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true))
			{
				writer.Write(image.Length);
				writer.Write(image);
			}
		}

		public void Dispose()
		{
			image = null;
		}

		/// <summary>
		/// A new copy of the package the image holds.
		/// </summary>
		internal object GetPackage()
		{
			using (MemoryStream buffer = new MemoryStream(image))
			{
				return new BinaryFormatter().Deserialize(buffer);
			}
		}
	}
}
