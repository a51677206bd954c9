/*
 * Holds two validators derived from ErrsCollectionValidator. Each returns false on the first
 * failed rule and adds one message to the inherited Errors collection.
 */
using BasicUtils;
using System;

namespace SolviTec
{
    public class KorisniciValidation
    {
        public class GeneralValidator : ErrsCollectionValidator
        {
            public bool Validate(string text)
            {
                // Text that is only whitespace counts as empty. When NazivPolja is set, it is
                // placed in the message between spaces.
                if (text == null || text.Trim() == string.Empty)
                {
                    Errors.Add("Polje" + (NazivPolja != null ? " " + NazivPolja + " " : "") + "nije popunjeno.");
                    return false;
                }
                return true;
            }
        }
        public class PasswordValidator : ErrsCollectionValidator
        {
            /// <summary>
            /// Rules are checked in order and the first failure stops the check. For example, "abc"
            /// and "abc" pass the match check but fail on length.
            /// </summary>
            public bool Validate(string pass1, string pass2)
            {
                if (string.IsNullOrWhiteSpace(pass1) || string.IsNullOrWhiteSpace(pass2))
                {
                    Errors.Add("Nisu popunjene lozinke.");
                    return false;
                }
                else if (pass1 != pass2)
                {
                    Errors.Add("Lozinke se ne slažu.");
                    return false;
                }
                else if (pass1.Length < 8)
                {
                    Errors.Add("Lozinka mora biti duža od 7 karaktera.");
                    return false;
                }
                return true;
            }
        }
    }
}
