/*
 * Handles the right click that chooses the exit. With no anomaly the streak in
 * SuitController.count rises and reaching 9 loads ClearScene, while an anomaly resets it to 0.
 * Then the streak's texture is shown and Fade covers the screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ExitController : MonoBehaviour
{
    [SerializeField]
    private Material _material;
    [SerializeField]
    private Texture2D[]textures2D;
    [SerializeField]
    private GameObject Anomary;
    [SerializeField]
    private AnomaryGenerator AnomaryGenerator;

    [SerializeField]
    private Image BackGround;
    [SerializeField]
    private Text _Text;

    [SerializeField]
    private Color Test;
    [SerializeField]
    private Color PanelTest;
    [SerializeField]
    private int TestNum;


    /// <summary>
    /// Static, so it is shared by every script; while it is true, input and anomaly rolls pause.
    /// </summary>
    public static bool _isLoading;

    Vector3 TransformOrigine;
    
    bool Clicked;
    /// <summary>
    /// GetMouseButtonDown is true for only one frame, which FixedUpdate may miss, so the click is
    /// stored here and handled there.
    /// </summary>
    private void Update()
    {
        if(Input.GetMouseButtonDown(1) && !_isLoading)
        {
            Clicked = true;
        }
    }

    void FixedUpdate()
    {
        if(Clicked)
        {
            if(!AnomaryGenerator.Anomary)
            {
                SuitController.count++;
                Debug.Log("Exit" + SuitController.count);
                if (SuitController.count >= 9)
                {
                    SuitController.count = 0;
                    SceneManager.LoadScene("ClearScene");
                }
            }
            else
            {
                SuitController.count = 0;
            }

            // count is 0 to 8 here, since 9 resets above, so textures2D needs nine entries.
            _material.SetTexture("_MainTex", textures2D[SuitController.count]);

            Clicked = false;
            StartCoroutine(Fade(BackGround, _Text));
        }
    }

    /// <summary>
    /// The panel alpha rises by 61 × 0.03 = 1.83, then falls by 51 × 0.05 = 2.55, with each step
    /// about 0.03 s apart; the saved colors are restored afterwards.
    /// </summary>
    public IEnumerator Fade(Image _BackGround, Text _Text)
    {

        _isLoading = true;

        Color BackColor = _BackGround.color;
        Color TextColor = _Text.color;

        for (int i = 0; i <= 60; i++)
        {
            _BackGround.color += new Color(0f,0f,0f,0.03f);
            PanelTest = _BackGround.color;
            _Text.color += new Color(0f, 0f, 0f, 0.01f);
            Test = _Text.color;

            yield return new WaitForSeconds(0.03f);
            TestNum = i;
        }

        for (int i = 50; i >= 0; i--)
        {
            _Text.color -= new Color(0f, 0f, 0f, 0.02f);
            Test = _Text.color;
            _BackGround.color -= new Color(0f, 0f, 0f, 0.05f);
            PanelTest = _BackGround.color;

            yield return new WaitForSeconds(0.03f);

            TestNum = i;
        }
        _isLoading = false;

        _BackGround.color = BackColor;
        _Text.color = TextColor;

        // _isLoading is already false here, so PlayerController sees Anomary active and moves the
        // player back.
        if (SuitController.count != 0)
        {
            Anomary.SetActive(true);
        }
        this.gameObject.SetActive(false);
    }

}
