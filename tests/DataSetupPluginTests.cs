/*
 * Tests the display data setup step. A pool of script variables feeds the step, Preprocess
 * attaches an analysis suite, and Run fills that suite with graph, list and scalar setups and a
 * sealed data stream. Export and Import carry the name and the output definition, and a failed Run
 * leaves the suite untouched.
 */
using System;
using System.Linq;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Transport;
using Xunit;

namespace Agilent.B1500.Test.Methods.Tests
{
	public class DataSetupPluginTests
	{
		/// <summary>
		/// Vg and Id are three-sample vectors and Vth is a scalar, added on top of the built-in
		/// functions.
		/// </summary>
		private static IdentifiableScriptObjectPool Pool()
		{
			IdentifiableScriptObjectPool pool = ScriptContext.CreatePoolWithBuiltins();
			pool.Add(new Variable("Vg", Vector(0, 1, 2)));
			pool.Add(new Variable("Id", Vector(0, 10, 20)));
			pool.Add(new Variable("Vth", new NumericType(new QualifiedDouble(0.5))));
			return pool;
		}

		private static VectorDataType Vector(params double[] values)
		{
			return new VectorDataType(new QualifiedDoubleVectorCollection(new[] { values.Select(v => (IQualifiedDouble)new QualifiedDouble(v)).ToArray() }));
		}

		// X = Vg over a reversed range, Y = Id, list = Id, scalar = Vth.
		private static IDataSetupPlugin Step(IdentifiableScriptObjectPool pool)
		{
			IDataSetupPlugin step = (IDataSetupPlugin)new DataSetupPluginProvider().CreatePlugin();
			// The step reads its variables through this callback.
			step.SetGetExternalScriptObjectPoolCallBack(() => pool);
			IOutputDefinition output = step.Output;
			output.Graph.XAxis.Datum = new DatumDescriptor("Vg");
			output.Graph.Enabled = true;
			output.Graph.XAxis.LeftBottom = new QualifiedDouble(2);
			output.Graph.XAxis.RightTop = new QualifiedDouble(0);
			output.Graph.YAxes.Add().Datum = new DatumDescriptor("Id");
			output.List.Add().Datum = new DatumDescriptor("Id");
			output.Scalar.Add().Datum = new DatumDescriptor("Vth");
			return step;
		}

		[Fact]
		public void RunHandsGraphItemsAndRowsToSuite()
		{
			IdentifiableScriptObjectPool pool = Pool();
			IDataSetupPlugin step = Step(pool);
			((DataSetupPlugin)step).Name = " IdVg ";
			AnalysisSuite suite = new AnalysisSuite();
			((DataSetupPlugin)step).Preprocess(suite);
			step.Run(pool);

			GraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			Assert.True(graph.Enabled);
			Assert.Equal("Vg", graph.XAxis.Descriptor.Name);
			// The reversed range from 2 to 0 comes out ordered, with minimum 0 and maximum 2.
			Assert.Equal(0, graph.XAxis.Range.MinValue.Value);
			Assert.Equal(2, graph.XAxis.Range.MaxValue.Value);
			Assert.Equal("Id", graph.YAxes.Single().Descriptor.Name);
			Assert.Equal("Id", suite.Setup.Vector.List[0].Name);
			Assert.Equal("Vth", suite.Setup.Scalar[0].Name);
			Assert.Equal("IdVg", suite.Setup.Title);
			// Two descriptors, Vg and Id, even though Id is requested on the Y axis and in the
			// list.
			Assert.Equal(2, suite.VectorDataSet.Descriptors.Length);
			Assert.Equal("Vth", suite.ScalarDataSet.Descriptors.Single().Name);

			IQualifiedDouble[][] rows;
			IDatumDescriptorSet data;
			int size;
			suite.Setup.Vector.Stream.GetDataSuite(out rows, out data, out size);
			Assert.True(suite.Setup.Vector.Stream.Sealed);
			Assert.Equal(new[] { "Vg", "Id", "Vth" }, Enumerable.Range(0, data.Count).Select(i => data[i].Name));
			// Row 1 holds each vector's second sample next to Vth.
			Assert.Equal(new[] { 1, 10, 0.5 }, rows[1].Select(x => x.Value));
			Assert.Equal(3, rows.Length);
		}

		[Fact]
		public void UndefinedDatumAbendsAndLeavesSuite()
		{
			IDataSetupPlugin step = Step(Pool());
			IdentifiableScriptObjectPool empty = ScriptContext.CreatePoolWithBuiltins();
			AnalysisSuite suite = new AnalysisSuite();
			// With no suite attached, Run with missing symbols does not throw.
			step.Run(empty);
			((DataSetupPlugin)step).Preprocess(suite);

			// The undefined symbol arrives wrapped in PluginAbendException, and nothing reaches
			// the suite.
			PluginAbendException e = Assert.Throws<PluginAbendException>(() => step.Run(empty));
			Assert.IsType<UndefinedSymbolException>(e.InnerException);
			Assert.Equal("", suite.Setup.Title);
			Assert.Null(suite.Setup.Vector.Stream);
			Assert.Empty(suite.Setup.Vector.List);
			Assert.Throws<ArgumentNullException>(() => step.Run(null));
		}

		[Fact]
		public void ExportImportRestoresNameAndOutput()
		{
			IdentifiableScriptObjectPool pool = Pool();
			IDataSetupPlugin step = Step(pool);
			DataSetupPlugin source = (DataSetupPlugin)step;
			source.Name = "Sweep";
			step.Output.External.Assignments.Add().Rhs = new DatumDescriptor("Id");
			// Variable names come sorted, and the functions are the pool's built-ins.
			Assert.Equal(new[] { "Id", "Vg", "Vth" }, source.QueryVariables());
			Assert.Equal(new[] { "abs", "exp", "log", "log10", "sqrt" }, source.QueryFunctions());

			DataSetupPlugin copy = new DataSetupPlugin();
			copy.Import(step.Export());
			OutputDefinition output = copy.OutputIO;
			Assert.Equal("Sweep", copy.GetLineString());
			Assert.Equal("Vg", output.Graph.XAxis.Datum.Name);
			Assert.Equal(2, output.Graph.XAxis.LeftBottom.Value);
			Assert.Equal("Id", output.Graph.YAxes[0].Datum.Name);
			Assert.Equal("Id", output.List[0].Datum.Name);
			Assert.Equal("Vth", output.Scalar[0].Datum.Name);
			// After import the assignment's left side reads Vth, although this test set only its
			// right side.
			Assert.Equal("Vth", output.External.Assignments[0].Lhs.Name);
			Assert.Equal("Id", output.External.Assignments[0].Rhs.Name);

			copy.Name = null;
			// A null name falls back to the step's title.
			Assert.Equal("Display Data Setup", copy.GetLineString());
			step.SetGetExternalScriptObjectPoolCallBack(null);
			// With no pool, the axis has no data to offer.
			Assert.Empty(step.Output.Graph.XAxis.Data);
			// Data that is not the step's setup is refused.
			Assert.Throws<ArgumentException>(() => copy.Import(new PluginData("Display Data Setup", 1)));
		}
	}
}
