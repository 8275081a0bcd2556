using UnityEngine;
[ExecuteInEditMode]

public class SimAreaCalc : MonoBehaviour {
  //Connected airfoils
  public SimAirfoil verAirfoil;
  public SimAirfoil horAirfoil;
  //Geometry
  public BoxCollider coll;
    /// <summary>
    /// Runs in the editor as well as in play because of ExecuteInEditMode.
    /// </summary>
    void Update () {
        // Horizontal surface area spans x and z, vertical area spans y and z.
        Vector3 size = Vector3.Scale(coll.size, coll.transform.lossyScale);
        if(horAirfoil)
            horAirfoil.wingArea = size.x * size.z;
        if(verAirfoil)
            verAirfoil.wingArea = size.y * size.z;
    }
}
