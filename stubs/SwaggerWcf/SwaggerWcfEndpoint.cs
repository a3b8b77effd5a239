// Stands in for the SwaggerWcf library's documentation endpoint (SwaggerWcf.SwaggerWcfEndpoint),
// which the service programs host under "<swaggerhost>/api-docs". It builds swagger.json (Swagger
// 2.0) from the services marked [SwaggerWcf("/path")] in the loaded assemblies: their contract
// operations (WebInvoke/WebGet), SwaggerWcfPath/Tag/Header attributes and the request/reply
// classes documented with SwaggerWcfProperty. The Swagger UI pages are not served.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using System.Web.Script.Serialization;
using SwaggerWcf.Attributes;

namespace SwaggerWcf
{
    [ServiceContract]
    public interface ISwaggerWcfEndpoint
    {
        [OperationContract]
        [WebGet(UriTemplate = "/swagger.json", BodyStyle = WebMessageBodyStyle.Bare)]
        Stream GetSwaggerFile();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SwaggerWcfEndpoint : ISwaggerWcfEndpoint
    {
        public Stream GetSwaggerFile()
        {
            if (WebOperationContext.Current != null)
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json";
            string host = WebOperationContext.Current?.IncomingRequest.Headers["Host"];
            return new MemoryStream(Encoding.UTF8.GetBytes(BuildSwagger(AppDomain.CurrentDomain.GetAssemblies(), host)));
        }

        /// <summary>Builds the swagger.json text for every [SwaggerWcf] service found in the assemblies.</summary>
        public static string BuildSwagger(IEnumerable<Assembly> assemblies, string host)
        {
            var paths = new SortedDictionary<string, object>();
            var definitions = new SortedDictionary<string, object>();
            foreach (Assembly asm in assemblies)
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type svc in types)
                {
                    var sw = svc.GetCustomAttribute<SwaggerWcfAttribute>(false);
                    if (sw == null || svc.IsInterface) continue;
                    foreach (Type contract in svc.GetInterfaces().Where(i => i.GetCustomAttribute<ServiceContractAttribute>() != null))
                        AddOperations(svc, contract, sw.ServicePath, paths, definitions);
                }
            }
            var doc = new Dictionary<string, object>
            {
                ["swagger"] = "2.0",
                ["info"] = new Dictionary<string, object> { ["title"] = "Services", ["version"] = "1.0" },
                ["paths"] = paths,
                ["definitions"] = definitions
            };
            if (!string.IsNullOrEmpty(host)) doc["host"] = host;
            return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(doc);
        }

        static void AddOperations(Type svc, Type contract, string servicePath, IDictionary<string, object> paths, IDictionary<string, object> definitions)
        {
            InterfaceMapping map = svc.GetInterfaceMap(contract);
            for (int i = 0; i < map.InterfaceMethods.Length; i++)
            {
                MethodInfo im = map.InterfaceMethods[i], cm = map.TargetMethods[i];
                if (im.GetCustomAttribute<OperationContractAttribute>() == null) continue;
                var invoke = im.GetCustomAttribute<WebInvokeAttribute>();
                var get = im.GetCustomAttribute<WebGetAttribute>();
                string verb = invoke != null ? (invoke.Method ?? "POST") : "GET";
                string template = invoke != null ? invoke.UriTemplate : get?.UriTemplate;
                if (template == null) template = im.Name;
                var tagAttrs = cm.GetCustomAttributes<SwaggerWcfTagAttribute>().Concat(im.GetCustomAttributes<SwaggerWcfTagAttribute>()).ToList();
                if (tagAttrs.Any(t => t.Ignore)) continue;
                var pathAttr = im.GetCustomAttribute<SwaggerWcfPathAttribute>() ?? cm.GetCustomAttribute<SwaggerWcfPathAttribute>();

                var op = new Dictionary<string, object>
                {
                    ["operationId"] = pathAttr?.OperationId ?? im.Name,
                    ["tags"] = tagAttrs.Select(t => t.Tag).Where(t => t != null).Distinct().ToArray(),
                    ["consumes"] = new[] { "application/json" },
                    ["produces"] = new[] { "application/json" }
                };
                if (pathAttr != null)
                {
                    op["summary"] = pathAttr.Summary ?? pathAttr.Title;
                    if (pathAttr.Description != null) op["description"] = pathAttr.Description;
                    if (pathAttr.Deprecated) op["deprecated"] = true;
                }
                var parameters = new List<object>();
                foreach (var h in im.GetCustomAttributes<SwaggerWcfHeaderAttribute>().Concat(cm.GetCustomAttributes<SwaggerWcfHeaderAttribute>()))
                {
                    if (parameters.OfType<Dictionary<string, object>>().Any(p => (string)p["name"] == h.Name)) continue;
                    var p = new Dictionary<string, object> { ["name"] = h.Name, ["in"] = "header", ["required"] = h.Required, ["type"] = "string" };
                    if (h.Description != null) p["description"] = h.Description;
                    if ((h.Default ?? h.ExampleHeader) != null) p["default"] = h.Default ?? h.ExampleHeader;
                    parameters.Add(p);
                }
                foreach (ParameterInfo pi in im.GetParameters())
                {
                    bool inPath = template.IndexOf("{" + pi.Name + "}", StringComparison.OrdinalIgnoreCase) >= 0;
                    bool inQuery = !inPath && template.IndexOf("=" + "{" + pi.Name + "}", StringComparison.OrdinalIgnoreCase) >= 0;
                    var p = new Dictionary<string, object> { ["name"] = pi.Name };
                    if (inPath || inQuery || verb == "GET")
                    {
                        p["in"] = inPath ? "path" : "query";
                        p["required"] = inPath;
                        foreach (var kv in Schema(pi.ParameterType, definitions)) p[kv.Key] = kv.Value;
                    }
                    else
                    {
                        p["in"] = "body";
                        p["required"] = true;
                        p["schema"] = Schema(pi.ParameterType, definitions);
                    }
                    parameters.Add(p);
                }
                op["parameters"] = parameters;
                var ok = new Dictionary<string, object> { ["description"] = "OK" };
                if (im.ReturnType != typeof(void)) ok["schema"] = Schema(im.ReturnType, definitions);
                op["responses"] = new Dictionary<string, object> { ["200"] = ok };

                string path = "/" + (servicePath ?? "").Trim('/') + "/" + template.Split('?')[0].TrimStart('/');
                if (!paths.TryGetValue(path, out object verbs)) paths[path] = verbs = new SortedDictionary<string, object>();
                ((IDictionary<string, object>)verbs)[verb.ToLowerInvariant()] = op;
            }
        }

        static Dictionary<string, object> Schema(Type t, IDictionary<string, object> definitions)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(string) || t == typeof(char) || t == typeof(Guid)) return Simple("string", null);
            if (t == typeof(bool)) return Simple("boolean", null);
            if (t == typeof(int) || t == typeof(short) || t == typeof(byte) || t == typeof(uint) || t == typeof(ushort)) return Simple("integer", "int32");
            if (t == typeof(long) || t == typeof(ulong)) return Simple("integer", "int64");
            if (t == typeof(float) || t == typeof(double) || t == typeof(decimal)) return Simple("number", t == typeof(float) ? "float" : "double");
            if (t == typeof(DateTime) || t == typeof(DateTimeOffset)) return Simple("string", "date-time");
            if (t == typeof(byte[]) || typeof(Stream).IsAssignableFrom(t)) return Simple("string", "binary");
            if (t.IsEnum) return new Dictionary<string, object> { ["type"] = "string", ["enum"] = Enum.GetNames(t) };
            if (t == typeof(object)) return new Dictionary<string, object> { ["type"] = "object" };
            Type dictType = t.GetInterfaces().Concat(new[] { t }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
            if (dictType != null)
                return new Dictionary<string, object> { ["type"] = "object", ["additionalProperties"] = Schema(dictType.GetGenericArguments()[1], definitions) };
            if (typeof(IEnumerable).IsAssignableFrom(t))
            {
                Type item = t.IsArray ? t.GetElementType()
                    : t.GetInterfaces().Concat(new[] { t }).Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                        .Select(i => i.GetGenericArguments()[0]).FirstOrDefault() ?? typeof(object);
                return new Dictionary<string, object> { ["type"] = "array", ["items"] = Schema(item, definitions) };
            }
            string name = DefinitionName(t);
            if (!definitions.ContainsKey(name))
            {
                var def = new Dictionary<string, object> { ["type"] = "object" };
                definitions[name] = def;   // placed first so that recursive types end
                var props = new SortedDictionary<string, object>();
                var required = new List<string>();
                bool contract = t.GetCustomAttribute<DataContractAttribute>() != null;
                var members = t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).Cast<MemberInfo>()
                    .Concat(t.GetFields(BindingFlags.Public | BindingFlags.Instance));
                foreach (MemberInfo m in members)
                {
                    var dm = m.GetCustomAttribute<DataMemberAttribute>();
                    if ((contract && dm == null) || m.GetCustomAttribute<IgnoreDataMemberAttribute>() != null) continue;
                    string memberName = dm?.Name ?? m.Name;
                    var ps = Schema(m is PropertyInfo pi ? pi.PropertyType : ((FieldInfo)m).FieldType, definitions);
                    var doc = m.GetCustomAttribute<SwaggerWcfPropertyAttribute>();
                    if (doc != null)
                    {
                        if (doc.Description != null) ps["description"] = doc.Description;
                        if (doc.Pattern != null) ps["pattern"] = doc.Pattern;
                        if (doc.Example != null) ps["example"] = doc.Example;
                        if (doc.Required) required.Add(memberName);
                    }
                    props[memberName] = ps;
                }
                def["properties"] = props;
                if (required.Count > 0) def["required"] = required;
            }
            return new Dictionary<string, object> { ["$ref"] = "#/definitions/" + name };
        }

        static string DefinitionName(Type t)
        {
            string name = (t.Namespace == null ? "" : t.Namespace + ".") + (t.IsNested ? DefinitionName(t.DeclaringType).Split('.').Last() + "." : "") + t.Name;
            if (!t.IsGenericType) return name;
            return name.Split('`')[0] + "[" + string.Join(",", t.GetGenericArguments().Select(DefinitionName)) + "]";
        }

        static Dictionary<string, object> Simple(string type, string format)
        {
            var d = new Dictionary<string, object> { ["type"] = type };
            if (format != null) d["format"] = format;
            return d;
        }
    }
}
