/*
 * Store authentication data: activation and request Guids plus fingerprint, user agent, machine
 * name and hash strings, all with public setters.
 */
using System;

namespace SolmeZaOAuthCommon
{
    public class SolmeZaStoreAuthRequest
    {
        public Guid ActivationId { get; set; }
        public string FingerPrint { get; set; }
        public string UserAgent { get; set; }
        public string MachineName { get; set; }
        public Guid RequestId { get; set; }
        public string Hash { get; set; }
    }
}
