/*
 * Each CSV column goes into a script pool as a vector variable. Each NAME=EXPRESSION argument is
 * then evaluated against that same pool and added as a numeric variable. The three steps then work
 * on that pool in order: Test Setup binds its output to one analysis suite, Display Data Setup
 * reaches the pool through a callback and gets graph, list and scalar items, and Data Store
 * Control runs last. PrintSuite reads back what the steps wrote into the suite. The Export/Import
 * round trips rebuild each step in a fresh plug-in.
 */
namespace Agilent.B1500.Test.Methods.Example
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using Agilent.B1500.Analysis.Methods;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Nls;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Scripting.Program;
	using Agilent.B1500.Scripting.Program.ServiceInterface;
	using Agilent.B1500.Test.Methods.ServiceInterface;

	/// <summary>
	/// Does the host's part for the plug-ins: loads the providers, fills a script pool from a CSV
	/// file, runs the Test Setup, Display Data Setup and Data Store Control steps, prints what they
	/// produced, and moves each step through Export/Import as between master and worker.
	/// Usage: Example.exe data.csv [NAME=EXPRESSION ...]
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("usage: Example.exe data.csv [NAME=EXPRESSION ...]");
				return 1;
			}
			try
			{
				Run(args);
				return 0;
			}
			catch (Exception e) when (e is IOException || e is FormatException || e is NlsException || e is UnauthorizedAccessException
				|| e is InvalidOperationException || e is ArgumentException)
			{
				// Only the listed exception types become an error message and exit code 1; any
				// other exception leaves Main uncaught.
				Console.Error.WriteLine("error: " + Describe(e));
				return 1;
			}
		}

		static void Run(string[] args)
		{
			IPluginProvider setupProvider = new DataSetupPluginProvider();
			IPluginProvider controlProvider = new DataControlPluginProvider();
			foreach (IPluginProvider provider in new[] { setupProvider, controlProvider })
				Console.WriteLine("Provider: {0} (keyword {1})", provider.Name, provider.Keyword);
			IDataSetupPlugin dataSetup = (IDataSetupPlugin)setupProvider.CreatePlugin();
			IDataControlPlugin dataControl = (IDataControlPlugin)controlProvider.CreatePlugin();
			TestSetupPlugin testSetup = new TestSetupPlugin();

			// The measurement leaves one vector variable per column; NAME=EXPRESSION adds scalars.
			IdentifiableScriptObjectPool pool = ScriptContext.CreatePoolWithBuiltins();
			// values[i] holds the parsed numbers of columns[i]; ReadColumns fills both arrays with
			// the same indexing.
			List<IQualifiedDouble>[] values;
			string[] columns = ReadColumns(args[0], pool, out values);
			// The context is created after the columns are in the pool, so each expression can use
			// the column variables and any earlier NAME arguments.
			ScriptContext context = new ScriptContext(pool);
			List<string> scalars = new List<string>();
			for (int i = 1; i < args.Length; i++)
			{
				int equals = args[i].IndexOf('=');
				// IndexOf gives -1 when there is no '=' and 0 when the name is empty, and both are
				// rejected. For "Vth=0.5" the index is 3, the name is "Vth" and the expression is
				// "0.5".
				if (equals <= 0)
					throw new FormatException("'" + args[i] + "' is not NAME=EXPRESSION.");
				string name = args[i].Substring(0, equals).Trim();
				// Only the name is trimmed; the text after '=' is evaluated as given.
				pool.Add(new Variable(name, new NumericType(context.EvaluateAsNumeric(args[i].Substring(equals + 1)))));
				scalars.Add(name);
			}

			// Test Setup step.
			AnalysisSuite suite = new AnalysisSuite();
			SetupInfo info = new SetupInfo();
			// Preprocess comes before Run so that the setup's output is bound to the suite
			// PrintSuite reads later.
			testSetup.Preprocess(pool, new AnalysisSuiteSelector(suite), ref info);
			testSetup.Run(pool);

			// Display Data Setup step: graph X = first column, Y = the others, each axis over its
			// column's range, list = all columns, scalar = the NAME arguments.
			dataSetup.SetGetExternalScriptObjectPoolCallBack(() => pool);
			// The callback is set before Output is read, because Output is refreshed with the data
			// of the current script context.
			IOutputDefinition output = dataSetup.Output;
			// columns[0] always exists, since splitting the header yields at least one name.
			output.Graph.XAxis.Datum = new DatumDescriptor(columns[0]);
			SetRange(output.Graph.XAxis, values[0]);
			output.Graph.Enabled = true;
			for (int i = 1; i < columns.Length; i++)
			{
				IAxisDatumDefinition yAxis = output.Graph.YAxes.Add();
				yAxis.Datum = new DatumDescriptor(columns[i]);
				SetRange(yAxis, values[i]);
			}
			foreach (string column in columns)
				output.List.Add().Datum = new DatumDescriptor(column);
			foreach (string scalar in scalars)
				output.Scalar.Add().Datum = new DatumDescriptor(scalar);
			((DataSetupPlugin)dataSetup).Preprocess(suite);
			dataSetup.Run(pool);

			// Data Store Control step with data storing switched on.
			((DataControlPlugin)dataControl).Volatilized = false;
			dataControl.Run(pool);

			Console.WriteLine("Test Setup: '{0}'", testSetup.GetLineString());
			Console.WriteLine("Display Data Setup: {0}", dataSetup.GetLineString());
			Console.WriteLine("Data Store Control: {0}", dataControl.GetLineString());
			PrintSuite(suite);

			// Master to worker: export each step and import it into a fresh plug-in.
			TestSetupPlugin testCopy = new TestSetupPlugin();
			testCopy.Import(testSetup.Export());
			Console.WriteLine("Imported Test Setup: '{0}'", testCopy.GetLineString());
			IDataSetupPlugin setupCopy = (IDataSetupPlugin)setupProvider.CreatePlugin();
			setupCopy.Import(dataSetup.Export());
			// The cast to the concrete class reaches OutputIO, whose counts show what the import
			// rebuilt.
			OutputDefinition copied = ((DataSetupPlugin)setupCopy).OutputIO;
			Console.WriteLine("Imported Display Data Setup: {0} (X {1}, {2} Y axes, {3} list, {4} scalar items)",
				setupCopy.GetLineString(), copied.Graph.XAxis.Datum.Name, copied.Graph.YAxes.Count, copied.List.Count, copied.Scalar.Count);
			IDataControlPlugin controlCopy = (IDataControlPlugin)controlProvider.CreatePlugin();
			controlCopy.Import(dataControl.Export());
			Console.WriteLine("Imported Data Store Control: {0}", controlCopy.GetLineString());
		}

		static string[] ReadColumns(string path, IdentifiableScriptObjectPool pool, out List<IQualifiedDouble>[] values)
		{
			string[] lines = File.ReadAllLines(path);
			if (lines.Length == 0)
				throw new FormatException(path + " has no header line.");
			string[] names = lines[0].Split(',');
			values = new List<IQualifiedDouble>[names.Length];
			for (int column = 0; column < names.Length; column++)
			{
				names[column] = names[column].Trim();
				values[column] = new List<IQualifiedDouble>();
			}
			for (int row = 1; row < lines.Length; row++)
			{
				if (lines[row].Trim().Length == 0)
					continue;
				string[] cells = lines[row].Split(',');
				if (cells.Length != names.Length)
					throw new FormatException(string.Format("line {0} has {1} cells, the header {2}.", row + 1, cells.Length, names.Length));
				for (int column = 0; column < cells.Length; column++)
				{
					double value;
					// Invariant culture parses "1.5" in any locale. A decimal comma cannot occur,
					// because commas split the cells.
					if (!double.TryParse(cells[column].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						throw new FormatException(string.Format("line {0}: '{1}' is not a number.", row + 1, cells[column].Trim()));
					values[column].Add(new QualifiedDouble(value));
				}
			}
			for (int column = 0; column < names.Length; column++)
				pool.Add(new Variable(names[column], new VectorDataType(new QualifiedDoubleVectorCollection(new[] { values[column].ToArray() }))));
			return names;
		}

		static void SetRange(IAxisDatumDefinition axis, List<IQualifiedDouble> column)
		{
			// An empty column leaves the axis range as it was. For 0.1, -2 and 3 the axis runs
			// from -2 to 3.
			if (column.Count == 0)
				return;
			double min = double.PositiveInfinity, max = double.NegativeInfinity;
			foreach (IQualifiedDouble value in column)
			{
				min = Math.Min(min, value.Value);
				max = Math.Max(max, value.Value);
			}
			axis.LeftBottom = new QualifiedDouble(min);
			axis.RightTop = new QualifiedDouble(max);
		}

		static void PrintSuite(AnalysisSuite suite)
		{
			Console.WriteLine("Title: {0}", suite.Setup.Title);
			GraphAnalysisSetup graph = suite.Setup.Vector.Graph;
			Console.WriteLine("Graph: {0}", graph.Enabled ? "on" : "off");
			PrintAxis("X", graph.XAxis);
			for (int i = 0; i < graph.YAxes.Count; i++)
				PrintAxis("Y" + (i + 1), graph.YAxes[i]);
			Console.WriteLine("List: {0}", Names(suite.Setup.Vector.List.Count, i => suite.Setup.Vector.List[i].Name));
			Console.WriteLine("Scalar: {0}", Names(suite.Setup.Scalar.Count, i => suite.Setup.Scalar[i].Name));

			IQualifiedDouble[][] samples;
			IDatumDescriptorSet data;
			int partitionSize;
			// samples holds the rows of the stream's data and data names their columns; each value
			// prints with six significant digits.
			suite.Setup.Vector.Stream.GetDataSuite(out samples, out data, out partitionSize);
			Console.WriteLine("Data: {0}", Names(data.Count, i => data[i].Name));
			foreach (IQualifiedDouble[] row in samples)
				Console.WriteLine("  " + string.Join(", ", Array.ConvertAll(row, x => x.Value.ToString("G6", CultureInfo.InvariantCulture))));
		}

		static void PrintAxis(string label, AxisSetup axis)
		{
			Console.WriteLine("{0} axis: {1}, {2}, {3} to {4}", label, axis.Descriptor.Name, axis.ScaleType,
				axis.Range.MinValue.Value.ToString("G6", CultureInfo.InvariantCulture), axis.Range.MaxValue.Value.ToString("G6", CultureInfo.InvariantCulture));
		}

		static string Names(int count, Func<int, string> name)
		{
			string[] names = new string[count];
			// Calls name for each index from 0 to count - 1; a count of 0 yields an empty string.
			for (int i = 0; i < count; i++)
				names[i] = name(i);
			return string.Join(", ", names);
		}

		static string Describe(Exception e)
		{
			// When the caught exception wraps an NlsException, the inner message is shown instead.
			return (e.InnerException is NlsException) ? e.InnerException.Message : e.Message;
		}
	}
}
