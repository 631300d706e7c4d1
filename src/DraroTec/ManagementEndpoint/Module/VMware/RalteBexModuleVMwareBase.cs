/*
 * Collects the VMware connection settings shared by the VMware commands. The constructor registers
 * URL, port and certificate arguments with defaults "", "443" and "false", and HandleRequest
 * copies each value from the request into the protected fields. Subclasses call it first, so the
 * fields hold the request's values rather than their initial ones.
 */
using System;
using RoyalCommon.Server.DraroTec;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
	internal class RalteBexModuleVMwareBase :
	RalteBexModuleCommandBase
	{
		// Internal constants

		private const string cVMWARESERVICEURLSCHEME = "ServiceUrlScheme";
		private const string cVMWARESERVICEPORT = "ServicePort";
		private const string cIGNORECERTIFICATEERRORS = "IgnoreCertificateErrors";

		protected bool skipCertificateErrors;

		public override string Name => "vmware";

		// Internal variables

		protected string vmwareServiceUrl = String.Empty;
		protected int vmwareServicePort = 443;

		public RalteBexModuleVMwareBase()
		{
			Arguments.Add(new RalteBexModuleCommandArgument(
				"vmwareserviceurl", "Service URL", false, "", true));
			Arguments.Add(new RalteBexModuleCommandArgument(
				"vmwareserviceport", "Service port", false, "443", true));
			Arguments.Add(new RalteBexModuleCommandArgument(
				"skipcertificateerrors", "Skip certificate errors", false, "false", true));
		}

		public override void HandleRequest(
            DraroTecRequest request,
            ResponseBuilder responseBuilder)
        {
            foreach (RalteBexModuleCommandArgument a
                in Arguments)
            {
                if (a.Name == "vmwareserviceurl")
                {
                    vmwareServiceUrl = a.GetValue(request);
                }
                else if (a.Name == "vmwareserviceport")
                {
                    // int.Parse throws on text that is not an integer, including an empty string,
                    // so a malformed port ends the request here.
                    vmwareServicePort = int.Parse(a.GetValue(request));
                } else if (a.Name == "skipcertificateerrors") {
					// TryParse sets the field to false when the text is not "true" or "false" in
					// some letter case, so unparseable input yields false.
					bool.TryParse(a.GetValue(request), out skipCertificateErrors);
				}
            }
        }
	}
}
