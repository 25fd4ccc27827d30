/*
 * A component whose Start method is empty.
 */
using UnityEngine;

public class ImportExcelDate : MonoBehaviour
{
    void Start()
    {
    }
}
