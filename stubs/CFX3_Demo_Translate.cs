// Stand-in for the particle pack's demo mover: moves its object along a direction while enabled.
using UnityEngine;

public class CFX3_Demo_Translate : MonoBehaviour
{
    readonly float speed = 30f;
    readonly Vector3 direction = Vector3.forward;

    void Update()
    {
        transform.Translate(direction * speed * Time.deltaTime);
    }
}
