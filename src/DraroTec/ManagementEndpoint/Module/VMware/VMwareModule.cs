using RoyalCommon.Server.DraroTec;
using System;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    class VMwareModule : RalteBexModuleCommandBase
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get
            {
                return "VMware";
            }
        }

        /// <summary>
        /// The service URL scheme parameter name
        /// </summary>
        private const string ServiceUrlScheme = "ServiceUrlScheme";

        /// <summary>
        /// The port parameter name
        /// </summary>
        private const string ServicePort = "ServicePort";

        /// <summary>
        /// The ignore certificate error parameter name
        /// </summary>
        private const string IgnoreCertificateErrors = "IgnoreCertificateErrors";

        /// <summary>
        /// The service URL scheme argument value
        /// </summary>
        protected string ServiceUrlScheme_Value = string.Empty;

        /// <summary>
        /// The port argument value
        /// </summary>
        protected int ServicePort_Value = 443;

        /// <summary>
        /// The ignore certificate error argument value
        /// </summary>
        protected bool IgnoreCertificateErrors_Value = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="VMwareModule" /> class.
        /// </summary>
        public VMwareModule()
        {
            // Registered in this order; HandleRequest matches by name, so the order only affects
            // listing, not parsing.
            Arguments.Add(
                new RalteBexModuleCommandArgument(
                    ServiceUrlScheme,
                    VMware.Properties.Resources.Server_VMWareModuleServiceUrlSchemeDescription,
                    false,
                    string.Empty,
                    true));

            // The default is text, converted to an int when the request is handled.
            Arguments.Add(
                new RalteBexModuleCommandArgument(
                    ServicePort,
                    VMware.Properties.Resources.Server_VMWareModuleServicePortDescription,
                    false,
                    "443",
                    true));

            Arguments.Add(
                new RalteBexModuleCommandArgument(
                    IgnoreCertificateErrors,
                    VMware.Properties.Resources.Server_VMWareModuleIgnoreCertificateErrorsDescription,
                    false,
                    string.Empty,
                    true));
        }

        /// <summary>
        /// Handles the request.
        /// </summary>
        /// <param name="Request">The request.</param>
        /// <param name="ResponseBuilder">The response builder.</param>
        public override void HandleRequest(DraroTecRequest Request, ResponseBuilder ResponseBuilder)
        {
            // Each request overwrites the stored values, so they reflect only the most recent
            // request handled by this instance.
            foreach (RalteBexModuleCommandArgument Arg in this.Arguments)
            {
                if (Arg.Name == VMwareModule.ServiceUrlScheme)
                {
                    // Stored as given; an empty string is accepted and is also the registered
                    // default.
                    ServiceUrlScheme_Value = Arg.GetValue(Request);
                    continue;
                }

                if (Arg.Name == VMwareModule.ServicePort)
                {
                    // Convert.ToInt32 throws on non-numeric text and returns 0 for a null value,
                    // so a missing or bad port never keeps the 443 default here.
                    ServicePort_Value = Convert.ToInt32(Arg.GetValue(Request));
                    continue;
                }

                if (Arg.Name == VMwareModule.IgnoreCertificateErrors)
                {
                    // TryParse sets the field to false when parsing fails, so anything other than
                    // "true" or "false" (case-insensitive) clears the flag.
                    bool.TryParse(Arg.GetValue(Request), out IgnoreCertificateErrors_Value);
                    continue;
                }
            }
        }
    }
}
