/*
 * Turns named script vectors and scalars into row-major measurement samples, where each row is one
 * sample point and each column is one datum, and copies or overwrites those samples into test data
 * streams and chunks. Partition fixes the column order and the grid shape, AllocateSamples fills
 * the grid with invalid NaN values, and CreateSamples copies the data in. Any cell that no source
 * reaches keeps the NaN placeholder. CreateStream and CreateSealedStream wrap the result in a
 * TestDataStream.
 */
using System;

using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Nls;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.DataModels;

using Agilent.B1500.Scripting;

namespace Agilent.B1500.Test.Methods
{
    /// <summary>
    /// Provides helper methods and properties for controlling measurement data.
    /// </summary>
    public class DataStreaming
    {
        /// <summary>
        /// Builds a stream whose descriptors follow the column order set by Partition and whose
        /// partition size is the longest vector dimension found.
        /// </summary>
        public static TestDataStream CreateStream(NamedVectorSet vectors, NamedScalarSet scalars)
        {
            Throw.ForNullArgs(vectors, scalars);

            DatumDescriptorSet data;
            int partitionSize, partitionCount;
            QualifiedDouble[][] samples;

            CreateSamples(vectors, scalars, out data, out partitionSize, out partitionCount, out samples);

            TestDataStream stream = new TestDataStream(data, partitionSize);

            stream.Write(samples);

            return stream;
        }

        /// <summary>
        /// Sealing happens after the write, so the sealed stream already holds every sample row.
        /// </summary>
        public static TestDataStream CreateSealedStream(NamedVectorSet vectors, NamedScalarSet scalars)
        {
            TestDataStream stream = CreateStream(vectors, scalars);
            stream.Seal();
            return stream;
        }

        /// <summary>
        /// Gives the same grid as the private overload, but returns the samples instead of passing
        /// them out.
        /// </summary>
        public static QualifiedDouble[][] CreateSamples(NamedVectorSet vectors, NamedScalarSet scalars, out DatumDescriptorSet data, out int partitionSize, out int partitionCount)
        {
            Throw.ForNullArgs(vectors, scalars);

            QualifiedDouble[][] samples;

            CreateSamples(vectors, scalars, out data, out partitionSize, out partitionCount, out samples);

            return samples;
        }

        /// <summary>
        /// The collection is read as one flat run of values, vector after vector. Row j of the
        /// chunk takes the j-th value. Copying stops at whichever runs out first, so with two
        /// vectors of length 3 and five rows, the sixth value is dropped.
        /// </summary>
        public static void OverwriteSamples(TestDataChunk chunk, int datumIndex, IQualifiedDoubleVectorCollection values)
        {
            Throw.ForNullArgs(chunk, values);

            // The column index must address an existing datum of the chunk.
            if (datumIndex < 0 || datumIndex >= chunk.Data.Count)
                throw new ArgumentOutOfRangeException();

            IQualifiedDouble[][] samples = chunk.DataSamples;

            for (int i = 0, j = 0; i < values.Count && j < samples.Length; ++i)
                for (int k = 0; k < values[i].Length && j < samples.Length; ++k, ++j)
                    samples[j][datumIndex].Value = values[i][k].Value;
        }

        /// <summary>
        /// Puts the same value into the given column of every row of the chunk.
        /// </summary>
        public static void OverwriteSamples(TestDataChunk chunk, int datumIndex, IQualifiedDouble value)
        {
            Throw.ForNullArgs(chunk, value);

            if (datumIndex < 0 || datumIndex >= chunk.Data.Count)
                throw new ArgumentOutOfRangeException();

            foreach (IQualifiedDouble[] data in chunk.DataSamples)
                data[datumIndex].Value = value.Value;
        }

        /// <summary>
        /// Copies each chunk row into the stream, reordered to the stream's descriptor order.
        /// </summary>
        public static void WriteMatchingData(TestDataStream stream, TestDataChunk chunk)
        {
            Throw.ForNullArgs(stream, chunk);

            IDatumDescriptorSet data = stream.Descriptors;
            // indexes[j] holds the chunk column for stream descriptor j, or a negative value when
            // the chunk lacks that datum.
            int[] indexes = new int[data.Count];
            for (int i = 0; i < indexes.Length; ++i)
                indexes[i] = chunk.Data.IndexOf(data[i]);

            IQualifiedDouble[][] samples = chunk.DataSamples;
            IQualifiedDouble[] output = new IQualifiedDouble[data.Count];

            for (int i = 0; i < samples.Length; ++i)
            {
                for (int j = 0; j < output.Length; ++j)
                {
                    int k = indexes[j];
                    // A stream datum that is absent from the chunk is written as an invalid NaN.
                    output[j] = (k < 0) ? CreateNaN() : new QualifiedDouble(samples[i][k]);
                }

                stream.Write(output);
            }
        }


        // The partition size and partition count.
        private static void Partition(NamedVectorSet vectors, NamedScalarSet scalars, out DatumDescriptorSet data, out int size, out int count)
        {
            data = new DatumDescriptorSet();
            size = 0;
            count = 0;

            // Vector descriptors come first, so column i for i below the vector count is vector i.
            IDatumDescriptor[] vector = vectors.Descriptors;

            for (int i = 0; i < vector.Length; ++i)
            {
                data.Add(new DatumDescriptor(vector[i]));
                QualifiedDoubleVectorCollection vectorOutput = (QualifiedDoubleVectorCollection)vectors[vector[i]].Obj;
                size = Math.Max(size, vectorOutput.Dimension);
                count = Math.Max(count, vectorOutput.Count);
            }

            IDatumDescriptor[] scalar = scalars.Descriptors;

            for (int i = 0; i < scalar.Length; ++i)
            {
                // A scalar whose descriptor already names a vector column gets no second column.
                if (data.IndexOf(scalar[i]) < 0)
                {
                    data.Add(new DatumDescriptor(scalar[i]));
                    Function function = scalars[scalar[i]];
                    ScriptDataType evaluation = function.DoTypedEvaluation();

                    // Scalar functions that evaluate to something neither vector nor numeric still
                    // get a column but add nothing to the shape. CreateSamples rejects them later.
                    if (evaluation is VectorDataType)
                    {
                        QualifiedDoubleVectorCollection scalarOutput = (QualifiedDoubleVectorCollection)evaluation.Obj;
                        size = Math.Max(size, scalarOutput.Dimension);
                        count = Math.Max(count, scalarOutput.Count);
                    }
                    else if (evaluation is NumericType)
                    {
                        // A numeric scalar needs at least a 1 x 1 grid, so a set that holds only
                        // scalars still yields one row.
                        size = Math.Max(size, 1);
                        count = Math.Max(count, 1);
                    }
                }
            }
        }

        private static QualifiedDouble[][] AllocateSamples(int dataCount, int partitionSize, int partitionCount)
        {
            // The grid has size x count rows. For example, vectors with Dimension 3 and Count 2
            // give 6 rows.
            QualifiedDouble[][] samples = new QualifiedDouble[partitionSize * partitionCount][];

            for (int i = 0; i < samples.Length; ++i)
            {
                QualifiedDouble[] chunk = samples[i] = new QualifiedDouble[dataCount];

                // A cell stays at this invalid NaN unless some datum writes to it.
                for (int j = 0; j < chunk.Length; ++j)
                    chunk[j] = CreateNaN();
            }

            return samples;
        }

        /// <summary>
        /// Scalar functions are evaluated here a second time, after Partition already evaluated
        /// them.
        /// </summary>
        public static void CreateSamples(NamedVectorSet vectors, NamedScalarSet scalars, out DatumDescriptorSet data, out int partitionSize, out int partitionCount, out QualifiedDouble[][] samples)
        {
            Partition(vectors, scalars, out data, out partitionSize, out partitionCount);
            samples = AllocateSamples(data.Count, partitionSize, partitionCount);

            IDatumDescriptor[] vector = vectors.Descriptors;

            for (int i = 0, end = vector.Length; i < end; ++i)
            {
                // data[i] stands for vectors.Descriptors[i], because Partition added the vectors
                // first and in the same order.
                QualifiedDoubleVectorCollection vectorOutput = (QualifiedDoubleVectorCollection)vectors[data[i]].Obj;

                for (int k = 0; k < vectorOutput.Count; ++k)
                {
                    IQualifiedDouble[] values = vectorOutput[k];

                    for (int l = 0; l < values.Length; l++)
                    {
                        // The l-th element of the k-th vector goes to row k*partitionSize+l. With
                        // a partition size of 3, element 1 of vector 2 lands in row 7. A shorter
                        // vector leaves the rest of its partition as NaN.
                        samples[k * partitionSize + l][i] = new QualifiedDouble(values[l]);
                    }
                }
            }

            // Scalar columns start right after the vector columns.
            for (int i = vectors.Descriptors.Length; i < data.Count; ++i)
            {
                Function function = scalars[data[i]];
                ScriptDataType evaluation = function.DoTypedEvaluation();

                if (evaluation is VectorDataType)
                {
                    QualifiedDoubleVectorCollection scalarOutput = (QualifiedDoubleVectorCollection)evaluation.Obj;

                    for (int k = 0; k < scalarOutput.Count; ++k)
                    {
                        IQualifiedDouble[] chunk = scalarOutput[k];

                        for (int j = 0; j < chunk.Length; ++j)
                            samples[k * partitionSize + j][i] = new QualifiedDouble(chunk[j]);
                    }
                }
                else if (evaluation is NumericType)
                {
                    // A single numeric value is repeated in every row.
                    for (int j = 0, count = partitionSize * partitionCount; j < count; ++j)
                        samples[j][i] = new QualifiedDouble(evaluation.Obj as IQualifiedDouble);
                }
                else
                    throw new NonNumericScriptException(function.Label);
            }
        }

        /// <summary>
        /// An invalid NaN that fills cells with no measured value.
        /// </summary>
        private static QualifiedDouble CreateNaN()
        {
            return new QualifiedDouble(Double.NaN, Int32.MaxValue, 0, new InvalidValidityQualifier());
        }
    }
}
