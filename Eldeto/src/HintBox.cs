/*
 * Shows one shared hint box under the UI camera that closes itself after a delay or on click. Show
 * creates the box from a prefab when none exists, and otherwise appends the new message on a new
 * line. The instance's Start waits m_seconds and then destroys the box, with the box and label
 * kept in statics.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 提示信息框
/// </summary>
public class HintBox : MonoBehaviour {
	private static Transform m_target;
	//框体
	private static GameObject m_box;
	private static UILabel m_label;
	
	#region private
	/// <summary>
	/// Read when the box's Start runs, so a later Show call does not change a wait already in
	/// progress.
	/// </summary>
	static int m_seconds=5;
	#endregion
	
	#region static
	/// <summary>
	/// Closes the box from outside without waiting for the timer.
	/// </summary>
	public static void CloseBox()
	{
		if(m_box!=null)
		{
			DestroyImmediate(m_box);
			m_box = null;
		}
	}
	#endregion
	
	#region private
	//关闭		
	private void close()
	{
		// The component sits on a child of the box, so the parent is destroyed.
		DestroyImmediate(gameObject.transform.parent.gameObject);
		m_box=null;
	}
	#endregion
	
	#region protected
	//协同序列
	IEnumerator Start () 
	{	
		yield return new WaitForSeconds(m_seconds); 
		close ();
	}
	#endregion
	
	#region MonoBehaviour
	
	void OnClick()
	{
                DebugManager.Log("clicked");
		close();
	}
	
	#endregion
	
	//类似静态构造函数的用法
	public static GameObject Show(string message,int seconds=3,bool clearOtherText = false)
	{
		// An existing box is reused, and its timer is not restarted.
		if(m_box==null)
		{
			m_box = Instantiate(Util.loadPrefab("Prefabs/hint/hint_box")) as GameObject;
			m_label = m_box.transform.Find("Label").GetComponent<UILabel>();
			m_label.text = string.Empty;
			m_label.transform.localPosition = new Vector3(0, 0, -1);
		}
		//移动到卡牌的位置
		m_box.transform.parent = UICamera.mainCamera.transform;
		m_box.transform.localScale = new Vector3(1, 1, 1);
		m_box.transform.localPosition = new Vector3(0,68,-1);
		m_seconds = seconds;

		if (clearOtherText)
			m_label.text = message;
		else
		{
			// Worked example: showing "A" and then "B" gives "A", a newline and "B". Passing
			// clearOtherText replaces the text with "B" alone.
			if (m_label.text.CompareTo (string.Empty) != 0)
				m_label.text += System.Environment.NewLine;
			m_label.text += message;
		}
		
		return m_box;
	}
}
