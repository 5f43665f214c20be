// Stand-in for the host application's library: rows of samples written under named data.
namespace Agilent.B1500.Analysis.Methods
{
	using System;
	using System.Collections.Generic;
	using Agilent.B1500.DataModels;

	/// <summary>
	/// Rows of samples, one column per descriptor, grouped into partitions of a fixed size. Rows are
	/// written until the stream is sealed.
	/// </summary>
	public abstract class NamedDataStream
	{
		private DatumDescriptorSet data;
		private int partitionSize;
		private List<IQualifiedDouble[]> rows;
		private bool isSealed;

		protected NamedDataStream(DatumDescriptorSet data, int partitionSize)
		{
			this.data = data;
			this.partitionSize = partitionSize;
			rows = new List<IQualifiedDouble[]>();
		}

		public IDatumDescriptorSet Descriptors
		{
			get { return data; }
		}

		public bool Sealed
		{
			get { return isSealed; }
		}

		/// <summary>
		/// Ends writing; later writes throw <see cref="InvalidOperationException"/>.
		/// </summary>
		public void Seal()
		{
			isSealed = true;
		}

		/// <summary>
		/// The rows written so far, the descriptors and the partition size.
		/// </summary>
		public void GetDataSuite(out IQualifiedDouble[][] samples, out IDatumDescriptorSet data, out int partitionSize)
		{
			samples = rows.ToArray();
			data = this.data;
			partitionSize = this.partitionSize;
		}

		/// <summary>
		/// Appends a copy of the row and its values, so the caller may reuse both.
		/// </summary>
		protected void WriteImpl(IQualifiedDouble[] row)
		{
			if (isSealed)
				throw new InvalidOperationException("The data stream is sealed.");
			rows.Add(Copy(row));
		}

		protected void WriteImpl(IQualifiedDouble[][] rows)
		{
			foreach (IQualifiedDouble[] row in rows)
				WriteImpl(row);
		}

		/// <summary>
		/// Replaces the content of the stream with copies of the given samples.
		/// </summary>
		protected void SetDataSuite(QualifiedDouble[][] samples, DatumDescriptorSet data, int partitionSize)
		{
			rows = new List<IQualifiedDouble[]>();
			foreach (QualifiedDouble[] row in samples)
				rows.Add(Copy(row));
			this.data = data;
			this.partitionSize = partitionSize;
		}

		private static IQualifiedDouble[] Copy(IQualifiedDouble[] row)
		{
			return Array.ConvertAll(row, x => (IQualifiedDouble)new QualifiedDouble(x));
		}
	}
}
