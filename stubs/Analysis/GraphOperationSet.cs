// Stand-in for the host application's library: operations pending on a graph.
namespace Agilent.B1500.Analysis.Methods
{
	using System.Collections.ObjectModel;

	/// <summary>
	/// Operations applied to a graph, by name (such as zooming or markers); Reset drops them all.
	/// </summary>
	public class GraphOperationSet : Collection<string>
	{
		public void Reset()
		{
			Clear();
		}
	}
}
