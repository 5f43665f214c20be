namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Output of data to external script variables.
	/// </summary>
	public interface IExternalOutputDefinition
	{
		/// <summary>
		/// The assignments made after the test.
		/// </summary>
		IDatumAssignmentSequence Assignments { get; }

		/// <summary>
		/// True when the context offers left-hand variables to assign to.
		/// </summary>
		bool Enabled { get; }
	}
}
