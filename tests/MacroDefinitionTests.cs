/*
 * Tests macro definitions and their set: name trimming and checks, procedures checked against the
 * data they may use, duplicate names and recursion, bounded and wrapping set editing, and a proxy
 * that calls a macro as a function of no arguments. CollectDataReference both checks the
 * procedures and makes the macros evaluable in the given context.
 */
namespace Agilent.B1500.Test.Methods.Tests
{
	using System;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Scripting.ServiceInterface;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Xunit;
	using static ScriptContextTests;

	public class MacroDefinitionTests
	{
		[Fact]
		public void LaterMacroUsesTheEarlierOneInTheContext()
		{
			ScriptContext context = new ScriptContext();
			context.Add(new Variable("Id", Num(3)));
			MacroDefinitionSet set = new MacroDefinitionSet();
			IMacroDefinition a = ((IMacroDefinitionSet)set).Add();
			a.Name = "a";
			a.Procedure = "Id * 2";
			IMacroDefinition b = ((IMacroDefinitionSet)set).Add();
			b.Name = "b";
			b.Procedure = "a + 1";
			DatumDescriptorSet collection = new DatumDescriptorSet();
			// Only the data the macros use are collected; Vg is offered but unused.
			set.CollectDataReference(context, Set("Id", "Vg"), collection);
			Assert.Equal(new[] { "Id" }, Names(collection));
			// Id 3 gives a = 6, and then b = 6 + 1 = 7.
			Assert.Equal(7.0, context.EvaluateAsNumeric("b").Value);
		}

		[Fact]
		public void NameAndDuplicateErrors()
		{
			MacroDefinition macro = new MacroDefinition();
			// Names are trimmed of surrounding white space, tabs included.
			macro.Name = " gm\t";
			Assert.Equal("gm", macro.Name);
			macro.Name = "  ";
			Assert.Equal("", macro.Name);
			// Names may not start with a digit or contain a space.
			Assert.Throws<InvalidMacroNameException>(() => macro.Name = "1x");
			Assert.Throws<InvalidMacroNameException>(() => new MacroDefinition(new DatumDescriptor("g m"), null));
			macro.Name = "gm";
			macro.Procedure = null;
			Assert.Equal("", macro.Procedure);

			macro.Data = Set("Id");
			macro.Inspect();
			macro.Data = Set("Id", "gm");
			// A macro's name may not repeat a datum name.
			Assert.Throws<DuplicateMacroNameException>(() => macro.Inspect());
			DatumDescriptorSet data = Set("Id");
			macro.CollectData(data);
			Assert.Equal(new[] { "Id", "gm" }, Names(data));
			// CollectData adds the macro's name, so a second call finds that name already there.
			Assert.Throws<DuplicateMacroNameException>(() => macro.CollectData(data));
			Assert.Throws<DuplicateMacroNameException>(() => macro.CollectDataReference(new ScriptContext(), Set("gm"), data));

			MacroDefinitionSet set = new MacroDefinitionSet();
			set.Add().Name = "p";
			set.Add().Name = "q";
			set.Inspect();
			set[1].Name = "p";
			Assert.Throws<DuplicateMacroNameException>(() => set.Inspect());
		}

		[Fact]
		public void ProcedureAndRecursionErrors()
		{
			ScriptContext context = new ScriptContext();
			context.Add(new Variable("Id", Num(1)));
			MacroDefinitionSet set = new MacroDefinitionSet();
			MacroDefinition gm = set.Add();
			gm.Name = "gm";
			gm.Procedure = "Id + abs(Id) * Id";
			DatumDescriptorSet collection = Set("Id");
			set.CollectDataReference(context, Set("Vg", "Id"), collection);
			Assert.Equal(new[] { "Id" }, Names(collection));
			// Id 1 gives 1 + abs(1) * 1 = 2, and Id, already in the collection, is not added
			// twice.
			Assert.Equal(2.0, context.EvaluateAsNumeric("gm").Value);
			foreach (string procedure in new[] { "Id +", "Vg * 2" })
			{
				gm.Procedure = procedure;
				// A syntax error and a datum outside the offered set both make the procedure
				// invalid.
				Assert.Throws<InvalidMacroProcedureException>(() => gm.CollectDataReference(context, Set("Id"), collection));
			}
			gm.Procedure = "gm * 2";
			Assert.Throws<InvalidMacroProcedureException>(() => set.CollectDataReference(new ScriptContext(), Set("Id"), collection));
			// The same self-reference is reported as invalid against a fresh context and as
			// recursive against the context where gm is defined.
			Assert.Throws<RecursiveMacroProcedureException>(() => set.CollectDataReference(context, Set("Id"), collection));
		}

		[Fact]
		public void SetEditingWrapsAroundAndHandsOnQueries()
		{
			MacroDefinitionSet set = new MacroDefinitionSet();
			set.SetVariableQuery(() => new[] { "Id" });
			IMacroDefinitionSet edit = set;
			IMacroDefinition first = edit.Add();
			// MaxCount is 20 here, which is why the moves below wrap between 0 and 19.
			for (int i = 1; i < edit.MaxCount; i++)
				edit.Add().Name = "m" + i;
			Assert.Throws<InvalidOperationException>(() => edit.Add());
			// Moving the first member back wraps it to the end, and moving it forward wraps it to
			// the start again.
			Assert.Equal(19, edit.Move(first, -1));
			Assert.Equal(0, edit.Move(first, 1));
			set.SetFunctionQuery(() => new[] { "f" });
			// Queries set on the set reach its members, whenever the members were added.
			Assert.Equal(new[] { "Id" }, set[19].QueryVariables());
			Assert.Equal(new[] { "f" }, set[19].QueryFunctions());
			Assert.Same(set[3], set.Find(new DatumDescriptor("m3")));

			MacroDefinitionSet copy = (MacroDefinitionSet)set.Clone();
			copy[1].Name = "x";
			// The clone's members are separate copies.
			Assert.Equal("m1", set[1].Name);
			set.SetData(Set("m2"));
			// Data named like member m2 clash with it.
			Assert.Throws<DuplicateMacroNameException>(() => set.Inspect());
			edit.Remove(first);
			Assert.Equal(-1, edit.IndexOf(first));
			Assert.Equal(19, edit.Count);
			edit.Clear();
			Assert.Equal(0, edit.Count);
		}

		[Fact]
		public void MacroProxyIsAFunctionOfNoArguments()
		{
			ScriptContext context = new ScriptContext();
			context.Add(new Variable("Id", Num(2)));
			FunctionMacro macro = new MacroDefinition(new DatumDescriptor("gm"), "Id * 3").ToFunctionMacro();
			context.Add(macro);
			ScriptContext user = new ScriptContext();
			user.Pool.Add(new Function("g", new MacroProxy(context, macro)));
			// g() evaluates gm = 2 * 3 = 6 in its own context, and adding 1 gives 7.
			Assert.Equal(7.0, user.EvaluateAsNumeric("g() + 1").Value);
			Assert.Throws<FunctionSignatureMismatchException>(() => user.EvaluateAsNumeric("g(1)"));
		}
	}
}
