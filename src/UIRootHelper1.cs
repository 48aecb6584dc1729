/*
 * Sets the UIRoot manual height on the same object from the screen's aspect ratio, once in Awake
 * and again on the first play-mode frame, after which it logs the value and disables itself; in
 * the editor it recomputes every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRootHelper1 : MonoBehaviour
{
    int runOnceCount;

    void Start()
    {

    }

    void Update()
    {
        GetComponent<UIRoot>().manualHeight = CountManualHeight();
      
        if (Application.isPlaying == true)
        {
	        if (++runOnceCount == 2)
	        {
				Debuger.LogWarning("height:"+GetComponent<UIRoot>().manualHeight);			       
	            this.enabled = false;
			}  
        }
    }

    void Awake()
    {  
        Update();         
    }

    public static int CountManualHeight()
    {         
        float wh = ((float)Screen.width / (float)Screen.height);
  
        if(wh == 1.5f)
        {
           return 640;
        }
      
        if (Base.IOS_IPHONE)
        {
            return 640;
        }

        if (Base.IOS_IPAD)
        {
            return 768;
        }

        float whIpad = 1.775f;

        float whIphone = 4.0f/3;

        int height = 640;
        if (wh < whIpad)
        { 

             // Interpolates linearly from 768 at a 4/3 ratio to 640 at whIpad, e.g. a ratio of 1.6
             // gives 768 - 77.3, rounded to 691; ratios at or above whIpad keep 640 and ratios
             // below 4/3 exceed 768.
             height = Mathf.RoundToInt(768 - (wh - whIphone) / (whIpad - whIphone) * (768 - 640));
            
        }
        
        return height;
    }


}
