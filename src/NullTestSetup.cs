/*
 * Provides a TestSetup with empty behaviour, so a function instance can be created without a
 * default test setup. Its only state is a NullTestSetupProfile. The default constructor creates
 * it, the copy constructor clones it, and GetTestSetupProfile hands it to the base class. Every
 * other override either does nothing or returns a fixed result.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Scripting;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Null test setup function module. A test setup that doesn't do anything. Used to create function instance without any default test setup.
	/// </summary>
	[Guid("09A74E54-1809-4e44-924D-CB66A0D161EC"),
    FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile)),
    XmlRoot("NullTestSetup", Namespace="Agilent.B1500.Test.Methods")]
	public class NullTestSetup : TestSetup
	{
		#region Construction
		public NullTestSetup()
		{
			profile = new NullTestSetupProfile();
		}

		protected NullTestSetup(NullTestSetup x)
			: base(x)
		{
			// The profile is cloned rather than shared, so a copy and its source never hold the
			// same profile object.
			profile = (NullTestSetupProfile)x.profile.Clone();
		}
		#endregion Construction

		#region Framework events
		/// <summary>
		/// Empty accessors drop every subscriber, so DataReady and DataSealed never reach a
		/// handler.
		/// </summary>
		public override event DataEventHandler DataReady { add { } remove { } }
		public override event DataEventHandler DataSealed { add { } remove { } }
		#endregion Framework events

		#region ICloneable
		public override object Clone()
		{
			return new NullTestSetup(this);
		}
		#endregion ICloneable

		#region
		public override void SetExternalScriptContextQuery(ScriptContextQuery query)
		{ }

		public override void Evaluate(IScriptContext context)
		{ }
		#endregion

		#region ITestSetup
		public override void BindOutput(AnalysisSuiteSelector analysisSelector)
		{ }

		/// <summary>
		/// Returns true at once, since there is nothing to run.
		/// </summary>
		public override bool Run()
		{
			return true;
		}

		public override void Abort()
		{ }

		public override void Flush(IScriptContext external)
		{ }

		public override void Restore(AnalysisSuite suite, TestDataStream stream)
		{ }
		#endregion ITestSetup

		#region ITestSetupTransport
		public override void Import(global::Agilent.B1500.Transport.TestSetup envelope)
		{ }

		public override void Export(out global::Agilent.B1500.Transport.TestSetup envelope)
		{
			// The out parameter must be assigned, so an envelope built from empty strings is
			// produced instead of null.
			envelope = new global::Agilent.B1500.Transport.TestSetup(string.Empty, new ApplicationTestSetup(string.Empty));
		}
		#endregion ITestSetupTransport

		#region Implementation
		protected override TestSetupProfile GetTestSetupProfile()
		{
			return profile;
		}
		#endregion Implementation

		#region Data
		private TestSetupProfile profile;
		#endregion Data
	}
}
