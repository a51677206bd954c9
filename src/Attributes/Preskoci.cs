/*
 * Declares a marker attribute with no data; only its presence can be tested.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SolviTec.Attributes
{
    public class Preskoci : Attribute
    {
        public Preskoci()
        {

        }
    }
}
