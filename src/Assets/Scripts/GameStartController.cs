/*
 * Waits for the left mouse button, then fades in the image, shows the first five texts one after
 * another, fades the image out and loads GameScene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameStartController : MonoBehaviour
{
    [SerializeField]
    private Text[] texts;
    [SerializeField]
    private Image image;

    /// <summary>
    /// GetMouseButton stays true while the button is held, so this flag keeps the sequence from
    /// starting again each frame.
    /// </summary>
    private bool _started;

    void Update()
    {
        if (Input.GetMouseButton(0) && !_started)
        {
            _started = true;
            StartCoroutine(Scene());
        }
    }

    IEnumerator Scene()
    {
        for (int i = 0; i < 60; i++)
        {
            image.color += new Color(0f,0f,0f,0.03f);
            yield return new WaitForSeconds(0.01f);
        }

        // texts must hold at least five entries; each one gains 0.61 alpha over 61 steps and then
        // loses it again.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j <= 60; j++)
            {
                texts[i].color += new Color(0f, 0f, 0f, 0.01f);
                yield return new WaitForSeconds(0.01f);
            }

            for(int j = 0; j <= 60; j++)
            {
                texts[i].color -= new Color(0f, 0f, 0f, 0.01f);
                yield return new WaitForSeconds(0.05f);
            }
        }

        for (int i = 0; i < 60; i++)
        {
            image.color -= new Color(0f, 0f, 0f, 0.03f);
            yield return new WaitForSeconds(0.03f);
        }
        SceneManager.LoadScene("GameScene");

    }
}
