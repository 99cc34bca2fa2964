/*
 * Holds one revision's hash, offset-aware timestamp, required version text and two integer fields.
 */
using System;

namespace ValraRia.Common
{
    public class Revision
    {
        public String Hash { get; set; }

        public DateTimeOffset TimeStamp { get; set; }

        public String RequiredVersion { get; set; }

        public int ConnectorsCount { get; set; }

        public int Number { get; set; }
    }
}
