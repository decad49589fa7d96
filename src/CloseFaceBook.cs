using UnityEngine;

/// <summary>
/// Sits disabled on a Facebook button; once enabled it hides the button, also each time something
/// shows it again.
/// </summary>
public class CloseFaceBook : MonoBehaviour
{
    void Update()
    {
        gameObject.SetActive(false);
    }
}
