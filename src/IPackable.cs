/*
 * Lets an object write itself to, and read itself back from, a parameter pack.
 */
namespace Agilent.B1500.Test.Methods
{
	using Transport;
    public interface IPackable 	{
        void Pack(IParameterPack package);
        void Unpack(IParameterPack package);
    }
}
