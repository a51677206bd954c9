// Stand-in for the maker's BasicUtils library (not served by any registry): a validator that
// collects its error messages.
using System.Collections.Generic;

namespace BasicUtils
{
    public abstract class ErrsCollectionValidator
    {
        public string NazivPolja { get; set; }

        public ICollection<string> Errors { get; } = new List<string>();

        public bool isValid { get { return Errors.Count == 0; } }
    }
}
