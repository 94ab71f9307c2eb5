// Stand-in for the standard-asset Vignetting image effect; the renderer effect itself is not rebuilt.
using UnityEngine;

public class Vignetting : MonoBehaviour
{
	public float intensity;
	public float blur;
}
