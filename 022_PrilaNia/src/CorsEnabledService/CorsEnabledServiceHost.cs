using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace CorsEnabledService
{
    /// <summary>
    /// Marks an operation whose replies carry the CORS header (see EnableCorsEndpointBehavior).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CorsEnabledAttribute : Attribute, IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription operationDescription, System.ServiceModel.Channels.BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(OperationDescription operationDescription, System.ServiceModel.Dispatcher.ClientOperation clientOperation) { }
        public void ApplyDispatchBehavior(OperationDescription operationDescription, System.ServiceModel.Dispatcher.DispatchOperation dispatchOperation) { }
        public void Validate(OperationDescription operationDescription) { }
    }

    /// <summary>
    /// Service host giving every service contract of the service type one WebHttp endpoint per base
    /// address, with the CORS endpoint behaviour.
    /// </summary>
    public class CorsEnabledServiceHost : ServiceHost
    {
        public static bool HelpEnabled;

        public CorsEnabledServiceHost(Type serviceType, params Uri[] baseAddresses) : base(serviceType, baseAddresses)
        {
        }

        protected override void OnOpening()
        {
            foreach (Type contract in Description.ServiceType.GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)))
            {
                foreach (Uri baseAddress in BaseAddresses)
                {
                    WebHttpBinding binding = new WebHttpBinding(baseAddress.Scheme == Uri.UriSchemeHttps ? WebHttpSecurityMode.Transport : WebHttpSecurityMode.None);
                    ServiceEndpoint endpoint = AddServiceEndpoint(contract, binding, baseAddress);
                    endpoint.Behaviors.Add(new WebHttpBehavior { HelpEnabled = HelpEnabled });
                    endpoint.Behaviors.Add(new EnableCorsEndpointBehavior());
                }
            }
            base.OnOpening();
        }
    }
}
