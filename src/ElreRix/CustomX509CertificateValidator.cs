using System;
using System.IdentityModel.Selectors;
using System.Security.Cryptography.X509Certificates;

namespace ElreRix
{
    /// <summary>
    /// Implements a custom certificate validator.
    /// </summary>
    public class CustomX509CertificateValidator : X509CertificateValidator
    {
        private readonly Action<X509Certificate2> _validator;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomX509CertificateValidator"/> class with the specified validator.
        /// </summary>
        /// <param name="validator">The validator.</param>
        public CustomX509CertificateValidator(Action<X509Certificate2> validator)
        {
            if (validator == null)
            {
                throw new ArgumentNullException("validator");
            }

            _validator = validator;
        }

        /// <summary>
        /// When overridden in a derived class, validates the supplied certificate to ensure that it is valid.
        /// </summary>
        /// <param name="certificate">The certificate to validate.</param>
        public override void Validate(X509Certificate2 certificate)
        {
            _validator(certificate);
        }
    }
}
