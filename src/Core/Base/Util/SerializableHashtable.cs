/*
 * A Hashtable marked [Serializable], which can be created empty or filled from another
 * dictionary's entries.
 */
using System;
using System.Collections;

namespace Ixdalor.Core.Base.Util
{
	[Serializable]
	public class SerializableHashtable : Hashtable
	{
		public SerializableHashtable()
		{
		}

		public SerializableHashtable(IDictionary dictionary) : base(dictionary)
		{
		}
	}
}
