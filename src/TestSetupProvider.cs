using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Function module that keeps one test setup and hands out copies of it.
	/// </summary>
	[Guid("C1279E67-4C75-4AFC-AE3B-74253CFF69A4"),
	FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile), ModificationControl=false),
	XmlRoot("TestSetupProvider", Namespace="Agilent.B1500.Test.Methods")]
	public class TestSetupProvider : FunctionModule
	{
		#region Interface
		/// <summary>
		/// Binding to a test setup provider, so a sequence item can refer to its provider by module
		/// id.
		/// </summary>
		[XmlRoot("Binding", Namespace = "Agilent.B1500.Test.Methods.TestSetupProvider")]
		public class Binding : ModuleBinding
		{
			public Binding() { }

			public Binding(TestSetupProvider target)
				: base(target)
			{ }

			public TestSetupProvider Bound
			{
				// The cast throws if the bound module is not a TestSetupProvider.
				get { return (TestSetupProvider)FunctionModule; }
			}
		}
		#endregion Interface

		#region Construction
		/// <summary>
		/// Keeps a copy of the given setup, so what the caller does to its object afterwards does
		/// not reach the stored one.
		/// </summary>
		public TestSetupProvider(TestSetup setup)
		{
			Throw.ForNull(setup);
			this.setup = (TestSetup)setup.Clone();
		}
		#endregion Construction

		#region Methods
		/// <summary>
		/// Profile of the kept setup.
		/// </summary>
		public TestSetupProfile Profile
		{
			get { return setup.Profile; }
		}

		/// <summary>
		/// Returns a new copy of the kept setup on each call, so callers never share the original.
		/// </summary>
		public TestSetup Recall()
		{
			return (TestSetup)setup.Clone();
		}
		#endregion Methods

		#region Data
		private readonly TestSetup setup;
		#endregion Data
	}
}
