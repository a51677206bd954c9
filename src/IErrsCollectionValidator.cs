/*
 * Contract for objects reporting validity together with their error messages.
 */
using System.Collections.Generic;
using System.Collections;

namespace SolviTec
{
	public interface IErrsCollectionValidator{
		bool isValid {get;}
		ICollection<string> Errors {get;}
	}
}
