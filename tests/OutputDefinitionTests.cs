/*
 * Exercises OutputDefinition, which holds graph, list, scalar and external output settings over
 * the vector and scalar data given to SetData, mostly through its IOutputDefinition view. The
 * tests cover script evaluation of axis bounds and scales from a ScriptContext, a ParameterPack
 * round trip, the capacity and wrap-around moves of row tables and Y axes, range sharing among
 * grouped Y axes, cloning, the exceptions raised on bad scripts or data, and external assignments
 * into a left-hand context. Make builds the common starting definition, and Num, Vec, Set and
 * Names come from ScriptContextTests through the static using.
 */
namespace Agilent.B1500.Test.Methods.Tests
{
	using System;
	using System.Collections.Generic;
	using Agilent.B1500.Analysis.Methods.ServiceInterface;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Agilent.B1500.Transport;
	using Xunit;
	using static ScriptContextTests;
	using Graph = TransportTraits.Output.Graph;

	public class OutputDefinitionTests
	{
		/// <summary>
		/// Configures every output kind, evaluates the scripts, then packs, unpacks into a fresh
		/// definition and packs again; both dumps must match item for item, and scripts travel as
		/// their text, not their evaluated values.
		/// </summary>
		[Fact]
		public void EditedDefinitionEvaluatesAndTravels()
		{
			OutputDefinition definition = Make();
			IOutputDefinition output = definition;
			IGraphicOutputDefinition graph = output.Graph;
			graph.XAxis.LeftBottomScript = "lo";
			IAxisDatumDefinition y = graph.YAxes.Add();
			y.Datum = new DatumDescriptor("Id");
			y.Scale = ScaleDescriptorBase.Log;
			y.GroupName = "I";
			y.LeftBottom = new QualifiedDouble(1e-9);
			// The second axis joins group "I", so it takes the LeftBottom of 1e-9 set on the
			// first; its scale and upper bound come only from the scripts "sc" and "hi".
			y = graph.YAxes.Add();
			y.GroupName = "I";
			y.ScaleScript = "sc";
			y.RightTopScript = "hi";
			output.List.Add().Datum = new DatumDescriptor("Id");
			output.Scalar.Add().Datum = new DatumDescriptor("Vth");
			ScriptContext lhs = new ScriptContext();
			lhs.Add(new Variable("out", Num(0)));
			// External is enabled only once a context query is set; this row's Lhs is never
			// assigned, yet the dump later shows it as "out", the one variable in this context.
			definition.SetExternalContextQuery(() => lhs);
			output.External.Assignments.Add().Rhs = new DatumDescriptor("Vth");

			ScriptContext context = new ScriptContext();
			context.Add(new Variable("lo", Num(-1)));
			context.Add(new Variable("hi", Num(5)));
			context.Add(new Variable("sc", new StringType("Log")));
			definition.Inspect();
			// Evaluation turns "lo" into -1 for the X axis, the string "Log" into the log scale
			// and "hi" into 5 for the second Y axis.
			definition.Evaluate(context);
			Assert.Equal(-1.0, graph.XAxis.LeftBottom.Value);
			Assert.Equal("Log", y.Scale.Name);
			Assert.Equal(new[] { 1e-9, 5.0 }, new[] { y.LeftBottom.Value, y.RightTop.Value });

			// The graph is disabled before packing, yet the dump still holds its axis entries, so
			// disabling does not drop graph settings from the pack.
			graph.Enabled = false;
			ParameterPack pack = new ParameterPack();
			definition.Pack(pack);
			OutputDefinition copy = new OutputDefinition();
			copy.Unpack(pack);
			ParameterPack again = new ParameterPack();
			copy.Pack(again);
			// The index in each item is the row, so Group[1] and Scale[1] belong to the second Y
			// axis.
			List<string> items = Dump(pack);
			Assert.Equal(items, Dump(again));
			Assert.Contains(Graph.XAxis.Left + "[0]=lo", items);
			Assert.Contains(Graph.YAxis.Group + "[1]=I", items);
			Assert.Contains(Graph.YAxis.Scale + "[1]=sc", items);
			Assert.Contains(TransportTraits.Output.List.Data + "[0]=Id", items);
			Assert.Contains(TransportTraits.Output.Scalar.Data + "[0]=Vth", items);
			Assert.Contains(TransportTraits.Output.External.Lhs + "[0]=out", items);
		}

		/// <summary>
		/// A fresh definition has no data, so it is not operable, references nothing and refuses
		/// new list rows.
		/// </summary>
		[Fact]
		public void TablesAndAxesKeepTheirLimitsAndWrapAround()
		{
			IOutputDefinition output = new OutputDefinition();
			Assert.False(output.Operable);
			DatumDescriptorSet none = new DatumDescriptorSet();
			((OutputDefinition)output).CollectDataReference(none);
			Assert.Equal(0, none.Count);
			Assert.Throws<InvalidOperationException>(() => output.List.Add());
			Assert.False(output.Graph.Enabled);
			((OutputDefinition)output).SetData(Set("Vg", "Id"), Set("Vth", "Id"));
			// Lists accept only the first set, as setting Vth below throws, while the scalar table
			// offers both sets with the shared Id once: 2 + 2 - 1 = 3 choices.
			ITabularOutputDefinition list = output.List;
			IDatumDefinition first = list.Add();
			// The list holds at most 20 rows; a 21st Add throws.
			while (list.Count < 20)
				list.Add();
			Assert.True(output.Operable);
			Assert.Throws<InvalidOperationException>(() => list.Add());
			// Move shifts by an offset and wraps modulo the count: from index 0, -1 gives 19, then
			// 19 + 21 = 40 gives 0.
			Assert.Equal(19, list.Move(first, -1));
			Assert.Equal(0, list.Move(first, 21));
			// A removed row has index -1 and can no longer be moved.
			list.Remove(first);
			Assert.Equal(-1, list.IndexOf(first));
			Assert.Throws<ArgumentException>(() => list.Move(first, 1));
			Assert.Throws<ArgumentException>(() => list[0].Datum = new DatumDescriptor("Vth"));
			output.Scalar.Add().Datum = new DatumDescriptor("Vth");
			Assert.Equal(3, output.Scalar[0].Data.Count);

			IAxisDatumDefinitionSequence axes = output.Graph.YAxes;
			IAxisDatumDefinition y = axes.Add();
			// Y axes stop at MaxCount 8; with eight axes, moving the first by -1 gives 7, then (7
			// + 2) mod 8 gives 1.
			while (axes.Count < 8)
				axes.Add();
			Assert.Equal(8, axes.MaxCount);
			Assert.Throws<InvalidOperationException>(() => axes.Add());
			Assert.Equal(7, axes.Move(y, -1));
			Assert.Equal(1, axes.Move(y, 2));
			axes.Remove(y);
			Assert.Equal(7, axes.Count);
			axes.Clear();
			Assert.Equal(0, axes.Count);
		}

		/// <summary>
		/// Axes in one group share their bounds in both directions, while an ungrouped axis keeps
		/// its own default upper bound of 1 and offers the existing groups as choices.
		/// </summary>
		[Fact]
		public void GroupedAxesShareARangeAndChecksSpareScripts()
		{
			OutputDefinition definition = Make();
			IGraphicOutputDefinition graph = ((IOutputDefinition)definition).Graph;
			IAxisDatumDefinition a = graph.YAxes.Add(), b = graph.YAxes.Add(), c = graph.YAxes.Add();
			a.GroupName = "I";
			a.LeftBottom = new QualifiedDouble(-3);
			b.GroupName = "I";
			Assert.Equal(-3.0, b.LeftBottom.Value);
			b.RightTop = new QualifiedDouble(9);
			Assert.Equal(9.0, graph.YAxes[0].RightTop.Value);
			Assert.Equal(1.0, c.RightTop.Value);
			Assert.Equal(new[] { "I" }, c.GroupNames);
			// Y axis data come only from the first set, so the scalar Vth is refused.
			Assert.Throws<ArgumentException>(() => c.Datum = new DatumDescriptor("Vth"));
			c.Datum = new DatumDescriptor("Ig");

			IAxisDatumDefinition x = graph.XAxis;
			// With LeftBottom 5 above the default upper bound 1, Inspect passes and the adjusted
			// setup orders the range as 1 to 5, while the stored LeftBottom stays 5.
			x.LeftBottom = new QualifiedDouble(5);
			definition.Inspect();
			Assert.Equal(new[] { 1.0, 5.0 }, Bounds(definition.Graph.XAxis.GetAdjustedAxisSetup()));
			Assert.Equal(5.0, x.LeftBottom.Value);
			// On a log scale a bound of 0 makes both Inspect and the adjusted setup throw; once a
			// script drives that bound, Inspect accepts it again.
			x.Scale = ScaleDescriptorBase.Log;
			x.LeftBottom = new QualifiedDouble(0);
			Assert.Throws<InvalidAxisRangeException>(() => definition.Inspect());
			Assert.Throws<InvalidAxisRangeException>(() => definition.Graph.XAxis.GetAdjustedAxisSetup());
			x.LeftBottomScript = "lo";
			definition.Inspect();

			// The clone keeps its own grouping: changing a2 moves b2 but not the original b, and
			// removing from the copy leaves the original three axes.
			IAxisDatumDefinitionSequence copied = ((IOutputDefinition)definition.Clone()).Graph.YAxes;
			IAxisDatumDefinition a2 = copied[0], b2 = copied[1];
			a2.RightTop = new QualifiedDouble(7);
			Assert.Equal(7.0, b2.RightTop.Value);
			Assert.Equal(9.0, b.RightTop.Value);
			copied.Remove(a2);
			Assert.Equal(3, graph.YAxes.Count);
			// References are the X datum Vg and the Ig on axis c, in that order; a and b have no
			// datum and add nothing.
			DatumDescriptorSet collection = new DatumDescriptorSet();
			definition.CollectDataReference(collection);
			Assert.Equal(new[] { "Vg", "Ig" }, Names(collection));
			// With the graph off and no list or scalar rows, the definition is not operable and
			// references nothing.
			graph.Enabled = false;
			Assert.False(definition.Operable);
			definition.CollectDataReference(collection = new DatumDescriptorSet());
			Assert.Equal(0, collection.Count);
		}

		/// <summary>
		/// Each bad script raises its own exception: a string naming no known scale, a number where
		/// a scale name is needed, and a string where a bound is needed. With the graph disabled,
		/// Evaluate ignores the scripts and the scale stays Linear.
		/// </summary>
		[Fact]
		public void EvaluationRejectsUnknownScalesAndNonNumericBounds()
		{
			OutputDefinition definition = Make();
			IGraphicOutputDefinition graph = ((IOutputDefinition)definition).Graph;
			IAxisDatumDefinition x = graph.XAxis;
			ScriptContext context = new ScriptContext();
			context.Add(new Variable("cubic", new StringType("Cubic")));
			x.ScaleScript = "cubic";
			Assert.Throws<AxisScaleOutOfOptionsException>(() => definition.Evaluate(context));
			x.ScaleScript = "1";
			Assert.Throws<NonStringScriptException>(() => definition.Evaluate(context));
			x.ScaleScript = null;
			x.RightTopScript = "cubic";
			Assert.Throws<NonNumericScriptException>(() => definition.Evaluate(context));
			graph.Enabled = false;
			definition.Evaluate(context);
			Assert.Equal("Linear", x.Scale.Name);
		}

		/// <summary>
		/// Unpack orders Y axes by stored index without leaving gaps, so index 3 becomes the second
		/// axis; an axis with no Scale or Top entry keeps Linear and an upper bound of 1, and a
		/// string bound is read as a script.
		/// </summary>
		[Fact]
		public void UnpackMatchesYAxesByStoredIndex()
		{
			ParameterPack pack = new ParameterPack();
			pack.AddParameter(Graph.YAxis.Data, 0, "Id");
			pack.AddParameter(Graph.YAxis.Data, 3, "Ig");
			pack.AddParameter(Graph.YAxis.Top, 3, 5.0);
			pack.AddParameter(Graph.YAxis.Scale, 3, "Log");
			pack.AddParameter(Graph.YAxis.Bottom, 0, "lo");
			OutputDefinition definition = new OutputDefinition();
			definition.Unpack(pack);
			IAxisDatumDefinitionSequence axes = ((IOutputDefinition)definition).Graph.YAxes;
			Assert.Equal(new[] { "Id", "Ig" }, new[] { axes[0].Datum.Name, axes[1].Datum.Name });
			Assert.Equal("lo", axes[0].LeftBottomScript);
			Assert.Equal(new[] { "Linear", "Log" }, new[] { axes[0].Scale.Name, axes[1].Scale.Name });
			Assert.Equal(new[] { 1.0, 5.0 }, new[] { axes[0].RightTop.Value, axes[1].RightTop.Value });
		}

		/// <summary>
		/// The left-hand context holds a scalar, a vector and a constant; only the two variables
		/// are offered as targets, and a right-hand side must come from the data given to SetData.
		/// </summary>
		[Fact]
		public void ExternalRowsAssignIntoLeftHandVariables()
		{
			ScriptContext lhs = new ScriptContext(), rhs = new ScriptContext();
			lhs.Add(new Variable("out", Num(0)));
			lhs.Add(new Variable("wave", Vec(0)));
			lhs.Add(new Constant("k", Num(1)));
			rhs.Add(new Variable("Vth", Num(0.7)));
			rhs.Add(new Variable("Id", Vec(1, 2)));
			OutputDefinition definition = new OutputDefinition();
			definition.SetData(Set("Id"), Set("Vth"));
			Assert.False(((IOutputDefinition)definition).External.Enabled);
			definition.SetExternalContextQuery(() => lhs);
			IExternalOutputDefinition external = ((IOutputDefinition)definition).External;
			Assert.True(external.Enabled);
			IDatumAssignment row = external.Assignments.Add(), other = external.Assignments.Add();
			// External rows stop at two, and moving the first by -1 wraps to index 1.
			Assert.Throws<InvalidOperationException>(() => external.Assignments.Add());
			Assert.Equal(1, external.Assignments.Move(row, -1));
			Assert.Equal(2, row.LhsSet.Count);
			Assert.Throws<ArgumentException>(() => other.Lhs = new DatumDescriptor("k"));
			other.Lhs = new DatumDescriptor("wave");
			row.Rhs = new DatumDescriptor("Vth");
			Assert.Throws<ArgumentException>(() => other.Rhs = new DatumDescriptor("Ig"));
			ExternalOutputDefinition assigner = (ExternalOutputDefinition)external;
			// The first Assign passes while the second row still has no right-hand side; it copies
			// Vth 0.7 into out, and the next one copies Id's partition [1, 2] into wave.
			assigner.Assign(lhs, rhs);
			Assert.Equal(0.7, lhs.EvaluateAsNumeric("out").Value);
			other.Rhs = new DatumDescriptor("Id");
			assigner.Assign(lhs, rhs);
			Assert.Equal(2.0, lhs.EvaluateAsNumericVector("wave")[0][1].Value);
			// A missing target or source raises its own exception, and pointing the second row at
			// the scalar out while its source is the vector Id raises a type mismatch.
			Assert.Throws<UndefinedLhsDatumException>(() => assigner.Assign(new ScriptContext(), rhs));
			Assert.Throws<UndefinedRhsDatumException>(() => assigner.Assign(lhs, new ScriptContext()));
			other.Lhs = row.Lhs;
			Assert.Throws<TypeMismatchingDatumAssignmentException>(() => assigner.Assign(lhs, rhs));
		}

		/// <summary>
		/// Starts each graph test from vector data Vg, Id, Ig and scalar Vth, with Vg on the X
		/// axis; the graph is switched on explicitly because a fresh definition has it off.
		/// </summary>
		static OutputDefinition Make()
		{
			OutputDefinition definition = new OutputDefinition();
			definition.SetData(Set("Vg", "Id", "Ig"), Set("Vth"));
			IGraphicOutputDefinition graph = ((IOutputDefinition)definition).Graph;
			graph.XAxis.Datum = new DatumDescriptor("Vg");
			graph.Enabled = true;
			return definition;
		}

		/// <summary>
		/// Returns the adjusted range as its minimum, then its maximum.
		/// </summary>
		static double[] Bounds(Agilent.B1500.Analysis.Methods.AxisSetup axis)
		{
			return new[] { axis.Range.MinValue.Value, axis.Range.MaxValue.Value };
		}

		/// <summary>
		/// Flattens each parameter to "Name[Index]=value" in pack order, so two dumps compare equal
		/// only when names, indices, values and order all match.
		/// </summary>
		static List<string> Dump(ParameterPack pack)
		{
			List<string> items = new List<string>();
			for (int i = 0; i < pack.Parameters.Count; i++)
			{
				object value = null;
				pack.Parameters[i].GetValue(ref value);
				items.Add(pack.Parameters[i].Name + "[" + pack.Parameters[i].Index + "]=" + value);
			}
			return items;
		}
	}
}
