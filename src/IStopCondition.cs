/*
 * Contracts for a stop condition that decides by reading values looked up by datum descriptor.
 */
namespace Agilent.B1500.Test.Methods
{
	using DataModels;

    public interface IStopCondition
    {
        bool Evaluate(IStopConditionData data);
    }

    public interface IStopConditionData
    {
        IQualifiedDouble Lookup(IDatumDescriptor datum);
    }
}
