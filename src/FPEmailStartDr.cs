using UnityEngine;

/// <summary>
/// The starter of the mail panel (FPanel-Email): opens it on the inbox tab or on the write tab, the latter filled from
/// fpMail (the recipient as a mail's sender, as HallsEmailDr, UserInfoPanel and FPMyFriendInfoDr set it first).
/// </summary>
public class FPEmailStartDr : MonoBehaviour
{
	public enum FPanelType { Inbox, WriteEmail }

	public GameObject InboxTab, WriteEmailTab;
	public FPEmail fpMail;

	public FPanelType fpanelType
	{
		set
		{
			(value == FPanelType.Inbox ? InboxTab : WriteEmailTab).GetComponent<UICheckbox>().isChecked = true;
			if (value == FPanelType.WriteEmail && fpMail != null)
				WriteEmailTab.GetComponent<FPWriteEmailTabDriver>().fpEmail = fpMail;
		}
	}
}
