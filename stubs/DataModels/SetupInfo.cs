// Stand-in for the host application's library: what a test setup tells the host about its sweep.
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// The secondary sweep variable of a test setup, if any.
	/// </summary>
	public struct SetupInfo
	{
		public string Var2Name;
		public double[] Var2Values;
	}
}
