/*
 * Pairs a suite id string with a file hash string.
 */
using System;

namespace ValraRia.Common
{
    public class SuiteFileHash
    {
        public String SuiteId { get; set; }

        public String FileHash { get; set; }
    }
}
