// Stand-ins for the water renderer's scripts: they draw nothing and count the tiles they are told
// are being drawn.
using UnityEngine;

public class PlanarReflection : MonoBehaviour
{
	public int tilesRendered;

	public void WaterTileBeingRendered (Transform tile, Camera camera) => tilesRendered++;
}

public class WaterBase : MonoBehaviour
{
	public int tilesRendered;

	public void WaterTileBeingRendered (Transform tile, Camera camera) => tilesRendered++;
}
