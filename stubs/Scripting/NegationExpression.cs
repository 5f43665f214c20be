// Stand-in for the host application's library: a unary minus in a script.
namespace Agilent.B1500.Scripting
{
	using System;

	/// <summary>
	/// Negates a number or each element of a vector.
	/// </summary>
	internal sealed class NegationExpression : Expression
	{
		private readonly Expression operand;

		public NegationExpression(Expression operand)
		{
			this.operand = operand;
		}

		public override ScriptDataType DoTypedEvaluation()
		{
			return Arithmetic.Map(operand.DoTypedEvaluation(), x => -x);
		}

		public override Type GetTypedEvaluationType()
		{
			return Arithmetic.MappedType(operand.GetTypedEvaluationType());
		}

		public override bool Contains(IdentifiableScriptObject obj)
		{
			return operand.Contains(obj);
		}
	}
}
