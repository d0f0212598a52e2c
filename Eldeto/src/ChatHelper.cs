/*
 * Shows timed chat bubbles per seat direction. ShowBubble fetches or creates the bubble for a
 * direction, reparents it under the given transform, writes the message into its label, and
 * restarts a hide coroutine by name on the caller's MonoBehaviour. Bubbles are cached in a
 * five-slot array shared through the static instance.
 */
using UnityEngine;

public class ChatHelper 
{
    private ChatHelper() { }

    public static ChatHelper Singleton = new ChatHelper();


    private const int m_delayTime = 3;
    public GameObject u_bubbleObj;
    Transform parent;
    GameObject bubble;
    /// <summary>
    /// Indexed by (int)dir, so direction values must lie in 0..4; each slot is filled on first use
    /// and reused after that.
    /// </summary>
    GameObject[] m_chatBubbles = new GameObject[5];

    readonly string[] m_methodNames = new string[] {
        "SetBubbleInvisible_B",
        "SetBubbleInvisible_B",
        "SetBubbleInvisible_R",
        "SetBubbleInvisible_T",
        "SetBubbleInvisible_L"
    };

    public void ShowBubble(string message, DirLTRB dir, Transform trans,MonoBehaviour mb)
    {
        DebugManager.Log(m_methodNames[(int)dir]);
        // Stopping the name first means a repeated message restarts the hide timer instead of
        // running a second one.
        mb.StopCoroutine(m_methodNames[(int)dir]);
      
        // Must be set before GetBubble, which reparents the bubble to it on every call.
        parent = trans;
        setBubbleVisible(dir);

        UILabel label = GetBubble(dir).transform.GetComponentInChildren<UILabel>();
        if (label == null)
        {
            // With no label, the bubble is hidden and no hide coroutine starts.
            GetBubble(dir).SetActive(false);
            return;
        }
        ShowBubble(message, dir);
        
        mb.StartCoroutine(m_methodNames[(int)dir]);
    }

    GameObject GetBubble(DirLTRB dir)
    {
        GameObject result = m_chatBubbles[(int)dir];

        if (result == null)
        {
            DebugManager.Log("dir === {0}",dir);
            string sourceName = "chatBubbleLeft";
            switch (dir)
            {
                case DirLTRB.BOTTOM:
                case DirLTRB.TOP:
                case DirLTRB.LEFT:
                    // Only RIGHT uses the right-facing prefab.
                    sourceName = "chatBubbleLeft";
                    break;
                case DirLTRB.RIGHT:
                    sourceName = "chatBubbleRight";
                    break;
            }

            result = GameObject.Instantiate(Util.loadPrefab("Prefabs/playing/" + sourceName)) as GameObject;
        }

        Vector3 position = result.transform.localPosition;
        // Keeps the prefab's x and z, and sets y to 20 under the new parent.
        position.y = 20;
        
        result.transform.parent = parent;
        result.transform.localPosition = position;
        result.transform.localScale = new Vector3(1, 1, 1);

        m_chatBubbles[(int)dir] = result;
        DebugManager.Log("create bubble ",m_chatBubbles[(int)dir]);

        return m_chatBubbles[(int)dir];
    }

    void ShowBubble(string info, DirLTRB dir)
    {
        UILabel label = GetBubble(dir).GetComponentInChildren<UILabel>();
        label.text = info;

        int w = (int)label.printedSize.x + 30;
    }

    public System.Collections.IEnumerator SetBubbleInvisible(DirLTRB dir)
    {

        yield return new WaitForSeconds(m_delayTime);//3秒后自动隐藏气泡

        GetBubble(dir).SetActiveRecursively( false);
    }

    void setBubbleVisible(DirLTRB dir)
    {
        GetBubble(dir).SetActiveRecursively( true);
    }
}
