using UnityEngine;

public class CenterOfMass : MonoBehaviour
{ Rigidbody RB;

  void Start()
  { //Obtenemos la referencia al componente RigidBody y aplicamos
    // el centro de masas
    RB = GetComponent<Rigidbody>();
	//Le hacemos desplazar el centro de gravedad hacia abajo
	//para hacer más estable el movimiento
    RB.centerOfMass += Vector3.up * -0.5f;
  }

	/// <summary>
	/// Editor-only marker: a 0.1-unit green cube at the Rigidbody's center of mass offset.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;

		RB = GetComponent<Rigidbody>();
		Gizmos.DrawCube(transform.position + transform.rotation * RB.centerOfMass, Vector3.one * .1f);
	}
}
