using UnityEngine;
using UnityEngine. UI;
using System. Collections;

public class RussBdingTip : MonoBehaviour {

    public void SetValue () { }
    
    public void OnClose () {
        
        // Android_DraviTra leaves the binding flag unchanged; other channels clear it.
        if (AccountControl.Channel == ChannelType.Android_DraviTra) {
            Destroy (this.gameObject);
        } else {
            RussCallbackMessage.IsBangDing = false;
            Destroy (this.gameObject);
        }
     }
     public void SureTo () {
         
          // Only non-DraviTra channels close the dialog after starting the binding.
          if (AccountControl.Channel == ChannelType.Android_DraviTra) {
            DraviTraBdingFaceBook.Getinstance().goToBdingFBaccount();
        } else {
            GameManager.GetInstance ().StartCoroutine (RussCallbackMessage.GetInstance().getBdinginfo());

            OnClose ();
        }
       
     }
}
