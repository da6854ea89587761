/*
 * Per-screen x positions that the screen-sliding component reads for slides.
 */
using UnityEngine;

public class CanvasDisiButon : MonoBehaviour
{
    public float entrypoint;
    public float midpoint;
    public float exitpoint;
    
}
