/*
 * Holds a test setup through a provider binding and recalls the full setup on first use, caching
 * it. Profile and Key read through the current binding each time. Replacing the binding through
 * ProviderBinding or Rename clears the cache, so the next Setup read recalls from the new
 * provider. Setup, WarmUp, Rename and Copy take a lock on the instance around the cache, so
 * concurrent readers share one recall. When reading through the binding raises
 * NullReferenceException, as with no provider set, null-object substitutes are returned.
 */
using System.Runtime.InteropServices;

namespace Agilent.B1500.Test.Methods
{
	using Library;
	using Library.ServiceInterface;
	using ServiceInterface;
	using Scripting.Program.ServiceInterface;

    [FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile),
    ModificationControl=false)]
    [System.Xml.Serialization.XmlRootAttribute("TestSetupSequenceItem",
    Namespace="Agilent.B1500.Test.Methods")]
    [Guid("ACE28594-718A-49cb-BAAD-752B7162AFCB")]
    public class TestSetupSequenceItem : FunctionModule, ITestSetupSequenceItem
    {
        /// <summary>
        /// Binding to the provider of the stored setup; the parameterless constructor leaves it
        /// null, so GetProfile and GetSetup return null objects until it is set.
        /// </summary>
        private TestSetupProvider.Binding provider;
        private bool subjected;
        private bool recording;
        /// <summary>
        /// Defaults to 1 in the parameterless and two-argument constructors; the four-argument
        /// constructor stores its value as given.
        /// </summary>
        private int testRepeatCount;
        /// <summary>
        /// Trimmed custom key; when empty, Key falls back to the profile name.
        /// </summary>
        private string key;
        /// <summary>
        /// Cache of the recalled setup; null means not yet recalled or invalidated. Read and
        /// written under lock(this), except in the ProviderBinding setter.
        /// </summary>
        private TestSetup setup;
        private string password;
        public TestSetupSequenceItem()
        {
            provider = null;
            subjected = true;
            recording = true;
            testRepeatCount = 1;
            key = string.Empty;
            setup = null;
            password = string.Empty;
        }
        /// <summary>
        /// Passes a null key, which becomes empty, so Key reports the profile name; the repeat
        /// count is 1.
        /// </summary>
        public TestSetupSequenceItem(TestSetup setup, bool subjected) : this(setup, subjected, null, 1) { }
        /// <summary>
        /// Wraps the setup in a new provider and binding but leaves the cache null, so the first
        /// Setup read recalls through the provider instead of returning this argument.
        /// </summary>
        public TestSetupSequenceItem(TestSetup setup, bool subjected, string key, int repeatCount)
        {
            provider = new TestSetupProvider.Binding(new TestSetupProvider(setup));
            this.subjected = subjected;
            this.recording = true;
            this.testRepeatCount = repeatCount;
            this.key = (key == null ? string.Empty : key.Trim());
            this.setup = null;
            this.password = string.Empty;
        }
        /// <summary>
        /// Items built from a setup alone are not subjected.
        /// </summary>
        public TestSetupSequenceItem(TestSetup setup) : this(setup, false) { }
        
        #region [ ITestSetupSequenceItem implementation ]
        [System.Xml.Serialization.XmlIgnore]
        ITestSetupProfile ITestSetupSequenceItem.Profile
        {
            get { return GetProfile(); }
        }
        public TestSetupProfile Profile 
        {
            get { return GetProfile(); }
        }
        public bool Subjected {
            get { return subjected; }
            set { subjected = value; }
        }
        public bool Recording {
            get { return recording; }
            set { recording = value; }
        }
        public string Password { 
            get { return this.password; } 
            set { this.password = value; } 
        }

        System.DateTime ITestSetupSequenceItem.GetLastWriteTime()
        {
           return base.GetLastWriteTime();
        }

        System.Collections.Generic.List<long> ITestSetupSequenceItem.GetFileSize()
        {
            return base.GetFileSize();	
        }

        System.Collections.Generic.List<long> ITestSetupSequenceItem.GetChildrenFileSize()
        {
            return base.GetChildrenFileSize();	
        }

        public int TestRepeatCount {
            get { return testRepeatCount; }
            set { testRepeatCount = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        public string Key {
            // Example: setting "  A1 " stores "A1", which is returned; setting "   " trims to
            // empty, so the profile name is returned.
            get { return (key.Length > 0 ? key : GetProfile().Name); }
            set {
                 key = (value == null ? string.Empty : value.Trim()); 
            }
        }
        public TestSetup Setup {
            // Lazy load: the first read recalls the setup and caches it until the provider is
            // replaced or the item is renamed. Locks as WarmUp and Rename do.
            get { lock (this) { return (setup != null ? setup : setup = GetSetup()); } }
        }
        public TestSetupProvider.Binding ProviderBinding {
            get { return provider; }
            set {
                // Rejects null or unbindable bindings; clearing the cache makes the next Setup
                // read recall from the new provider.
                Throw.ForNotBindable(value);
                provider = value;
                setup = null;
            }
        }
        /// <summary>
        /// Fills the cache ahead of the first Setup read; does nothing when a setup is already
        /// cached.
        /// </summary>
        public void WarmUp()
        {
            lock (this)
            {
                if (setup == null)
                    setup = GetSetup();
            }
        }
        public void Rename(string value)
        {
            Throw.ForNull(value);
            lock (this)
            {
                try
                {
                    (setup != null ? setup : setup = GetSetup()).Profile.Rename(value);
                    provider = new TestSetupProvider.Binding(new TestSetupProvider(setup.PrepareForStoring()));
                }
                finally
                {
                    // Runs even when renaming or rebinding throws, so a setup whose profile was
                    // changed is never served from the cache.
                    setup = null;
                }
                // Reached only when the try block completed, and still inside the lock.
                Save();
            }
        }
        public TestSetupSequenceItem Copy(string name)
        {
            Throw.ForNull(name);
            TestSetup copy;
            TestSetupSequenceItem item;
            lock (this)
            {
                // Renames a clone instead of the cached setup; as a side effect this item's cache
                // gets filled.
                copy = (TestSetup)(setup != null ? setup : setup = GetSetup()).Clone();
                copy.Profile.Rename(name);
                // Uses the one-argument constructor, so the copy is not subjected, repeats once
                // and has an empty key.
                item = new TestSetupSequenceItem(copy.PrepareForStoring());
            }
            return item;
        }
        /// <summary>
        /// Recalls anew on every call, without the cache or the lock.
        /// </summary>
        public TestSetup RecallSetup() { return GetSetup(); }
        #endregion

        protected override void OnSave()
        {
            // Marks the module Actual before the base save runs.
            SetProperty(ModuleProperties.Actual);
            base.OnSave();
        }

        private TestSetupProfile GetProfile()
        {
            // A NullReferenceException, whether from a null provider, a null bound target or
            // inside Profile, yields a NullTestSetupProfile.
            try { return provider.Bound.Profile; }
            catch (System.NullReferenceException) { return new NullTestSetupProfile(); }
        }

        private TestSetup GetSetup()
        {
            // Same fallback as GetProfile, returning a NullTestSetup.
            try { return provider.Bound.Recall(); }
            catch (System.NullReferenceException) { return new NullTestSetup(); }
        }

        #region [ Utility ]
        /// <summary>
        /// Module binding typed to this item; new hides an inherited Binding member. Bound casts
        /// the bound module and throws InvalidCastException if it is another module type.
        /// </summary>
        [System.Xml.Serialization.XmlRootAttribute("Binding",
        Namespace = "Agilent.B1500.Test.Methods.TestSetupSequenceItem")]
        public new class Binding : ModuleBinding, System.ICloneable
        {
            public Binding() : base() { }//NOP
            public Binding(TestSetupSequenceItem target) : base(target) { }
            /// <summary>
            /// Copies only the source's module id.
            /// </summary>
            protected Binding(Binding x) : base(x.ModuleId) { }
            public TestSetupSequenceItem Bound { get { return (TestSetupSequenceItem)FunctionModule; } }
            public virtual Binding Clone() { return new Binding(this); }
            object System.ICloneable.Clone() { return Clone(); }
        }
        #endregion [ Utility ]
    }
}
