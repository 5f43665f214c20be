// Stand-in for the host application's library: measurement data sent from worker to master.
namespace Agilent.B1500.Transport
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Named data vectors together with the analysis setup that goes with them.
	/// </summary>
	[Serializable]
	public class MeasurementData
	{
		private readonly List<DataVector> vectors = new List<DataVector>();
		private readonly ReadOnlyCollection<DataVector> readOnlyVectors;
		private readonly ParameterPack analysisSetup = new ParameterPack();

		public MeasurementData()
		{
			readOnlyVectors = vectors.AsReadOnly();
		}

		public ReadOnlyCollection<DataVector> DataVectors
		{
			get { return readOnlyVectors; }
		}

		public IParameterPack AnalysisSetup
		{
			get { return analysisSetup; }
		}

		/// <summary>
		/// Adds an empty vector of <paramref name="count"/> partitions of <paramref name="size"/> samples each.
		/// </summary>
		public DataVector AddDataVector(string name, int size, int count, string unit)
		{
			DataVector vector = new DataVector(name, size, count, unit);
			vectors.Add(vector);
			return vector;
		}
	}
}
