namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// A kind of test, named and described for the user.
	/// </summary>
	public interface ITestProfile
	{
		/// <summary>
		/// Name of the test profile.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Description of the test profile.
		/// </summary>
		string Description { get; }
	}
}
