/*
 * Defines the abstract base for test setups as function modules. Subclasses supply the profile,
 * running, aborting, output binding, script evaluation and Import/Export, and the base builds
 * shared behaviour on these. Saving marks the module Edited before the base save. The package
 * methods write by calling Export and storing through a transporter, and read by loading a
 * transporter and calling Import. DataEventArgs carries a setup with an optional analysis suite,
 * and Binding refers to a setup by module id for serialization.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Nls;
using Agilent.B1500.Scripting;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Transport;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Test setup function module.
	/// </summary>
   [Guid("4D5AD63B-A44A-42a4-B5A3-FE58DAF5CC12"),
    FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile), ModificationControl=false),
    XmlRoot("TestSetup", Namespace="Agilent.B1500.Test.Methods")]
	public abstract class TestSetup : FunctionModule, ICloneable, ITestSetup, IScript
	{
		#region Events
		public delegate void DataEventHandler(TestSetup sender, DataEventArgs args);	///< Framework event.

		public class DataEventArgs : EventArgs
		{
			public DataEventArgs(TestSetup testSetup, AnalysisSuite analysisSuite)
			{
				this.testSetup = Verify.NotNull(testSetup);
				this.analysisSuite = analysisSuite;	// Is null in case of script-only test setups.
			}

			public TestSetup TestSetup { get { return testSetup; } }
			public AnalysisSuite AnalysisSuite { get { return analysisSuite; } }

			private readonly TestSetup testSetup;
			private readonly AnalysisSuite analysisSuite;
		}
		#endregion Events

		#region Interface
		/// <summary>
		/// Test binding for a test setup. The reason for this binding is to serialize test setup binding within TestSuite object.
		/// </summary>
      [XmlRoot("Binding", Namespace = "Agilent.B1500.Test.Methods.TestSetup")]
		public class Binding : ModuleBinding, ICloneable
		{
			public Binding() { }

			public Binding(TestSetup target)
				: base(target)
			{ }

			/// <summary>
			/// Only the module id is passed on from the source binding.
			/// </summary>
			protected Binding(Binding x)
				: base(x.ModuleId)
			{ }

			public TestSetup Bound
			{
				// The cast throws InvalidCastException if the bound module is not a TestSetup.
				get { return (TestSetup)FunctionModule; }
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

		/// <summary>
		/// Framework events.
		/// </summary>
		public abstract event DataEventHandler DataReady;
		public abstract event DataEventHandler DataSealed;
		#endregion Interface

		#region Construction
		/// <summary>
		/// Default constructor.
		/// </summary>
		protected TestSetup()
		{ }

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="x">Object to copy.</param>
		protected TestSetup(TestSetup x)
		{ }
		#endregion Construction

		#region ICloneable
		public abstract object Clone();
		#endregion ICloneable

		#region ITestSetup
		[XmlIgnore]
		ITestSetupProfile ITestSetup.Profile
		{
			get { return GetTestSetupProfile(); }
		}

		public TestSetupProfile Profile
		{
			get { return GetTestSetupProfile(); }
		}

		/// <summary>
		/// Returns false for every suite unless overridden.
		/// </summary>
		public virtual bool IsBound(IAnalysisSuite suite)
		{
			return false;
		}
		#endregion ITestSetup

		#region IFunctionModule & IModule
		/// <summary>
		/// OnSave hook. Prepares the internal state for storage. 
		/// </summary>
		protected override void OnSave()
		{
			// The Edited property is set first, so it is already in place when base.OnSave runs.
			SetProperty(ModuleProperties.Edited);
			base.OnSave();
		}
		#endregion IFunctionModule & IModule

		#region IScript
		/// <summary>
		/// Runs the save hook and returns this so the call can be chained.
		/// </summary>
		public TestSetup PrepareForStoring()
		{
			OnSave();
			return this;
		}

		public abstract void SetExternalScriptContextQuery(ScriptContextQuery query);
		public abstract void Evaluate(IScriptContext context);
		#endregion IScript

		#region Methods
		public abstract void BindOutput(AnalysisSuiteSelector analysisSelector);
		public abstract bool Run();
		public abstract void Abort();
		public abstract void Flush(IScriptContext external);
		public abstract void Restore(AnalysisSuite suite, TestDataStream stream);
		public virtual string[] GetUserFuncDataNames() 
		{
			// These defaults return a one-element array holding an empty string, not an empty
			// array, so callers see Length 1.
			return new string[] { string.Empty };
		}
		public virtual string[] GetAnalysisFuncDataNames() 
		{
			return new string[] { string.Empty };
		}
		public virtual string[] GetUserFuncRefDataNames(bool bRefresh) 
		{
			return new string[] { string.Empty };
		}
		public virtual string[] GetAnalysisFuncRefDataNames(bool bRefresh) 
		{
			return new string[] { string.Empty };
		}
		#endregion Methods

		#region Package Transportation
		public abstract void Import(global::Agilent.B1500.Transport.TestSetup envelope);
    public abstract void Export(out global::Agilent.B1500.Transport.TestSetup envelope);

		protected void WritePackageImage(Stream stream)
		{
			Throw.ForNull(stream);
			global::Agilent.B1500.Transport.TestSetup envelope;
			// Export fills the envelope before it is packaged. The using block disposes the
			// transporter even if StoreTo throws.
			Export(out envelope);
			using (PackageTransporter transporter = new TestSetupPackage(envelope).CreateTransporter())
			{
				transporter.StoreTo(stream);
			}
		}

		protected void ReadPackageImage(Stream stream)
		{
			Throw.ForNull(stream);
			// The transporter is built over stream, and the package's TestSetup is passed to
			// Import before using disposes the transporter.
			using (PackageTransporter transporter = new PackageTransporter(stream))
			{
				Import(new TestSetupPackage(transporter).TestSetup);
			}
		}
		#endregion Package Transportation

    public virtual void GetSetupInfo(ref SetupInfo info)
    {
      // SetupInfo is passed by ref, so clearing the second-variable fields reaches the caller's
      // value even when it is a struct.
      info.Var2Name = "";
      info.Var2Values = null;
    }

    public virtual Stream GetExportText(object setting, object vectorStream)
    {
      // Returns null unless a subclass supplies export text.
      return null;
    }

    public virtual ITestSetup GetActiveTestSetup()
    {
      // By default the setup itself is the active one.
      return this;
    }

		#region Implementation
		protected abstract TestSetupProfile GetTestSetupProfile();
		#endregion Implementation
	}
}
