/*
 * Checks the data store step: its provider creates the step and recognizes its type, its flag
 * shows in the line string and survives Export, Import and Clone, and Import refuses null data or
 * data that is not a setup.
 */
using System;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Transport;
using Xunit;

namespace Agilent.B1500.Test.Methods.Tests
{
	public class DataControlPluginTests
	{
		private class Derived : DataControlPlugin
		{
		}

		[Fact]
		public void StoringSwitchedOnTravelsToAnotherStep()
		{
			IPluginProvider provider = new DataControlPluginProvider();
			DataControlPlugin step = (DataControlPlugin)provider.CreatePlugin();
			Assert.Equal("Data Store: OFF", step.GetLineString());
			Assert.Equal(32, provider.Icon.Image.Width);
			// Derived types count as the provider's own.
			Assert.True(provider.IsPluginProvider(step) && provider.IsPluginProvider(new Derived()));
			Assert.False(provider.IsPluginProvider(new DataSetupPlugin()));

			// Clearing Volatilized is what the line string reports as ON.
			step.Volatilized = false;
			PluginData package = step.Export();
			Assert.Equal(provider.Keyword, package.Name);
			IDataControlPlugin copy = (IDataControlPlugin)provider.CreatePlugin();
			copy.Import(package);
			Assert.Equal("Data Store: ON", copy.GetLineString());
			Assert.Equal("Data Store: ON", ((IDataControlPlugin)step.Clone()).GetLineString());

			step.Save();
			// Save marks the step optional.
			Assert.True((step.Properties & ModuleProperties.Optional) != 0);
		}

		[Fact]
		public void ImportRejectsForeignPackagesAndKeepsAbsentFlag()
		{
			DataControlPlugin step = new DataControlPlugin(false);
			Assert.Throws<ArgumentNullException>(() => step.Import(null));
			Assert.Throws<ArgumentException>(() => step.Import(new PluginData("Data Store Control", "Volatilized")));
			step.Import(new PluginData("Data Store Control", new GenericSetup("Data Store Control")));
			// A setup that lacks the flag's parameter leaves the flag as it was.
			Assert.False(step.Volatilized);
		}
	}
}
