/*
 * Wraps a sequence of Category objects, which stays null until set.
 */
using System.Collections.Generic;

namespace ValraRia.Common
{
    public class Metadata
    {
        public IEnumerable<Category> Categories { get; set; }
    }
}
