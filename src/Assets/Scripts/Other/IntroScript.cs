using System.Collections;
using UnityEngine;

public class IntroScript : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject Intro;
    public GameObject Ses;
    /// <summary>
    /// Seconds to wait before Intro is destroyed.
    /// </summary>
    public float Sure;

    void Start()
    {
        StartCoroutine(Sayac());
    }


    IEnumerator Sayac()
    {

        yield return new WaitForSeconds(Sure);
        Destroy(Intro);
    }

}
