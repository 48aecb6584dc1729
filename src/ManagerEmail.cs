/*
 * Activates the email panel, then places it through its PositionTween.
 */
using UnityEngine;

public class ManagerEmail : MonoBehaviour {
    
    public GameObject EmailPrefab;
	
    public void SendEmail()
    {
        EmailPrefab.SetActive(true);
        EmailPrefab.GetComponent<PositionTween>().SetPositon();
    }
}
