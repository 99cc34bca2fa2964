/*
 * Data holder for a suite with an Author, a Revision sequence and a Uri link.
 */
using System;
using System.Collections.Generic;

namespace ValraRia.Common
{
    public class Suite
    {
        public String Id { get; set; }

        public String Name { get; set; }

        /// <summary>
        /// Category is held as a plain string, not a Category object.
        /// </summary>
        public String Category { get; set; }

        public Author Author { get; set; }

        public String HelpText { get; set; }

        public String HelpUrl { get; set; }

        public IEnumerable<Revision> Revisions { get; set; }

        public Uri GithubUrl { get; set; }
    }
}
