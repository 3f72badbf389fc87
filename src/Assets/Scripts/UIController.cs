/*
 * Shows child 0 while the trigger overlaps an object tagged Chair and child 1 while it overlaps
 * one tagged Exitdoor, hiding each on exit.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // During ExitController's fade, enter and exit events are ignored, so a child can stay in
        // the state it had before.
        if (!ExitController._isLoading)
        {
            if (other.gameObject.CompareTag("Chair"))
            {
                this.transform.GetChild(0).gameObject.SetActive(true);
            }

            if (other.gameObject.CompareTag("Exitdoor"))
            {
                this.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (!ExitController._isLoading)
        {
            if (other.gameObject.CompareTag("Chair"))
            {
                this.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (other.gameObject.CompareTag("Exitdoor"))
            {
                Debug.Log("hge");
                this.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }
}
