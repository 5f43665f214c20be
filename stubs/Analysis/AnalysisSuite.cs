// Stand-in for the host application's library: the analysis that shows a test's results.
namespace Agilent.B1500.Analysis.Methods
{
	using System;
	using System.Threading;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Transport;
	using Agilent.B1500.Analysis.Methods.ServiceInterface;

	/// <summary>
	/// The setup of the graph, list and scalar outputs of a test, with the data they show.
	/// </summary>
	public class AnalysisSuite : IAnalysisSuite
	{
		private readonly object syncRoot = new object();
		private AnalysisSuiteSetup setup = new AnalysisSuiteSetup();
		private NamedVectorSet vectorDataSet;
		private NamedScalarSet scalarDataSet;

		public AnalysisSuiteSetup Setup
		{
			get { return setup; }
		}

		/// <summary>
		/// The vector set last given to <see cref="SetVectorDataSet"/>, or null.
		/// </summary>
		public NamedVectorSet VectorDataSet
		{
			get { return vectorDataSet; }
		}

		/// <summary>
		/// The scalar set last given to <see cref="SetScalarDataSet"/>, or null.
		/// </summary>
		public NamedScalarSet ScalarDataSet
		{
			get { return scalarDataSet; }
		}

		public bool WaitForOperation(TimeSpan timeout)
		{
			if (!Monitor.TryEnter(syncRoot, timeout))
				return false;
			Monitor.Exit(syncRoot);
			return true;
		}

		public void SetDataStream(NamedDataStream stream)
		{
			setup.Vector.Stream = stream;
		}

		public void SetVectorDataSet(NamedVectorSet vectors)
		{
			vectorDataSet = vectors;
		}

		public void SetScalarDataSet(NamedScalarSet scalars)
		{
			scalarDataSet = scalars;
		}

		/// <summary>
		/// Writes the title, the graph with its axes, and the list and scalar data.
		/// </summary>
		public void Pack(IParameterPack package)
		{
			GraphAnalysisSetup graph = setup.Vector.Graph;
			package.AddParameter("Title", 0, setup.Title);
			package.AddParameter("Graph.Enabled", 0, graph.Enabled);
			PackAxis(package, "Graph.XAxis.", 0, graph.XAxis);
			for (int i = 0; i < graph.YAxes.Count; i++)
				PackAxis(package, "Graph.YAxis.", i, graph.YAxes[i]);
			for (int i = 0; i < setup.Vector.List.Count; i++)
				PackDatum(package, "List.", i, setup.Vector.List[i]);
			for (int i = 0; i < setup.Scalar.Count; i++)
				PackDatum(package, "Scalar.", i, setup.Scalar[i]);
		}

		/// <summary>
		/// Replaces the setup with the one written by <see cref="Pack"/>; missing entries keep their
		/// defaults.
		/// </summary>
		public void Unpack(IParameterPack package)
		{
			setup = new AnalysisSuiteSetup();
			GraphAnalysisSetup graph = setup.Vector.Graph;
			setup.Title = Read(package, "Title", 0, setup.Title);
			graph.Enabled = Read(package, "Graph.Enabled", 0, graph.Enabled);
			if (package.Parameters["Graph.XAxis.Datum", 0] != null)
				graph.XAxis.Assign(UnpackAxis(package, "Graph.XAxis.", 0));
			foreach (int index in IndicesOf(package, "Graph.YAxis.Datum"))
				graph.YAxes.Add(UnpackAxis(package, "Graph.YAxis.", index));
			foreach (int index in IndicesOf(package, "List.Datum"))
				setup.Vector.List.Add(UnpackDatum(package, "List.", index));
			foreach (int index in IndicesOf(package, "Scalar.Datum"))
				setup.Scalar.Add(UnpackDatum(package, "Scalar.", index));
		}

		private static void PackAxis(IParameterPack package, string key, int index, AxisSetup axis)
		{
			PackDatum(package, key, index, axis.Descriptor);
			package.AddParameter(key + "Scale", index, axis.ScaleType.Name);
			if (axis.ScaleAlias != null)
				package.AddParameter(key + "ScaleAlias", index, axis.ScaleAlias);
			package.AddParameter(key + "Min", index, axis.Range.MinValue.Value);
			package.AddParameter(key + "Max", index, axis.Range.MaxValue.Value);
			if (axis.GroupName != null)
				package.AddParameter(key + "Group", index, axis.GroupName);
			package.AddParameter(key + "RunTimeAutoScale", index, axis.RunTimeAutoScale);
		}

		private static AxisSetup UnpackAxis(IParameterPack package, string key, int index)
		{
			AxisSetup axis = new AxisSetup(UnpackDatum(package, key, index));
			ScaleDescriptorBase scale = ScaleTypeSet.Find(Read(package, key + "Scale", index, string.Empty));
			if (scale != null)
				axis.ScaleType = scale;
			axis.ScaleAlias = Read<string>(package, key + "ScaleAlias", index, null);
			axis.Range.MinValue.Value = Read(package, key + "Min", index, axis.Range.MinValue.Value);
			axis.Range.MaxValue.Value = Read(package, key + "Max", index, axis.Range.MaxValue.Value);
			axis.GroupName = Read<string>(package, key + "Group", index, null);
			axis.RunTimeAutoScale = Read(package, key + "RunTimeAutoScale", index, false);
			return axis;
		}

		private static void PackDatum(IParameterPack package, string key, int index, DatumDescriptor datum)
		{
			package.AddParameter(key + "Datum", index, datum.Name);
			package.AddParameter(key + "Unit", index, datum.UnitString);
		}

		private static DatumDescriptor UnpackDatum(IParameterPack package, string key, int index)
		{
			string name = Read(package, key + "Datum", index, string.Empty);
			string unit = Read(package, key + "Unit", index, string.Empty);
			return new DatumDescriptor(name, PhysicalUnit.Parse(unit));
		}

		/// <summary>
		/// The indices under which the name is stored, in the order stored.
		/// </summary>
		private static int[] IndicesOf(IParameterPack package, string name)
		{
			int[] positions = package.Parameters.IndicesOf(name);
			int[] indices = new int[positions.Length];
			for (int i = 0; i < positions.Length; i++)
				indices[i] = package.Parameters[positions[i]].Index;
			return indices;
		}

		private static T Read<T>(IParameterPack package, string name, int index, T value)
		{
			Parameter parameter = package.Parameters[name, index];
			if (parameter != null)
				parameter.GetValue(ref value);
			return value;
		}
	}
}
