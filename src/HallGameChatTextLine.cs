/*
 * Renders one chat message as a prefix and text label pair and sizes itself for stacking. setText
 * chooses the prefix and message from the message's result and type, sets lineHeight from the
 * label's measured bounds, and fits the BoxCollider to that height. HallGameChatManager reads
 * lineHeight when it restacks the lines. A click opens the user info of the other party.
 */
using System.Linq;
using UnityEngine;
using Cyrador.Game;

public class HallGameChatTextLine : MonoBehaviour
{
	public int type = 2;
	public UILabel textLabel;
	public UILabel nameLabel;
	public int lineHeight;
	private NChatMsg msg;

	private void Awake ()
	{
		// Each line needs a ChatBPanel object with a UIDraggablePanel when it awakes, so that
		// dragging a line scrolls the chat.
		base.gameObject.GetComponent<UIDragPanelContents> ().draggablePanel = GameObject.Find ("ChatBPanel").GetComponent<UIDraggablePanel> ();
	}

	private void Start ()
	{
	}

	private void Update ()
	{
	}

	public void setText (NChatMsg body)
	{
		this.msg = body;
		string prefix = body.fromnick + ":";
		string message = body.msg;
		if (body.result == 1) {
            // The passed-in message itself is changed: fromid 0 makes the sender the system for
            // later checks here and in HallGameChatManager.pushText.
            body.fromid = 0;
			message = LangPack.getLang ("chatOffline", "對方当前不在線，請稍後聯繫");
		} else {
			if (body.result == 2) {
                body.fromid = 0;
				message = LangPack.getLang ("chatPunish", "您已經被禁言，請稍後再試");
			} else {
				// Result 5 on a private message adds the chatOfflineSign tag in front of the
				// normal sender prefix.
				if (body.type == NChatMsg.TYPE_PRIVATE && body.result == 5) {
                    prefix = LangPack.getLang("chatOfflineSign", " [離線信息] ") + prefix;
				}
				// Other private messages are rewritten as addressed to you or sent by you; if
				// neither uid matches, the plain nickname prefix stays.
				if (body.type == NChatMsg.TYPE_PRIVATE && body.result != 5) {
					if (body.toid == HallInfo.instance.player.uid) {
						prefix = body.fromnick + LangPack.getLang("chat_toyou","對你說:");
					} else if (body.fromid == HallInfo.instance.player.uid) {
						prefix = string.Format(LangPack.getLang("chat_tosome","你對{0}說:"),body.tonick);
					}
				} else {
					if (body.type == NChatMsg.TYPE_ALL || body.fromid == 0) {
						prefix = LangPack.getLang("chat_system","系統:");
					}
				}
			}
		}
		this.textLabel.text = prefix + message;
		this.nameLabel.text = prefix;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds (this.textLabel.transform);
		// Label height in parent units plus 2; for example, bounds 10 high at scale 2 give 22.
		this.lineHeight = (int)(bounds.size.y * this.textLabel.transform.localScale.y) + 2;
		BoxCollider boxCollider = base.GetComponent<BoxCollider> ();
		if (boxCollider != null) {
			Vector3 size = boxCollider.size;
			Vector3 center = boxCollider.center;
			size.y = (float)this.lineHeight + this.textLabel.transform.localScale.y / 2f;
			// The center is moved down by half the height so that the collider hangs from the
			// line's top edge, where the line is positioned.
			center.y = -size.y / 2f;
			boxCollider.size = size;
			boxCollider.center = center;
		}
	}

	public void SetColor (Color col)
	{
		this.textLabel.color = col;
		this.nameLabel.color = col;
	}

	private void OnClick ()
	{
		Debug.Log (string.Concat (new object[]{ 
			this.msg.toid, 
			this.msg.toname, 
			this.msg.tonick, 
			this.msg.fromid, 
			this.msg.fromname, 
			this.msg.fromnick
		}));
			
		// Your own private message opens the recipient; anyone else's message opens the sender;
		// your own non-private messages open nothing.
		if (this.msg.fromid == HallInfo.instance.player.uid && this.msg.type == NChatMsg.TYPE_PRIVATE) {
			UserInfoPanel.newUserInfo (this.msg.toname);
		} else {
			if (this.msg.fromid != HallInfo.instance.player.uid) {
				UserInfoPanel.newUserInfo (this.msg.fromname);
			}
		}
	}
}
