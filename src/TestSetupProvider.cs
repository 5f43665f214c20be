using System;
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
		public class Binding : ModuleBinding, ICloneable
		{
			public Binding() { }

			public Binding(TestSetupProvider target)
				: base(target)
			{ }

			/// <summary>
			/// Only the module id is carried over, so a cloned binding resolves to the same module
			/// rather than to a copy of it.
			/// </summary>
			protected Binding(Binding x)
				: base(x.ModuleId)
			{ }

			public TestSetupProvider Bound
			{
				// The cast throws if the bound module is not a TestSetupProvider.
				get { return (TestSetupProvider)FunctionModule; }
			}

			public virtual Binding Clone()
			{
				return new Binding(this);
			}

			object ICloneable.Clone()
			{
				return Clone();
			}
		}
		#endregion Interface

		#region Construction
		/// <summary>
		/// Keeps the given setup itself; copies are made only on Recall.
		/// </summary>
		public TestSetupProvider(TestSetup setup)
		{
			Throw.ForNull(setup);
			this.setup = setup;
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
