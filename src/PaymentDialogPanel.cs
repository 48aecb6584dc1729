/*
 * Destroys the payment dialog when its own root object is clicked.
 */
using UnityEngine;

public class PaymentDialogPanel : MonoBehaviour{
 
	public UUIEventListener googlePayButt;	
	public UUIEventListener payPalPayButt;
	public UUIEventListener otherPayButt;

    void Start()
    {
		UUIEventListener.Get (gameObject).onClick += (go) => {
			Destroy(gameObject);
		};
    }
	
}
