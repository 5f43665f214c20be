using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Agilent.B1500.Nls;
using Agilent.B1500.Library;
using Agilent.B1500.Transport;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Test.Methods.ServiceInterface;


using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.Program;
using Agilent.B1500.Library.ServiceInterface;
using Agilent.B1500.Scripting.Program.ServiceInterface;



namespace Agilent.B1500.Test.Methods
{
    /// <summary>
    ///   Defines a plugin for command function Data Control.
    /// </summary>
    [Guid("D1329479-63C3-420e-8377-0EF79DD98315")]
    [XmlRoot("DataControlPlugin", Namespace = "Agilent.B1500.Test.Methods")]
    [FunctionModule(typeof(CodeModule), typeof(DataModule), typeof(PrivateProfile), ModificationControl = false)]
    public class DataControlPlugin : FunctionModule, IDataControlPlugin
    {
        private static readonly Image icon = new Bitmap(typeof(DataControlPlugin), "DataControlPlugin.bmp");
        private bool volatilized;

        /// <summary>
        ///   Gets the 32 x 32 pixel icon of Data Control.
        /// </summary>
        /// 
        /// <value>
        ///   The <see cref="DataControlPlugin"/> icon.
        /// </value>
        /// 
        /// <seealso cref="DataControlPluginProvider.Icon" />
        /// <seealso cref="DataControlPluginProvider.Name" />
        /// 
        public static Image Icon
        {
            get { return icon; }
        }


        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataControlPlugin"/> class.
        /// </summary>
        public DataControlPlugin()
            : this(true)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataControlPlugin"/> class with specifying 
        ///   enabling options.
        /// </summary>
        /// <param name="volatilized">
        ///   True to enable volatilization; otherwise, False.
        /// </param>
        public DataControlPlugin(bool volatilized)
        {
            // The parameterless constructor passes true, so a freshly created plugin starts with
            // data storing off.
            this.volatilized = volatilized;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="DataControlPlugin"/> class with copying the 
        ///   specified <see cref="DataControlPlugin"/> object.
        /// </summary>
        /// <param name="x">
        ///   The source <see cref="DataControlPlugin"/> object.
        /// </param>
        protected DataControlPlugin(DataControlPlugin x)
        {
            // Copies only the flag; this is the whole state Clone has to carry.
            volatilized = x.volatilized;
        }

        #endregion


        /// <summary>
        ///   Gets and sets a value that indicates whether no measurement data is stored.
        /// </summary>
        /// 
        /// <value>
        ///   True if no measurement data is stored; False if measurement data is stored.
        /// </value>
        /// 
        public bool Volatilized
        {
            get { return volatilized; }
            set { volatilized = value; }
        }


        #region IClonable member

        /// <summary>
        ///   Creates a (deep) copy of itself.
        /// </summary>
        /// 
        /// <returns>
        ///   A new <see cref="DataControlPlugin"/> object.
        /// </returns>
        public object Clone()
        {
            // The copy holds only the bool flag, so it shares nothing with the source.
            return new DataControlPlugin(this);
        }

        #endregion


        #region IDataControlPlugin members

        /// <summary>
        ///   Gets the one-line description of the plugin.
        /// </summary>
        /// 
        /// <returns>
        ///   A string that describes the command function.
        /// </returns>
        public string GetLineString()
        {
            // The label reads from the stored flag, so "ON" means data is stored (Volatilized is
            // false) and "OFF" means it is not.
            return "Data Store: " + (volatilized ? "OFF" : "ON");
        }

        #endregion


        #region IPluginExecutable members

        /// <summary>
        ///   Executes the plugin when the program is executed. No action is taken at run time.
        /// </summary>
        /// 
        /// <param name="pool">
        ///   A Script object pool available during plugin execution.
        /// </param>
        public void Run(IdentifiableScriptObjectPool pool)
        {
        }

        /// <summary>
        ///   Aborts the plugin.
        /// </summary>
        public void Abort()
        {
        }

        #endregion


        #region Invisible function

        /// <summary>
        ///   Provides a delegation to get a custom script object pool for external symbols.
        /// </summary>
        /// 
        /// <param name="callback">
        ///   A <see cref="GetExternalScriptObjectPoolCallBack"/> delegate that refers to a function
        ///   to invoke to get a user-defined <see cref="IdentifiableScriptObjectPool"/> object.
        /// </param>
        public void SetGetExternalScriptObjectPoolCallBack(GetExternalScriptObjectPoolCallBack callback)
        {
        }

        #endregion


        #region Transport function

        /// <summary>
        ///   Imports a <see cref="PluginData" /> package passed from a program step at master side.
        /// </summary>
        /// 
        /// <param name="envelope">
        ///   A <see cref="PluginData" /> object that contains the setup data.
        /// </param>
        /// 
        /// <exception cref="ArgumentNullException">
        ///   The <paramref name="envelope" /> parameter is null.
        /// </exception>
        /// 
        /// <exception cref="ArgumentException">
        ///   The package does not contain a setup for this plugin.
        /// </exception>
        /// 
        public void Import(PluginData envelope)
        {
            if (envelope == null)
                throw new ArgumentNullException();

            // Any GenericSetup is accepted whatever its name; only a different payload type is
            // rejected.
            GenericSetup setup = envelope.GetData() as GenericSetup;

            if (setup == null)
                throw new ArgumentException("Package is not for DataControlPlugin.");

            // A package without a "Volatilized" parameter leaves the current value unchanged.
            Unpack(setup.CreateParameterPack());
        }
        

        /// <summary>
        ///   Exports the plugin to a <see cref="PluginData" /> package to transmit to the remote 
        ///   worker without knowing the remote workspace implementation.
        /// </summary>
        /// 
        /// <returns>
        ///   A newly created <see cref="PluginData" /> object that contains the setup data of the 
        ///   plugin.
        /// </returns>
        /// 
        public PluginData Export()
        {
            // This name must stay equal to the provider's Name and Keyword, which return the same
            // text.
            GenericSetup setup = new GenericSetup(TransportTraits.DataControl.Plugin.Type);
            Pack(setup.CreateParameterPack());
            return new PluginData(TransportTraits.DataControl.Plugin.Type, setup);
        }

        #endregion


        #region Module definition

        /// <summary>
        ///   Handles the module saving. Called when the parent module is being saved.
        /// </summary>
        protected override void OnSave()
        {
            // Marks the module optional before the base save runs, so the property is saved with
            // it.
            SetProperty(ModuleProperties.Optional);
            base.OnSave();
        }

        #endregion


        #region Packing & Unpacking methods

        private void Pack(IParameterPack package)
        {
            package.AddParameter(TransportTraits.DataControl.Setup.Volatilized, 0, volatilized);
        }

        private void Unpack(IParameterPack package)
        {
            // The key must match the one written by Pack, or imported setups silently keep their
            // old value.
            Parameter parameter = package.Parameters[TransportTraits.DataControl.Setup.Volatilized];

            if (parameter != null)
            {
                // Seeded with the current value so that a failed read leaves the flag as it was.
                bool arg = volatilized;
                parameter.GetValue(ref arg);
                volatilized = arg;
            }
        }

        #endregion
    }
}
