/*
 * Handles the right click that reports an anomaly, the opposite of ExitController. An anomaly
 * raises the streak in the static count, reaching 9 loads ClearScene, and no anomaly resets it. It
 * then shows the streak texture, turns on Anomary so the player is moved back once the fade ends,
 * and runs ExitController's Fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SuitController : MonoBehaviour
{
    [SerializeField]
    private Material _material;
    [SerializeField]
    private Texture2D[] textures2D;
    [SerializeField]
    private GameObject Anomary;
    [SerializeField]
    private AnomaryGenerator AnomaryGenerator;

    [SerializeField]
    private Image BackGround;
    [SerializeField]
    private Text _Text;

    /// <summary>
    /// Streak shared with AnomaryGenerator and ExitController; it stays 0 to 8 after each click.
    /// </summary>
    public static int count;

    [SerializeField]
    private ExitController _ExitController;

    bool Clicked;

    void Awake()
    {

    }

    private void OnEnable()
    {

    }

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(1) && !ExitController._isLoading)
        {
            Clicked = true;
        }

    }

    void FixedUpdate()
    {
        if (Clicked)
        {
            if (AnomaryGenerator.Anomary)
            {
                count++;
                if (count >= 9)
                {
                    count = 0;
                    SceneManager.LoadScene("ClearScene");
                }
            }
            else
            {
                count = 0;
            }
            _material.SetTexture("_MainTex", textures2D[count]);
            Anomary.SetActive(true);
            Clicked = false;
            StartCoroutine(_ExitController.Fade(BackGround, _Text));
        }
    }
}
