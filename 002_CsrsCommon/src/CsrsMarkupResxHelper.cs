/*
 * Lets XAML look up localized resources by key through an indexer that delegates to an
 * IResourceProvider. The resource name comes from the instance's ResourceName or, failing that,
 * from a static default set through the inheritable DefaultResourceName attached property. The
 * provider is resolved on the first lookup and reused by that instance afterwards.
 */
using System.Linq;
using System.Windows;

using Microsoft.Practices.Unity;

using Csrs.Common.Interfaces;

namespace Csrs.Common
{
    public class CsrsMarkupResxHelper
    {
        string m_resourceName;
        string m_assembly;

        // Holds the current instance of IResourceProvider that is set 
        // when an instance needs to be created per call 
        // and resolved from UnityContainer 
        IResourceProvider m_resourceProvider;

        /// <summary>
        /// Shared by all instances: whichever element last changed DefaultResourceName sets the
        /// fallback for every helper that has no ResourceName of its own.
        /// </summary>
        static string m_defaultResxName;

        public static readonly DependencyProperty DefaultResourceNameProperty = DependencyProperty.RegisterAttached(
            "DefaultResourceName", typeof(string), typeof(CsrsMarkupResxHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnDefaultResxNamePropertyChanged));

        public CsrsMarkupResxHelper()
        {

        }

        public string ResourceName
        {
            get { return m_resourceName; }
            set
            {
                m_resourceName = value;
            }
        }

        public string Assembly
        {
            get { return m_assembly; }
            set
            {
                m_assembly = value;
            }
        }

        #region DefaultResourceName AttachedDependencyProperty

        public static string GetDefaultResourceName(DependencyObject obj)
        {
            return (string)obj.GetValue(DefaultResourceNameProperty);
        }

        public static void SetDefaultResourceName(DependencyObject obj, string value)
        {
            obj.SetValue(DefaultResourceNameProperty, value);
        }

        static void OnDefaultResxNamePropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs args)
        {
            // A value that is not a string, or a cleared value, stores null here.
            m_defaultResxName = args.NewValue as string;
        }

        #endregion

        public virtual object this[string Key]
        {
            get
            {
                try
                {
                    // The provider is resolved once per instance. It comes from the Unity
                    // container when FrameworkFactory.CurrentContainer is set; otherwise
                    // FrameworkFactory.DefaultInterfaceImplContainer is used.
                    m_resourceProvider = m_resourceProvider ?? (FrameworkFactory.CurrentContainer != null ? UnityContainerExtensions.Resolve<IResourceProvider>(FrameworkFactory.CurrentContainer) : FrameworkFactory.DefaultInterfaceImplContainer);

                    // The name is written on every lookup, so a later change to ResourceName or to
                    // the static default takes effect. An empty Assembly leaves the provider's own
                    // assembly in place.
                    m_resourceProvider.ResourceName = m_resourceName ?? m_defaultResxName;
                    if (!string.IsNullOrEmpty(m_assembly))
                    {
                        m_resourceProvider.Assembly = m_assembly;
                    }

                    return m_resourceProvider[Key];
                }
                catch (CsrsException csrsEx)
                {
                    CsrsMessageBox.Show(csrsEx);
                    return null;
                }
            }
        }
    }
}
