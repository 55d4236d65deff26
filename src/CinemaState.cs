/*
 * Shows the movie counter as (n/5) when GameDataController.movieTime is positive and hides it
 * otherwise; it refreshes only when the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CinemaState : MonoBehaviour
{
    public GameObject state_Obj;
    public Text num_text;
    private void OnEnable()
    {
        if (GameDataController.movieTime > 0)
        {
            state_Obj.SetActive(true);
            num_text.text = string.Format("({0}/5)", GameDataController.movieTime);
        }
        else
        {
            state_Obj.SetActive(false);
        }
    }
}
