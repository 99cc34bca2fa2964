/*
 * Holds a category name and an integer Suites value, with no logic.
 */
using System;

namespace ValraRia.Common
{
    public class Category
    {
        public String Name { get; set; }

        public int Suites { get; set; }
    }
}
