// Stand-in for the host application's library: an arithmetic operation in a script.
namespace Agilent.B1500.Scripting
{
	using System;

	/// <summary>
	/// Applies one of + - * / to the values of two expressions.
	/// </summary>
	internal sealed class BinaryExpression : Expression
	{
		private readonly char op;
		private readonly Expression left;
		private readonly Expression right;

		public BinaryExpression(char op, Expression left, Expression right)
		{
			this.op = op;
			this.left = left;
			this.right = right;
		}

		public override ScriptDataType DoTypedEvaluation()
		{
			return Arithmetic.Combine(op, left.DoTypedEvaluation(), right.DoTypedEvaluation());
		}

		public override Type GetTypedEvaluationType()
		{
			return Arithmetic.ResultType(op, left.GetTypedEvaluationType(), right.GetTypedEvaluationType());
		}

		public override bool Contains(IdentifiableScriptObject obj)
		{
			return left.Contains(obj) || right.Contains(obj);
		}
	}
}
