namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Name and description of a test setup and the test profile it belongs to.
	/// </summary>
	public interface ITestSetupProfile
	{
		/// <summary>
		/// Name of the test setup.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Description of the test setup.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Profile of the test that the setup runs.
		/// </summary>
		ITestProfile TestProfile { get; }

		/// <summary>
		/// Gives the test setup a new name; the name is trimmed and must be 1 to 200 characters
		/// long.
		/// </summary>
		void Rename(string value);
	}
}
