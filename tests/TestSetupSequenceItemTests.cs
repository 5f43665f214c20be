/*
 * Tests for TestSetupSequenceItem covering key trimming with fallback to the profile name, the
 * setup snapshot the item holds, the rules that Copy and Rename keep, and provider binding checks
 * that keep or drop the cached setup.
 */
namespace Agilent.B1500.Test.Methods.Tests
{
	using System;
	using Agilent.B1500.Library.ServiceInterface;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Xunit;

	public class TestSetupSequenceItemTests
	{
		[Fact]
		public void ItemOverCallersSetupCopiesAndRenames()
		{
			SampleTestSetup setup = new SampleTestSetup("IdVg") { Value = "v" };
			// The key " K " is trimmed to "K", and a null key falls back to the setup's profile
			// name.
			TestSetupSequenceItem item = new TestSetupSequenceItem(setup, true, " K ", 3);
			Assert.Equal("K", item.Key);
			item.Key = null;
			Assert.Equal("IdVg", item.Key);
			// A change to the setup after the item is built does not show up after WarmUp, because
			// the item keeps the state the setup had when the item was made.
			setup.Value = "late";
			item.WarmUp();
			Assert.Equal("v", ((SampleTestSetup)item.Setup).Value);
			Assert.Same(item.Setup, item.Setup);
			// Setup returns one cached instance, while each RecallSetup call gives a new one.
			Assert.NotSame(item.RecallSetup(), item.RecallSetup());
			// Copy trims the name, sets Subjected to false and TestRepeatCount to 1, and leaves
			// the source item's profile as it was.
			TestSetupSequenceItem copy = item.Copy(" Copy ");
			Assert.Equal("Copy", copy.Key);
			Assert.Equal("Copy", copy.Setup.Profile.Name);
			Assert.False(copy.Subjected);
			Assert.Equal(1, copy.TestRepeatCount);
			Assert.Equal("IdVg", item.Profile.Name);
			item.Rename(" IdVg2 ");
			Assert.Equal("IdVg2", item.Key);
			Assert.Equal("IdVg2", item.Setup.Profile.Name);
			Assert.Equal("IdVg2", item.RecallSetup().Profile.Name);
			Assert.True(item.Properties.HasFlag(ModuleProperties.Actual));
			// A successful Rename sets the last write time; the failed renames below leave it at
			// default.
			Assert.NotEqual(default(DateTime), item.GetLastWriteTime());
			TestSetupSequenceItem empty = new TestSetupSequenceItem();
			Assert.IsType<NullTestSetupProfile>(empty.Profile);
			Assert.IsType<NullTestSetup>(empty.Setup);
		}

		[Fact]
		public void BadNamesLeaveItemAsItWas()
		{
			TestSetupSequenceItem item = new TestSetupSequenceItem(new SampleTestSetup("A"));
			TestSetupProvider.Binding binding = item.ProviderBinding;
			Assert.Throws<InvalidTestSetupNameException>(() => item.Rename("  "));
			// The limit is 200 characters after trimming: 201 is rejected, and 200 with padding
			// around them is accepted.
			Assert.Throws<TooLongTestSetupNameException>(() => item.Rename(new string('x', 201)));
			Assert.Throws<ArgumentNullException>(() => item.Rename(null));
			Assert.Throws<InvalidTestSetupNameException>(() => item.Copy(" "));
			Assert.Same(binding, item.ProviderBinding);
			Assert.Equal("A", item.Setup.Profile.Name);
			Assert.Equal(default(DateTime), item.GetLastWriteTime());
			item.Rename(" " + new string('x', 200) + " ");
			Assert.Equal(200, item.Key.Length);
		}

		[Fact]
		public void ProviderBindingMustBindAndDropsCache()
		{
			TestSetupSequenceItem item = new TestSetupSequenceItem(new SampleTestSetup("A"));
			TestSetup cached = item.Setup;
			// A null binding throws ArgumentNullException and an unbound one throws
			// ArgumentException, and in both cases the cached setup is kept; a valid binding drops
			// the cache, so Setup and Key follow the new provider.
			Assert.Throws<ArgumentNullException>(() => item.ProviderBinding = null);
			Assert.Throws<ArgumentException>(() => item.ProviderBinding = new TestSetupProvider.Binding());
			Assert.Same(cached, item.Setup);
			item.ProviderBinding = new TestSetupProvider.Binding(new TestSetupProvider(new SampleTestSetup("B")));
			Assert.Equal("B", item.Setup.Profile.Name);
			Assert.Equal("B", item.Key);
		}
	}
}
