/*
 * Holds one public bool, flgOn, for the Inspector or other scripts to set.
 */
using UnityEngine;

public class CMN_AnimatorFlag : MonoBehaviour {
	public bool flgOn;
}
