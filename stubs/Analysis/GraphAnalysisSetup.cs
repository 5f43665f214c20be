// Stand-in for the host application's library: the graph drawn after a test.
namespace Agilent.B1500.Analysis.Methods
{
	using System.Collections.Generic;

	/// <summary>
	/// Whether a graph is drawn, its X axis, its Y axes and the operations applied to it.
	/// </summary>
	public class GraphAnalysisSetup
	{
		private readonly AxisSetup xAxis = new AxisSetup();
		private readonly List<AxisSetup> yAxes = new List<AxisSetup>();
		private readonly GraphOperationSet operation = new GraphOperationSet();

		public bool Enabled { get; set; }

		public AxisSetup XAxis
		{
			get { return xAxis; }
		}

		public List<AxisSetup> YAxes
		{
			get { return yAxes; }
		}

		public GraphOperationSet Operation
		{
			get { return operation; }
		}
	}
}
