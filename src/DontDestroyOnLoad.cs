using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{

    /// <summary>
    /// No logic uses these objects here; Awake is empty.
    /// </summary>
    public GameObject[] DontDestroyObjects;

    private static bool isExist = false;
    // Use this for initialization
    void Awake()
    {
    }
}
