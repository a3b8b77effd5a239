// Stands in for the DevTrends.WCFDataAnnotations library: the service behaviour attribute that
// validates every operation argument with its DataAnnotations (Required, RegularExpression,
// StringLength, the Sage.SCDTSCommonLib ValidationAttributes ...) before the operation runs, and
// refuses the call with a FaultException listing the failed rules.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;

namespace DevTrends.WCFDataAnnotations
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class ValidateDataAnnotationsBehavior : System.Attribute, IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            var inspector = new ValidatingParameterInspector();
            foreach (ChannelDispatcher channel in serviceHostBase.ChannelDispatchers.OfType<ChannelDispatcher>())
                foreach (EndpointDispatcher endpoint in channel.Endpoints)
                    foreach (DispatchOperation operation in endpoint.DispatchRuntime.Operations)
                        operation.ParameterInspectors.Add(inspector);
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }

    /// <summary>
    /// Validates each non-null argument with Validator.TryValidateObject (all properties, and
    /// IValidatableObject); a null argument is not checked.
    /// </summary>
    public class ValidatingParameterInspector : IParameterInspector
    {
        public object BeforeCall(string operationName, object[] inputs)
        {
            var results = new List<ValidationResult>();
            foreach (object input in inputs ?? new object[0])
            {
                if (input == null) continue;
                Validator.TryValidateObject(input, new ValidationContext(input, null, null), results, true);
            }
            if (results.Count > 0)
            {
                var message = new StringBuilder();
                message.AppendFormat("Service operation {0} failed due to validation errors: \n\n", operationName);
                foreach (ValidationResult r in results)
                    message.AppendFormat("{0} \n", r.ErrorMessage);
                throw new FaultException(message.ToString());
            }
            return null;
        }

        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
        {
        }
    }
}
