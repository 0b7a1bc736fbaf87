using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using System.Windows.Navigation;

namespace Csrs.UserInterface
{
    /// <summary>
    /// Dynamically displays the "About" message box based on a provided xml file.
    /// </summary>
    /// <remarks>
    /// Depending on your scenario, you may find that all or some of this code
    /// may be useful when providing your own "about" box.
    /// </remarks>
    public partial class AboutWindow : Window
    {
        /// <summary>
        /// Each name must match a public instance property of the matching Assembly*Attribute type.
        /// If it does not, GetProperty returns null and the value comes from the XML instead.
        /// </summary>
        private const string propertyNameTitle = "Title";
        private const string propertyNameDescription = "Description";
        private const string propertyNameProduct = "Product";
        private const string propertyNameCopyright = "Copyright";
        private const string propertyNameCompany = "Company";

        private const string xPathRoot = "ApplicationInfo/";
        private const string xPathTitle = "ApplicationInfo/Title";
        private const string xPathVersion = "ApplicationInfo/Version";
        private const string xPathDescription = "ApplicationInfo/Description";
        private const string xPathProduct = "ApplicationInfo/Product";
        private const string xPathCopyright = "ApplicationInfo/Copyright";
        private const string xPathCompany = "ApplicationInfo/Company";
        private const string xPathLink = "ApplicationInfo/Link";
        private const string xPathLinkUri = "ApplicationInfo/Link/@Uri";

        /// <summary>
        /// This stays null until ResourceXmlDocument finds the resource. If the resource is not
        /// found, the lookup is tried again on each access.
        /// </summary>
        private System.Xml.XmlDocument xmlDoc;

        #region Contructors
        public AboutWindow()
        {
            this.InitializeComponent();
            // By default the owner is the application's main window, so the dialog stays on top of
            // it.
            this.Owner = Application.Current.MainWindow;
        }

        public AboutWindow(Window parent)
            : this()
        {
            // This runs after the chained constructor, so it replaces the main-window owner set
            // there.
            this.Owner = parent;
        }

        private void hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Only links with a non-empty address are handed on. Marking the event handled keeps
            // the window from trying to navigate on its own.
            if (e.Uri != null && !string.IsNullOrEmpty(e.Uri.OriginalString))
            {
                string uri = e.Uri.AbsoluteUri;
                Process.Start(new ProcessStartInfo(uri));
                e.Handled = true;
            }
        }

        #endregion

        #region Public Properties

        public string RuleVersion
        {
            get
            {
                string ruleVersion = string.Empty;

                // The ApplicationRuleVersion key must be present in appSettings. A missing key
                // gives null, and calling ToString on null throws.
                ruleVersion = ConfigurationManager.AppSettings["ApplicationRuleVersion"].ToString();

                return ruleVersion;
            }
        }

        public string ProductTitle
        {
            get
            {
              string productTitle = this.CalculatePropertyValue<AssemblyTitleAttribute>( AboutWindow.propertyNameTitle, AboutWindow.xPathTitle);
                if (string.IsNullOrEmpty(productTitle))
                {
                    productTitle = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
                }
                return productTitle;
            }
        }

        public string Version
        {
            get
            {
                string version = string.Empty;
                // Version.ToString gives all the parts that are set, for example 1.2.0.0. The XML
                // Version node is read only when the assembly name has no version.
                Version v = Assembly.GetExecutingAssembly().GetName().Version;
                if (v != null)
                {
                    version = v.ToString();
                }
                else
                {
                    version = this.GetLogicalResourceString(xPathVersion);
                }

                return version;
            }
        }

        public string Description
        {
            get
            {
                return this.CalculatePropertyValue<AssemblyDescriptionAttribute>( AboutWindow.propertyNameDescription, AboutWindow.xPathDescription);
            }
        }

        public string Product
        {
            get
            {
                return this.CalculatePropertyValue<AssemblyProductAttribute>( AboutWindow.propertyNameProduct, AboutWindow.xPathProduct);
            }
        }

        public string Copyright
        {
            get
            {
                return this.CalculatePropertyValue<AssemblyCopyrightAttribute>( AboutWindow.propertyNameCopyright, AboutWindow.xPathCopyright);
            }
        }

        public string Company
        {
            get
            {
                return this.CalculatePropertyValue<AssemblyCompanyAttribute>( AboutWindow.propertyNameCompany, AboutWindow.xPathCompany);
            }
        }

        public string LinkText
        {
            get
            {
                return this.GetLogicalResourceString(xPathLink);
            }
        }

        public string LinkUri
        {
            get
            {
                // This gives the value of the Uri attribute on Link, or an empty string when the
                // attribute or the document is missing.
                return this.GetLogicalResourceString(xPathLinkUri);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The method reads the first T attribute declared on the executing assembly, ignoring
        /// inherited ones. It gets the attribute's property value by name and returns it. The XML
        /// query is run only when that value is exactly string.Empty.
        /// </summary>
        private string CalculatePropertyValue<T>(string propertyName, string xpathQuery)
        {
            string propertyValue = string.Empty;
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof( T), false);
            if (attributes.Length > 0)
            {
                T attrib = (T)attributes[0];
                PropertyInfo property = attrib.GetType().GetProperty(propertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                if (property != null)
                {
                    propertyValue = property.GetValue(attributes[0], null) as string;
                }
            }

            // A null value, from a null property or one that is not a string, does not equal
            // string.Empty. So null is returned without trying the XML.
            if (propertyValue == string.Empty)
            {
                propertyValue = this.GetLogicalResourceString(xpathQuery);
            }

                return propertyValue;
        }

        protected virtual XmlDocument ResourceXmlDocument
        {
            get
            {
                if (xmlDoc == null)
                {
                    // we know that we used an xmldataprovider as a resource
                    XmlDataProvider provider = this.TryFindResource("aboutProvider") as XmlDataProvider;
                    // TryFindResource searches the window's and the application's resources, and
                    // gives null instead of throwing. With no provider, every XML lookup returns
                    // an empty string.
                    if (provider != null)
                    {
                        this.xmlDoc = provider.Document;
                    }
                }

                return xmlDoc;
            }
        }

        protected virtual string GetLogicalResourceString(string xpathQuery)
        {
            string result = string.Empty;

            XmlDocument xmlDoc = this.ResourceXmlDocument;
            if (xmlDoc != null)
            {
                // SelectSingleNode returns the first matching node, or null when nothing matches.
                XmlNode nodeResult = xmlDoc.SelectSingleNode(xpathQuery);
                if (nodeResult != null)
                {
                    // An attribute's text is its Value. For an element, InnerText joins the text
                    // of all its descendants.
                    if (nodeResult is XmlAttribute)
                    {
                        result = nodeResult.Value;
                    }
                    else
                    {
                        result = nodeResult.InnerText;
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
