/*
 * Runs the NUnitLite tests on Start when runTests is checked.
 */
using UnityEngine;

public class CSharpTestDriver : MonoBehaviour
{
    public bool runTests = false;

    void Start()
    {
        if(runTests)
        {
            NUnitLiteUnityRunner.RunTests();
        }
    }
}
