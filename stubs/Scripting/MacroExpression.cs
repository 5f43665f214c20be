// Stand-in for the host application's library: a use of a function macro.
namespace Agilent.B1500.Scripting
{
	using System;

	/// <summary>
	/// Uses a function macro: its procedure is parsed, on first need, in the pool where the macro
	/// was found.
	/// </summary>
	internal sealed class MacroExpression : Expression
	{
		private readonly FunctionMacro macro;
		private readonly IdentifiableScriptObjectPool scope;
		private Expression procedure;

		public MacroExpression(FunctionMacro macro, IdentifiableScriptObjectPool scope)
		{
			this.macro = macro;
			this.scope = scope;
		}

		public override ScriptDataType DoTypedEvaluation()
		{
			return GetProcedure().DoTypedEvaluation();
		}

		public override Type GetTypedEvaluationType()
		{
			return GetProcedure().GetTypedEvaluationType();
		}

		public override bool Contains(IdentifiableScriptObject obj)
		{
			return macro == obj;
		}

		private Expression GetProcedure()
		{
			if (procedure == null)
				procedure = new ExpressionParser().Parse(macro.Procedure, scope);
			return procedure;
		}
	}
}
