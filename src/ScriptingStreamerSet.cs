namespace Agilent.B1500.Test.Methods
{
	using DataModels = Agilent.B1500.DataModels;

	/// <summary>
	/// Implements behavior as a set of scripting streamers.
	/// </summary>
	public class ScriptingStreamerSet
	{
		private ScriptingStreamer[] streamers;
		private readonly int rank;
		private readonly int readiness;
		private int count;

		/// <summary>
		/// Initializes a new instance of the <c>ScriptingStreamerSet</c> class.
		/// </summary>
		/// <param name="streamers">Streamers.</param>
		public ScriptingStreamerSet(ScriptingStreamer[] streamers)
		{
			Throw.ForNullItem(streamers);
			this.streamers = streamers;
			this.rank = GetMaxRank(this.streamers);
			this.readiness = this.rank * 2;
			this.count = 0;
		}

		/// <summary>
		/// Gets rank.
		/// </summary>
		public int Rank
		{
			get
			{
				return this.rank;
			}
		}

		/// <summary>
		/// Gets value indicating whether the set is ready.
		/// </summary>
		public bool Ready
		{
			get
			{
				return this.Count >= this.readiness;
			}
		}

		/// <summary>
		/// Gets count of the streaming process.
		/// </summary>
		public int Count
		{
			get
			{
				return this.count;
			}
		}

		public void Reset()
		{
			this.count = 0;
			foreach (ScriptingStreamer streamer in this.streamers)
			{
				streamer.Reset();
			}
		}

		/// <summary>
		/// Updates values and returns shifted value.
		/// </summary>
		/// <param name="values">Input values.</param>
		/// <returns>Shifted value.</returns>
		public DataModels.IQualifiedDouble[] Shift(DataModels.IQualifiedDouble[] values)
		{
			DataModels.IQualifiedDouble[] shifted = new DataModels.IQualifiedDouble[this.streamers.Length];
			for (int channel = 0; channel < this.streamers.Length; channel += 1)
			{
				shifted[channel] = this.streamers[channel].Shift(values[channel]);
			}
			this.count += 1;
			return shifted;
		}

		/// <summary>
		/// Returns shifted value.
		/// </summary>
		/// <returns>Shifted value.</returns>
		public DataModels.IQualifiedDouble[] Shift()
		{
			DataModels.IQualifiedDouble[] shifted = new DataModels.IQualifiedDouble[this.streamers.Length];
			for (int channel = 0; channel < this.streamers.Length; channel += 1)
			{
				shifted[channel] = this.streamers[channel].Shift();
			}
			this.count += 1;
			return shifted;
		}

		private static int GetMaxRank(ScriptingStreamer[] streamers)
		{
			int rank = 0;
			foreach (ScriptingStreamer streamer in streamers)
			{
				if (rank < streamer.Rank)
				{
					rank = streamer.Rank;
				}
			}
			return rank;
		}
	}
}
