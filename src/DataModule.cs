using Agilent.B1500.Library.ServiceInterface;


namespace Agilent.B1500.Test.Methods
{
    /// <summary>
    /// Represents a serializable package for the test setup container.
    /// </summary>
    public class DataModule : Agilent.B1500.Library.ServiceInterface.DataModule
    {
        /// <summary>
        /// Initializes a instance where all data are invalidated.
        /// </summary>
        public DataModule()
        {
        }
    }
}
