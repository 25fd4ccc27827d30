using UnityEngine;


/// <summary>
/// 顯示廣告的測試用腳本
/// </summary>
public class showad : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
