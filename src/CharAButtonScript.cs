/*
 * Switches the hall between two layouts each time the button is released. In state chatA, the chat
 * panel opens, the room-select panel's clip shrinks to 537×90 and the table list background
 * shrinks to 143 high. In chatB, all of that is undone: a clip of 537×198 and a height of 253. tmp
 * starts at chatA, the enum's zero value, and flips after each switch. The objects it needs are
 * found by name in Start, so they must be active at that point.
 */
using UnityEngine;

public class CharAButtonScript : MonoBehaviour
{
    public enum State
    {
        chatA,
        chatB
    }

    /// <summary>
    /// Current layout; the next release applies the other one.
    /// </summary>
    private State tmp;
    private GameObject ChatAbackground;
    private GameObject ChatBGameObject;
    private GameObject ChatBbackground;
    public GameObject chatBbackground;
    /// <summary>
    /// Public flag set true while the enlarged chat layout (chatA branch) is shown.
    /// </summary>
    public bool Isbig;
    private GameObject RoomselectPanel;

    private void Start()
    {
        RoomselectPanel = GameObject.Find("RoomSelectPanel");
        ChatAbackground = GameObject.Find("ChatAbackgroundSprite");
        ChatBbackground = GameObject.Find("ChatBbackgroundSprite");
        // The chatB background starts hidden to match the initial chatA state.
        ChatBbackground.SetActive(false);
    }

    private void Awake()
    {

    }

    private void Update()
    {

    }

    private void OnPress(bool pressed)
    {
        if (pressed == false)
        {
            GameObject TableListBig = GameObject.Find("TableBigListSprite");
            switch (tmp)
            {
                case State.chatA:
                    Isbig = true;
                    GameObject.Find("ChatBGameObject").GetComponent<HallGameChatManager>().show();
                    RoomselectPanel.GetComponent<Transform>().localPosition = new Vector3(-110.0f, -72.0f, 0.0f);
                    // NGUI clipRange is center x, center y, width and height, so this narrows the
                    // visible room list to 90 high.
                    RoomselectPanel.GetComponent<UIPanel>().clipRange = new Vector4(118f, -40f, 537f, 90f);
                    TableListBig.GetComponent<UISprite>().spriteName = "hallScene_tableListSmall_background";
                    TableListBig.GetComponent<Transform>().localScale = new Vector3(545.0f, 143.0f, 1.0f);
                    this.gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_chatB_button";
                    ChatAbackground.SetActive(false);
                    ChatBbackground.SetActive(true);
                    this.tmp = State.chatB;
                    break;
                case State.chatB:
                    Isbig = false;
                    GameObject.Find("ChatBGameObject").GetComponent<HallGameChatManager>().hide();
                    RoomselectPanel.GetComponent<Transform>().localPosition = new Vector3(-110.0f, -75.0f, 0.0f);
                    RoomselectPanel.GetComponent<UIPanel>().clipRange = new Vector4(120f, -88f, 537f, 198f);
                    TableListBig.GetComponent<UISprite>().spriteName = "hallScene_tableListBig_background";
                    TableListBig.GetComponent<Transform>().localScale = new Vector3(545.0f, 253.0f, 1.0f);
                    this.gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_chatA_button";
                    ChatAbackground.SetActive(true);
                    ChatBbackground.SetActive(false);
                    this.tmp = State.chatA;
                    break;
                default:
                    break;
            }
        }

    }
}
