/*
 * Extension helper that turns a Guid into its hyphenated text form.
 */
using System;

namespace SolmeZaOAuthCommon
{
    public static class OAuthHelpers
    {
        public static string GetFormattedRequestIdFromGuid(this Guid guid)
        {
            // The "D" format gives 32 lowercase hex digits in 8-4-4-4-12 groups joined by hyphens,
            // without braces.
            return guid.ToString("D");
        }
    }
}
