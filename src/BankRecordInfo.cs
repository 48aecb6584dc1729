/*
 * One row of the bank history list. Assigning bankRecord fills the amount and time texts. It then
 * sets the tip and colours by bankType: 1 and 2 use their own localized tips with a blue time and
 * yellow or green amount, and 3 shows everything in red. Any other type keeps the plain texts and
 * leaves textTip unchanged.
 */
using UnityEngine;

public class BankRecordInfo : MonoBehaviour {

    public UnityEngine.UI.Text textTip;
    public UnityEngine.UI.Text chipNum;
    public class bankInfo {
		public int bankType;
		public int flag;
        public string daytime = "";
        public string chip = "";
    }
    private bankInfo _bankRecord;

    /// <summary>
    /// chipNum and timedate must be assigned before a record is set, since the setter writes to
    /// them directly.
    /// </summary>
    public bankInfo bankRecord {
        get { return _bankRecord; }
        set {
            _bankRecord = value;
            chipNum.text = value.chip;
            timedate.text = value.daytime;

			if(value.bankType==1)
			{
				textTip.text=Localization.instance.Get("inbankChip");
				// Unity UI rich-text colour tags wrap the value already written above.
				timedate.text="<color=#5a94aa>"+timedate.text+"</color>";
				chipNum.text="<color=#ffca34>"+chipNum.text+"</color>";
			}
			else if(value.bankType==2)
			{
				textTip.text=Localization.instance.Get("outbankChip");
				timedate.text="<color=#5a94aa>"+timedate.text+"</color>";
				chipNum.text="<color=#58c534>"+chipNum.text+"</color>";
			}
			else if(value.bankType==3)
			{

				textTip.text="<color=#ed4137>"+Localization.instance.Get("TransferAccounts")+"</color>";
				timedate.text="<color=#ed4137>"+timedate.text+"</color>";
				chipNum.text="<color=#ed4137>"+chipNum.text+"</color>";

				
			}
        }
    }
    public UnityEngine.UI.Text timedate;

    void Start() {

    }

}
