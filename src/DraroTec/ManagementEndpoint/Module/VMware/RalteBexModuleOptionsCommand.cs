/*
 * Registers three options arguments (a URL scheme, a port and a certificate-error flag) and copies
 * their values from the request into protected fields when the request is handled. The constructor
 * has to run first so that HandleRequest has arguments to walk, and each value is read through
 * that argument's GetValue on request.Parameters.
 */
using System;
using RoyalCommon.Server.DraroTec;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    class RalteBexModuleOptionsCommand : RalteBexModuleCommandBase
    {
        public override string Name => "Options";

        const string ServiceUrlSchemeArgumentName = "ServiceUrlScheme";
        const string ServicePortArgumentName = "ServicePort";
        const string IgnoreCertificateErrorsArgumentName = "IgnoreCertificateErrors";

        protected string ServiceUrlScheme = string.Empty;
        protected int ServicePort = 443;

        protected bool IgnoreCertificateErrors = false;

        public RalteBexModuleOptionsCommand()
        {
            // Each argument carries its name, a type label and a default string. The field
            // initializers above only hold until HandleRequest assigns the fields.
            Arguments.Add(new RalteBexModuleCommandArgument(ServiceUrlSchemeArgumentName, "String", false, "http", true));
            Arguments.Add(new RalteBexModuleCommandArgument(ServicePortArgumentName, "Integer", false, "443", true));
            Arguments.Add(new RalteBexModuleCommandArgument(IgnoreCertificateErrorsArgumentName, "Boolean", false, "1", true));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
            // Names are matched exactly and case-sensitively against the constants, so an argument
            // in the list under any other name is skipped here.
            foreach (var argument in Arguments)
            {
                if (argument.Name == ServiceUrlSchemeArgumentName)
                {
                    ServiceUrlScheme = argument.GetValue(request.Parameters);
                }
                else if (argument.Name == ServicePortArgumentName)
                {
                    // int.Parse throws on a non-numeric or out-of-range value such as "https". The
                    // exception then leaves HandleRequest, and the certificate flag, which comes
                    // later in the list, is not read.
                    ServicePort = int.Parse(argument.GetValue(request.Parameters));
                }
                else if(argument.Name == IgnoreCertificateErrorsArgumentName)
                {
                    // Besides true and false, "1" and "0" are read, the form of the argument
                    // default "1"; any other value leaves the field false.
                    var ignoreCertificateErrors = argument.GetValue(request.Parameters);
                    if (!Boolean.TryParse(ignoreCertificateErrors, out IgnoreCertificateErrors))
                        IgnoreCertificateErrors = ignoreCertificateErrors == "1";
                }
            }
        }
    }
}
