/*
 * Hands this profile's two 47-entry coefficient tables, Cd and Cl, to every component on this
 * object and its children that has a matching setCd or setCl method.
 */
using UnityEngine;

public class SimNACA_64215 : MonoBehaviour {

/// <summary>
/// The first five entries are held at 0.231 and the last five at 0.265, rather than returning to 0.
/// The lowest value is 0.020, at indices 21 and 22.
/// </summary>
private float[] Cd = {0.231000f, 0.231000f, 0.231000f, 0.231000f, 0.231000f, 0.252000f, 0.261000f, 0.259000f, 0.249000f, 0.233000f, 0.211000f, 0.186000f, 0.159000f, 0.133000f, 0.108000f, 0.086000f, 0.067000f, 0.052000f, 0.039000f, 0.030000f, 0.024000f, 0.020000f, 0.020000f, 0.022000f, 0.028000f, 0.036000f, 0.046000f, 0.058000f, 0.073000f, 0.089000f, 0.108000f, 0.128000f, 0.151000f, 0.176000f, 0.202000f, 0.227000f, 0.249000f, 0.267000f, 0.281000f, 0.288000f, 0.288000f, 0.281000f, 0.265000f, 0.265000f, 0.265000f, 0.265000f, 0.265000f};

/// <summary>
/// The first four entries are held at -1.066 and the last four at 1.162. The values cross zero
/// between index 22 (-0.001) and index 23 (0.122), and peak at 1.516 at index 38.
/// </summary>
private float[] Cl = {-1.066000f, -1.066000f, -1.066000f, -1.066000f, -1.191000f, -1.278000f, -1.332000f, -1.335000f, -1.352000f, -1.325000f, -1.277000f, -1.210000f, -1.126000f, -1.029000f, -0.924000f, -0.816000f, -0.707000f, -0.595000f, -0.481000f, -0.365000f, -0.246000f, -0.125000f, -0.001000f, 0.122000f, 0.243000f, 0.362000f, 0.478000f, 0.592000f, 0.704000f, 0.814000f, 0.921000f, 1.026000f, 1.129000f, 1.230000f, 1.323000f, 1.400000f, 1.459000f, 1.499000f, 1.516000f, 1.508000f, 1.472000f, 1.405000f, 1.304000f, 1.162000f, 1.162000f, 1.162000f, 1.162000f};

void Start() {
	BroadcastMessage("setCd", Cd);
	BroadcastMessage("setCl", Cl);

}

}
