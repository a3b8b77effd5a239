// Stands in for the DevTrends.WCFDataAnnotations library: the service behaviour attribute that
// validates every operation argument with its DataAnnotations (Required, RegularExpression,
// StringLength, the Sage.SCDTSCommonLib ValidationAttributes ...) before the operation runs, and
// refuses the call listing the failed rules (HTTP 400 on the web endpoints, else a fault).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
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
        }

        /// <summary>
        /// Puts the validation in front of every operation of the service's endpoints (through an
        /// operation behaviour wrapping the operation's invoker, so it runs whichever way the host
        /// builds its dispatchers).
        /// </summary>
        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ServiceEndpoint endpoint in serviceDescription.Endpoints)
                foreach (OperationDescription operation in endpoint.Contract.Operations)
                    if (operation.Behaviors.Find<ValidatingOperationBehavior>() == null)
                        operation.Behaviors.Add(new ValidatingOperationBehavior());
        }
    }

    public class ValidatingOperationBehavior : IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation) { }
        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            dispatchOperation.Invoker = new ValidatingOperationInvoker(dispatchOperation.Invoker, dispatchOperation.Name);
        }
        public void Validate(OperationDescription operationDescription) { }
    }

    /// <summary>
    /// Validates each non-null argument with Validator.TryValidateObject (all properties, and
    /// IValidatableObject) before the operation runs; a null argument is not checked.
    /// </summary>
    public class ValidatingOperationInvoker : IOperationInvoker
    {
        private readonly IOperationInvoker m_oInner;
        private readonly string m_strOperation;

        public ValidatingOperationInvoker(IOperationInvoker inner, string operationName)
        {
            m_oInner = inner;
            m_strOperation = operationName;
        }

        public bool IsSynchronous => m_oInner.IsSynchronous;
        public object[] AllocateInputs() => m_oInner.AllocateInputs();

        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            string error = Validate(inputs);
            if (error != null)
            {
                // On a web endpoint the call is answered 400 with the failed rules as reason.
                var web = System.ServiceModel.Web.WebOperationContext.Current;
                if (web == null)
                    throw new FaultException(error);
                web.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.BadRequest;
                web.OutgoingResponse.StatusDescription = error.Replace("\n", " ").Trim();
                outputs = new object[0];
                return null;
            }
            return m_oInner.Invoke(instance, inputs, out outputs);
        }

        public System.IAsyncResult InvokeBegin(object instance, object[] inputs, System.AsyncCallback callback, object state)
        {
            string error = Validate(inputs);
            if (error != null)
                throw new FaultException(error);
            return m_oInner.InvokeBegin(instance, inputs, callback, state);
        }

        public object InvokeEnd(object instance, out object[] outputs, System.IAsyncResult result) => m_oInner.InvokeEnd(instance, out outputs, result);

        /// <summary>The failed rules, or null when every argument is valid.</summary>
        private string Validate(object[] inputs)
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
                message.AppendFormat("Service operation {0} failed due to validation errors: \n\n", m_strOperation);
                foreach (ValidationResult r in results)
                    message.AppendFormat("{0} \n", r.ErrorMessage);
                return message.ToString();
            }
            return null;
        }
    }
}
