/*
 * Re-lays out the UITable on this object each time the object becomes active.
 */
using UnityEngine;

public class TableUpdate : MonoBehaviour
{

    void OnEnable()
    {
        GetComponent<UITable>().Reposition();
    }
}
