// Stand-in for the torneTec platform SDK, which can't be had here: the property-grid attributes,
// whose texts come from a named resource of a named assembly.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace torneTec.Visualization
{
    /// <summary>
    /// The help topic of a property; the stand-in host shows no help.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class HelpIDAttribute : Attribute
    {
        public HelpIDAttribute(int helpID)
        {
        }
    }
}

namespace torneTec.Visualization.PropertyGrid
{
    /// <summary>
    /// Looks a text up by key in the named resource of the named assembly.
    /// </summary>
    internal static class LocalizedText
    {
        internal static string Get(string key, string resourceName, string assemblyName)
        {
            ResourceManager resources = new ResourceManager(resourceName, Assembly.Load(assemblyName));
            return resources.GetString(key) ?? key;
        }
    }

    public sealed class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string m_ResourceName;
        private readonly string m_AssemblyName;

        public LocalizableDisplayNameAttribute(string key, string resourceName, string assemblyName)
            : base(key)
        {
            m_ResourceName = resourceName;
            m_AssemblyName = assemblyName;
        }

        public override string DisplayName
        {
            get
            {
                return LocalizedText.Get(DisplayNameValue, m_ResourceName, m_AssemblyName);
            }
        }
    }

    public sealed class LocalizableCategoryAttribute : CategoryAttribute
    {
        private readonly string m_ResourceName;
        private readonly string m_AssemblyName;

        /// <param name="order">the category's place among the host's categories; the stand-in
        /// host does not sort them</param>
        public LocalizableCategoryAttribute(string key, string resourceName, string assemblyName, int order)
            : base(key)
        {
            m_ResourceName = resourceName;
            m_AssemblyName = assemblyName;
        }

        protected override string GetLocalizedString(string value)
        {
            return LocalizedText.Get(value, m_ResourceName, m_AssemblyName);
        }
    }

    public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly string m_ResourceName;
        private readonly string m_AssemblyName;

        public LocalizableDescriptionAttribute(string key, string resourceName, string assemblyName)
            : base(key)
        {
            m_ResourceName = resourceName;
            m_AssemblyName = assemblyName;
        }

        public override string Description
        {
            get
            {
                return LocalizedText.Get(DescriptionValue, m_ResourceName, m_AssemblyName);
            }
        }
    }

    /// <summary>
    /// Binds a property to the value of another property of the same object; the stand-in
    /// property grid applies no binding.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DependencyInvokeBindingAttribute : Attribute
    {
        public DependencyInvokeBindingAttribute(string propertyName, object value)
        {
        }
    }
}
