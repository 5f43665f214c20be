using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Agilent.B1500.Nls;
using Agilent.B1500.Library;
using Agilent.B1500.Scripting;
using Agilent.B1500.Transport;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting.Program;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;


using Agilent.B1500.Library.ServiceInterface;


namespace Agilent.B1500.Test.Methods
{
    /// <summary>
    ///   Defines a plugin for command function DataSetup.
    /// </summary>
    [FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile), ModificationControl = false)]
    [Guid("96FAA911-3B02-441c-A1F9-3E7CA18700D4")]
    [XmlRoot("DataSetupPlugin", Namespace = "Agilent.B1500.Test.Methods")]
    public class DataSetupPlugin : FunctionModule, IDataSetupPlugin
    {
        private static readonly Image icon = new Bitmap(typeof(DataSetupPlugin), "DataSetupPlugin.bmp");
        /// <summary>
        /// Upper limit for Preprocess to wait on pending analysis operations; its seconds go into
        /// the timeout exception.
        /// </summary>
        private static readonly TimeSpan timeout = TimeSpan.FromSeconds(303);

        private string name;
        private OutputDefinition output;
        private GetExternalScriptObjectPoolCallBack query;

        private AnalysisSuite suite;
        
        /// <summary>
        ///   Gets the 32 x 32 pixel icon of Data Setup.
        /// </summary>
        /// 
        /// <value>
        /// The <see cref="DataSetupPlugin"/> icon.
        /// </value>
        /// 
        /// <seealso cref="DataSetupPluginProvider.Icon" />
        /// <seealso cref="DataSetupPluginProvider.Name" />
        /// 
        public static Image Icon
        {
            get { return icon; }
        }


        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataSetupPlugin"/> class.
        /// </summary>
        public DataSetupPlugin() : base()
        {
            name = "Display Data Setup";
            output = new OutputDefinition();
            // Until a callback is set, symbol queries run against a pool holding only built-ins.
            query = new GetExternalScriptObjectPoolCallBack(Fallback);
            suite = null;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataSetupPlugin"/> class with copying 
        ///   the specified <see cref="DataSetupPlugin"/> object.
        /// </summary>
        /// <param name="x">
        ///   The source <see cref="DataSetupPlugin"/> object.
        /// </param>
        protected DataSetupPlugin(DataSetupPlugin x)
        {
            name = x.name;
            // The output definition is cloned so the copy can be edited on its own; the callback
            // and suite are not carried over.
            output = (OutputDefinition)x.output.Clone();
            query = new GetExternalScriptObjectPoolCallBack(Fallback);
            suite = null;
        }

        #endregion


        #region Public properties

        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        /// <value>
        /// A string that identifies the object. A null value is stored as an empty string.
        /// </value>
        public string Name
        {
            get { return name; }
            // Null becomes empty and other names are trimmed; GetLineString falls back to the
            // default label when the name is empty.
            set { name = (value == null) ?string.Empty : value.Trim(); }
        }

        /// <summary>
        /// Gets and sets the definition of output for measurement data.
        /// </summary>
        /// <value>
        /// An <see cref="OutputDefinition"/> object that administers output items of measurement 
        /// data.
        /// </value>
        [XmlIgnore]
        IOutputDefinition IDataSetupPlugin.Output
        {
            // Refreshes the output with the vectors and scalars in the current script context, and
            // hands the same context on for the external output's left-hand choices.
            get
            {
                output.SetExternalContextQuery(() => new ScriptContext(query()));
                return output.SetData(CollectVectorData(), CollectScalarData());
            }
        }

        /// <summary>
        ///   Gets and sets the definition of output for measurement data.
        /// </summary>
        /// 
        /// <value>
        ///   An <see cref="OutputDefinition"/> object that administers output items of measurement 
        ///   data.
        /// </value>
        /// 
        /// <exception cref="ArgumentNullException">
        ///   The value is null.
        /// </exception>
        /// 
        public OutputDefinition OutputIO
        {
            get { return output; }
            // Stores a clone, so later changes to the caller's object do not reach this plugin.
            set { output = (OutputDefinition)Verify.NotNull(value).Clone(); }
        }

        #endregion


        #region IClonable member

        /// <summary>
        ///   Creates a (deep) copy of itself.
        /// </summary>
        /// 
        /// <returns>
        ///   A new <see cref="DataSetupPlugin"/> object.
        /// </returns>
        public object Clone()
        {
            return new DataSetupPlugin(this);
        }

        #endregion


        #region Public method

        /// <summary>
        /// Prepares common setup.
        /// </summary>
        /// 
        /// <param name="suite">
        ///   A <see cref="AnalysisSuite"/> setup for analysis executed by a program step.
        /// </param>
        /// 
        public void Preprocess(AnalysisSuite suite)
        {
            // The suite is stored before the wait, so it stays set even when the timeout exception
            // is thrown.
            if (!(this.suite = suite).WaitForOperation(timeout))
                throw new AnalysisOperationTimeoutException((int)timeout.TotalSeconds);
        }

        #endregion


        #region IDataSetupPlugin members

        /// <summary>
        ///   Gets the one-line description of the plugin.
        /// </summary>
        /// 
        /// <returns>
        ///   A string that describes the command function.
        /// </returns>
        public string GetLineString()
        {
            return (name.Length != 0) ? name : "Display Data Setup";
        }

        #endregion


        #region IPluginExecutable members

        /// <summary>
        ///   Executes and configures measurement set up once when the program is executed.
        /// </summary>
        /// 
        /// <param name="pool">
        ///   A Script object pool available during plugin execution.
        /// </param>
        /// 
        /// <exception cref="PluginAbendException">
        ///   An error is occurred during the execution.
        /// </exception>
        public void Run(IdentifiableScriptObjectPool pool)
        {
            Throw.ForNull(pool);

            try
            {
                // Run does nothing until Preprocess has supplied a suite.
                if (suite != null)
                    SetUp(new ScriptContext(pool));
            }
            catch (NlsException e)
            {
                // Only NlsException is wrapped; other exceptions pass through unchanged.
                throw new PluginAbendException(e);
            }
        }

        /// <summary>
        ///   Aborts the plugin.
        /// </summary>
        public void Abort()
        {
        }

        #endregion


        #region Invisible function

        /// <summary>
        ///   Provides a delegation to get a custom script object pool for external symbols.
        /// </summary>
        /// 
        /// <param name="callback">
        ///   A <see cref="GetExternalScriptObjectPoolCallBack"/> delegate that refers to a function
        ///   to invoke to get a user-defined <see cref="IdentifiableScriptObjectPool"/> object.
        /// </param>
        public void SetGetExternalScriptObjectPoolCallBack(GetExternalScriptObjectPoolCallBack callback)
        {
            // Passing null restores the built-in-only pool instead of leaving no callback.
            query = (callback == null) ? new GetExternalScriptObjectPoolCallBack(Fallback) : callback;
        }

        #endregion


        #region Transport function

        /// <summary>
        ///   Imports a <see cref="PluginData" /> package passed from a program step at master side.
        /// </summary>
        /// 
        /// <param name="envelope">
        ///   A <see cref="PluginData" /> object that contains the setup data.
        /// </param>
        /// 
        /// <exception cref="ArgumentNullException">
        ///   The <paramref name="envelope" /> parameter is null.
        /// </exception>
        /// 
        /// <exception cref="ArgumentException">
        ///   The package does not contain a setup for this plugin.
        /// </exception>
        /// 
        public void Import(PluginData envelope)
        {
            if (envelope == null)
                throw new ArgumentNullException();

            GenericSetup setup = envelope.GetData() as GenericSetup;

            if (setup == null)
                throw new ArgumentException("Package is not for DataSetupPlugin.");

            Unpack(setup.CreateParameterPack());
        }

        /// <summary>
        ///   Exports the plugin to a <see cref="PluginData" /> package to transmit to the remote 
        ///   worker without knowing the remote workspace implementation.
        /// </summary>
        /// 
        /// <returns>
        ///   A newly created <see cref="PluginData" /> object that contains the setup data of the 
        ///   plugin.
        /// </returns>
        /// 
        public PluginData Export()
        {
            GenericSetup setup = new GenericSetup(TransportTraits.DataSetup.Plugin.Type); //not for UI
            Pack(setup.CreateParameterPack());
            return new PluginData(TransportTraits.DataSetup.Plugin.Type, setup);
        }

        #endregion


        public string[] QueryFunctions()
        {
            DatumDescriptorSet set = new DatumDescriptorSet();
            // Every query builds a new context from the callback, so the results reflect the pool
            // at call time.
            IScriptContext context = new ScriptContext(query());

            context.CollectFunctions(set);

            ArrayList list = new ArrayList();
            for (int i = 0; i < set.Count; i++)
                list.Add(set[i].Name);

            // Names are sorted so lists come out in a stable order whatever order the context
            // collects them in.
            list.Sort();

            return list.ToArray(typeof(string)) as string[];
        }

        public string[] QueryVariables()
        {
            DatumDescriptorSet set = new DatumDescriptorSet();
            IScriptContext context = new ScriptContext(query());

            // Constants and variables go into one set, so the result mixes both kinds.
            context.CollectConstants(set);
            context.CollectVariables(set);

            ArrayList list = new ArrayList();
            for (int i = 0; i < set.Count; i++)
                list.Add(set[i].Name);

            list.Sort();

            return list.ToArray(typeof(string)) as string[];
        }


        #region Module definition

        /// <summary>
        ///   Handles the module saving. Called when the parent module is being saved.
        /// </summary>
        protected override void OnSave()
        {
            SetProperty(ModuleProperties.Optional);
            base.OnSave();
        }

        #endregion


        #region Private methods

        /// <summary>
        ///   Collects data setup items from Script variable.
        /// </summary>
        private DatumDescriptorSet CollectVectorData()
        {
            IScriptContext context = new ScriptContext(query());
            DatumDescriptorSet vectorOutput = new DatumDescriptorSet();

            context.CollectVectors(vectorOutput);

            return vectorOutput;
        }

        // Collects data setup items from Script variable.
        private DatumDescriptorSet CollectScalarData()
        {
            IScriptContext context = new ScriptContext(query());
            DatumDescriptorSet scalarOutput = new DatumDescriptorSet();
            context.CollectScalars(scalarOutput);

            return scalarOutput;
        }


        /// <summary>
        ///   Setups AnalysisSuite object.
        /// </summary>
        /// 
        /// <param name="context">
        /// A script context
        /// </param>
        ///
        /// <exception cref="UndefinedSymbolException">
        ///     A referenced output item is not defined in the script context.
        /// </exception>
        private void SetUp(IScriptContext context)
        {
            // Evaluation must come first so the references collected next reflect the current
            // script values.
            output.Evaluate(context);
            DatumDescriptorSet undefined = new DatumDescriptorSet();
            output.CollectDataReference(undefined);

            // Each collector removes the names it resolves; whatever remains after both is
            // undefined.
            NamedVectorSet vectors = CollectVectors(context, undefined);
            NamedScalarSet scalars = CollectScalars(context, undefined);

            // Only the first unresolved name is reported, and nothing in the suite has been
            // changed yet.
            if (undefined.Count > 0)
                throw new UndefinedSymbolException(undefined[0].Name);

            // Graph operations are reset before the axes are rebound.
            suite.Setup.Vector.Graph.Operation.Reset();
            BindGraphOutput(suite.Setup.Vector.Graph);
            BindListOutput(suite.Setup.Vector.List);
            BindScalarOutput(suite.Setup.Scalar);

            // The stream is built from the same sets handed to the suite, so stream and data sets
            // match.
            suite.SetDataStream(DataStreaming.CreateSealedStream(vectors, scalars));
            suite.SetVectorDataSet(vectors);
            suite.SetScalarDataSet(scalars);

            suite.Setup.Title = name;
        }

        /// <summary>
        /// Collects vector data to be output and removes the found items from the specified set.
        /// </summary>
        private NamedVectorSet CollectVectors(IScriptContext context, DatumDescriptorSet data)
        {
            NamedVectorSet vectors = new NamedVectorSet();
            int i = 0;

            // The index advances only on a miss, because Remove shifts the next item into the
            // current slot.
            while (i < data.Count)
            {
                Variable variable = context.LookUpVectorVariable(data[i].Name);
                if (variable == null)
                    ++i;
                else
                {
                    // The cast assumes a vector variable always holds a VectorDataType value.
                    vectors.Add(data[i], (VectorDataType)variable.TypedValue);
                    data.Remove(data[i]);
                }
            }

            return vectors;
        }

        /// <summary>
        /// Collects scalar data to be output and removes the found items from the specified set.
        /// </summary>
        private NamedScalarSet CollectScalars(IScriptContext context, DatumDescriptorSet data)
        {
            NamedScalarSet scalars = new NamedScalarSet();
            int i = 0;

            while (i < data.Count)
            {
                Variable variable = context.LookUpScalarVariable(data[i].Name);
                if (variable == null)
                    ++i;
                else
                {
                    NumericType datum = (NumericType)variable.TypedValue;
                    // The scalar value is wrapped as a named Function so it can be evaluated later
                    // in DataStreaming.
                    ScalarProxy function = new ScalarProxy(datum);
                    scalars.Add(data[i], new Function(data[i].Name, function));
                    data.Remove(data[i]);
                }
            }

            return scalars;
        }

        private void BindGraphOutput(GraphAnalysisSetup setup)
        {
            GraphicOutputDefinition graph = output.Graph;
            // Assigns the enabled state and returns early when disabled, leaving the old axes in
            // place.
            if (!(setup.Enabled = graph.Enabled))
                return;

            // All adjusted axes are computed before the target is changed, so an exception leaves
            // the old axes intact.
            AxisSetup xAxis = graph.XAxis.GetAdjustedAxisSetup();
            List<AxisSetup> yAxes = new List<AxisSetup>();

            for (int i = 0; i < graph.YAxes.Count; ++i)
                yAxes.Add(output.Graph.YAxes[i].GetAdjustedAxisSetup());

            setup.XAxis.Assign(xAxis);
            setup.YAxes.Clear();

            for (int i = 0; i < yAxes.Count; ++i)
                setup.YAxes.Add(yAxes[i]);
        }

        private void BindListOutput(ListAnalysisSetup setup)
        {
            TabularOutputDefinition list = output.List;
            setup.Clear();

            for (int i = 0; i < list.Count; ++i)
                setup.Add(list[i].Datum.Clone());
        }

        private void BindScalarOutput(ScalarAnalysisSetup setup)
        {
            TabularOutputDefinition scalar = output.Scalar;
            setup.Clear();

            for (int i = 0; i < scalar.Count; ++i)
                setup.Add(scalar[i].Datum.Clone());
        }


        #region Packing & Unpacking methods

        private void Unpack(IParameterPack package)
        {
            Parameter parameter = package.Parameters[TransportTraits.DataSetup.Setup.Name];

            if (parameter != null)
            {
                // Seeded with the current name so a missing or unreadable parameter keeps it.
                string arg = name;
                parameter.GetValue(ref arg);
                name = arg;
            }

            // The output is unpacked from the same package, so the Name key has to stay distinct
            // from its keys.
            output.Unpack(package);
        }

        private void Pack(IParameterPack package)
        {
            package.AddParameter(TransportTraits.DataSetup.Setup.Name, 0, name);
            // Keys written here must match those read in Unpack.
            output.Pack(package);
        }

        #endregion

        private static IdentifiableScriptObjectPool Fallback()
        {
            return ScriptContext.CreatePoolWithBuiltins();
        }

        #endregion
    }
}
