/*
 * BodyObj subtype with no behaviour of its own.
 */
using UnityEngine;

public class Shield : BodyObj
{
	public Shield()
	{
	}
}
