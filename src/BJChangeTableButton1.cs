/*
 * On iPhone or iPad only, a click raises the hall menu with its "UP" animation, hides the parent's
 * options panel and disables the parent's collider; elsewhere it does nothing.
 */
using UnityEngine;
using Cyrador.Game;

public class BJChangeTableButton1 : MonoBehaviour {

    public GameObject MenuButton;
    void OnClick() {
            if (Base.IOS_IPHONE || Base.IOS_IPAD) {
                HallMenu.intance.gameObject.GetComponent<Animation>().Play("UP");
                this.gameObject.transform.parent.gameObject.GetComponent<BJGameOptionsController>().hide();
                this.gameObject.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
    }
    


}
