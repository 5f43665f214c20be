// Stand-in for the host application's library: reads script text into an expression.
namespace Agilent.B1500.Scripting
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using Agilent.B1500.Scripting.ServiceInterface;

	/// <summary>
	/// Parses expressions of numbers, quoted strings, names, calls <c>name(a, b)</c>, unary minus,
	/// + - * / and parentheses, resolving each name in a pool.
	/// </summary>
	public class ExpressionParser
	{
		/// <summary>
		/// Parses the text; an unknown name throws <see cref="UndefinedSymbolException"/>, bad
		/// syntax <see cref="ScriptSyntaxException"/>.
		/// </summary>
		public Expression Parse(string text, IdentifiableScriptObjectPool pool)
		{
			if (text == null)
				throw new ArgumentNullException("text");
			if (pool == null)
				throw new ArgumentNullException("pool");
			return new Reader(text, pool).ParseAll();
		}

		/// <summary>
		/// Recursive descent over one text.
		/// </summary>
		private sealed class Reader
		{
			private readonly string text;
			private readonly IdentifiableScriptObjectPool pool;
			private int position;

			public Reader(string text, IdentifiableScriptObjectPool pool)
			{
				this.text = text;
				this.pool = pool;
			}

			public Expression ParseAll()
			{
				Expression result = ParseSum();
				SkipSpaces();
				if (position < text.Length)
					throw Error();
				return result.WithText(text);
			}

			private Expression ParseSum()
			{
				int start = Start();
				Expression result = ParseProduct();
				char op;
				while (AcceptOne("+-", out op))
					result = new BinaryExpression(op, result, ParseProduct()).WithText(Span(start));
				return result;
			}

			private Expression ParseProduct()
			{
				int start = Start();
				Expression result = ParseUnary();
				char op;
				while (AcceptOne("*/", out op))
					result = new BinaryExpression(op, result, ParseUnary()).WithText(Span(start));
				return result;
			}

			private Expression ParseUnary()
			{
				int start = Start();
				if (Accept('-'))
					return new NegationExpression(ParseUnary()).WithText(Span(start));
				return ParsePrimary();
			}

			private Expression ParsePrimary()
			{
				int start = Start();
				if (position == text.Length)
					throw Error();
				char c = text[position];
				if (Accept('('))
				{
					Expression inner = ParseSum();
					Expect(')');
					return inner;
				}
				if (c == '"' || c == '\'')
				{
					int end = text.IndexOf(c, position + 1);
					if (end < 0)
						throw Error();
					position = end + 1;
					return new LiteralExpression(text.Substring(start + 1, end - start - 1)).WithText(Span(start));
				}
				if (IsDigit(c) || c == '.')
					return ParseNumber(start);
				if (IsLetter(c))
					return ParseName(start);
				throw Error();
			}

			private Expression ParseNumber(int start)
			{
				SkipDigits();
				if (position < text.Length && text[position] == '.')
				{
					position++;
					SkipDigits();
				}
				if (position < text.Length && (text[position] == 'e' || text[position] == 'E'))
				{
					position++;
					if (position < text.Length && (text[position] == '+' || text[position] == '-'))
						position++;
					if (position == text.Length || !IsDigit(text[position]))
						throw Error();
					SkipDigits();
				}
				double value;
				if (!double.TryParse(Span(start), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				{
					position = start;
					throw Error();
				}
				return new LiteralExpression(value).WithText(Span(start));
			}

			private Expression ParseName(int start)
			{
				while (position < text.Length && (IsLetter(text[position]) || IsDigit(text[position])))
					position++;
				string name = text.Substring(start, position - start);
				IdentifiableScriptObjectPool scope;
				IdentifiableScriptObject obj = pool.QueryObject(name, out scope);
				if (obj == null)
					throw new UndefinedSymbolException(name);

				int open = Start();
				List<Expression> args = null;
				if (Accept('('))
				{
					args = new List<Expression>();
					if (!Accept(')'))
					{
						do
						{
							args.Add(ParseSum());
						}
						while (Accept(','));
						Expect(')');
					}
				}

				Function function = obj as Function;
				if (function != null)
					return new CallExpression(function, (args == null) ? new Expression[0] : args.ToArray()).WithText(Span(start));
				FunctionMacro macro = obj as FunctionMacro;
				if (macro != null && args != null && args.Count > 0)
					throw new FunctionSignatureMismatchException();
				if (macro != null)
					return new MacroExpression(macro, scope).WithText(Span(start));
				if (args != null)
				{
					position = open;
					throw Error();
				}
				Variable variable = obj as Variable;
				if (variable != null)
					return new ValueExpression(variable, variable.TypedValue).WithText(Span(start));
				Constant constant = obj as Constant;
				if (constant != null)
					return new ValueExpression(constant, constant.TypedValue).WithText(Span(start));
				position = start;
				throw Error();
			}

			private bool Accept(char c)
			{
				SkipSpaces();
				if (position < text.Length && text[position] == c)
				{
					position++;
					return true;
				}
				return false;
			}

			private bool AcceptOne(string choices, out char c)
			{
				SkipSpaces();
				c = (position < text.Length) ? text[position] : '\0';
				if (c != '\0' && choices.IndexOf(c) >= 0)
				{
					position++;
					return true;
				}
				return false;
			}

			private void Expect(char c)
			{
				if (!Accept(c))
					throw Error();
			}

			private int Start()
			{
				SkipSpaces();
				return position;
			}

			private string Span(int start)
			{
				return text.Substring(start, position - start).TrimEnd();
			}

			private void SkipSpaces()
			{
				while (position < text.Length && char.IsWhiteSpace(text[position]))
					position++;
			}

			private void SkipDigits()
			{
				while (position < text.Length && IsDigit(text[position]))
					position++;
			}

			private ScriptSyntaxException Error()
			{
				return new ScriptSyntaxException(text, position);
			}

			private static bool IsDigit(char c)
			{
				return c >= '0' && c <= '9';
			}

			private static bool IsLetter(char c)
			{
				return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_';
			}
		}
	}
}
