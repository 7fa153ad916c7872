/*
 * Holds an editable list of textures and an enum whose values run four, five, six.
 */
using UnityEngine;
using System.Collections.Generic;

public class Icons : MonoBehaviour {
	public enum Index { AddJoint = 4, DelJoint, Delete }
	public List<Texture> icons;
}
