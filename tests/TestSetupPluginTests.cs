/*
 * xUnit tests that drive TestSetupPlugin around a SampleTestSetup. Preprocess hands the pool and
 * selector to the setup, and Run then evaluates, runs and flushes it. Export and Import carry the
 * setup's content between plugins, and failing runs surface as PluginAbortedException or
 * PluginAbendException. The converters are static and shared by every plugin, so the test that
 * sets them clears them again in a finally block.
 */
namespace Agilent.B1500.Test.Methods.Tests
{
	using System;
	using System.IO;
	using Agilent.B1500.Analysis.Methods;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Library.ServiceInterface;
	using Agilent.B1500.Nls;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Scripting.Program.ServiceInterface;
	using Agilent.B1500.Transport;
	using Xunit;
	using TestSetup = Agilent.B1500.Test.Methods.TestSetup;

	public class TestSetupPluginTests
	{
		/// <summary>
		/// Preprocess is called before Run, and the asserts check that the same pool reaches query,
		/// evaluation and flush, and that Var2Name in info is filled from the setup's Value.
		/// </summary>
		[Fact]
		public void StepPreparesRunsAndTransportsCallersSetup()
		{
			SampleTestSetup setup = new SampleTestSetup("IdVg") { Value = "Vg" };
			TestSetupPlugin plugin = new TestSetupPlugin(setup);
			IdentifiableScriptObjectPool pool = ScriptContext.CreatePoolWithBuiltins();
			AnalysisSuiteSelector selector = new AnalysisSuiteSelector(new AnalysisSuite());
			SetupInfo info = new SetupInfo();
			plugin.Preprocess(pool, selector, ref info);
			plugin.Run(pool);
			Assert.Same(pool, setup.Query().Pool);
			Assert.Same(pool, setup.Evaluated.Pool);
			Assert.Same(selector, setup.Selector);
			Assert.Equal("Vg", info.Var2Name);
			Assert.Equal(1, setup.Runs);
			Assert.Same(pool, setup.Flushed.Pool);
			Assert.Equal("IdVg", plugin.GetLineString());
			SampleTestSetup worker = new SampleTestSetup("Worker");
			// Exporting from one plugin and importing into another over a differently named setup
			// copies Value across; the worker keeps its own name.
			new TestSetupPlugin(worker).Import(plugin.Export());
			Assert.Equal("Vg", worker.Value);
		}

		[Fact]
		public void DefaultStepHoldsNullSetup()
		{
			// With no setup given, the plugin holds a NullTestSetup, so Run completes and
			// GetLineString returns an empty string.
			TestSetupPlugin plugin = new TestSetupPlugin();
			plugin.Run(ScriptContext.CreatePoolWithBuiltins());
			Assert.IsType<NullTestSetup>(plugin.TestSetup);
			Assert.Equal(string.Empty, plugin.GetLineString());
			PluginData data = plugin.Export();
			Assert.Equal("TestSetup", data.Name);
			Assert.IsType<Transport.TestSetup>(data.GetData());
			// Import rejects a payload that is not a transport TestSetup with ArgumentException,
			// and null data with ArgumentNullException.
			Assert.Throws<ArgumentException>(() => plugin.Import(new PluginData("TestSetup", "no setup")));
			Assert.Throws<ArgumentNullException>(() => plugin.Import(null));
		}

		[Fact]
		public void PackageImageCarriesContent()
		{
			SampleTestSetup source = new SampleTestSetup("A") { Value = "content" };
			SampleTestSetup target = new SampleTestSetup("B");
			using (MemoryStream stream = new MemoryStream())
			{
				source.Write(stream);
				// The stream is rewound so that Read starts at the data that Write has just put
				// in.
				stream.Position = 0;
				target.Read(stream);
			}
			Assert.Equal("content", target.Value);
			Assert.Throws<ArgumentNullException>(() => source.Write(null));
			Assert.Throws<ArgumentNullException>(() => target.Read(null));
			Assert.True(source.PrepareForStoring().Properties.HasFlag(ModuleProperties.Edited));
		}

		[Fact]
		public void FailuresAbortAndQueryReachTheStep()
		{
			SampleTestSetup setup = new SampleTestSetup("A");
			TestSetupPlugin plugin = new TestSetupPlugin(setup);
			IdentifiableScriptObjectPool pool = ScriptContext.CreatePoolWithBuiltins();
			SetupInfo info = new SetupInfo();
			// A null pool or a null selector passed to Preprocess gives ArgumentException.
			Assert.Throws<ArgumentException>(() => plugin.Preprocess(null, new AnalysisSuiteSelector(new AnalysisSuite()), ref info));
			Assert.Throws<ArgumentException>(() => plugin.Preprocess(pool, null, ref info));
			setup.Fails = true;
			Assert.Throws<PluginAbortedException>(() => plugin.Run(pool));
			// With Fails and Abends both set, Run throws PluginAbendException wrapping an
			// NlsException, not PluginAbortedException.
			setup.Abends = true;
			Assert.IsType<NlsException>(Assert.Throws<PluginAbendException>(() => plugin.Run(pool)).InnerException);
			// Neither failed run reached the flush step.
			Assert.Null(setup.Flushed);
			plugin.Abort();
			Assert.Equal(1, setup.Aborts);
			// While the callback is set, Query sees the external pool; once it is cleared, Query
			// gets some other pool that still resolves builtins such as sqrt.
			plugin.SetGetExternalScriptObjectPoolCallBack(() => pool);
			Assert.Same(pool, setup.Query().Pool);
			plugin.SetGetExternalScriptObjectPoolCallBack(null);
			Assert.NotSame(pool, setup.Query().Pool);
			Assert.NotNull(setup.Query().LookUp("sqrt"));
		}

		[Fact]
		public void ConvertersFallbackAndCloneRebindTheSetup()
		{
			SampleTestSetup setup = new SampleTestSetup("A") { Value = "v" };
			SampleTestSetup converted = new SampleTestSetup("B");
			// The converters are static, so they are reset in finally to keep them from leaking
			// into other tests.
			try
			{
				TestSetupPlugin.SetTestSetupConverter(x => x == setup ? converted : x);
				Assert.Same(converted, new TestSetupPlugin(setup).TestSetup);
				TestSetupPlugin.SetTestSetupConverter(null);
				// The tracer converter is applied when the plugin is built, so clearing it later
				// does not undo the swap in that plugin.
				TestSetupPlugin.SetTracerTestSetupConverter(x => x == setup ? converted : x);
				TestSetupPlugin plugin = new TestSetupPlugin(setup);
				Assert.Equal("B", plugin.GetLineString());
				TestSetupPlugin.SetTracerTestSetupConverter(null);
				Assert.Same(converted, plugin.TestSetup);
				Assert.Same(setup, new TestSetupPlugin(setup).TestSetup);
			}
			finally
			{
				TestSetupPlugin.SetTestSetupConverter(null);
				TestSetupPlugin.SetTracerTestSetupConverter(null);
			}
			TestSetupPlugin original = new TestSetupPlugin(setup);
			// Clone gives a separate setup instance that carries the same Value.
			TestSetup clone = ((TestSetupPlugin)original.Clone()).TestSetup;
			Assert.NotSame(setup, clone);
			Assert.Equal("v", ((SampleTestSetup)clone).Value);
			// A fresh ModuleId no longer matches the setup, so TestSetup turns into NullTestSetup
			// and Run, Export and Import throw InvalidOperationException; Runs stays 0 because no
			// run took place.
			original.TestSetupBinding.ModuleId = Guid.NewGuid();
			Assert.IsType<NullTestSetup>(original.TestSetup);
			Assert.Throws<InvalidOperationException>(() => original.Run(ScriptContext.CreatePoolWithBuiltins()));
			Assert.Throws<InvalidOperationException>(() => original.Export());
			Assert.Throws<InvalidOperationException>(() => original.Import(new TestSetupPlugin(setup).Export()));
			Assert.Equal(0, setup.Runs);
		}
	}
}
