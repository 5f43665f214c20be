namespace Agilent.B1500.Test.Methods
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters;
	using System.Runtime.Serialization.Formatters.Binary;
	using Agilent.B1500.Compression.Zip;
	using Agilent.B1500.InterOpModels;
	using DataModels = Agilent.B1500.DataModels;

	/// <summary>
	/// Defines entire data to be returned from a job.
	/// </summary>
	[XmlRoot("TestDataChunk", Namespace = "Agilent.B1500.Test.Methods")]
	public class TestDataChunk
	{
		public const string CompressionEntry = "BinaryFormattedSamples";
		private const int binaryFormattingSampleUnit = (1 << 12);

		private DataModels.DatumDescriptorSet data;
		private int partitionSize;
		private DataModels.QualifiedDouble[][] samples;

		/// <summary>
		/// Initializes a new instance of the <c>TestDataChunk</c> class.
		/// </summary>
		public TestDataChunk()
		{
			this.data = null;
			this.partitionSize = -1;
			this.samples = null;
		}

		/// <summary>
		/// Initializes a new instance of the <c>TestDataChunk</c> class.
		/// </summary>
		/// <param name="data">Data set.</param>
		/// <param name="partitionSize">Size of a partition.</param>
		/// <param name="samples">Samples.</param>
		public TestDataChunk(DataModels.IDatumDescriptorSet data, int partitionSize, DataModels.IQualifiedDouble[][] samples)
		{
			Throw.ForNullArgs(data, samples);
			this.data = data as DataModels.DatumDescriptorSet;
			this.partitionSize = partitionSize;
			this.samples = new DataModels.QualifiedDouble[samples.Length][];
			for (int scan = 0; scan < this.samples.Length; scan += 1)
			{
				this.samples[scan] = new DataModels.QualifiedDouble[samples[scan].Length];
				for (int column = 0; column < this.samples[scan].Length; column += 1)
				{
					try
					{
						this.samples[scan][column] = (DataModels.QualifiedDouble)samples[scan][column];
					}
					catch (InvalidCastException)
					{
						this.samples[scan][column] = new DataModels.QualifiedDouble(samples[scan][column]);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets set of descriptors.
		/// </summary>
		[XmlIgnore]
		public DataModels.DatumDescriptorSet Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}

		/// <summary>
		/// Gets or sets array of samples.
		/// </summary>
		/// <remarks>For serialization only.</remarks>
		public DataModels.DatumDescriptor[] DataIO
		{
			get
			{
				return this.data.ToArray();
			}
			set
			{
				this.data = new DataModels.DatumDescriptorSet(value);
			}
		}

		/// <summary>
		/// Gets or sets partition size.
		/// </summary>
		public int PartitionSize
		{
			get
			{
				return this.partitionSize;
			}
			set
			{
				this.partitionSize = value;
			}
		}

		/// <summary>
		/// Gets or sets array of samples.
		/// </summary>
		/// <remarks>Set-only for serialization.</remarks>
		[Obsolete("Get accessor is nullified and set accessor is left for xml data compatibility. Use DataSamples instead of this.")]
		public DataModels.QualifiedDouble[][] Samples
		{
			get
			{
				return null;
			}
			set
			{
				this.samples = value;
			}
		}

		/// <summary>
		/// Gets or sets array of samples.
		/// </summary>
		/// <remarks>For Declarative EX serialization.</remarks>
		[XmlIgnore]
		public DataModels.QualifiedDouble[][] DataSamples
		{
			get
			{
				return this.samples;
			}
		}

		/// <summary>
		/// Gets or sets the samples in compressed binary format.
		/// </summary>
		public byte[] CompressedBinaryFormattedSamples
		{
			get
			{
				return this.CompressBinaryFormattedSamples();
			}
			set
			{
				this.DecompressBinaryFormattedSamples(value);
			}
		}

		private byte[] CompressBinaryFormattedSamples()
		{
			using (Stream buffer = new AutoFileStream(Path.GetTempFileName(), FileMode.Open, FileAccess.ReadWrite))
			{
				BinaryFormatter binary = new BinaryFormatter();
				binary.TypeFormat = FormatterTypeStyle.XsdString;
				int count = (this.samples.Length > 0) ? Math.Max(this.samples[0].Length, 1) : 1;
				DataModels.QualifiedDouble[][] unit = new DataModels.QualifiedDouble[Math.Max(binaryFormattingSampleUnit / count, 1)][];
				for (int position = 0; (position < this.samples.Length) || (buffer.Length == 0); /*nop*/)
				{
					int remaining = this.samples.Length - position;
					DataModels.QualifiedDouble[][] rest = (unit.Length < remaining) ? unit : new DataModels.QualifiedDouble[remaining][];
					Array.Copy(this.samples, position, rest, 0, rest.Length);
					position += rest.Length;

					binary.Serialize(buffer, rest);
				}
				using (MemoryStream result = new MemoryStream())
				{
					buffer.Position = 0;
					new ZipCompressor().Compress(buffer, result, CompressionEntry);
					return result.ToArray();
				}
			}
		}

		private void DecompressBinaryFormattedSamples(byte[] value)
		{
			using (MemoryStream compression = new MemoryStream(value))
			using (Stream buffer = new AutoFileStream(Path.GetTempFileName(), FileMode.Open, FileAccess.ReadWrite))
			{
				new ZipCompressor().Decompress(compression, CompressionEntry, buffer);
				buffer.Position = 0;
				BinaryFormatter binary = new BinaryFormatter();
				binary.Binder = new SampleBinder();
				ArrayList chunks = new ArrayList();
				int count = 0;
				while (buffer.Position < buffer.Length)
				{
					DataModels.QualifiedDouble[][] chunk = (DataModels.QualifiedDouble[][])binary.Deserialize(buffer);
					chunks.Add(chunk);
					count += chunk.Length;
				}
				this.samples = new DataModels.QualifiedDouble[count][];
				for (int position = 0, chunk = 0; chunk < chunks.Count; chunk += 1)
				{
					DataModels.QualifiedDouble[][] group = (DataModels.QualifiedDouble[][])chunks[chunk];
					Array.Copy(group, 0, this.samples, position, group.Length);
					position += group.Length;
				}
			}
		}

		/// <summary>
		/// Lets the formatter make the data models' own types and arrays of them, and no other type.
		/// </summary>
		private sealed class SampleBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				System.Reflection.Assembly models = typeof(DataModels.QualifiedDouble).Assembly;
				Type type = (new System.Reflection.AssemblyName(assemblyName).Name == models.GetName().Name) ? models.GetType(typeName) : null;
				Type element = type;
				while ((element != null) && element.HasElementType)
				{
					element = element.GetElementType();
				}
				if ((element == null) || (element.Namespace != typeof(DataModels.QualifiedDouble).Namespace))
				{
					throw new SerializationException("Samples may not hold " + typeName + ".");
				}
				return type;
			}
		}
	}
}
