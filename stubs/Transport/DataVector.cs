// Stand-in for the host application's library: one named vector of measured samples.
namespace Agilent.B1500.Transport
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// The samples of one datum, partitioned in parts of <see cref="Dimension1"/> samples.
	/// </summary>
	[Serializable]
	public class DataVector
	{
		private readonly string name;
		private readonly int size;
		private readonly string unit;
		private readonly List<Data> items;
		private readonly DataReadOnlyCollection data;

		internal DataVector(string name, int size, int count, string unit)
		{
			this.name = name;
			this.size = size;
			this.unit = unit;
			items = new List<Data>(size * count);
			data = new DataReadOnlyCollection(items);
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// The partition size.
		/// </summary>
		public int Dimension1
		{
			get { return size; }
		}

		public string PhysicalUnit
		{
			get { return unit; }
		}

		public DataReadOnlyCollection Data
		{
			get { return data; }
		}

		public Data AddData(double value)
		{
			Data sample = new Data(value);
			items.Add(sample);
			return sample;
		}
	}
}
