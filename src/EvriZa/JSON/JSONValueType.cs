/*
 * Names the six kinds of value a JSON document can hold, as in the JSON standard.
 */
using System;

namespace EvriZa.JSON
{
	/// <summary>
	/// JSONValueType.
	/// </summary>
	public enum JSONValueType
	{
		String,
		Number,
		Object,
		Array,
		Boolean,
		Null,
	}
}
