namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Where the data of a test setup goes: graph, list, scalars and external variables.
	/// </summary>
	public interface IOutputDefinition
	{
		/// <summary>
		/// Whether any output is defined: an enabled graph or a non-empty table.
		/// </summary>
		bool Operable { get; }

		/// <summary>
		/// Graphic output.
		/// </summary>
		IGraphicOutputDefinition Graph { get; }

		/// <summary>
		/// List output of vector data.
		/// </summary>
		ITabularOutputDefinition List { get; }

		/// <summary>
		/// List output of scalar data.
		/// </summary>
		ITabularOutputDefinition Scalar { get; }

		/// <summary>
		/// Assignments to external variables.
		/// </summary>
		IExternalOutputDefinition External { get; }
	}
}
