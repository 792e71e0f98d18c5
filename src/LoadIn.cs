using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadIn : MonoBehaviour

{
    [SerializeField] private RawImage fadeToBlack;
    // Start is called before the first frame update
    void Start()
    {
        // The overlay is enabled first so that it covers the scene from the first frame.
        fadeToBlack.enabled = true;
        StartCoroutine(FadeIntoLevel());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator FadeIntoLevel()
    {
        // Alpha goes from 255/255 down to 0/255 over 256 fixed steps, about 5.1 s at 0.02 s, and
        // then the overlay is deactivated.
        for (float i = 255; i >-1; i--)
        {
            fadeToBlack.color = new Color(0, 0, 0, i / 255);
            Debug.Log(i);
            yield return new WaitForFixedUpdate();

        }
        fadeToBlack.gameObject.SetActive(false);
    }
}
