namespace Agilent.B1500.Test.Methods
{
	using System.Collections;
	using System.Xml.Serialization;

	using DataModels = Agilent.B1500.DataModels;

	using ObjectModels = Agilent.B1500.ObjectModels;
	using Transport = Agilent.B1500.Transport;
	using IFace = Agilent.B1500.Test.Methods.ServiceInterface;

	/// <summary>
	/// Defines a table of outputs.
	/// </summary>
	[XmlRoot("TabularOutputDefinition", Namespace = "Agilent.B1500.Test.Methods")]
	public class TabularOutputDefinition : ObjectModels.VolatileObject, IFace.ITabularOutputDefinition
	{
		private const int maxCount = 20;
		private DataModels.DatumDescriptorSet data;
		private ArrayList items;

		/// <summary>
		/// Initializes a new instance of the <c>TabularOutputDefinition</c> class.
		/// </summary>
		public TabularOutputDefinition()
		{
			this.data = new DataModels.DatumDescriptorSet();
			this.items = new ArrayList();
		}

		/// <summary>
		/// Initializes a new instance of the <c>TabularOutputDefinition</c> class.
		/// </summary>
		/// <param name="data">Set of descriptors.</param>
		public TabularOutputDefinition(DataModels.DatumDescriptorSet data)
		{
			Throw.ForNull(data);
			this.data = data;
			this.items = new ArrayList();
		}

		/// <summary>
		/// Initializes a new instance of the <c>TabularOutputDefinition</c> class.
		/// </summary>
		/// <param name="x">Object to duplicate.</param>
		protected TabularOutputDefinition(TabularOutputDefinition x)
		{
			this.data = x.data;
			this.items = new ArrayList(x.CloneItems());
		}

		/// <summary>
		/// Gets or sets array of items.
		/// </summary>
		public DatumDefinition[] Items
		{
			get
			{
				return (DatumDefinition[])this.items.ToArray(typeof(DatumDefinition));
			}
			set
			{
				Throw.ForNullItem(value);
				this.items.Clear();
				this.items.AddRange(value);
			}
		}

		/// <summary>
		/// Gets count of the items.
		/// </summary>
		public int Count
		{
			get
			{
				return this.items.Count;
			}
		}

		/// <summary>
		/// Gets maximum count of the items.
		/// </summary>
		public int MaxCount
		{
			get
			{
				return this.MaxColumnCount;
			}
		}

		/// <summary>
		/// Gets or sets set of descriptors.
		/// </summary>
		/// <remarks>Get is set of all.</remarks>
		[XmlIgnore]
		public DataModels.DatumDescriptorSet Data
		{
			get
			{
				return this.data;
			}
			set
			{
				Throw.ForNull(value);
				this.data = value;
				foreach (DatumDefinition item in this.items)
				{
					item.Data = this.data;
				}
			}
		}

		[XmlIgnore]
		IFace.IDatumDefinition IFace.ITabularOutputDefinition.this[int index]
		{
			get
			{
				return this[index];
			}
		}

		/// <summary>
		/// Gets a registered item correspond to index.
		/// </summary>
		/// <param name="index">Index at which an item is registered.</param>
		/// <returns>Datum definition.</returns>
		public DatumDefinition this[int index]
		{
			get
			{
				return (DatumDefinition)this.items[index];
			}
		}

		/// <summary>
		/// Gets an integer value indicating available columns.
		/// </summary>
		protected int MaxColumnCount
		{
			get
			{
				if (this.data.Count == 0)
				{
					return this.items.Count;
				}
				else
				{
					return maxCount;
				}
			}
		}

		/// <summary>
		/// Returns another instance, duplicating the content.
		/// </summary>
		/// <returns>Duplicated instance.</returns>
		public override object Clone()
		{
			return new TabularOutputDefinition(this);
		}

		/// <summary>
		/// Gets the index of the specified item.
		/// </summary>
		/// <param name="item">Item to look for.</param>
		/// <returns>Index at which the specified item is registered. -1 means not found.</returns>
		public int IndexOf(IFace.IDatumDefinition item)
		{
			return this.items.IndexOf(item);
		}

		IFace.IDatumDefinition IFace.ITabularOutputDefinition.Add()
		{
			return this.Add();
		}

		/// <summary>
		/// Register a new item at the end of the collection.
		/// </summary>
		/// <returns>Datum definition.</returns>
		public DatumDefinition Add()
		{
			if (this.items.Count >= this.MaxColumnCount)
			{
				throw new System.InvalidOperationException();
			}
			DatumDefinition pair = new DatumDefinition(this.data[0], this.data);
			this.items.Add(pair);
			return pair;
		}

		/// <summary>
		/// Register a new item at the end of the collection.
		/// </summary>
		/// <param name="item">Datum definition.</param>
		public void Add(DatumDefinition item)
		{
			if (this.items.Count >= this.MaxColumnCount)
			{
				throw new System.InvalidOperationException();
			}
			Throw.ForNull(item);
			this.items.Add(item);
		}

		/// <summary>
		/// Moves the index of the specified item with some amount of steps.
		/// </summary>
		/// <param name="item">Item to move.</param>
		/// <param name="step">Amount of the steps to move.</param>
		/// <returns>Target index.</returns>
		/// <remarks>Positive <c>step</c> means that the index move to larger direction. Negative <c>step</c> means that the index move to smaller direction. That is, positive <c>step</c> brings the item to back, while negative <c>step</c> brings front.</remarks>
		public int Move(IFace.IDatumDefinition item, int step)
		{
			int index = this.items.IndexOf(item);
			if (index < 0)
			{
				throw new System.ArgumentException();
			}
			int target = this.CirculateIndex(index + step);
			this.items.RemoveAt(index);
			this.items.Insert(target, item);
			return target;
		}

		/// <summary>
		/// Removes the specified item.
		/// </summary>
		/// <param name="item">Item to remove.</param>
		public void Remove(IFace.IDatumDefinition item)
		{
			this.items.Remove(item);
		}

		/// <summary>
		/// Collects data items.
		/// </summary>
		/// <param name="collection">Collection of the items.</param>
		public void CollectData(DataModels.DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			foreach (DatumDefinition item in this.items)
			{
				if (false == collection.Contains(item.Datum))
				{
					collection.Add(item.Datum);
				}
			}
		}

		/// <summary>
		/// Packs data into a parameter package with an output catalog.
		/// </summary>
		/// <param name="catalog">Output catalog to be used.</param>
		/// <param name="package">Parameter package to pack data.</param>
		public void Pack(TransportTraits.Output.ITabular catalog, Transport.IParameterPack package)
		{
			Throw.ForNullArgs(catalog, package);
			for (int index = 0; index < this.items.Count; index += 1)
			{
				DatumDefinition datum = (DatumDefinition)this.items[index];
				package.AddParameter(catalog.Data, index, datum.Datum.Name);
			}
		}

		/// <summary>
		/// Unpacks data from a parameter package with an output catalog.
		/// </summary>
		/// <param name="catalog">Output catalog to be used.</param>
		/// <param name="package">Parameter package to unpack data.</param>
		public void Unpack(TransportTraits.Output.ITabular catalog, Transport.IParameterPack package)
		{
			Throw.ForNullArgs(catalog, package);
			this.items.Clear();
			int[] indices = package.Parameters.IndicesOf(catalog.Data);
			for (int index = 0; index < indices.Length; index += 1)
			{
				string name = null;
				package.Parameters[indices[index]].GetValue(ref name);
				DatumDefinition pair = new DatumDefinition();
				pair.Datum = new DataModels.DatumDescriptor(name);
				this.items.Add(pair);
			}
		}

		private DatumDefinition[] CloneItems()
		{
			DatumDefinition[] clone = new DatumDefinition[this.items.Count];
			for (int index = 0; index < clone.Length; index += 1)
			{
				clone[index] = (this.items[index] as DatumDefinition).Clone() as DatumDefinition;
			}
			return clone;
		}

		private int CirculateIndex(int index)
		{
			index %= this.items.Count;
			if (index >= 0)
			{
				return index;
			}
			else
			{
				return this.items.Count + index;
			}
		}
	}
}
