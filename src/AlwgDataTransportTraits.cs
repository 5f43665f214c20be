/*
 * Builds the dotted parameter key names used when AlwgData, its patterns and its pattern sequences
 * are packed. Each nested level adds its own segment and ScopeDelimiter to its parent's scope, and
 * leaf properties add a field name, giving keys such as "Alwg.Pattern.Shape.Time". An optional
 * prefix goes in front of "Alwg", and a non-negative index is written directly after it.
 * PatternTraits and PatternSequenceTraits return a new object on each call, built from the Scope
 * at that moment.
 */
namespace Agilent.B1500.Test.Methods
{
	using Agilent.B1500.Transport;

	public class AlwgDataTransportTraits : TransportTraits
	{
		// Member variables
		private const string thisname = "Alwg";
		private const string patternRepetition = "PatternRepetition";

		private readonly string prefix = "";
		private int index;
		
		// Constructors
		public AlwgDataTransportTraits(string prefix)
			: base()
		{
			// An empty prefix gives "Alwg"; the prefix "X" gives "X.Alwg". Index -1 stands for no
			// index.
			this.prefix = ((prefix.Length > 0) ? prefix + ScopeDelimiter : System.String.Empty) + AlwgDataTransportTraits.thisname;
			this.index = -1;
		}

		public AlwgDataTransportTraits(string prefix, int index)
			: this(prefix)
		{
			this.index = index;
		}

		public AlwgDataTransportTraits()
			: this(System.String.Empty)
		{
		}

		// Properties
		public string Scope
		{
			get
			{
				// Any negative index means unindexed: -1 gives "Alwg." while 2 gives "Alwg2.".
				if (this.index < 0)
				{
					return this.prefix + ScopeDelimiter;
				}

				return this.prefix + this.index + ScopeDelimiter;
			}
		}

		public int Index
		{
			get { return this.index; }
			set { this.index = value; }
		}

		public string PatternRepetition
		{
			// Gives, for example, "Alwg.PatternRepetition", or "Alwg2.PatternRepetition" when
			// indexed.
			get { return Scope + AlwgDataTransportTraits.patternRepetition; }
		}

		public AlwgDataTransportTraits.Pattern PatternTraits
		{
			// A new object is built from the current Scope on each read. Changing Index later only
			// affects traits fetched after the change.
			get { return new AlwgDataTransportTraits.Pattern(Scope); }
		}

		// Methods
		public AlwgDataTransportTraits.PatternSequence PatternSequenceTraits()
		{
			return new AlwgDataTransportTraits.PatternSequence(Scope);
		}

		public AlwgDataTransportTraits.PatternSequence PatternSequenceTraits(int index)
		{
			return new AlwgDataTransportTraits.PatternSequence(Scope, index);
		}

		// Nested class
		public class Pattern
		{
			// Member variables
			private const string thisname = "Pattern";

			protected const string name = "Name";

			private readonly string scope;
			protected readonly AlwgDataTransportTraits.Pattern.Shape shape;
			
			// Constructors
			public Pattern(string parentScope)
			{
				// With the parent "Alwg.", the scope becomes "Alwg.Pattern." and the Name key is
				// "Alwg.Pattern.Name".
				this.scope = parentScope + AlwgDataTransportTraits.Pattern.thisname + ScopeDelimiter;
				this.shape = new AlwgDataTransportTraits.Pattern.Shape(this.scope);
			}

			// Properties
			public string Scope
			{
				get { return this.scope; }
			}

			public string Name
			{
				get { return this.Scope + AlwgDataTransportTraits.Pattern.name; }
			}

			public AlwgDataTransportTraits.Pattern.Shape ShapeTraits
			{
				get { return this.shape; }
			}

			// Nested class
			public class Shape
			{
				// Member variables
				private const string thisname = "Shape";
				private const string type = "Type";
				
				private readonly string scope;
				private AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList timeAndVoltagePivotList;

				// Constructors
				public Shape(string parentScope)
				{
					// Gives "Alwg.Pattern.Shape.", so the Type key is "Alwg.Pattern.Shape.Type".
					this.scope = parentScope + AlwgDataTransportTraits.Pattern.Shape.thisname + ScopeDelimiter;
					this.timeAndVoltagePivotList = new AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList(this.scope);
				}

				// Properties
				public string Scope
				{
					get { return this.scope; }
				}

				public string Type
				{
					get { return this.Scope + AlwgDataTransportTraits.Pattern.Shape.type; }
				}

				// Methods
				public AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList TimeAndVoltagePivotListTraits()
				{
					return new AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList(this.scope);
				}

				public AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList TimeAndVoltagePivotListTraits(int index)
				{
					return new AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList(this.scope, index);
				}

				// Nested class
				public class TimeAndVoltagePivotList
				{
					// Member variables
					public const string Type = "TimeAndVoltagePivotList";
					private const string time = "Time";
					private const string voltage = "Voltage";
					private const string pulseSwitch = "PulseSwitch";
					
					private readonly string scope;

					// Constructors
					public TimeAndVoltagePivotList(string parentScope)
					{
						// The unindexed form uses the Shape scope as it is, so the Time key is
						// "Alwg.Pattern.Shape.Time".
						this.scope = parentScope;
					}

					public TimeAndVoltagePivotList(
						string parentScope,
						int index
						)
					{
						// The indexed form drops the trailing delimiter and adds the index.
						// "Alwg.Pattern.Shape." with 4 becomes "Alwg.Pattern.Shape4.", and the
						// Voltage key becomes "Alwg.Pattern.Shape4.Voltage". A parent scope
						// without a trailing delimiter throws ArgumentException.
						if (parentScope.EndsWith(ScopeDelimiter))
						{
							this.scope = parentScope.Substring(
								0,
								(parentScope.Length - ScopeDelimiter.Length)
								)
								+ index + ScopeDelimiter;
						}
						else
						{
							throw new System.ArgumentException();
						}
					}
					
					// Properties
					public string Time
					{
						get { return this.scope + AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList.time; }
					}

					public string Voltage
					{
						get { return this.scope + AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList.voltage; }
					}

					public string PulseSwitch
					{
						get { return this.scope + AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList.pulseSwitch; }
					}
				}
			}
		}

		public class PatternSequence
		{
			// Member variables
			private const string thisname = "PatternSequence";
			
			private const string channel = "Channel";
			private const string pattern = "Pattern";
			
			private readonly string scope;

			// Constructors
			public PatternSequence(string parentScope)
			{
				this.scope = parentScope + PatternSequence.thisname + ScopeDelimiter;
			}

			public PatternSequence(
				string parentScope,
				int index
				)
			{
				// The index goes straight after the segment name: "Alwg.PatternSequence3.Channel",
				// against "Alwg.PatternSequence.Channel" when unindexed.
				this.scope = parentScope + PatternSequence.thisname + index + ScopeDelimiter;
			}

			// Properties
			public string Channel
			{
				get { return this.scope + channel; }
			}

			public string Pattern
			{
				get { return this.scope + pattern; }
			}
		}
	}
}
