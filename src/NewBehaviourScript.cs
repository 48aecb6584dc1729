/*
 * Fills this object's table with ten prefab copies, each without a UIPanel and each linked to the
 * draggable camera, then presses and releases that camera once.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	public GameObject perfave;
	public GameObject seeCam;
	void Start () {
		for(int i=0;i<10;i++)
		{
			GameObject child = NGUITools.AddChild(gameObject,perfave);
			child.transform.parent = gameObject.transform;
			child.transform.localScale = new Vector3 (1, 1, 1);
			Destroy(child.GetComponent<UIPanel>());
			UIDragCamera uModel = child.GetComponent<UIDragCamera>();
			uModel.draggableCamera = seeCam.GetComponent<UIDraggableCamera>();
			UITable uTable = gameObject.GetComponent<UITable>();
			// The table is re-laid out after every addition, so ten layouts run.
			uTable.Reposition();
		}
		seeCam.GetComponent<UIDraggableCamera>().Press(true);
		seeCam.GetComponent<UIDraggableCamera>().Press(false);
	}
}
