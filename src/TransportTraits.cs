/*
 * Defines ScopeDelimiter and fixed key strings for test setup and output settings. They are built
 * as compile-time constants from the parent Scope, a segment and the delimiter, so XAxis.Left is
 * "Output.Graph.XAxis.Left" and Sample.Digits is "Sample.Digits". AlwgDataTransportTraits derives
 * from this class, which is how its nested traits use ScopeDelimiter without qualifying it.
 */
namespace Agilent.B1500.Test.Methods
{
	public class TransportTraits
	{
		// Member variables
		public const string ScopeDelimiter = ".";

		// Nested classes
		public class TestSetupPlugin
		{
			public const string Type = "TestSetup";
		}

		public class Output
		{
			public const string Scope = "Output" + ScopeDelimiter;

			public class Graph
			{
				public const string Scope = Output.Scope + "Graph" + ScopeDelimiter;
				/// <summary>
				/// The graph-level keys sit directly under "Output.Graph.", beside the axis scopes,
				/// for example "Output.Graph.Enabled".
				/// </summary>
				public const string Enabled = Scope + "Enabled";
				public const string AutoScaling = Scope + "AutoScaling";

				public class XAxis
				{
					public const string Scope = Graph.Scope + "XAxis" + ScopeDelimiter;
					public const string Data = Scope + "Data";
					public const string Scale = Scope + "Scale";
					public const string Left = Scope + "Left";
					public const string Right = Scope + "Right";
					public const string RunTimeAutoScale = Scope + "RunTimeAutoScale";
				}

				public class YAxis
				{
					public const string Scope = Graph.Scope + "YAxis" + ScopeDelimiter;
					public const string Data = Scope + "Data";
					public const string Scale = Scope + "Scale";
					public const string Group = Scope + "Group";
					public const string Bottom = Scope + "Bottom";
					public const string Top = Scope + "Top";
					public const string RunTimeAutoScale = Scope + "RunTimeAutoScale";
				}
			}

			/// <summary>
			/// List and Scalar both implement ITabular, so code holding an ITabular reads
			/// "Output.List.Data" or "Output.Scalar.Data" without knowing which type it has.
			/// </summary>
			public class List : TransportTraits.Output.ITabular
			{
				public const string Scope = Output.Scope + "List" + ScopeDelimiter;
				public const string Data = Scope + "Data";

				string TransportTraits.Output.ITabular.Data
				{
					get { return Data; }
				}
			}

			public class Scalar : TransportTraits.Output.ITabular
			{
				public const string Scope = Output.Scope + "Scalar" + ScopeDelimiter;
				public const string Data = Scope + "Data";

				string TransportTraits.Output.ITabular.Data
				{
					get { return Data; }
				}
			}

			public class External
			{
				public const string Scope = Output.Scope + "External" + ScopeDelimiter;
				/// <summary>
				/// Gives "Output.External.Lhs" and "Output.External.Rhs".
				/// </summary>
				public const string Lhs = Scope + "Lhs";
				public const string Rhs = Scope + "Rhs";
			}

			public interface ITabular
			{
				string Data
				{
					get;
				}
			}
		}

		public class Sample
		{
			public const string Scope = "Sample" + ScopeDelimiter;
			public const string Digits = Scope + "Digits";
			public const string Resolution = Scope + "Resolution";
			public const string Validity = Scope + "Validity";
			public const string Qualifier = Scope + "Qualifier";
		}

		public class DataControl
		{
			public class Plugin
			{
				/// <summary>
				/// These plugin type strings are plain values with spaces, not dotted scope paths.
				/// </summary>
				public const string Type = "Data Store Control";
			}

			public class Setup
			{
				public const string Volatilized = "Volatilized";
			}
		}

		public class DataSetup
		{
			public class Plugin
			{
				public const string Type = "Display Data Setup";
			}

			/// <summary>
			/// Setup derives from Output, so its nested key classes can also be reached through
			/// DataSetup.Setup. Its own Name key is the bare word "Name", with no scope prefix.
			/// </summary>
			public class Setup : TransportTraits.Output
			{
				public const string Name = "Name";
			}
		}
	}
}
