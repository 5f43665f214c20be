// Stand-in for the host application's library: a scope of script objects.
namespace Agilent.B1500.Scripting
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// The script objects of one scope, looked up by label; lookups fall through to the parent
	/// scope.
	/// </summary>
	public class IdentifiableScriptObjectPool
	{
		private readonly List<IdentifiableScriptObject> objects;
		private IdentifiableScriptObjectPool parent;

		public IdentifiableScriptObjectPool() : this(null)
		{
		}

		public IdentifiableScriptObjectPool(IdentifiableScriptObjectPool parent)
		{
			objects = new List<IdentifiableScriptObject>();
			this.parent = parent;
		}

		public IdentifiableScriptObjectPool Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		/// <summary>
		/// The number of objects in this scope, not counting the parents.
		/// </summary>
		public int Count
		{
			get { return objects.Count; }
		}

		public IdentifiableScriptObject this[int index]
		{
			get { return objects[index]; }
		}

		/// <summary>
		/// Adds the object to this scope, replacing the one of the same label if there is one.
		/// </summary>
		public void Add(IdentifiableScriptObject obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			int index = IndexOf(obj.Label);
			if (index >= 0)
				objects[index] = obj;
			else
				objects.Add(obj);
			FunctionMacro macro = obj as FunctionMacro;
			if (macro != null)
				macro.Scope = this;
		}

		/// <summary>
		/// Finds the object of that label in this scope or the nearest parent that has one; null if
		/// none does.
		/// </summary>
		public IdentifiableScriptObject QueryObject(string name)
		{
			IdentifiableScriptObjectPool scope;
			return QueryObject(name, out scope);
		}

		internal IdentifiableScriptObject QueryObject(string name, out IdentifiableScriptObjectPool scope)
		{
			for (scope = this; scope != null; scope = scope.parent)
			{
				int index = scope.IndexOf(name);
				if (index >= 0)
					return scope.objects[index];
			}
			return null;
		}

		/// <summary>
		/// The objects of the given type, scope by scope: the result holds this scope's matches and
		/// its parent holds the parent's.
		/// </summary>
		public IdentifiableScriptObjectPool QueryObjectsByIDType(Type idType)
		{
			return Select(x => idType.IsInstanceOfType(x));
		}

		/// <summary>
		/// Like <see cref="QueryObjectsByIDType"/>, keeping only objects that evaluate to the given
		/// <see cref="ScriptDataType"/> subclass.
		/// </summary>
		public IdentifiableScriptObjectPool QueryObjectsByIDAndTypedEvaluationType(Type idType, Type evalType)
		{
			return Select(x => idType.IsInstanceOfType(x) && x.IsTypedEvaluationType(evalType));
		}

		/// <summary>
		/// A pool of the functions abs, sqrt, exp, log (natural) and log10, each taking a number or,
		/// element by element, a vector.
		/// </summary>
		public static IdentifiableScriptObjectPool CreateBuiltinScriptObjectPool()
		{
			IdentifiableScriptObjectPool pool = new IdentifiableScriptObjectPool();
			pool.Add(new Function("abs", new MathFunction(Math.Abs)));
			pool.Add(new Function("sqrt", new MathFunction(Math.Sqrt)));
			pool.Add(new Function("exp", new MathFunction(Math.Exp)));
			pool.Add(new Function("log", new MathFunction(Math.Log)));
			pool.Add(new Function("log10", new MathFunction(Math.Log10)));
			return pool;
		}

		private int IndexOf(string label)
		{
			return objects.FindIndex(x => string.Equals(x.Label, label, StringComparison.Ordinal));
		}

		/// <summary>
		/// Filters without going through Add, so a macro keeps the scope it was added to.
		/// </summary>
		private IdentifiableScriptObjectPool Select(Predicate<IdentifiableScriptObject> match)
		{
			IdentifiableScriptObjectPool result = new IdentifiableScriptObjectPool((parent == null) ? null : parent.Select(match));
			result.objects.AddRange(objects.FindAll(match));
			return result;
		}
	}
}
