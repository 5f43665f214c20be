/*
 * Evaluates script text against a pool of named script objects. A single ExpressionParser parses
 * each script using the pool for names, and the typed EvaluateAs helpers cast the result, throwing
 * a script-specific exception when it does not fit. Pools chain through Parent, and Collect walks
 * that chain to list names. The default constructor starts from a new pool built around the
 * built-in objects, and Add places objects in this context's pool.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.DataModels;
using Agilent.B1500.Library;
using Agilent.B1500.Nls;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Script context.
	/// </summary>
	public class ScriptContext : IScriptContext
	{
		#region Construction
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ScriptContext()
			: this(CreatePoolWithBuiltins())
		{ }

		/// <summary>
		/// Constructor with pool.
		/// </summary>
		public ScriptContext(IdentifiableScriptObjectPool pool)
		{
			Throw.ForNull(pool);
			this.pool = pool;
			parser = new ExpressionParser();
		}
		#endregion Construction

		#region External interface
		public IdentifiableScriptObjectPool Pool
		{
			get { return pool; }
		}
		#endregion External interface

		#region IScriptContext
		public IScriptContext CreateInnerScopeContext()
		{
			return CreateInnerScopeContext(new IdentifiableScriptObjectPool());
		}
		/// <summary>
		/// The given pool is modified, not copied: its Parent is set to this context's pool, so the
		/// returned context's pool chains to this one.
		/// </summary>
		public IScriptContext CreateInnerScopeContext(IdentifiableScriptObjectPool inner)
		{
			Throw.ForNull(inner);
			inner.Parent = pool;
			return new ScriptContext(inner);
		}

		public void AnalyzeReference(string script, DatumDescriptorSet targets, DatumDescriptorSet results)
		{
			Throw.ForNullArgs(script, targets, results);
			// A null parse result becomes InvalidOperationException before any target is tested.
			Expression expression = parser.Parse(script, pool);
			if (expression == null)
			{
				throw new InvalidOperationException();
			}
			// Adds each target whose name resolves in the pool and occurs in the parsed
			// expression, skipping ones already in results. For example, with targets a and c and
			// a script using only a, just a is added.
			for (int i = 0; i < targets.Count; i++)
			{
				IdentifiableScriptObject obj = pool.QueryObject(targets[i].Name);
				if (obj != null && expression.Contains(obj)
					&& results.IndexOf(targets[i]) < 0)
				{
					results.Add(targets[i]);
				}
			}
		}

		public Expression Parse(string script)
		{
			return parser.Parse(script, pool);
		}

		public ScriptDataType EvaluateAsScriptDataType(string script)
		{
			Throw.ForNull(script);
			// Uses DoTypedEvaluation and returns a ScriptDataType, whereas the EvaluateAs helpers
			// use DoEvaluation and cast the plain object.
			return parser.Parse(script, pool).DoTypedEvaluation();
		}

		public IQualifiedDoubleVectorCollection EvaluateAsNumericVector(string script)
		{
			Throw.ForNull(script);
			// The as-cast gives null both for a null result and for a wrong type, so either case
			// throws. The following helpers repeat this pattern with their own exception types.
			IQualifiedDoubleVectorCollection result = Evaluate(script) as IQualifiedDoubleVectorCollection;
			if (result == null)
			{
				throw new NonNumericVectorScriptException(script);
			}
			return result;
		}

		public IQualifiedDouble EvaluateAsNumeric(string script)
		{
			Throw.ForNull(script);
			IQualifiedDouble result = Evaluate(script) as IQualifiedDouble;
			if (result == null)
			{
				throw new NonNumericScriptException(script);
			}
			return result;
		}

		public string EvaluateAsString(string script)
		{
			Throw.ForNull(script);
			string result = Evaluate(script) as string;
			if (result == null)
			{
				throw new NonStringScriptException(script);
			}
			return result;
		}

		public IDescriptor EvaluateAsDescriptor(string script)
		{
			Throw.ForNull(script);
			IDescriptor result = Evaluate(script) as IDescriptor;
			if (result == null)
			{
				throw new NonDescriptorScriptException(script);
			}
			return result;
		}

		public IAlwgData EvaluateAsAlwgData(string script)
		{
			Throw.ForNull(script);
			IAlwgData result = Evaluate(script) as IAlwgData;
			if (result == null)
			{
				throw new NonAlwgDataScriptException(script);
			}
			return result;
		}

		public void CollectScalars(DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			// Keeps only variables whose typed evaluation type is NumericType; CollectVectors does
			// the same for VectorDataType.
			IdentifiableScriptObjectPool targetScope = pool.QueryObjectsByIDAndTypedEvaluationType(typeof(Variable), typeof(NumericType));
			Collect(targetScope, collection);
		}

		public void CollectVectors(DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			IdentifiableScriptObjectPool targetScope = pool.QueryObjectsByIDAndTypedEvaluationType(typeof(Variable), typeof(VectorDataType));
			Collect(targetScope, collection);
		}

		public void CollectFunctions(DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			IdentifiableScriptObjectPool targetScope = pool.QueryObjectsByIDType(typeof(IFunction));
			Collect(targetScope, collection);
		}

		public void CollectConstants(DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			IdentifiableScriptObjectPool targetScope = pool.QueryObjectsByIDType(typeof(Constant));
			Collect(targetScope, collection);
		}

		public void CollectVariables(DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			IdentifiableScriptObjectPool targetScope = pool.QueryObjectsByIDType(typeof(Variable));
			Collect(targetScope, collection);
		}

		public void Add(Constant constant)
		{
			Throw.ForNull(constant);
			pool.Add(constant);
		}

		public void Add(Variable variable)
		{
			Throw.ForNull(variable);
			pool.Add(variable);
		}

		public void Add(FunctionMacro macro)
		{
			Throw.ForNull(macro);
			pool.Add(macro);
		}

		public IdentifiableScriptObject LookUp(string ident)
		{
			return pool.QueryObject(ident);
		}

		public Constant LookUpConstant(string ident)
		{
			return (pool.QueryObject(ident) as Constant);
		}

		public Constant LookUpScalarConstant(string ident)
		{
			Constant constant = (pool.QueryObject(ident) as Constant);
			// Returns null instead of throwing when the name is missing, is not a Constant, or is
			// not numeric.
			return (constant != null && constant.IsTypedEvaluationType(typeof(NumericType))) ? constant : null;
		}

		public Constant LookUpVectorConstant(string ident)
		{
			Constant constant = (pool.QueryObject(ident) as Constant);
			return (constant != null && constant.IsTypedEvaluationType(typeof(VectorDataType))) ? constant : null;
		}

		public Variable LookUpVariable(string ident)
		{
			return (pool.QueryObject(ident) as Variable);
		}

		public Variable LookUpScalarVariable(string ident)
		{
			Variable variable = (pool.QueryObject(ident) as Variable);
			return (variable != null && variable.IsTypedEvaluationType(typeof(NumericType))) ? variable : null;
		}

		public Variable LookUpVectorVariable(string ident)
		{
			Variable variable = (pool.QueryObject(ident) as Variable);
			return (variable != null && variable.IsTypedEvaluationType(typeof(VectorDataType))) ? variable : null;
		}
		#endregion IScriptContext

		#region Static methods
		public static IdentifiableScriptObjectPool CreatePoolWithBuiltins()
		{
			// Each call constructs a new pool object, so contexts made by the default constructor
			// do not share one.
			return new IdentifiableScriptObjectPool(IdentifiableScriptObjectPool.CreateBuiltinScriptObjectPool());
		}
		#endregion Static methods

		#region Implementation
		private object Evaluate(string script)
		{
			// Parse runs on each call here, and the untyped result is returned for the caller to
			// cast.
			return parser.Parse(script, pool).DoEvaluation();
		}

		private void Collect(IdentifiableScriptObjectPool scope, DatumDescriptorSet collection)
		{
			// Walks from the given scope up through each Parent, adding one descriptor per object
			// label unless IndexOf already finds an equal one in the collection, which may hold
			// entries from earlier calls.
			for (; scope != null; scope = scope.Parent)
			{
				for (int i = 0; i < scope.Count; i++)
				{
					DatumDescriptor elem = new DatumDescriptor(scope[i].Label);
					if (collection.IndexOf(elem) < 0)
					{
						collection.Add(elem);
					}
				}
			}
		}
		#endregion Implementation

		#region Data
		private IdentifiableScriptObjectPool pool;
		private ExpressionParser parser;
		#endregion Data
	}
}
