// Stands in for the SwaggerWcf library (SwaggerWcf.Attributes): the documentation attributes the
// services put on their contracts and data classes, with the constructor shapes and named
// properties their callers use. SwaggerWcfEndpoint reads them to build swagger.json.
using System;

namespace SwaggerWcf.Attributes
{
    /// <summary>Marks a service class and gives the path it is hosted under (e.g. "/DTSPAY").</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false)]
    public class SwaggerWcfAttribute : Attribute
    {
        public SwaggerWcfAttribute(string servicePath) { ServicePath = servicePath; }
        public string ServicePath { get; set; }
    }

    /// <summary>Summary and description of one operation.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class SwaggerWcfPathAttribute : Attribute
    {
        public SwaggerWcfPathAttribute(string summary = null, string description = null, string operationId = null,
            string externalDocsDescription = null, string externalDocsUrl = null, bool deprecated = false, string operationPath = null)
        {
            Summary = summary;
            Description = description;
            OperationId = operationId;
            ExternalDocsDescription = externalDocsDescription;
            ExternalDocsUrl = externalDocsUrl;
            Deprecated = deprecated;
            OperationPath = operationPath;
        }
        public string Summary { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string OperationId { get; set; }
        public string ExternalDocsDescription { get; set; }
        public string ExternalDocsUrl { get; set; }
        public bool Deprecated { get; set; }
        public string OperationPath { get; set; }
    }

    /// <summary>A header an operation reads (e.g. SageUser, SageWkGrp, SageAuth).</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class SwaggerWcfHeaderAttribute : Attribute
    {
        public SwaggerWcfHeaderAttribute(string name, bool required = false, string description = null, string defaultValue = null)
        {
            Name = name;
            Required = required;
            Description = description;
            Default = defaultValue;
        }
        public string Name { get; set; }
        public bool Required { get; set; }
        public string Description { get; set; }
        public string Default { get; set; }
        public string ExampleHeader { get; set; }
    }

    /// <summary>Documentation of one member of a request or reply class.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class SwaggerWcfPropertyAttribute : Attribute
    {
        public string Description { get; set; }
        public bool Required { get; set; }
        public string Pattern { get; set; }
        /// <summary>A string, number, boolean or array of strings.</summary>
        public object Example { get; set; }
    }

    /// <summary>Groups an operation (or a whole class) under a tag in the documentation.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class SwaggerWcfTagAttribute : Attribute
    {
        public SwaggerWcfTagAttribute(string displayTag = null, bool allowDeprecated = false)
        {
            Tag = displayTag;
            AllowDeprecated = allowDeprecated;
        }
        public string Tag { get; set; }
        public bool AllowDeprecated { get; set; }
        public bool DisallowAutoGen { get; set; }
        public bool Ignore { get; set; }
        public bool IsCollapsed { get; set; }
    }
}
