/*
 * A scripting scope. It holds a pool of identifiable script objects and parses or evaluates script
 * text into typed results: data type, numeric vector, numeric, string, descriptor or waveform
 * data. It fills caller-supplied descriptor sets with its scalars, vectors, functions, constants
 * and variables. It registers constants, variables and function macros, and looks them up by
 * identifier. Nested scopes come from CreateInnerScopeContext, optionally over a supplied pool.
 * The delegate type hands out a context on request.
 */
namespace Agilent.B1500.Test.Methods
{
    using Scripting;
	using DataModels;
	using ServiceInterface;
    public interface IScriptContext
    {
        IdentifiableScriptObjectPool Pool { get; }
        IScriptContext CreateInnerScopeContext();
        IScriptContext CreateInnerScopeContext(IdentifiableScriptObjectPool inner);
        void AnalyzeReference(string script, DatumDescriptorSet targets, DatumDescriptorSet results);
        Expression Parse(string script);
        ScriptDataType EvaluateAsScriptDataType(string script);
        IQualifiedDoubleVectorCollection EvaluateAsNumericVector(string script);
        IQualifiedDouble EvaluateAsNumeric(string script);
        string EvaluateAsString(string script);
        IDescriptor EvaluateAsDescriptor(string script);
        IAlwgData EvaluateAsAlwgData(string script);
        void CollectScalars(DatumDescriptorSet collection);
        void CollectVectors(DatumDescriptorSet collection);
        void CollectFunctions(DatumDescriptorSet collection);
        void CollectConstants(DatumDescriptorSet collection);
        void CollectVariables(DatumDescriptorSet collection);
        void Add(Constant constant);
        void Add(Variable variable);
        void Add(FunctionMacro macro);
        IdentifiableScriptObject LookUp(string ident);
        Constant LookUpConstant(string ident);
        Constant LookUpScalarConstant(string ident);
        Constant LookUpVectorConstant(string ident);
        Variable LookUpVariable(string ident);
        Variable LookUpScalarVariable(string ident);
        Variable LookUpVectorVariable(string ident);
    }
    public delegate IScriptContext ScriptContextQuery();
}
