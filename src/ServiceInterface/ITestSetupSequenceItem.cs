using System;
using System.Collections.Generic;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// One entry of a test sequence: a stored test setup with its run options.
	/// </summary>
	public interface ITestSetupSequenceItem
	{
		/// <summary>
		/// Profile of the held test setup.
		/// </summary>
		ITestSetupProfile Profile { get; }

		/// <summary>
		/// Whether the item is run.
		/// </summary>
		bool Subjected { get; set; }

		/// <summary>
		/// Whether the data of the item is recorded.
		/// </summary>
		bool Recording { get; set; }

		/// <summary>
		/// Password of the item.
		/// </summary>
		string Password { get; set; }

		/// <summary>
		/// Time when the item was last stored.
		/// </summary>
		DateTime GetLastWriteTime();

		/// <summary>
		/// Sizes of the files that hold the item.
		/// </summary>
		List<long> GetFileSize();

		/// <summary>
		/// Sizes of the files that hold the children of the item.
		/// </summary>
		List<long> GetChildrenFileSize();

		/// <summary>
		/// How many times the test is repeated.
		/// </summary>
		int TestRepeatCount { get; set; }

		/// <summary>
		/// Key of the item; the profile name when no key is set.
		/// </summary>
		string Key { get; set; }

		/// <summary>
		/// The held test setup, recalled on first use.
		/// </summary>
		TestSetup Setup { get; }

		/// <summary>
		/// Binding to the provider of the test setup.
		/// </summary>
		TestSetupProvider.Binding ProviderBinding { get; set; }

		/// <summary>
		/// Recalls the test setup ahead of its first use.
		/// </summary>
		void WarmUp();

		/// <summary>
		/// Renames the test setup and stores the item.
		/// </summary>
		void Rename(string value);

		/// <summary>
		/// Makes a new item holding a copy of the test setup under the given name.
		/// </summary>
		TestSetupSequenceItem Copy(string name);

		/// <summary>
		/// Recalls a new copy of the test setup.
		/// </summary>
		TestSetup RecallSetup();
	}
}
