/*
 * Contracts for items packed at a given index within a parameter pack; the translatable variant
 * also unpacks with a translation set.
 */
namespace Agilent.B1500.Test.Methods
{
	using Transport;
    public interface IPackableItem
    {
        void Pack(IParameterPack package, int index);
        void Unpack(IParameterPack package, int index);
    }
    public interface ITranslatablePackableItem : IPackableItem
    {
        void Unpack(IParameterPack package, int index, TranslationSet translations);
    }
}
