/*
 * Quits the application at startup when SignatureVerify.IsCorrect returns false.
 */
using UnityEngine;

public class VerifySolvizoGame : MonoBehaviour
{
    void Start()
    {
        if (!SignatureVerify.IsCorrect())
        {
            Application.Quit();
        }
    }

}
