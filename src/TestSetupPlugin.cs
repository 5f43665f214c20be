namespace Agilent.B1500.Test.Methods
{
	using System.Xml.Serialization;
	using System.Runtime.InteropServices;

	using DataModels = Agilent.B1500.DataModels;
	using Scripting = Agilent.B1500.Scripting;
	using Transport = Agilent.B1500.Transport;

	using ScriptingProgram = Agilent.B1500.Scripting.Program;
	using ScriptingProgramIFace = Agilent.B1500.Scripting.Program.ServiceInterface;
	using LibraryIFace = Agilent.B1500.Library.ServiceInterface;
	using AnalysisMethods = Agilent.B1500.Analysis.Methods;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Implements a plug-in function with a test setup.
	/// </summary>
	/// <remarks>As other plug-in functions, this plug-in is registered to firmware registry.</remarks>
	[Guid("CE138B16-45C6-4cfa-97F2-FCA59835EDAB"), XmlRoot("TestSetupPlugin", Namespace = "Agilent.B1500.Test.Methods"), Library.FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(LibraryIFace.PrivateProfile), ModificationControl = false)]
	public class TestSetupPlugin : Library.FunctionModule, ServiceInterface.ITestSetupPlugin, ScriptingProgram.IPluginExecutable
	{
		/// <summary>
		/// Delegate to convert the given test setup to another test setup.
		/// </summary>
		/// <param name="setup">Test setup to be converted.</param>
		/// <returns>Converted test setup.</returns>
		public delegate TestSetup TestSetupConverter(TestSetup setup);

		private static readonly System.TimeSpan preprocessTimeout = System.TimeSpan.FromSeconds(302.0d);
		private static TestSetupConverter converter = new TestSetupConverter(TestSetupConverterFallback);
		private static TestSetupConverter tracerTestConverter = new TestSetupConverter(TestSetupConverterFallback);

		private TestSetup.Binding setup;
		private ScriptingProgram.GetExternalScriptObjectPoolCallBack extIdentQuery;
		private Scripting.IdentifiableScriptObjectPool runtimePool;

		/// <summary>
		/// Sets the test setup converter.
		/// </summary>
		/// <param name="value">Converter.</param>
		public static void SetTestSetupConverter(TestSetupConverter value)
		{
			converter = (value == null) ? new TestSetupConverter(TestSetupConverterFallback) : value;
		}

		/// <summary>
		/// Sets the test setup converter for the tracer test function.
		/// </summary>
		/// <param name="value">Converter.</param>
		public static void SetTracerTestSetupConverter(TestSetupConverter value)
		{
			tracerTestConverter = (value == null) ? new TestSetupConverter(TestSetupConverterFallback) : value;
		}

		/// <summary>
		/// Initializes a new instance of the <c>TestSetupPlugin</c> class.
		/// </summary>
		public TestSetupPlugin() : this(new NullTestSetup())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <c>TestSetupPlugin</c> class.
		/// </summary>
		/// <param name="setup">Test setup bound to this plug-in.</param>
		public TestSetupPlugin(TestSetup setup)
		{
			Throw.ForNull(setup);
			this.setup = new TestSetup.Binding(setup);
			this.extIdentQuery = new ScriptingProgram.GetExternalScriptObjectPoolCallBack(TestSetupPlugin.Fallback);
			this.runtimePool = null;
		}

		/// <summary>
		/// Initializes a new instance of the <c>TestSetupPlugin</c> class.
		/// </summary>
		/// <param name="x">Object to duplicate.</param>
		protected TestSetupPlugin(TestSetupPlugin x)
		{
			this.setup = new TestSetup.Binding(x.setup.Bound.Clone() as TestSetup);
			this.extIdentQuery = new ScriptingProgram.GetExternalScriptObjectPoolCallBack(TestSetupPlugin.Fallback);
			this.runtimePool = null;
		}

		/// <summary>
		/// Gets or sets the binding to a test setup.
		/// </summary>
		public TestSetup.Binding TestSetupBinding
		{
			get
			{
				return this.setup;
			}
			set
			{
				Throw.ForNotBindable(value);
				this.setup = value;
			}
		}

		/// <summary>
		/// Gets a bound test setup.
		/// </summary>
		[XmlIgnore]
		ServiceInterface.ITestSetup ServiceInterface.ITestSetupPlugin.TestSetup
		{
			get
			{
				return this.TestSetup;
			}
		}

		/// <summary>
		/// Gets a bound test setup.
		/// </summary>
		[XmlIgnore]
		public TestSetup TestSetup
		{
			get
			{
				return this.GetBoundSetup();
			}
		}

		/// <summary>
		/// Returns another instance, duplicating the content.
		/// </summary>
		/// <returns>Duplicated instance.</returns>
		public object Clone()
		{
			return new TestSetupPlugin(this);
		}

		/// <summary>
		/// Accepts a command to prepare bound test setup.
		/// </summary>
		/// <param name="pool">Script object pool including a script context.</param>
		/// <param name="analysisSuiteSelector">Selector associated with current instrument state.</param>
		/// <param name="setupInfo">Setup information which supplements a test setup.</param>
		/// <remarks>Although the command is received in this class, it is redirected to firmware side, since the test setup requires server-side context.</remarks>
		public void Preprocess(Agilent.B1500.Scripting.IdentifiableScriptObjectPool pool, AnalysisMethods.AnalysisSuiteSelector analysisSuiteSelector, ref DataModels.SetupInfo setupInfo)
		{
			Throw.ForNullArgs(pool, analysisSuiteSelector);
			this.runtimePool = pool;
			if (!analysisSuiteSelector.WaitForOperation(preprocessTimeout))
			{
				throw new AnalysisMethods.ServiceInterface.AnalysisOperationTimeoutException((int)preprocessTimeout.TotalSeconds);
			}
			TestSetup testSetup = this.GetBoundSetup();
			testSetup.SetExternalScriptContextQuery(new ScriptContextQuery(this.CreateRuntimeExternalScriptContext));
			testSetup.Evaluate(new ScriptContext(pool));
			testSetup.BindOutput(analysisSuiteSelector);
			testSetup.GetSetupInfo(ref setupInfo);
		}

		public void GetSetupInfo(ref DataModels.SetupInfo setupInfo)
		{
			TestSetup testSetup = this.GetBoundSetup();
			testSetup.GetSetupInfo(ref setupInfo);
		}

		public string GetLineString()
		{
			return this.GetBoundSetup().Profile.Name;
		}

		/// <summary>
		/// Accepts a command to run tests with bound test setup.
		/// </summary>
		/// <param name="pool">Script object pool including a script context.</param>
		/// <exception cref="Agilent.B1500.Scripting.Program.ServiceInterface.PluginAbortedException">Thrown if the test execution was aborted by user.</exception>
		public void Run(Scripting.IdentifiableScriptObjectPool pool)
		{
			try
			{
				TestSetup testSetup = this.GetTestSetup();
				if (!testSetup.Run())
				{
					throw new ScriptingProgramIFace.PluginAbortedException();
				}
				testSetup.Flush(new ScriptContext(pool));
			}
			catch (NlsException e)
			{
				throw new ScriptingProgramIFace.PluginAbendException(e);
			}
		}

		public void Abort()
		{
			this.GetBoundSetup().Abort();
		}

		public void SetGetExternalScriptObjectPoolCallBack(Agilent.B1500.Scripting.Program.GetExternalScriptObjectPoolCallBack callback)
		{
			this.extIdentQuery = (callback == null) ? new Agilent.B1500.Scripting.Program.GetExternalScriptObjectPoolCallBack(TestSetupPlugin.Fallback) : callback;
			this.GetBoundSetup().SetExternalScriptContextQuery(new ScriptContextQuery(this.CreateExternalScriptContext));
		}
		/// <summary>
		/// Imports a test setup from a plug-in data package.
		/// </summary>
		/// <param name="envelope">Plug-in data package.</param>
		/// <exception cref="System.ArgumentException">Thrown when the package does not contain a test setup.</exception>
		/// <remarks>This method imports the test setup to the bound test setup rather than replaces.</remarks>
		public void Import(Agilent.B1500.Transport.PluginData envelope)
		{
			Throw.ForNull(envelope);
			Agilent.B1500.Transport.TestSetup package = null;
			envelope.GetData(ref package);
			if (package == null)
			{
				throw new System.ArgumentException("Package is not for Test Setup.");
			}
			this.GetTestSetup().Import(package);
		}

		/// <summary>
		/// Exports bound test setup to a plug-in data package.
		/// </summary>
		/// <returns>Plug-in data package.</returns>
		public Transport.PluginData Export()
		{
			Transport.TestSetup envelope;
			this.GetTestSetup().Export(out envelope);
			return new Transport.PluginData(TransportTraits.TestSetupPlugin.Type, envelope);
		}

		protected override void OnSave()
		{
			this.SetProperty(Library.ServiceInterface.ModuleProperties.NeedsServerCondition);
			base.OnSave();
		}

		/// <summary>
		/// Shows a setup that cannot be had as a NullTestSetup; import, run and export use GetTestSetup, so they fail instead.
		/// </summary>
		private TestSetup GetBoundSetup()
		{
			try
			{
				return this.GetTestSetup();
			}
			catch
			{
				return new NullTestSetup();
			}

		}

		private TestSetup GetTestSetup()
		{
			TestSetup setup = this.setup.Bound;
			TestSetup converted = converter(setup);
			if (false == object.ReferenceEquals(setup, converted))
			{
				this.setup = new TestSetup.Binding(converted);
				return converted;
			}
			converted = tracerTestConverter(setup);
			if (false == object.ReferenceEquals(setup, converted))
			{
				this.setup = new TestSetup.Binding(converted);
				return converted;
			}
			return setup;
		}

		private IScriptContext CreateExternalScriptContext()
		{
			return new ScriptContext(extIdentQuery());
		}

		private IScriptContext CreateRuntimeExternalScriptContext()
		{
			return (this.runtimePool != null) ? new ScriptContext(this.runtimePool) : new ScriptContext(Fallback());
		}
		private static Agilent.B1500.Scripting.IdentifiableScriptObjectPool Fallback()
		{
			return ScriptContext.CreatePoolWithBuiltins();
		}

		private static TestSetup TestSetupConverterFallback(TestSetup setup)
		{
			return setup;
		}
	}
}
