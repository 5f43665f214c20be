// Stand-in for the host application's library: the arithmetic of script values.
namespace Agilent.B1500.Scripting
{
	using System;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Scripting.ServiceInterface;

	/// <summary>
	/// Combines script values: numbers with numbers, vectors element by element (partition by
	/// partition, up to the shorter length) and with numbers, strings by concatenation.
	/// </summary>
	internal static class Arithmetic
	{
		/// <summary>
		/// The kind of the result of <paramref name="op"/> (one of + - * /) on the given kinds.
		/// </summary>
		public static Type ResultType(char op, Type left, Type right)
		{
			if (IsNumeric(left) && IsNumeric(right))
				return (left == typeof(VectorDataType) || right == typeof(VectorDataType)) ? typeof(VectorDataType) : typeof(NumericType);
			if (op == '+' && left == typeof(StringType) && right == typeof(StringType))
				return typeof(StringType);
			throw new OperandTypeMismatchException("Cannot apply '" + op + "' to " + left.Name + " and " + right.Name + ".");
		}

		public static ScriptDataType Combine(char op, ScriptDataType left, ScriptDataType right)
		{
			Type type = ResultType(op, left.GetType(), right.GetType());
			if (type == typeof(StringType))
				return new StringType((string)left.Obj + (string)right.Obj);
			if (type == typeof(NumericType))
				return new NumericType(Compute(op, (IQualifiedDouble)left.Obj, (IQualifiedDouble)right.Obj));

			IQualifiedDoubleVectorCollection leftVectors = left.Obj as IQualifiedDoubleVectorCollection;
			IQualifiedDoubleVectorCollection rightVectors = right.Obj as IQualifiedDoubleVectorCollection;
			int count = (leftVectors == null) ? rightVectors.Count : (rightVectors == null) ? leftVectors.Count : Math.Min(leftVectors.Count, rightVectors.Count);
			IQualifiedDouble[][] result = new IQualifiedDouble[count][];
			for (int i = 0; i < count; i++)
			{
				IQualifiedDouble[] l = (leftVectors == null) ? null : leftVectors[i];
				IQualifiedDouble[] r = (rightVectors == null) ? null : rightVectors[i];
				int length = (l == null) ? r.Length : (r == null) ? l.Length : Math.Min(l.Length, r.Length);
				result[i] = new IQualifiedDouble[length];
				for (int j = 0; j < length; j++)
					result[i][j] = Compute(op, (l == null) ? (IQualifiedDouble)left.Obj : l[j], (r == null) ? (IQualifiedDouble)right.Obj : r[j]);
			}
			return new VectorDataType(new QualifiedDoubleVectorCollection(result));
		}

		/// <summary>
		/// The kind of the result of a number-to-number function on the given kind.
		/// </summary>
		public static Type MappedType(Type type)
		{
			if (IsNumeric(type))
				return type;
			throw new OperandTypeMismatchException("Cannot compute with a " + type.Name + " value.");
		}

		/// <summary>
		/// Applies the function to a number or to each element of a vector.
		/// </summary>
		public static ScriptDataType Map(ScriptDataType value, Func<double, double> function)
		{
			if (MappedType(value.GetType()) == typeof(NumericType))
				return new NumericType(new QualifiedDouble(function(((IQualifiedDouble)value.Obj).Value)));

			IQualifiedDoubleVectorCollection vectors = (IQualifiedDoubleVectorCollection)value.Obj;
			IQualifiedDouble[][] result = new IQualifiedDouble[vectors.Count][];
			for (int i = 0; i < result.Length; i++)
			{
				IQualifiedDouble[] vector = vectors[i];
				result[i] = new IQualifiedDouble[vector.Length];
				for (int j = 0; j < vector.Length; j++)
					result[i][j] = new QualifiedDouble(function(vector[j].Value));
			}
			return new VectorDataType(new QualifiedDoubleVectorCollection(result));
		}

		private static bool IsNumeric(Type type)
		{
			return type == typeof(NumericType) || type == typeof(VectorDataType);
		}

		private static IQualifiedDouble Compute(char op, IQualifiedDouble left, IQualifiedDouble right)
		{
			double a = left.Value;
			double b = right.Value;
			switch (op)
			{
				case '+':
					return new QualifiedDouble(a + b);
				case '-':
					return new QualifiedDouble(a - b);
				case '*':
					return new QualifiedDouble(a * b);
				default:
					return new QualifiedDouble(a / b);
			}
		}
	}
}
