using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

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

        /// <summary>
        /// Mono's System.Web, the first time it is used (a query string encoded or parsed,
        /// HostingEnvironment read), puts its web configuration system in place of the program's,
        /// and that one does not read the program's .exe.config: the ApplicationSettings section
        /// comes back null from then on. It does so once: the service programs have it done here
        /// first thing in Main, and put the program's configuration system back.
        /// </summary>
        public static void KeepConfigurationSystem()
        {
            System.Reflection.FieldInfo oField = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            object oSystem = oField?.GetValue(null);
            System.Web.HttpUtility.UrlEncode(" ");
            oField?.SetValue(null, oSystem);
        }

        private System.Transactions.Transaction m_oAmbientTransaction;

        protected override void OnOpening()
        {
            m_oAmbientTransaction = System.Transactions.Transaction.Current;
            // One service instance per request, as sessionless web endpoints get on .NET (Mono
            // otherwise keeps the first instance, and with it the first caller's headers).
            Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
            // Mono applies no service-behaviour attribute of the service class but ServiceBehavior
            // (e.g. ValidateDataAnnotationsBehavior): add the others, as .NET does.
            foreach (IServiceBehavior behavior in Description.ServiceType.GetCustomAttributes(true).OfType<IServiceBehavior>())
                if (!Description.Behaviors.Contains(behavior.GetType()))
                    Description.Behaviors.Add(behavior);
            foreach (Type contract in Description.ServiceType.GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)))
            {
                foreach (Uri baseAddress in BaseAddresses)
                {
                    Binding binding = new WebHttpBinding(baseAddress.Scheme == Uri.UriSchemeHttps ? WebHttpSecurityMode.Transport : WebHttpSecurityMode.None);
                    bool bMono = Type.GetType("Mono.Runtime") != null;
                    if (bMono)
                        binding = EmptyBodyEncodingBindingElement.Wrap(binding);
                    ServiceEndpoint endpoint = AddServiceEndpoint(contract, binding, baseAddress);
                    if (bMono)
                        endpoint.Behaviors.Add(new ErrorReplyBehavior());
                    endpoint.Behaviors.Add(new WebHttpBehavior { HelpEnabled = HelpEnabled });
                    endpoint.Behaviors.Add(new EnableCorsEndpointBehavior());
                }
            }
            base.OnOpening();
        }

        protected override void OnOpened()
        {
            base.OnOpened();
            // Mono's Open leaves a transaction of its own as the opening thread's ambient one: the
            // database work that thread does next would enlist in it and never be committed.
            System.Transactions.Transaction.Current = m_oAmbientTransaction;
        }
    }

    /// <summary>
    /// Mono's web message encoder cannot read a POST with an empty body (the clients send one to
    /// operations without parameters) and its exception ends the process: an empty body is handed
    /// on as an empty message, every other body goes to the web encoder (as raw data when it has no
    /// content type, on which that encoder fails too).
    /// </summary>
    class EmptyBodyEncodingBindingElement : MessageEncodingBindingElement
    {
        private MessageEncodingBindingElement m_oInner;

        public static Binding Wrap(Binding p_oBinding)
        {
            BindingElementCollection oElements = p_oBinding.CreateBindingElements();
            MessageEncodingBindingElement oInner = oElements.Find<MessageEncodingBindingElement>();
            oElements[oElements.IndexOf(oInner)] = new EmptyBodyEncodingBindingElement { m_oInner = oInner };
            return new CustomBinding(oElements);
        }

        public override MessageVersion MessageVersion { get { return m_oInner.MessageVersion; } set { m_oInner.MessageVersion = value; } }
        public override BindingElement Clone() { return new EmptyBodyEncodingBindingElement { m_oInner = (MessageEncodingBindingElement)m_oInner.Clone() }; }
        public override T GetProperty<T>(BindingContext context) { return m_oInner.GetProperty<T>(context); }
        public override MessageEncoderFactory CreateMessageEncoderFactory() { return new Factory(m_oInner.CreateMessageEncoderFactory()); }
        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        class Factory : MessageEncoderFactory
        {
            private MessageEncoderFactory m_oInner;
            private MessageEncoder m_oEncoder;
            public Factory(MessageEncoderFactory p_oInner) { m_oInner = p_oInner; m_oEncoder = new Encoder(p_oInner.Encoder); }
            public override MessageEncoder Encoder { get { return m_oEncoder; } }
            public override MessageVersion MessageVersion { get { return m_oInner.MessageVersion; } }
        }

        class Encoder : MessageEncoder
        {
            private MessageEncoder m_oInner;
            public Encoder(MessageEncoder p_oInner) { m_oInner = p_oInner; }
            public override string ContentType { get { return m_oInner.ContentType; } }
            public override string MediaType { get { return m_oInner.MediaType; } }
            public override MessageVersion MessageVersion { get { return m_oInner.MessageVersion; } }
            public override bool IsContentTypeSupported(string contentType) { return m_oInner.IsContentTypeSupported(contentType ?? "application/octet-stream"); }
            public override T GetProperty<T>() { return m_oInner.GetProperty<T>(); }
            public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType) { return m_oInner.ReadMessage(buffer, bufferManager, contentType); }
            public override Message ReadMessage(System.IO.Stream stream, int maxSizeOfHeaders, string contentType)
            {
                System.IO.MemoryStream oBody = new System.IO.MemoryStream();
                stream.CopyTo(oBody);
                oBody.Position = 0;
                if (oBody.Length != 0)
                    return m_oInner.ReadMessage(oBody, maxSizeOfHeaders, contentType ?? "application/octet-stream");
                Message oMessage = Message.CreateMessage(MessageVersion, (string)null);
                oMessage.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Raw));
                return oMessage;
            }
            public override void WriteMessage(Message message, System.IO.Stream stream) { m_oInner.WriteMessage(message, stream); }
            public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset) { return m_oInner.WriteMessage(message, maxMessageSize, bufferManager, messageOffset); }
        }
    }

    /// <summary>
    /// Mono fails writing a fault on a web endpoint and its exception ends the process: an error
    /// (an operation or a service constructor throwing) is answered with its message as JSON, under
    /// the status code the service set, else 500.
    /// </summary>
    class ErrorReplyBehavior : IEndpointBehavior, IErrorHandler
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(this); }
        public void Validate(ServiceEndpoint endpoint) { }

        public bool HandleError(Exception error) { return true; }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            object oProperty = null;
            if (OperationContext.Current != null)
                OperationContext.Current.OutgoingMessageProperties.TryGetValue(HttpResponseMessageProperty.Name, out oProperty);
            HttpResponseMessageProperty oResponse = oProperty as HttpResponseMessageProperty ?? new HttpResponseMessageProperty();
            // The status and headers set through WebOperationContext (e.g. Forbidden before a
            // constructor throws) are only copied to the reply by the web formatter, which a fault
            // never reaches.
            System.Net.HttpStatusCode eSet = 0;
            if (WebOperationContext.Current != null)
            {
                eSet = WebOperationContext.Current.OutgoingResponse.StatusCode;
                oResponse.Headers.Add(WebOperationContext.Current.OutgoingResponse.Headers);
            }
            if (eSet != 0 && eSet != System.Net.HttpStatusCode.OK)
                oResponse.StatusCode = eSet;
            if (oResponse.StatusCode == 0 || oResponse.StatusCode == System.Net.HttpStatusCode.OK)
                oResponse.StatusCode = System.Net.HttpStatusCode.InternalServerError;
            oResponse.Headers[System.Net.HttpResponseHeader.ContentType] = "application/json; charset=utf-8";
            fault = Message.CreateMessage(version, null, error.Message, new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(string)));
            fault.Properties[WebBodyFormatMessageProperty.Name] = new WebBodyFormatMessageProperty(WebContentFormat.Json);
            fault.Properties[HttpResponseMessageProperty.Name] = oResponse;
        }
    }
}
