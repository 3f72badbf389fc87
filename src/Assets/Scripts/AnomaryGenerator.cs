/*
 * Each time its object is enabled outside a fade, this script puts ten scene objects, the main
 * camera's far plane and a button texture back to normal. It may then apply one randomly chosen
 * change. The result is kept in Anomary, which ExitController and SuitController read on the next
 * right click to grow or reset the streak in SuitController.count.
 */
using UnityEngine;

public class AnomaryGenerator : MonoBehaviour
{
    /// <summary>
    /// Number of the last change applied, kept between enables; -1 lets any of 1 to 10 come first.
    /// </summary>
    private int LastPicked = -1;
    [System.NonSerialized]
    public bool Anomary;

    [SerializeField]
    private GameObject[] AnomaryObj;
    [SerializeField]
    private Material ButtonMaterial;
    [SerializeField]
    private Texture2D[] Buttons;

    private void OnEnable()
    {
        if(!ExitController._isLoading)
        {
            Debug.Log(ExitController._isLoading);
            // AnomaryObj needs at least ten entries and Buttons two, or these lines throw.
            Anomary = false;
            AnomaryObj[0].SetActive(false);
            AnomaryObj[1].SetActive(true);
            AnomaryObj[2].transform.rotation = Quaternion.identity;
            AnomaryObj[3].SetActive(false);
            AnomaryObj[4].SetActive(false);
            Camera.main.farClipPlane = 6.24f;
            AnomaryObj[5].SetActive(false);
            ButtonMaterial.SetTexture("_MainTex", Buttons[0]);
            AnomaryObj[6].transform.localScale = Vector3.one;
            AnomaryObj[7].transform.position = Vector3.zero;
            AnomaryObj[8].SetActive(true);
            AnomaryObj[9].SetActive(false);

            Debug.Log("Ano" + SuitController.count);

            if (SuitController.count > 0)
            {
                // The int overload returns 1, 2 or 3, so two rolls in three give an anomaly; with
                // a zero streak Anomary stays false from the reset above.
                if (Random.Range(1, 4) > 1)
                {
                    Anomary = true;
                }
                else
                {
                    Anomary = false;
                }
                Debug.Log("Anomary" + Anomary);
            }
            if (Anomary)
            {
                int r = Random.Range(1, 11);

                // Rerolls while r equals the last pick, so the same change never comes twice in a
                // row.
                while (r == LastPicked)
                {
                    r = Random.Range(1, 11);
                }

                // Each case undoes one line of the reset above; case 9 alone changes three
                // objects.
                switch (r)
                {
                    case 1:
                        AnomaryObj[0].SetActive(true);
                        break;
                    case 2:
                        AnomaryObj[1].SetActive(false);
                        break;
                    case 3:
                        AnomaryObj[2].transform.rotation = Quaternion.Euler(0, 180, 0);
                        break;
                    case 4:
                        AnomaryObj[3].SetActive(true);
                        break;
                    case 5:
                        AnomaryObj[4].SetActive(true);
                        break;
                    case 6:
                        Camera.main.farClipPlane = 2f;
                        break;
                    case 7:
                        AnomaryObj[5].SetActive(true);
                        break;
                    case 8:
                        ButtonMaterial.SetTexture("_MainTex", Buttons[1]);
                        break;
                    case 9:
                        AnomaryObj[6].transform.localScale = new Vector3(1, 1, 2);
                        AnomaryObj[7].transform.position = new Vector3(0, 0, 5);
                        AnomaryObj[8].SetActive(false);
                        break;
                    case 10:
                        AnomaryObj[9].SetActive(true);
                        break;
                }
                LastPicked = r;
            }

        }
        

    }
}
