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
    ///   Defines a plugin provider for command function Data Control.
    /// </summary>
    [Guid("75EC200F-D282-4430-AE64-596FE4D7B748")]
    [FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile), ModificationControl = false)]
    [XmlRoot("DataControlPluginProvider", Namespace = "Agilent.B1500.Test.Methods")]
    public class DataControlPluginProvider : FunctionModule, IPluginProvider
    {
        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataControlPluginProvider"/> class.
        /// </summary>
        public DataControlPluginProvider()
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
            // Kept identical to the name DataControlPlugin.Export puts on its package.
            get { return "Data Store Control"; }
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
            get { return "Data Store Control"; }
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
            // A new bearer is made on each call, but all of them wrap the single static image of
            // DataControlPlugin.
            get { return new RasterImageBearer(DataControlPlugin.Icon); }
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
            // A type test, so subclasses of DataControlPlugin are accepted as well.
            return plugin is DataControlPlugin;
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
            // Goes through the parameterless constructor, so new plugins start with data storing
            // off.
            return new DataControlPlugin();
        }

        #endregion
    }
}
