using UnityEngine;

public class ObjectShowORHide : MonoBehaviour {

    //show the obj
    public void ShowObj(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1,1,1);
    }

    //hide the obj
    public void HideObj(GameObject obj)
    {
        // Zero Y scale hides the object while keeping it active, so its scripts keep running.
        obj.transform.localScale = new Vector3(1,0,1);
    }
}
