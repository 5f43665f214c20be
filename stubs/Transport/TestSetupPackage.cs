// Stand-in for the host application's library: a test setup envelope ready for transport.
namespace Agilent.B1500.Transport
{
	using Agilent.B1500.Transport.ServiceInterface;

	/// <summary>
	/// Turns a test setup envelope into a transporter, and a transporter back into an envelope.
	/// </summary>
	public class TestSetupPackage
	{
		private readonly TestSetup testSetup;

		public TestSetupPackage(TestSetup testSetup)
		{
			this.testSetup = testSetup;
		}

		/// <summary>
		/// Reads the envelope a transporter carries (a copy of the one it was made from).
		/// </summary>
		public TestSetupPackage(PackageTransporter transporter)
		{
			testSetup = (TestSetup)transporter.GetPackage();
		}

		public TestSetup TestSetup
		{
			get { return testSetup; }
		}

		public PackageTransporter CreateTransporter()
		{
			return new PackageTransporter(testSetup);
		}
	}
}
