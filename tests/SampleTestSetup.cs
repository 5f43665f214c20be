/*
 * Stands in for an application test setup: Run counts its calls and throws an NlsException when
 * Abends is set, otherwise returning the negation of Fails, while Abort counts and the other
 * overrides store what they receive. Export packs Value under the key "Value" in a primitive setup
 * named after the profile, and Import reads it back from that same key, so the two round-trip
 * Value.
 */
namespace Agilent.B1500.Test.Methods.Tests
{
	using System.IO;
	using Agilent.B1500.Analysis.Methods;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Nls;
	using Transport = Agilent.B1500.Transport;

	/// <summary>
	/// A test setup as an application test writes it, with a renamable profile; records what reaches it.
	/// </summary>
	public class SampleTestSetup : TestSetup
	{
		public string Value = string.Empty;
		public bool Fails, Abends;
		public int Runs, Aborts;
		public ScriptContextQuery Query;
		public IScriptContext Evaluated, Flushed;
		public AnalysisSuiteSelector Selector;
		private readonly SetupProfile profile;

		public SampleTestSetup(string name) { profile = new SetupProfile(name); }
		/// <summary>
		/// The copy gets its own profile with the same name, so renaming one leaves the other
		/// alone; only Value is copied here, not the counters or recorded contexts.
		/// </summary>
		private SampleTestSetup(SampleTestSetup x) : base(x) { profile = new SetupProfile(x.profile.Name); Value = x.Value; }

		/// <summary>
		/// Both events discard subscriptions, so no handler is ever called.
		/// </summary>
		public override event DataEventHandler DataReady { add { } remove { } }
		public override event DataEventHandler DataSealed { add { } remove { } }
		public override object Clone() { return new SampleTestSetup(this); }
		public override void SetExternalScriptContextQuery(ScriptContextQuery query) { Query = query; }
		public override void Evaluate(IScriptContext context) { Evaluated = context; }
		public override void BindOutput(AnalysisSuiteSelector analysisSelector) { Selector = analysisSelector; }
		public override bool Run()
		{
			Runs++;
			if (Abends)
				throw new NlsException("abend");
			return !Fails;
		}
		public override void Abort() { Aborts++; }
		public override void Flush(IScriptContext external) { Flushed = external; }
		public override void Restore(AnalysisSuite suite, TestDataStream stream) { }
		/// <summary>
		/// Reports Value as Var2Name.
		/// </summary>
		public override void GetSetupInfo(ref SetupInfo info) { info.Var2Name = Value; }

		public override void Import(Transport.TestSetup envelope)
		{
			Transport.PrimitiveTestSetup setup = null;
			envelope.GetSetup(ref setup);
			// Import expects the envelope to hold a primitive setup with a "Value" parameter.
			setup.CreateTestParameterPack().Parameters["Value"].GetValue(ref Value);
		}

		public override void Export(out Transport.TestSetup envelope)
		{
			Transport.PrimitiveTestSetup setup = new Transport.PrimitiveTestSetup(profile.Name);
			setup.CreateTestParameterPack().AddParameter("Value", 0, Value);
			envelope = new Transport.TestSetup(profile.Name, setup);
		}

		public void Write(Stream stream) { WritePackageImage(stream); }
		public void Read(Stream stream) { ReadPackageImage(stream); }
		protected override TestSetupProfile GetTestSetupProfile() { return profile; }

		private class SetupProfile : TestSetupProfile
		{
			private string name;
			private readonly TestProfile test = new NullTestProfile();

			public SetupProfile(string name) { this.name = name; }
			public override object Clone() { return new SetupProfile(name); }
			protected override string GetName() { return name; }
			protected override string SetName(string value) { return name = value; }
			protected override string GetDescription() { return string.Empty; }
			protected override TestProfile GetTestProfile() { return test; }
		}
	}
}
