/*
 * Contract for a script that evaluates itself against a script context.
 */
namespace Agilent.B1500.Test.Methods
{
	using Scripting;
    public interface IScript
    {
        void Evaluate(IScriptContext context);
    }
}
