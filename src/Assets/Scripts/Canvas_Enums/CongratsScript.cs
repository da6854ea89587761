using UnityEngine;

/// <summary>
/// Removes its own GameObject five seconds after Start.
/// </summary>
public class CongratsScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // 5 saniye sonra "Congrats" nesnesini yok et
        Destroy(gameObject, 5f);
    }
}
