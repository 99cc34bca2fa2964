/*
 * Links a suite id to a revision hash and a revision number.
 */
using System;

namespace ValraRia.Common
{
    public class SuiteVersion
    {
        public String SuiteId { get; set; }

        public String RevisionHash { get; set; }

        public int RevisionNumber { get; set; }
    }
}
