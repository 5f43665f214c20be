/*
 * Guards that check an argument through Throw and return it, so a check can sit inside an
 * expression; ContainedIn returns the item's index in the set.
 */
namespace Agilent.B1500.Test.Methods
{
    using Library;
	using DataModels;
    internal class Verify
    {
        public static ModuleBinding Bindable(ModuleBinding binding)
        {
            // ForNotBindable repeats this null check.
            Throw.ForNull(binding);
            Throw.ForNotBindable(binding);
            return binding;
        }
        public static TestSetup NotNull(TestSetup setup)
        {
            Throw.ForNull(setup);
            return setup;
        }
        public static System.ICloneable NotNull(System.ICloneable x)
        {
            Throw.ForNull(x);
            return x;
        }
        public static object NotNull(object x)
        {
            Throw.ForNull(x);
            return x;
        }
        public static int ContainedIn(IDescriptorSet set, IDescriptor item)
        {
            Throw.ForNotContainedIn(set, item);
            // Membership was already checked, so this index comes from an item known to be in the
            // set.
            return set.IndexOf(item);
        }
    }
}
