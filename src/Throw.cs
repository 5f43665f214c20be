/*
 * Static argument guards that throw when a value is null, a binding is not bindable or a
 * descriptor is missing from a set; Verify and TestSetupSequenceItem call them before using
 * values.
 */
namespace Agilent.B1500.Test.Methods
{
    using Library;
	using DataModels;
    internal class Throw
    {
        public static void ForNotBindable(ModuleBinding binding)
        {
            ForNull(binding);
            if (!binding.IsBindable)
                throw new System.ArgumentException();
        }
        public static void ForNull(object x)
        {
            if (x == null)
                throw new System.ArgumentNullException();
        }
        /// <summary>
        /// A null args array throws ArgumentNullException, while a null element throws
        /// ArgumentException.
        /// </summary>
        public static void ForNullArgs(params object[] args)
        {
            ForNull(args);
            foreach (object x in args)
                if (x == null)
                    throw new System.ArgumentException();
        }
        /// <summary>
        /// Turns the ArgumentNullException from a null element into ArgumentException, so
        /// ArgumentNullException means the array itself was null.
        /// </summary>
        public static void ForNullItem(System.Array array)
        {
            ForNull(array);
            try
            {
                foreach(object o in array)
                    ForNull(o);
            }
            catch (System.ArgumentNullException)
            {
                throw new System.ArgumentException();
            }
        }
        /// <summary>
        /// Null elements become ArgumentException, the same exception ForNotBindable raises for
        /// unbindable elements.
        /// </summary>
        public static void ForNotBindableItem(ModuleBinding[] array)
        {
            ForNull(array);
            try
            {
                foreach(ModuleBinding binding in array)
                    ForNotBindable(binding);
            }
            catch (System.ArgumentNullException)
            {
                throw new System.ArgumentException();
            }
        }
        public static void ForNotContainedIn(IDescriptorSet set, IDescriptor item)
        {
            // Either argument being null throws before Contains is called.
            if (set == null || item == null)
                throw new System.ArgumentNullException();
            if (!set.Contains(item))
                throw new System.ArgumentException();
        }
    }
}
