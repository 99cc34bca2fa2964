/*
 * Generic container for T items plus an integer offset and a HasMore flag.
 */
using System;
using System.Collections.Generic;

namespace ValraRia.Common
{
    public class SearchResult<T>
    {
        public int Offset { get; set; }

        public Boolean HasMore { get; set; }

        public IEnumerable<T> Items { get; set; }
    }
}
