/*
 * Holds a list of named waveform patterns and a table of pattern sequences that points into it,
 * and moves both to and from a parameter package. The default constructor builds the sequence list
 * over the empty pattern list, gives it a default pattern and calls AddColumn(1). Cloning copies
 * the pattern list first and builds the sequence copy against that new list. Pack writes only the
 * patterns that some sequence uses, then the sequences. Unpack reads patterns into the existing
 * list before the sequences. Both use key prefixes from one shared traits object, and Export and
 * Import wrap them in a test setup package.
 */
namespace Agilent.B1500.Test.Methods
{
	using System;
	using System.Xml.Serialization;
	using Agilent.B1500.InterOpModels;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Agilent.B1500.Transport;
	using Agilent.B1500.Transport.ServiceInterface;

	[Serializable]
	public class AlwgData : AutoMarshalByRefObject, IAlwgData, ICloneable, IPackable, IPackableItem
	{
		#region Member variables
		const string PACKAGE_SETUP_NAME = "AlwgData";

		AlwgPatternList patternList;
		AlwgPatternSequenceList sequenceList;
		AlwgDataTransportTraits transportTraits;
		#endregion

		#region Constructor
		public AlwgData()
		{
			AlwgPattern pattern = new AlwgDefaultPattern();
			patternList = new AlwgPatternList();
			sequenceList = new AlwgPatternSequenceList(patternList, pattern);
			sequenceList.AddColumn(1);
		}

		AlwgData(AlwgData src)
		{
			patternList = (AlwgPatternList)src.patternList.Clone();
			// The sequence clone is handed the freshly cloned pattern list, which is why the
			// pattern list must be cloned first. The traits field is not copied, so the clone
			// creates default, unindexed traits on first use.
			sequenceList = src.sequenceList.Clone(patternList);
		}
		#endregion

		#region Property
		[XmlIgnore()]
		public IAlwgPatternList PatternList
		{
			get
			{
				return patternList;
			}
		}
		[XmlIgnore()]
		public IAlwgPatternSequenceList PatternSequenceList
		{
			get
			{
				return sequenceList;
			}
		}
		[XmlIgnore()]
		public AlwgDataTransportTraits TransportTraits
		{
			get
			{
				// Created lazily with no prefix and index -1, so an instance that was never given
				// traits packs under the scope "Alwg.".
				if (transportTraits == null)
				{
					transportTraits = new AlwgDataTransportTraits();
				}

				return transportTraits;
			}
			set
			{
				transportTraits = value;
			}
		}
		#endregion

		#region Private Method
		/// <summary>
		/// Collects the lowercased names of every non-default pattern referenced in any sequence.
		/// It then walks patternList in its own order and keeps only the entries whose lowercased
		/// name is in that set. Example: if the list holds A, B, C and the sequences use b and a,
		/// the result is A, B, and C is not packed.
		/// </summary>
		AlwgPatternList CreatePatternListForPack()
		{
			AlwgPatternList patternListToPack = new AlwgPatternList();

			System.Collections.Hashtable patternNameTable = new System.Collections.Hashtable();
			for (int i = 0; i < sequenceList.Count; i++)
			{
				IAlwgPatternSequence patternSequence = sequenceList[i];
				for (int j = 0; j < patternSequence.Length; j++)
				{
					IAlwgPattern pattern = patternSequence[j];
					if (!(pattern is AlwgDefaultPattern))
					{
						// The Hashtable acts as a set, so a pattern used in many cells is recorded
						// once.
						patternNameTable[pattern.Name.ToLower()] = true;
					}
				}
			}

			foreach (IAlwgPattern pattern in patternList)
			{
				string patternName = pattern.Name.ToLower();
				if (patternNameTable.ContainsKey(patternName))
				{
					patternListToPack.Add(patternList[patternName]);
				}
			}

			return patternListToPack;
		}
		#endregion

		#region ICloneable Members
		public object Clone()
		{
			return new AlwgData(this);
		}
		#endregion

		#region IPackable implementation
		public void Pack(IParameterPack package)
		{
			Throw.ForNullArgs(package);

			AlwgPatternList packPatternList = CreatePatternListForPack();
			// Both lists get keys from the same traits object, so pattern keys nest under the same
			// scope, for example "Alwg.Pattern." or "Alwg3.Pattern." when Index is 3.
			packPatternList.TransportTraits = this.TransportTraits.PatternTraits;
			packPatternList.Pack(package);

			sequenceList.TransportTraits = this.TransportTraits;
			sequenceList.Pack(package);
		}
		public void Unpack(IParameterPack package)
		{
			Throw.ForNullArgs(package);

			// Patterns are read into the same patternList instance the sequence list was built
			// over, and before the sequences are read.
			patternList.TransportTraits = this.TransportTraits.PatternTraits;
			patternList.Unpack(package);

			sequenceList.TransportTraits = this.TransportTraits;
			sequenceList.Unpack(package);
		}
		#endregion

		#region IPackableItem Implementation
		public void Pack(IParameterPack package, int index)
		{
			// Setting Index changes the scope from "Alwg." to "Alwg<index>.". The value stays on
			// the instance, so a later Pack without an index reuses it.
			this.TransportTraits.Index = index;
			Pack(package);
		}
		public void Unpack(IParameterPack package, int index)
		{
			this.TransportTraits.Index = index;
			Unpack(package);
		}
		#endregion

		#region IAlwgData Members

		public PackageTransporter Export()
		{
			PrimitiveTestSetup primitiveSetup = new PrimitiveTestSetup(AlwgData.PACKAGE_SETUP_NAME);
			Pack(primitiveSetup.CreateTestParameterPack());
			global::Agilent.B1500.Transport.TestSetup testSetup = new global::Agilent.B1500.Transport.TestSetup(AlwgData.PACKAGE_SETUP_NAME, primitiveSetup);
			TestSetupPackage testSetupPackage = new TestSetupPackage(testSetup);
			return testSetupPackage.CreateTransporter();
		}

		public void Import(PackageTransporter transporter)
		{
			TestSetupPackage testSetupPackage = new TestSetupPackage(transporter);
			global::Agilent.B1500.Transport.TestSetup testSetup = testSetupPackage.TestSetup;
			PrimitiveTestSetup primitiveSetup = null;
			// GetSetup fills primitiveSetup by reference. If nothing comes back, nothing is
			// unpacked and the current contents stay as they are.
			testSetup.GetSetup(ref primitiveSetup);
			if (primitiveSetup != null)
			{
				Unpack(primitiveSetup.CreateTestParameterPack());
			}
		}

		object IAlwgData.Export()
		{
			// Resets the traits so the exported package always uses the unindexed scope "Alwg.",
			// whatever index an earlier indexed Pack left behind.
			transportTraits = new AlwgDataTransportTraits();
			return Export();
		}

		void IAlwgData.Import(
			object transporter
			)
		{
			// Resets to default traits for the same reason as Export, so import reads keys under
			// "Alwg.".
			transportTraits = new AlwgDataTransportTraits();
			Import((PackageTransporter)transporter);
		}

		#endregion
	}
}
