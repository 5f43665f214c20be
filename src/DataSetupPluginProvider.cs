using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Agilent.B1500.Nls;
using Agilent.B1500.Library;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Scripting.Program.ServiceInterface;


namespace Agilent.B1500.Test.Methods
{
    /// <summary>
    ///  Defines a plugin provider for command function DataSetup.
    /// </summary>
    [Guid("9E49BBD3-1052-4959-9F70-82F13A83941C")]
    [FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile), ModificationControl = false)]
    [XmlRoot("DataSetupPluginProvider", Namespace = "Agilent.B1500.Test.Methods")]
    public class DataSetupPluginProvider : FunctionModule, IPluginProvider
    {
        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataSetupPluginProvider"/> class.
        /// </summary>
        public DataSetupPluginProvider()
        {
        }

        #endregion


        #region IPluginProvider members

        /// <summary>
        ///   Gets the name of the plugin provider.
        /// </summary>
        /// 
        /// <value>
        ///   A <see cref="string"/> value specifying the name of the provider.
        /// </value>
        /// 
        /// <remarks>
        ///   You can retrieve the provider icon by calling <see cref="Icon"/>.
        /// </remarks>
        /// 
        /// <seealso cref="Icon" />
        /// 
        public string Name
        {
            // Kept identical to the name DataSetupPlugin.Export puts on its package.
            get { return "Display Data Setup"; }
        }

        /// <summary>
        ///   Gets the keyword of the plugin provider.
        /// </summary>
        /// 
        /// <value>
        ///   A <see cref="string"/> value specifying the keyword of the provider.
        /// </value>
        public string Keyword
        {
            get { return "Display Data Setup"; }
        }

        #endregion


        #region IModel member

        /// <summary>
        ///   Gets the 32 x 32 pixel Properties icon of the provider.
        /// </summary>
        /// 
        /// <value>
        ///   A RasterImageBearer instance that contains the icon image.
        /// </value>
        /// 
        public RasterImageBearer Icon
        {
            // A new bearer is made on each call around the static icon of DataSetupPlugin.
            get { return new RasterImageBearer(DataSetupPlugin.Icon); }
        }

        #endregion


        #region Public methods

        /// <summary>
        ///   Returns a value that indicates whether the specified plugin can be made from the 
        ///   provider.
        /// </summary>
        /// 
        /// <param name="plugin">
        ///   An <see cref="IPlugin"/> object to verify.
        /// </param>
        /// 
        /// <returns>
        ///   True if the specified plugin can be made from the provider; otherwise, False.
        /// </returns>
        public bool IsPluginProvider(IPlugin plugin)
        {
            // A type test, so subclasses of DataSetupPlugin are also recognized.
            return plugin is DataSetupPlugin;
        }

        /// <summary>
        ///   Produces an instance of plugin that has the same plugin type as the provider.
        /// </summary>
        /// 
        /// <returns>
        ///   A plugin instance.
        /// </returns>
        public IPlugin CreatePlugin()
        {
            // A new plugin starts with the default name and an empty output definition.
            return new DataSetupPlugin();
        }

        #endregion
    }
}
