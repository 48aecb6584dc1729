/*
 * Shows queued text messages one at a time on a single board that slides in from above. showBoard
 * appends to the static messageArray and either wakes the existing board or clones a new one at y
 * 400, and Start slides the new board to y 20. getMessageShow displays and removes the head of the
 * queue, then runs again two seconds later through textShowDone. When the queue is empty, the
 * board slides out; MoveOutDone then either slides it back for a late message or destroys it and
 * fires showDone once.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class GameIPHONEMessageShowBoard : MonoBehaviour
{
    public static GameObject gameIPHONEMessageShowBoard = null;
    /// <summary>
    /// First-in, first-out queue shared by all callers; entries are removed as they are shown.
    /// </summary>
    public static ArrayList messageArray = new ArrayList();
    public static GameObject parentObj = null;

    public ShowDone showDone;
    public Text textLabel;
    /// <summary>
    /// True from when a message is displayed until getMessageShow finds the queue empty; showBoard
    /// checks it so that a second display chain is not started.
    /// </summary>
    private bool messageShowing = false;

    public GameIPHONEMessageShowBoard()
    {
    }

    public static void showBoard(string messageStr)
    {
        messageArray.Add(messageStr);
        if (gameIPHONEMessageShowBoard != null)
        {
            if (!gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().messageShowing)
            {
                gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().getMessageShow();
            }
        }
        else
        {
            // SCGUI is checked last, so it is used when both roots exist.
            Transform anchor = null;
            if (GameObject.Find("Canvas") != null)
            {
                anchor = GameObject.Find("Canvas").transform;
            }
            if (GameObject.Find("SCGUI") != null)
            {
                anchor = GameObject.Find("SCGUI").transform;
            }
            gameIPHONEMessageShowBoard = FPanelHelper.CloneObj(
                anchor, "GamePrefab/BJGameMsgShowUI");
            gameIPHONEMessageShowBoard.transform.localPosition = new Vector3(0f, 400f, 0f);
            float rootWidth = UGUI_RootHelper.intance.mRootWidth;
            float rootHeight = UGUI_RootHelper.intance.mRootHight;
            // Sized to the UI root dimensions.
            gameIPHONEMessageShowBoard.GetComponent<RectTransform>().sizeDelta = new Vector2(rootWidth, rootHeight);
            gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().getMessageShow();
        }
    }

    public static void showBoard(string messageStr, ShowDone callback)
    {
        messageArray.Add(messageStr);
        if (gameIPHONEMessageShowBoard != null)
        {
            if (!gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().messageShowing)
            {
                gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().getMessageShow();
            }
            // On an existing board, the callback is added to those already waiting; a new board
            // gets it through initDelegate, which replaces any earlier one.
            gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().showDone += callback;
        }
        else
        {
            Transform anchor = null;
            if (GameObject.Find("Canvas") != null)
            {
                anchor = GameObject.Find("Canvas").transform;
            }
            if (GameObject.Find("SCGUI") != null)
            {
                anchor = GameObject.Find("SCGUI").transform;
            }
            gameIPHONEMessageShowBoard = FPanelHelper.CloneObj(
                anchor, "GamePrefab/BJGameMsgShowUI");
            gameIPHONEMessageShowBoard.transform.localPosition = new Vector3(0f, 400f, 0f);
            float rootWidth = UGUI_RootHelper.intance.mRootWidth;
            float rootHeight = UGUI_RootHelper.intance.mRootHight;
            gameIPHONEMessageShowBoard.GetComponent<RectTransform>().sizeDelta = new Vector2(rootWidth, rootHeight);
            gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().initDelegate(callback);
            gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().getMessageShow();
        }
    }

    void Awake()
    {
        gameObject.SetActive(true);
    }

    void Start()
    {
        // The board was placed at y 400, so this slides it into view.
        SC_Tween.DOLocalMoveY(gameIPHONEMessageShowBoard.transform, 20f, 0.5f);
    }

    public void initDelegate(ShowDone callback)
    {
        showDone = callback;
    }

    public void getMessageShow()
    {
        if (messageArray.Count == 0)
        {
            messageShowing = false;
            if (gameIPHONEMessageShowBoard != null)
            {
                SC_Tween.DOLocalMoveY(gameIPHONEMessageShowBoard.transform, 400f, 1f).OnComplete(
                    () => { MoveOutDone(); }
                    );
            }
        }
        else
        {
            var message = (string)messageArray[0];
            // Reset to 32 for every message, then dropped to 28 when the text's preferred width
            // exceeds the label's width.
            textLabel.fontSize = 32;
            textLabel.text = message;

            var txtW = textLabel.GetComponent<RectTransform>().sizeDelta.x;
            if (txtW < textLabel.preferredWidth)
            {
                textLabel.fontSize = 28;
            }

            messageArray.RemoveAt(0);
            messageShowing = true;
            // Each message stays for two seconds before the next is taken.
            FrameDelayCall.AddTime(() =>
            {
                textShowDone();
            }, 2f);
        }
    }

    public void textShowDone()
    {
        getMessageShow();
    }

    public void MoveOutDone()
    {
        // If a message arrived during the slide-out, showBoard has already displayed it and set
        // messageShowing, so the board slides back instead of being destroyed.
        if (messageShowing && gameIPHONEMessageShowBoard != null)
        {
            SC_Tween.DOLocalMoveY(gameIPHONEMessageShowBoard.transform, 20f, 0.5f);
            return;
        }
        if (gameIPHONEMessageShowBoard != null)
        {
            Destroy(gameIPHONEMessageShowBoard);
        }
        gameIPHONEMessageShowBoard = null;
        // Cleared after the call so each callback runs once.
        if (this.showDone != null)
        {
            this.showDone();
            this.showDone = null;
        }
    }

    public delegate void ShowDone();
}
