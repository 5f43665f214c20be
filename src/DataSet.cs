using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using Agilent.B1500.Scripting;
using Agilent.B1500.Library;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Test.Methods
{
    /// <summary>
    ///   Defines a container that holds a measurement dataset.
    /// </summary>
    [FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile), ModificationControl = false)]
    [Guid("C4F96940-745A-4ca7-BD24-AF75EF14DB7E")]
    [XmlRoot("DataSet", Namespace = "Agilent.B1500.Test.Methods")]
    public class DataSet : FunctionModule
    {
        private AnalysisSuite analysis;
        private TestDataStream stream;

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataSet" /> class.
        /// </summary>
        public DataSet()
            : this(new AnalysisSuite(), null)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataSet" /> class that uses the specified
        ///   <see cref="AnalysisSuite" /> object.
        /// </summary>
        /// 
        /// <param name="analysis">
        ///   The <see cref="AnalysisSuite" /> object that defines analysis setup s.
        /// </param>
        public DataSet(AnalysisSuite analysis)
            : this(analysis, analysis.Setup.Vector.Stream as TestDataStream)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataSet" /> class that uses the
        ///   specified analysis setup and measurement data.
        /// </summary>
        /// <param name="analysis">
        ///   The <see cref="AnalysisSuite" /> object that defines analysis setups.
        /// </param>
        /// <param name="stream">
        ///   The <see cref="TestDataStream" /> object that holds measurement data.
        /// </param>
        protected DataSet(AnalysisSuite analysis, TestDataStream stream)
        {
            // Only the analysis is required; a null stream is allowed and stands for "no data
            // yet".
            Throw.ForNull(analysis);
            this.analysis = analysis;
            this.stream = stream;
        }


        #region Public interface

        /// <summary>
        ///   Gets and sets the <see cref="AnalysisSuite"/> object that indicates vector data analysis
        ///   setups.
        /// </summary>
        /// 
        /// <seealso cref="Stream" />
        /// 
        public AnalysisSuite Analysis
        {
            get { return analysis; }
            // Null is replaced with an empty suite, so Analysis never returns null after being
            // set.
            set { analysis = (value == null) ? new AnalysisSuite() : value; }
        }

        /// <summary>
        /// Gets and sets the <see cref="TestDataStream" /> object that holds measurement data.
        /// </summary>
        /// 
        /// <value>
        /// A <see cref="TestDataStream" /> object that holds a unblank set of measurement data.
        /// </value>
        /// 
        /// <seealso cref="Analysis" />
        /// 
        public TestDataStream Stream
        {
            get 
            {
                // Reading the stream seals it first, so callers always get a sealed stream; null
                // is passed through unsealed.
                if (stream != null)
                    stream.Seal();

                return stream; 
            }
            set { stream = value; }
        }

        /// <summary>
        ///   Sets the preset analysis setup by the use of data contained in current 
        ///   <see cref="TestDataStream"/> object.
        /// </summary>
        /// 
        /// <returns>
        ///   The same instance of <see cref="AnalysisSuite"/> that is refreshed.
        /// </returns>
        /// 
        /// <seealso cref="Analysis" />
        /// 
        public AnalysisSuite PresetAnalysis()
        {
            // With no data, an empty sealed stream is attached, so the analysis always gets a
            // stream.
            if (stream == null)
            {
                TestDataStream temporary = new TestDataStream();
                temporary.Seal();

                analysis.SetDataStream(temporary);
            }
            else
            {
                // Sealed here as well, so the analysis never receives a stream still open for
                // writing.
                stream.Seal();
                analysis.SetDataStream(stream);
            }

            return analysis;
        }

        #endregion


        #region Overridable methods

        /// <summary>
        ///   Serializes data to a specified package.
        /// </summary>
        /// 
        /// <param name="package">
        ///   A <see cref="MeasurementData" /> package to store data.
        /// </param>
        /// 
        public void Pack(MeasurementData package)
        {
            // The analysis setup is always written; stream data is written only when a stream
            // exists.
            analysis.Pack(package.AnalysisSetup);

            if (stream != null)
                stream.Pack(package);
        }

        /// <summary>
        ///   Deserializes data from a specified package.
        /// </summary>
        /// 
        /// <param name="package">
        ///   A <see cref="MeasurementData" /> package from which data is obtained.
        /// </param>
        /// 
        /// <returns>
        ///   The <see cref="DataSet" /> instance whose data was specified.
        /// </returns>
        /// 
        public DataSet Unpack(MeasurementData package)
        {
            (analysis = new AnalysisSuite()).Unpack(package.AnalysisSetup);
            (stream = new TestDataStream()).Unpack(package);
            // Both members are replaced by new instances rather than merged, so earlier state is
            // dropped even when the package holds no stream data.
            return this;
        }

        /// <summary>
        ///   Handles the module saving. Called when the parent module is being saved.
        /// </summary>
        protected override void OnSave()
        {
            SetProperty(ModuleProperties.Optional);
            base.OnSave();
        }

        #endregion


        /// <summary>
        /// Represents a test group holding data setup.
        /// </summary>
        [XmlRoot("Binding", Namespace = "Agilent.B1500.Test.Methods.TestSetup")]
        public class Binding : ModuleBinding, ICloneable
        {
            /// <summary>
            /// Initializes a instance where all data are invalidated.
            /// </summary>
            public Binding()
            {
            }

            /// <summary>
            ///   Initializes a new instance of the <see cref="Binding"/> class with an object 
            ///   reference.
            /// </summary>
            /// 
            /// <param name="target">
            ///   A <see cref="DataSet"/> object to refer by this instance.
            /// </param>
            /// 
            public Binding(DataSet target) : base(target)
            {
            }

            /// <summary>
            ///   Initializes a new instance of the <see cref="Binding"/> class by copying the 
            ///   specified <see cref="Binding"/> object.
            /// </summary>
            /// 
            /// <param name="x">
            ///   The source <see cref="Binding"/> object to copy.
            /// </param>
            /// 
            protected Binding(Binding x) : base(x.ModuleId)
            {
            }

            /// <summary>
            ///   Gets the <see cref="DataSet"/> object bound to this binding.
            /// </summary>
            public DataSet Bound
            {
                // The cast throws if the bound module is not a DataSet.
                get { return (DataSet)base.FunctionModule; }
            }

            /// <summary>
            ///   Creates a duplicated instance.
            /// </summary>
            /// 
            /// <returns>
            ///   A newly created <see cref="Binding"/> object.
            /// </returns>
            public virtual Binding Clone()
            {
                // The copy refers to the same module by id and does not duplicate the DataSet
                // itself.
                return new Binding(this);
            }

            object ICloneable.Clone()
            {
                return Clone();
            }
        }
    }
}
