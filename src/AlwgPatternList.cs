namespace Agilent.B1500.Test.Methods
{
	using System;
	using System.Collections;
	using System.Xml.Serialization;
	using Agilent.B1500.InterOpModels;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Agilent.B1500.Transport;

	/// <summary>
	/// Waveform patterns in the order added, looked up by name regardless of case; no two patterns
	/// share a name.
	/// </summary>
	[Serializable]
	public class AlwgPatternList : AutoMarshalByRefObject, IAlwgPatternList, ICloneable, IPackable
	{
		#region Member variables
		private ArrayList patterns;
		private AlwgDataTransportTraits.Pattern transportTraits;
		#endregion

		#region Constructors
		public AlwgPatternList()
		{
			patterns = new ArrayList();
		}

		/// <summary>
		/// Clones every pattern, so the copy shares no pattern with the source. Transport traits
		/// are not copied and are created again on first use.
		/// </summary>
		private AlwgPatternList(AlwgPatternList src)
		{
			patterns = new ArrayList();
			foreach (AlwgPattern pattern in src.patterns)
			{
				patterns.Add(pattern.Clone());
			}
		}
		#endregion

		#region IAlwgPatternList members
		public int Count
		{
			get { return patterns.Count; }
		}

		[XmlIgnore]
		IAlwgPattern IAlwgPatternList.this[string name]
		{
			get { return this[name]; }
		}

		/// <summary>
		/// An unknown name throws ArgumentOutOfRangeException, as an unknown channel does in the
		/// sequence list.
		/// </summary>
		[XmlIgnore]
		public AlwgPattern this[string name]
		{
			get
			{
				int index = IndexOf(name);
				if (index < 0)
				{
					throw new ArgumentOutOfRangeException();
				}
				return (AlwgPattern)patterns[index];
			}
		}

		public bool Contains(string name)
		{
			return IndexOf(name) >= 0;
		}
		#endregion

		#region Public Methods
		public void Add(AlwgPattern pattern)
		{
			Throw.ForNull(pattern);
			if (Contains(pattern.Name))
			{
				throw new DuplicateNameException(pattern.Name);
			}
			patterns.Add(pattern);
		}

		[XmlIgnore]
		public AlwgDataTransportTraits.Pattern TransportTraits
		{
			get
			{
				if (transportTraits == null)
				{
					transportTraits = new AlwgDataTransportTraits().PatternTraits;
				}
				return transportTraits;
			}
			set { transportTraits = value; }
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Names are lowercased on both sides, as AlwgData does when it looks patterns up.
		/// </summary>
		private int IndexOf(string name)
		{
			Throw.ForNull(name);

			string key = name.ToLower();
			for (int index = 0; index < patterns.Count; index++)
			{
				if (((AlwgPattern)patterns[index]).Name.ToLower() == key)
				{
					return index;
				}
			}
			return -1;
		}
		#endregion

		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			return patterns.GetEnumerator();
		}
		#endregion

		#region ICloneable Members
		public object Clone()
		{
			return new AlwgPatternList(this);
		}
		#endregion

		#region IPackable Members
		public void Pack(IParameterPack package)
		{
			Throw.ForNullArgs(package);

			// Pattern i packs at index i under the list's traits.
			for (int index = 0; index < patterns.Count; index++)
			{
				AlwgPattern pattern = (AlwgPattern)patterns[index];
				pattern.TransportTraits = TransportTraits;
				pattern.Pack(package, index);
			}
		}

		/// <summary>
		/// Replaces the content with the patterns found in the package; a pattern missing its name
		/// or with unreadable shape data is left out, and a duplicate name throws.
		/// </summary>
		public void Unpack(IParameterPack package)
		{
			Throw.ForNullArgs(package);

			patterns = new ArrayList();
			int[] positions = package.Parameters.IndicesOf(TransportTraits.Name);
			foreach (int position in positions)
			{
				AlwgPattern pattern = new AlwgPattern();
				pattern.TransportTraits = TransportTraits;
				pattern.Unpack(package, package.Parameters[position].Index);
				if (pattern.IsValid())
				{
					Add(pattern);
				}
			}
		}
		#endregion
	}
}
