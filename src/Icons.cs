using UnityEngine;
using System.Collections.Generic;

public class Icons : MonoBehaviour {
	public List<Texture> icons;
}
