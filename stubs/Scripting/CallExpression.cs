// Stand-in for the host application's library: a call of a script function.
namespace Agilent.B1500.Scripting
{
	using System;

	/// <summary>
	/// Calls a function with the values of its argument expressions.
	/// </summary>
	internal sealed class CallExpression : Expression
	{
		private readonly Function function;
		private readonly Expression[] args;

		public CallExpression(Function function, Expression[] args)
		{
			this.function = function;
			this.args = args;
		}

		public override ScriptDataType DoTypedEvaluation()
		{
			return function.Implementation.DoTypedEvaluation(Array.ConvertAll(args, x => x.DoTypedEvaluation()));
		}

		public override Type GetTypedEvaluationType()
		{
			return function.Implementation.GetTypedEvaluationType(Array.ConvertAll(args, x => x.GetTypedEvaluationType()));
		}

		public override bool Contains(IdentifiableScriptObject obj)
		{
			return function == obj || Array.Exists(args, x => x.Contains(obj));
		}
	}
}
