namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Graph output: one X axis and a sequence of Y axes.
	/// </summary>
	public interface IGraphicOutputDefinition
	{
		/// <summary>
		/// The X axis.
		/// </summary>
		IAxisDatumDefinition XAxis { get; }

		/// <summary>
		/// The Y axes.
		/// </summary>
		IAxisDatumDefinitionSequence YAxes { get; }

		bool Enabled { get; set; }
	}
}
