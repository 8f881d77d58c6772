// Stand-in for the MeshExploder asset (the bike's break effect): nothing is rendered; Explode only counts, for the host's screen.
using UnityEngine;

public class MeshExploder : MonoBehaviour {
	public static int explodeCount;

	public void Explode(){ explodeCount++; }
}
