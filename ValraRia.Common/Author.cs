/*
 * Plain data holder pairing a name with a URL string.
 */
using System;

namespace ValraRia.Common
{
    public class Author
    {
        public String Name { get; set; }

        public String Url { get; set; }
    }
}
